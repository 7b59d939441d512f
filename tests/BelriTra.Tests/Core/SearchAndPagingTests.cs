/*
 * Checks several core helpers: searching configuration lines, splitting a search phrase into
 * keywords, building pager link lists, slicing a list into one page, rendering a minutes
 * drop-down, appending JSON records to a file and counting down to a time. Most tests are pure
 * calls on in-memory data. The JSON test writes under a fresh temp folder and removes it in
 * finally. The countdown test reads the current UTC clock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelriTra.Core.Helpers;
using BelriTra.Core.Inet;
using BelriTra.Core.Models;
using BelriTra.Core.Util;
using Xunit;

namespace BelriTra.Tests.Core
{
    public class SearchAndPagingTests
    {
        [Fact]
        public void SearchFindsLinesWithAnyKeyAndTheLinesAfter()
        {
            var lines = new[] { "interface Gi0/1", " ip address 10.0.0.1", " shutdown", "router OSPF 1", " network 10.0.0.0" };

            // Keys match case-insensitively anywhere in a line, and with 0 trailing lines only the
            // matching lines come back, in input order.
            Assert.Equal(new[] { "interface Gi0/1", "router OSPF 1" }, SearchHelper.Search(lines, new[] { "INTERFACE", "ospf" }, 0));
            // With 1, each match is followed by the one line after it.
            Assert.Equal(new[] { "router OSPF 1", " network 10.0.0.0", "interface Gi0/1", " ip address 10.0.0.1" },
                SearchHelper.Search(new[] { "router OSPF 1", " network 10.0.0.0", "interface Gi0/1", " ip address 10.0.0.1" }, new[] { "ospf", "interface" }, 1));
            // No match gives an empty result, not null.
            Assert.Empty(SearchHelper.Search(lines, new[] { "bgp" }, 2));
        }

        [Fact]
        public void SearchWordsOfAPhrase()
        {
            // The phrase is split at "and" and each part trimmed, underscores become spaces, and
            // the ">2" part is not kept as a keyword. With true the underscore stays.
            Assert.Equal(new[] { "ip route", "null0" }, StringExtensions.GetKeyWords(" ip_route  and null0 >2", false));
            Assert.Equal(new[] { "ip_route" }, StringExtensions.GetKeyWords("ip_route", true));
        }

        /// <summary>
        /// Arguments are total rows and current page at 10 rows a page, so 300 rows make 30 pages.
        /// 45 rows list pages 1 to 5, and 0 rows give only Previous and Next. For 300 rows, page 1
        /// shows 1 to 8, page 12 shows a window 11 to 13 between the first five and last three, and
        /// page 29 joins 25 to 30.
        /// </summary>
        [Theory]
        [InlineData(45, 1, "Previous,1,2,3,4,5,Next")]
        [InlineData(0, 1, "Previous,Next")]
        [InlineData(300, 1, "Previous,1,2,3,4,5,6,7,8,..,28,29,30,Next")]
        [InlineData(300, 12, "Previous,1,2,3,4,5,..,11,12,13,..,28,29,30,Next")]
        [InlineData(300, 29, "Previous,1,2,3,4,5,..,25,26,27,28,29,30,Next")]
        [InlineData(110, 8, "Previous,1,2,3,4,5,..,6,7,8,9,10,11,Next")]
        public void ListViewPager(int rows, int page, string expected)
        {
            Assert.Equal(expected, string.Join(",", Html.ListViewPager(rows, page, 10, true)));
        }

        [Fact]
        public void PagedListTakesOnePage()
        {
            // Page 3 of 25 items at 10 a page holds the last five, and TotalPages rounds up to 3.
            // On the last page NextPage stays 3 and IsNextPage is false.
            var paged = new PagedList<int>(Enumerable.Range(1, 25).ToList(), 3, 10);

            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, paged);
            Assert.Equal(3, paged.TotalPages);
            Assert.True(paged.IsPreviousPage);
            Assert.Equal(2, paged.PreviousPage);
            Assert.Equal(3, paged.NextPage);
            Assert.False(paged.IsNextPage);
            // With 30 rows, 10 a page and page 2, the "/p/{0}" pattern is filled with 2 for
            // Previous and 3 for Next.
            string pager = PagerHelper.Pager(null, true, 30, 10, 2, "/p/{0}", "grid").ToString();
            Assert.Contains("href='/p/2'>Previous", pager);
            Assert.Contains("href='/p/3'>Next", pager);
        }

        [Fact]
        public void TimePickerOffersMinutesAndSecondsByNumber()
        {
            // sMin marks the matching minute as selected. Options use the number as both value and
            // text and stop at 59.
            string picker = TimePickerDropDownsHelper.DatePickerDropDowns(null, sMin: "7").ToString();

            Assert.Contains("<option value='7' selected=\"selected\">7</option>", picker);
            Assert.Contains("<option value='59'>59</option>", picker);
            Assert.DoesNotContain("value='60'", picker);
        }

        [Fact]
        public void JsonFileHelperAppendsAndReadsBack()
        {
            // A unique folder name keeps runs apart, and the path is joined with a backslash.
            string folder = Path.Combine(Path.GetTempPath(), "belritra-json-" + Guid.NewGuid().ToString("N"));
            string file = folder + "\\log.txt";
            try
            {
                JsonFileHelper.AppendToJsonStringFile(file, new KeyValueModel { Key = "a", Value = "1" });
                JsonFileHelper.AppendToJsonStringFile(file, new KeyValueModel { Key = "b", Value = "2" });

                // Records come back in append order, and a file that doesn't exist reads as null.
                List<KeyValueModel> read = JsonFileHelper.ReadFileAsJsonList<KeyValueModel>(file);

                Assert.Equal(new[] { "a", "b" }, read.Select(p => p.Key));
                Assert.Null(JsonFileHelper.ReadFileAsJsonList<KeyValueModel>(folder + "\\missing.txt"));
            }
            finally
            {
                // Both the folder and the file path are removed, whichever of them the appends
                // produced.
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void CountdownToAStartOrAnEnd()
        {
            // The extra minute keeps whole days at 2, and whole hours at 3 below, even though time
            // passes before the values are read.
            var toStart = new CountdownModel(DateTime.UtcNow.AddDays(2).AddMinutes(1));
            var toEnd = new CountdownModel(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(3).AddMinutes(1));

            Assert.Equal(2, toStart.Days);
            // With only a target time the countdown is to a start and IsToEnd stays null. With a
            // past start and a future end it counts to the end.
            Assert.Null(toStart.IsToEnd);
            Assert.True(toEnd.IsToEnd);
            Assert.Equal(3, toEnd.Hours);
        }
    }
}
