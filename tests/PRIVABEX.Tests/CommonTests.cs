/*
 * Unit tests for the shared helpers: decimal rounding, order ids, paging, the cached process list,
 * GUID text, Unix time conversion and string utilities. The assembly attribute turns off parallel
 * runs across all test classes, so these and the database tests in CodeBuilderTests run one at a
 * time.
 */
using System;
using System.Diagnostics;
using System.Linq;
using PelviRen.Common;
using PelviRen.Common.Code;
using PelviRen.Common.Extension;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PRIVABEX.Tests
{
    public class CommonTests
    {
        [Fact]
        public void RoundingKeepsItsDirection()
        {
            // Midpoints round away from zero: 2.345 gives 2.35, not the 2.34 that banker's
            // rounding would give, and -2.345 gives -2.35.
            Assert.Equal(2.35m, 2.345m.Rounded(2));
            Assert.Equal(-2.35m, (-2.345m).Rounded(2));
            Assert.Equal(3.78m, 3.789m.Floor(2));
            // Floor goes toward negative infinity, so -3.781 becomes -3.79.
            Assert.Equal(-3.79m, (-3.781m).Floor(2));
            Assert.Equal(3.79m, 3.781m.Ceiling(2));
        }

        [Fact]
        public void OrderIdLayout()
        {
            // The id is 24 characters. Positions 14–15 hold the second argument padded to two
            // digits ("07"), positions 16–17 the first padded to two characters ("0A"), and the
            // rest are digits.
            string id = OrderHelper.GetOrderID("A", "7");
            Assert.Equal(24, id.Length);
            Assert.Equal("070A", id.Substring(14, 4));
            Assert.True(id.Substring(18).All(char.IsDigit));
            // A longer prefix is cut to its first two characters, so "ABC" gives "AB". A blank
            // prefix gives an empty id.
            Assert.Equal("AB", OrderHelper.GetOrderID("ABC").Substring(16, 2));
            Assert.Equal("", OrderHelper.GetOrderID(" "));

            // Two million concurrent calls pass as long as none throws. Then twenty calls in a row
            // must not all share the same digit tail.
            System.Threading.Tasks.Parallel.For(0, 2000000, i => OrderHelper.GetOrderID("A"));
            Assert.True(Enumerable.Range(0, 20).Select(i => OrderHelper.GetOrderID("A").Substring(18)).Distinct().Count() > 1);
        }

        [Fact]
        public void PagingSkipsEarlierPages()
        {
            // Page 3 with 10 per page skips (3 - 1) × 10 = 20 rows.
            Assert.Equal(20, PageHelper.SkipNum(3, 10));
        }

        [Fact]
        public void ProcessListIsCached()
        {
            var first = ProcessHelper.GetProList();
            Process current = Process.GetCurrentProcess();
            // The list must contain this process with its memory value set and its start time in
            // yyyy-MM-dd HH:mm:ss form.
            Assert.Contains(first, p => p.Id == current.Id && p.MemUserValue != null && p.StartTime == current.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // A second call returns the very same list object, so the result is cached.
            Assert.Same(first, ProcessHelper.GetProList());
        }

        [Fact]
        public void GuidIsUpperHexWithoutHyphens()
        {
            string guid = RandomHelper.GetGuId();
            Assert.Matches("^[0-9A-F]{32}$", guid);
            Assert.NotEqual(guid, RandomHelper.GetGuId());
        }

        [Fact]
        public void UnixTimestampRoundTrip()
        {
            DateTime now = new DateTime(2026, 12, 13, 10, 20, 30);
            // Converting to Unix seconds and back returns the same local time.
            Assert.Equal(now, now.DateTimeToUnixTimestamp().UnixTimeStampToDateTime());
            DateTime local = DateTimeOffset.FromUnixTimeSeconds(1765621230).LocalDateTime;
            // Seconds are read as local time, not UTC.
            Assert.Equal(local, 1765621230d.UnixTimeStampToDateTime());
            Assert.Equal(1765621230d, local.DateTimeToUnixTimestamp());
            Assert.Equal("2026-12-13 10:20:30", now.ToMyString());
        }

        [Fact]
        public void ShortTextCutsOnlyLongerText()
        {
            // Text longer than the limit is cut and gets "..." added. Text at the limit stays as
            // it is, and null stays null.
            Assert.Equal("abcd...", StringHelper.GetShortStr("abcdef", 4));
            Assert.Equal("abcd", StringHelper.GetShortStr("abcd", 4));
            Assert.Null(StringHelper.GetShortStr(null, 4));
        }

        [Fact]
        public void VersionCompareBySegments()
        {
            // Segments compare as numbers, so 10 beats 9, where a string comparison would say the
            // opposite.
            Assert.Equal(1, StringHelper.VersionCompare("1.10", "1.9"));
            Assert.Equal(-1, StringHelper.VersionCompare("1.9.9", "2.0.0"));
            Assert.Equal(0, StringHelper.VersionCompare("1.0.0", "1.0.0"));
            // Versions with different segment counts throw exactly Exception, not a subtype.
            Assert.Throws<Exception>(() => StringHelper.VersionCompare("1.0", "1.0.0"));
        }

        [Fact]
        public void SizeTextPicksTheUnit()
        {
            // 600 MB shows as 0.59GB, since 600 / 1024 ≈ 0.586. Values under 1 KB get two decimals
            // and no unit.
            Assert.Equal("0.59GB", StringHelper.SizeConvertByByte(600L * 1024 * 1024));
            Assert.Equal("2.00KB", StringHelper.SizeConvertByByte(2048));
            Assert.Equal("100.00", StringHelper.SizeConvertByByte(100));
        }

        [Fact]
        public void BrowserTypeChecksSpecificNamesFirst()
        {
            // The Edge agent also contains Chrome and Safari, and the Chrome agent contains
            // Safari, so the more specific names must be checked first. An unknown agent gives
            // "其他".
            Assert.Equal("Edge", StringHelper.GetBrowserType("Mozilla/5.0 Chrome/120.0 Safari/537.36 Edge/120.0"));
            Assert.Equal("Chrome", StringHelper.GetBrowserType("Mozilla/5.0 Chrome/120.0 Safari/537.36"));
            Assert.Equal("Safari", StringHelper.GetBrowserType("Mozilla/5.0 Version/17.0 Safari/605.1.15"));
            Assert.Equal("其他", StringHelper.GetBrowserType("curl/8.0"));
        }
    }
}
