/*
 * Tests the static ApplicationManager (full version, token and IsUpToDate), CacheController expiry
 * by count and by age, TTimer start, stop and reset, date parsing and printing, and hex colours.
 * Each ApplicationManager test sets SharedCallback itself, with the Shared and Prefs test types,
 * because the manager's state is static and shared between tests.
 */
using System.Threading;
using EvtaNix.Http;
using EvtaNix.Libs;
using EvtaNix.Libs.Core;
using EvtaNix.Utils;
using Xunit;

namespace EvtaNix.Tests
{
    /// <summary>
    /// Tests in the same collection run one after another, which keeps the static
    /// ApplicationManager settings from clashing.
    /// </summary>
    [Collection("static")]
    public class CoreTests
    {
        [Fact]
        public void ApplicationManager_VersionAndToken()
        {
            ApplicationManager.SharedCallback = new Shared();
            ApplicationManager.Preferences = new Prefs();
            // The version 2.1.5 and the build number 42 both come from the Shared callback.
            Assert.Equal("2.1.5 (42)", ApplicationManager.FullVersion);
            // The token reads as "" until it is set.
            Assert.Equal("", ApplicationManager.Token);
            ApplicationManager.Token = "abc";
            Assert.Equal("abc", ApplicationManager.Token);
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("3", true)]
        [InlineData("2.2", false)]
        [InlineData("2.0", true)]
        [InlineData("2.1.6", false)]
        [InlineData("2.1.5.43", false)]
        [InlineData("2.1.5.0", true)]
        [InlineData("2.1.5.41", true)]
        [InlineData("1.9.9.9.9", true)]
        public void ApplicationManager_IsUpToDate(string version, bool upToDate)
        {
            ApplicationManager.SharedCallback = new Shared();
            Assert.Equal(upToDate, ApplicationManager.IsUpToDate(version));
        }

        [Fact]
        public void CacheController_ExpiresByAgeAndCount()
        {
            // Trace with room for 2 entries: a=1, b=2, then a=3 replaces a without adding an
            // entry; adding c as the third key evicts a, not b, even though a was written last.
            var cache = new CacheController { MaxCache = 2 };
            cache.AddCache("a", "1");
            cache.AddCache("b", "2");
            cache.AddCache("a", "3");
            Assert.Equal("3", cache.GetJson("a"));
            cache.AddCache("c", "4");
            Assert.Equal("", cache.GetJson("a"));
            Assert.Equal("2", cache.GetJson("b"));
            // With a life of 0 minutes b reads as expired, and setting 30 afterwards does not
            // bring it back, so that read dropped it for good.
            cache.CacheLifeMinutes = 0;
            Assert.Equal("", cache.GetJson("b"));
            cache.CacheLifeMinutes = 30;
            Assert.Equal("", cache.GetJson("b"));
        }

        [Fact]
        public void TTimer_StartStopReset()
        {
            int ticks = 0;
            // A 20 ms interval; Reset before Start leaves the timer stopped, and Reset while
            // running leaves it running.
            var timer = new TTimer(_ => Interlocked.Increment(ref ticks), 20);
            timer.Reset();
            Assert.False(timer.Running);
            timer.Start();
            Thread.Sleep(200);
            Assert.True(ticks > 0);
            timer.Reset();
            Assert.True(timer.Running);
            timer.Stop();
            int stopped = ticks;
            Thread.Sleep(100);
            Assert.False(timer.Running);
            // One more tick may still land after Stop, so the range allows stopped + 1.
            Assert.InRange(ticks, stopped, stopped + 1);
        }

        [Fact]
        public void Dates_ParseWithFormatsAndPrint()
        {
            // Text that does not match the format gives null rather than throwing.
            Assert.Null(ValidateUtils.TDateTimeFromString("31/12/2024", "yyyy-MM-dd"));
            // The formats are tried in order; a date with no time matches the second one.
            var date = ValidateUtils.TDateTimeFromString("2024-03-05", new[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }).DateTime;
            Assert.Equal("05/03/2024", ValidateUtils.DateToString(date, '/'));
            // With '-' and these flags the date prints year first, with hours and minutes added.
            Assert.Equal("2024-03-05 00:00", ValidateUtils.DateToString(date, '-', false, true));
            // The day, month and year are passed as strings, and month 3 prints as marzo.
            Assert.Equal("Martedì 5 marzo 2024", EvtaNix.Libs.Utils.ItalianWeekDays(date.DayOfWeek) + " " + EvtaNix.Libs.Utils.CreateItalianDateString("5", "3", "2024"));
            // Eight hex digits are read as ARGB: alpha is the first pair (0x80) and blue the last
            // (0x10).
            Assert.Equal(0x80, RGBColor.FromHex("80FF0010").A);
            Assert.Equal(0x10, RGBColor.FromHex("80FF0010").B);
        }
    }
}
