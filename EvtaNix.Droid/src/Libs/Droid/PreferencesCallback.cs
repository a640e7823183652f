/*
 * Reads and writes typed values in one ISharedPreferences store for IPreferencesCallback users.
 * Each setter opens its own editor, writes one key and commits synchronously before returning.
 * Integer arrays are stored as string sets.
 */
using System.Collections.Generic;
using Android.Content;

namespace EvtaNix.Libs.Droid
{
    public class PreferencesCallback : IPreferencesCallback
    {
        private readonly ISharedPreferences preferences;

        public PreferencesCallback(ISharedPreferences preferences)
        {
            this.preferences = preferences;
        }


        public string GetPrefString(string key, string defValue = "")
        {
            return preferences.GetString(key, defValue);
        }

        public void SetPrefString(string key, string value)
        {
            using (var editor = preferences.Edit())
            {
                editor.PutString(key, value);
                editor.Commit();
            }
        }


        public int GetPrefInt(string key)
        {
            // A missing key reads as 0, so an absent value cannot be told apart from a stored
            // zero.
            return preferences.GetInt(key, 0);
        }

        public void SetPrefInt(string key, int value)
        {
            using (var editor = preferences.Edit())
            {
                editor.PutInt(key, value);
                editor.Commit();
            }
        }


        /// <summary>
        /// Returns null when the key is absent. Entries that fail to parse become 0, and the
        /// returned numbers come in the order of the stored set, not the order they were saved in.
        /// </summary>
        public int[] GetPrefIntArray(string key)
        {
            int[] result = null;
            var idSet = preferences.GetStringSet(key, null);
            var ids = idSet != null ? new List<string>(idSet) : null;
            if (ids != null)
            {
                result = new int[ids.Count];
                for (var i = 0; i < ids.Count; i++)
                {
                    int.TryParse(ids[i], out result[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// values must be non-null. Because a set keeps only unique strings, duplicates collapse:
        /// {3, 3, 5} is stored as "3" and "5" and read back as two numbers.
        /// </summary>
        public void SetPrefIntArray(string key, int[] values)
        {
            using (var editor = preferences.Edit())
            {
                List<string> ids = new List<string>();
                for (int i = 0; i < values.Length; i++)
                {
                    ids.Add(values[i].ToString());
                }
                editor.PutStringSet(key, ids);
                editor.Commit();
            }
        }


        public bool GetPrefBool(string key, bool defValue = false)
        {
            return preferences.GetBoolean(key, defValue);
        }

        public void SetPrefBool(string key, bool value)
        {
            using (var editor = preferences.Edit())
            {
                editor.PutBoolean(key, value);
                editor.Commit();
            }
        }
    }
}
