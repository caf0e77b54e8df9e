/*
 * Renders a table pager: a "first through last of count records" line, the total page count and,
 * when there are records, a row of Previous, numbered and Next buttons. The summary, the window of
 * page buttons and the disabled states all follow from the page, count and perPage parameters.
 * Every click ends in onPage, which stores the new page, reports it through PageChanged and
 * re-renders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WebComponents
{
    public class TablePagination : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pages");
            builder.AddAttribute(2, "style", "padding:10px;");
            builder.AddMarkupContent(3, "\r\n    ");
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "page-counts");
            builder.AddContent(6, getMin());
            builder.AddContent(7, " through ");
            builder.AddContent(8, getMax());
            builder.AddContent(9, " of ");
            builder.AddContent(10, count);
            builder.AddContent(11, " records ");
            builder.CloseElement();
            builder.AddMarkupContent(12, "\r\n    ");
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "page-totals");
            builder.AddContent(15, " ");
            builder.AddContent(16, totalPages());
            builder.AddContent(17, " total pages");
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n");
            // With zero records only the summary is rendered, with no buttons.
            if (count > 0)
            {
                builder.AddContent(19, "        ");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "pagination");
                builder.AddMarkupContent(22, "\r\n            ");
                builder.OpenElement(23, "button");
                builder.AddAttribute(24, "class", "btn btn-small bg-lightblue");
                builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onPrev));
                // Previous is disabled on page 1, and onPrev also refuses to go below 1.
                builder.AddAttribute(26, "disabled", page == 1);
                builder.AddAttribute(27, "style", "margin:2px;");
                builder.AddContent(28, "Previous");
                builder.CloseElement();
                builder.AddMarkupContent(29, "\r\n");
                foreach (int pageNum in getPages())
                {
                    builder.AddContent(30, "                    ");
                    builder.OpenElement(31, "button");
                    // Both branches use sequence 32 because only one of them runs for a given
                    // button.
                    if (pageNum == page)
                    {
                        builder.AddAttribute(32, "class", "btn btn-small btn-warning");
                    }
                    else
                    {
                        builder.AddAttribute(32, "class", "btn btn-small bg-lightblue");
                    }
                    // Captures this iteration's pageNum, so each button jumps to its own page.
                    builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => onPage(pageNum)));
                    builder.AddAttribute(35, "style", "margin:2px;");
                    builder.AddContent(36, pageNum);
                    builder.CloseElement();
                    builder.AddMarkupContent(37, "\r\n");
                }
                builder.AddContent(44, "            ");
                builder.OpenElement(45, "button");
                builder.AddAttribute(46, "class", "btn btn-small bg-lightblue");
                builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onNext));
                // onNext adds one without checking the total, so this disabled state is what stops
                // paging past the end.
                builder.AddAttribute(48, "disabled", isLastPage());
                builder.AddAttribute(49, "style", "margin:2px;");
                builder.AddContent(50, "Next");
                builder.CloseElement();
                builder.AddMarkupContent(51, "\r\n        ");
                builder.CloseElement();
                builder.AddMarkupContent(52, "\r\n");
            }
            builder.AddMarkupContent(53, "\r\n");
            builder.CloseElement();
        }

        [Parameter]
        public double page { get; set; }
        [Parameter]
        public double count { get; set; }
        [Parameter]
        public double perPage { get; set; }

        [Parameter]
        public Action<int> PageChanged { get; set; }
        /// <summary>
        /// For this example number of buttons to show
        /// </summary>
        int pagesToShow = 0;

        void onPrev()
        {
            if (page > 1)
            {
                page = page - 1;
                onPage(Convert.ToInt32(page));
            }
        }

        void onNext()
        {
            page = page + 1;
            onPage(Convert.ToInt32(page));
        }

        /// <summary>
        /// All page changes pass through here. page is overwritten locally, so the re-render
        /// reflects the click even before the parent passes a new value.
        /// </summary>
        void onPage(int number)
        {
            page = number;
            if (PageChanged != null)
                PageChanged(number);
            this.StateHasChanged();
        }

        bool isLastPage()
        {
            // True once the rows up to this page cover count: perPage 10, page 3 and count 25 give
            // 30 >= 25.
            return perPage * page >= count;
        }

        double totalPages()
        {
            // Rounded up so a partial last page counts: 25 records at 10 per page give 3.
            return Math.Ceiling(count / perPage);
        }

        /// <summary>
        /// Builds a window of at most maxPages consecutive numbers around the current page, staying
        /// within 1 and totalPages. Each pass first extends one below, then one above. With 20
        /// pages and page 10 the list grows 10, 9, 11, 8, 12 and so on, ending at 6 through 14. On
        /// page 1 only the upper side grows, giving 1 through 9. If there are fewer pages than
        /// maxPages, all of them are returned.
        /// </summary>
        List<int> getPages()
        {
            double totalPages = Math.Ceiling(count / perPage);
            // A page of 0 is treated as page 1 here.
            int pageNum = Convert.ToInt32(page == 0 ? 1 : page);
            //number to show - show 9 page buttons or show set default
            int maxPages = pagesToShow == 0 ? 9 : pagesToShow;
            List<int> pagesInList = new List<int>();

            pagesInList.Add(pageNum);
            // maxPages - 1 passes are enough, because each pass adds at least one number until the
            // window is full or has reached both ends.
            for (int i = 0; i < maxPages - 1; i++)
            {
                if (pagesInList.Count < maxPages && pagesInList.Min() > 1)
                {
                    pagesInList.Add(pagesInList.Min() - 1);
                }
                if (pagesInList.Count < maxPages && pagesInList.Max() < totalPages)
                {
                    pagesInList.Add(pagesInList.Max() + 1);
                }
            }
            // Additions alternate below and above, so the list is sorted before it sets the button
            // order.
            pagesInList.Sort((a, b) => a - b);

            return pagesInList;
        }

        double getMin()
        {
            // First record number on the current page: perPage 10 and page 3 give 21.
            return (perPage * page) - perPage + 1;
        }

        double getMax()
        {
            // Last record number on the page, capped at count: page 3 of 25 records at 10 per page
            // gives 30, capped to 25.
            double max = perPage * page;
            if (max > count)
            {
                max = count;
            }
            return max;
        }
    }
}
