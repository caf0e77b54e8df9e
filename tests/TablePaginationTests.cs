/*
 * Tests TablePagination. Clicking a page number, Previous or Next must raise PageChanged with the
 * new page and update both the highlight and the record-range text. The theory checks the range
 * text, the window of page buttons and which end buttons are disabled.
 */
using System.Linq;
using Bunit;
using Xunit;

namespace WebComponents.Tests
{
    public class TablePaginationTests : BunitContext
    {
        [Fact]
        public void ClickingPagePreviousAndNextMovesThePageAndReportsIt()
        {
            int changed = 0;
            // 45 records at 10 per page make five pages.
            var cut = Render<TablePagination>(ps => ps
                .Add(p => p.page, 1)
                .Add(p => p.count, 45)
                .Add(p => p.perPage, 10)
                .Add(p => p.PageChanged, n => changed = n));

            cut.FindAll("button").Single(b => b.TextContent == "3").Click();
            Assert.Equal(3, changed);
            // Page 3 covers records (3-1)*10+1 = 21 through 3*10 = 30.
            Assert.Equal("21 through 30 of 45 records", cut.Find(".page-counts").TextContent.Trim());
            Assert.Contains("btn-warning", cut.FindAll("button").Single(b => b.TextContent == "3").ClassName);

            // Next and Previous move relative to the current page, from 3 to 4 and back to 3.
            cut.FindAll("button").Single(b => b.TextContent == "Next").Click();
            Assert.Equal(4, changed);
            cut.FindAll("button").Single(b => b.TextContent == "Previous").Click();
            Assert.Equal(3, changed);
        }

        /// <summary>
        /// Row two: page 10 of 20 shows pages 6 through 14, four on each side. Row three: the last
        /// page ends at 45 rather than 50, and Next is disabled.
        /// </summary>
        [Theory]
        [InlineData(1, 200, "1 through 10 of 200 records", "1,2,3,4,5,6,7,8,9", true, false)]
        [InlineData(10, 200, "91 through 100 of 200 records", "6,7,8,9,10,11,12,13,14", false, false)]
        [InlineData(5, 45, "41 through 45 of 45 records", "1,2,3,4,5", false, true)]
        public void ShowsRecordRangePageWindowAndDisablesPreviousOnFirstAndNextOnLastPage(
            int page, int count, string range, string window, bool previousDisabled, bool nextDisabled)
        {
            var cut = Render<TablePagination>(ps => ps
                .Add(p => p.page, page)
                .Add(p => p.count, count)
                .Add(p => p.perPage, 10));

            var buttons = cut.FindAll("button");
            Assert.Equal(range, cut.Find(".page-counts").TextContent.Trim());
            // Dropping the first and last buttons, Previous and Next, leaves only the page-number
            // buttons.
            Assert.Equal(window, string.Join(",", buttons.Skip(1).SkipLast(1).Select(b => b.TextContent)));
            Assert.Equal(previousDisabled, buttons.First().HasAttribute("disabled"));
            Assert.Equal(nextDisabled, buttons.Last().HasAttribute("disabled"));
        }
    }
}
