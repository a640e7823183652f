/*
 * Tests AudioManager through a subclass that exposes its player field, using a temporary folder
 * and a TestServer for each test, both removed in Dispose. Sound comes from a file path, an asset
 * descriptor or a URL; the tests check the bytes played, looping, stopping and release, and when a
 * sound that is already playing is kept.
 */
using System;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.Media;
using EvtaNix.Libs.Droid;
using Xunit;

namespace Droid.Tests
{
    public class AudioTests : IDisposable
    {
        readonly string dir = Directory.CreateTempSubdirectory("droid-audio").FullName;
        readonly TestServer server = new TestServer();
        readonly Player audio = new Player();

        /// <summary>
        /// The subclass only exposes the base player field so that the tests can read its state and
        /// data.
        /// </summary>
        sealed class Player : AudioManager { public MediaPlayer Media => player; }

        public void Dispose() { server.Dispose(); Directory.Delete(dir, true); }

        /// <summary>
        /// Writes the bytes into the test folder and returns the full path, which is what
        /// StartPlayer takes.
        /// </summary>
        string File(string name, byte[] bytes) { var p = Path.Combine(dir, name); System.IO.File.WriteAllBytes(p, bytes); return p; }

        [Fact]
        public void PlaysFromPathAssetsAndUrl_ThenStopsAndReleases()
        {
            audio.StartPlayer(File("a.mp3", new byte[] { 1, 2, 3 }));
            Assert.True(audio.Media.IsPlaying);
            Assert.Equal(new byte[] { 1, 2, 3 }, audio.Media.Data);

            AssetManager.Folder = dir;
            File("b.mp3", new byte[] { 9, 9, 4, 5 });
            // Passing true as the first flag is expected to set Looping; the next test shows that
            // true as the second flag keeps a sound that is already playing.
            audio.StartPlayerFromAssets(new Application().Assets.OpenFd("b.mp3"), true, false);
            Assert.Equal(new byte[] { 9, 9, 4, 5 }, audio.Media.Data);
            Assert.True(audio.Media.Looping);

            // The sound is stopped first because the next test shows StartPlayerFromUrl keeps a
            // sound that is still playing.
            audio.StopSound();
            Assert.False(audio.Media.IsPlaying);
            server.Files["/c.mp3"] = new byte[] { 7, 7 };
            audio.StartPlayerFromUrl(server.Root + "c.mp3");
            Assert.True(audio.Media.IsPlaying);
            Assert.Equal(new byte[] { 7, 7 }, audio.Media.Data);
            Assert.Equal(AudioContentType.Music, audio.Media.AudioAttributes.ContentType);

            var released = audio.Media;
            // After DisposeEx the field is null and the old player has reached End, which shows it
            // was released and not just dropped.
            audio.DisposeEx();
            Assert.Null(audio.Media);
            Assert.Equal(MediaPlayer.PlayerState.End, released.State);
        }

        [Fact]
        public void APlayingSoundIsKept_ByDontStopAndByUrl_ButReplacedOtherwise()
        {
            var first = File("first.mp3", new byte[] { 1 });
            audio.StartPlayer(first);
            // The descriptor covers offset 1 and length 1 of the bytes 0, 2, 0, so only the 2 is
            // read, as checked below.
            var fd = new AssetFileDescriptor(new Java.IO.FileDescriptor(File("second.mp3", new byte[] { 0, 2, 0 })), 1, 1);

            audio.StartPlayerFromAssets(fd, false, true);
            Assert.Equal(first, audio.Media.DataSource);
            audio.StartPlayerFromUrl(server.Root + "x.mp3");
            Assert.Equal(first, audio.Media.DataSource);

            // With both flags false the playing sound is replaced by the descriptor's single byte.
            audio.StartPlayerFromAssets(fd, false, false);
            Assert.Equal(new byte[] { 2 }, audio.Media.Data);
            Assert.True(audio.Media.IsPlaying);
        }

        [Fact]
        public void AnUnreadableSource_LeavesThePlayerSilent()
        {
            // Neither a missing file nor a URL answered with 404 throws; the player exists but
            // does not play.
            audio.StartPlayer(Path.Combine(dir, "missing.mp3"));
            Assert.False(audio.Media.IsPlaying);
            audio.StartPlayerFromUrl(server.Root + "missing.mp3");
            Assert.False(audio.Media.IsPlaying);
        }
    }
}
