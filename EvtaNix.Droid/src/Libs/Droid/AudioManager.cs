/*
 * Plays one sound at a time through a single MediaPlayer that callers reach through
 * SharedInstance, taking the sound from a file path, an asset descriptor or a URL. Each start
 * method creates the player if needed, resets it, sets the source, prepares it synchronously and
 * starts it, so a new sound replaces the previous one. DisposeEx releases the player and clears
 * the field, so the next start builds a fresh one. Failures are passed to
 * ApplicationManager.SendCrashReport instead of being thrown.
 */
using System;
using Android.Content.Res;
using Android.Media;
using EvtaNix.Libs.Core;

namespace EvtaNix.Libs.Droid
{

    public class AudioManager
    {

        static AudioManager _sharedInstance;

        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        public static AudioManager SharedInstance
        {
            get
            {
                if(_sharedInstance == null)
                {
                    _sharedInstance = new AudioManager();
                }
                return _sharedInstance;
            }
        }

        /// <summary>
        /// Null until a start method runs, and null again after DisposeEx; StopSound keeps it
        /// allocated.
        /// </summary>
        protected MediaPlayer player;

        public AudioManager()
        {
        }

        public void DisposeEx()
        {
            try
            {
                if(player != null)
                {
                    if(player.IsPlaying)
                        player.Stop();
                    // Release frees the native player, which cannot be used after that, so the
                    // field is cleared and the start methods recreate it.
                    player.Release();
                    player = null;
                }
            }
            catch(Exception e)
            {
                ApplicationManager.SendCrashReport(e);
            }
        }

        public void StartPlayer(string filePath)
        {
            if(player == null)
            {
                player = new MediaPlayer();
            }

            try
            {
                // Reset returns the player to its idle state, so a new data source can be set even
                // after an earlier sound played or was stopped.
                player.Reset();
                player.SetDataSource(filePath);
                player.Prepare();
                player.Start();
            }
            catch(Exception e)
            {
                ApplicationManager.SendCrashReport(e);
            }
        }

        public void StartPlayerFromAssets(AssetFileDescriptor descriptor, bool loop, bool dontStop)
        {
            if(player == null)
            {
                player = new MediaPlayer();
            }

            // With dontStop set, a sound that is already playing keeps playing and the new one is
            // ignored; otherwise the new one replaces it.
            if(dontStop && player.IsPlaying)
            {
                return;
            }

            try
            {
                player.Reset();
                player.SetDataSource(descriptor.FileDescriptor, descriptor.StartOffset, descriptor.Length);
                player.Prepare();
                player.Looping = loop;
                player.Start();
            }
            catch(Exception e)
            {
                ApplicationManager.SendCrashReport(e);
            }
        }

        public void StartPlayerFromUrl(string url)
        {
            if(player == null)
            {
                player = new MediaPlayer();
            }

            // Unlike StartPlayer, this method never interrupts a sound that is already playing,
            // whatever its source.
            if(player.IsPlaying)
            {
                return;
            }

            try
            {
                player.Reset();

                AudioAttributes audioAttributes = new AudioAttributes.Builder()
                .SetContentType(AudioContentType.Music)
                .Build();

                player.SetAudioAttributes(audioAttributes);
                player.SetDataSource(url);
                // Prepare blocks until the stream is ready, so a slow URL holds up the calling
                // thread.
                player.Prepare();
                player.Start();
            }
            catch(Exception e)
            {
                ApplicationManager.SendCrashReport(e);
            }
        }

        public void StopSound()
        {
            try
            {
                if(player != null)
                {
                    player.Stop();
                }
            }
            catch(Exception e)
            {
                ApplicationManager.SendCrashReport(e);
            }
        }
    }
}
