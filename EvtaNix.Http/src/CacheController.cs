/*
 * Keeps a bounded in-memory list of JSON strings keyed by URL, each stamped with a UTC time when
 * stored. AddCache inserts or refreshes an entry and then trims the list to MaxCache. GetJson
 * returns the stored JSON while it is younger than CacheLifeMinutes and otherwise drops it. Both
 * methods locate entries through FindCacheWithUrl, a linear scan, and one shared instance is
 * reachable through SharedInstance.
 */
using System;
using System.Collections.Generic;

namespace EvtaNix.Http
{
    public class CacheController
    {
        private static CacheController _instance;
        public static CacheController SharedInstance
        {
            get
            {
                // Created lazily on first access and then reused for every later call.
                if (_instance == null)
                {
                    _instance = new CacheController();
                }
                return _instance;
            }
        }

        private List<Cache> cacheList;

        public int CacheLifeMinutes { get; set; }

        public CacheController()
        {
            cacheList = new List<Cache>();
            CacheLifeMinutes = 30;
            MaxCache = 50;
        }

        public int MaxCache { get; set; }

        public void AddCache(string url, string json)
        {
            Cache currentCache = FindCacheWithUrl(url);
            // Refreshing an entry keeps its list position, so eviction order follows first
            // insertion, not latest update.
            if (currentCache != null)
            {
                currentCache.Json = json;
                currentCache.Date = DateTime.Now.ToUniversalTime();
            }
            else
            {
                Cache nCache = new Cache();
                nCache.Url = url;
                nCache.Json = json;
                nCache.Date = DateTime.Now.ToUniversalTime();
                cacheList.Add(nCache);
            }
            // Only one entry is dropped per add, from index 0; with MaxCache 50, adding a 51st URL
            // removes the earliest-added entry.
            if (cacheList.Count > MaxCache)
            {
                cacheList.RemoveAt(0);
            }
        }

        public string GetJson(string url)
        {
            Cache currentCache = FindCacheWithUrl(url);
            if (currentCache == null)
                return "";
            TimeSpan diff = DateTime.Now.ToUniversalTime().Subtract(currentCache.Date);
            // The comparison is strict, so with the default life of 30, an entry stored exactly 30
            // minutes ago counts as expired.
            if (diff.TotalMinutes < CacheLifeMinutes)
            {
                return currentCache.Json;
            }
            else
            {
                RemoveCache(url);
                return "";
            }
        }

        private Cache FindCacheWithUrl(string url)
        {
            for (int i = 0; i < cacheList.Count; i++)
            {
                if (cacheList[i].Url == url)
                {
                    return cacheList[i];
                }
            }
            return null;
        }

        private void RemoveCache(string url)
        {
            Cache oldCache = FindCacheWithUrl(url);
            if (oldCache == null)
            {
                return;
            }
            cacheList.RemoveAt(cacheList.IndexOf(oldCache));
        }

        public class Cache
        {
            public string Url { get; set; }

            public string Json { get; set; }

            public DateTime Date { get; set; }
        }
    }
}
