/*
 * Renders the StatusBarButton and MultipleButtonSelector button rows with bUnit and checks
 * highlighting, click callbacks, two-way binding, right-floated ordering with a default choice,
 * and disabled states. Each fixture builds its list in the order 3, 1, 2, so any ordered output
 * shows that the component sorted the buttons itself. A test finds the highlighted button by its
 * btn-warning class.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using WebComponents.Models;
using Xunit;

namespace WebComponents.Tests
{
    public class ButtonRowTests : BunitContext
    {
        /// <summary>
        /// Returns a new list on each call, in the order 3, 1, 2, so tests share no mutable state
        /// and ordered buttons prove the component did the sorting.
        /// </summary>
        private static List<RadiobuttonListModel> Statuses() => new List<RadiobuttonListModel>
        {
            new RadiobuttonListModel { ValueId = 3, DisplayText = "Three" },
            new RadiobuttonListModel { ValueId = 1, DisplayText = "One" },
            new RadiobuttonListModel { ValueId = 2, DisplayText = "Two" },
        };

        /// <summary>
        /// Same values and the same out-of-order sequence as Statuses, in the selector's model
        /// type.
        /// </summary>
        private static List<MultipleButtonSelectModel> Choices() => new List<MultipleButtonSelectModel>
        {
            new MultipleButtonSelectModel { Value = 3, Text = "Three" },
            new MultipleButtonSelectModel { Value = 1, Text = "One" },
            new MultipleButtonSelectModel { Value = 2, Text = "Two" },
        };

        /// <summary>
        /// Reads the text of the one button carrying btn-warning, the class the tests treat as the
        /// highlight; Single throws, failing the test, if no button or more than one has it.
        /// </summary>
        private static string Active<T>(IRenderedComponent<T> cut) where T : Microsoft.AspNetCore.Components.IComponent
            => cut.FindAll("button").Single(b => b.ClassList.Contains("btn-warning")).TextContent;

        [Fact]
        public void StatusBarButtonHighlightsTheClickedButtonAndReportsIt()
        {
            int clicked = 0;
            // ButtonValueId 2 preselects "Two"; OnClicked stores the reported id so the test can
            // check what the component sent out.
            var cut = Render<StatusBarButton>(ps => ps
                .Add(p => p.ButtonList, Statuses())
                .Add(p => p.ButtonValueId, 2)
                .Add(p => p.OnClicked, v => clicked = v));
            Assert.Equal("Two", Active(cut));

            // Clicking "Three" must report its ValueId 3 and move the highlight off "Two".
            cut.FindAll("button").Single(b => b.TextContent == "Three").Click();
            Assert.Equal(3, clicked);
            Assert.Equal("Three", Active(cut));
        }

        [Fact]
        public void MultipleButtonSelectorBindsTheClickedValueAndReportsIt()
        {
            int bound = 1, clicked = 0;
            // Bind supplies BindingValue together with a change callback, so a click must write
            // the new value back into bound, as a parent's two-way binding would.
            var cut = Render<MultipleButtonSelector>(ps => ps
                .Add(p => p.ButtonList, Choices())
                .Bind(p => p.BindingValue, bound, v => bound = v)
                .Add(p => p.OnClicked, v => clicked = v));
            Assert.Equal("One", Active(cut));

            // One click is expected to update the bound value and fire OnClicked with the same
            // Value, 2.
            cut.FindAll("button").Single(b => b.TextContent == "Two").Click();
            Assert.Equal(2, bound);
            Assert.Equal(2, clicked);
            Assert.Equal("Two", Active(cut));
        }

        [Fact]
        public void FloatRightShowsButtonsInReadingOrderAndPicksTheLowestWhenNoneIsChosen()
        {
            // bound starts at 0, which matches no choice, so the selector must fall back to the
            // lowest value, 1, and write it back.
            int bound = 0;
            var status = Render<StatusBarButton>(ps => ps
                .Add(p => p.ButtonList, Statuses())
                .Add(p => p.FloatRight, true));
            var selector = Render<MultipleButtonSelector>(ps => ps
                .Add(p => p.ButtonList, Choices())
                .Bind(p => p.BindingValue, bound, v => bound = v)
                .Add(p => p.FloatRight, true));

            // With FloatRight the buttons come in descending order 3, 2, 1, and each carries
            // float-right, so when floated they read 1, 2, 3 from left to right.
            foreach (var buttons in new[] { status.FindAll("button"), selector.FindAll("button") })
            {
                Assert.Equal(new[] { "Three", "Two", "One" }, buttons.Select(b => b.TextContent));
                Assert.All(buttons, b => Assert.Contains("float-right", b.ClassName));
            }
            // Neither component was given a chosen value, so both highlight "One", the lowest id.
            Assert.Equal("One", Active(status));
            Assert.Equal("One", Active(selector));
            Assert.Equal(1, bound);

            // Re-rendering with FloatRight still true must not add the class a second time; the
            // next render checks that it is removed when the flag turns false.
            status.Render(ps => ps.Add(p => p.FloatRight, true));
            Assert.All(status.FindAll("button"), b => Assert.Single(b.ClassList, c => c == "float-right"));
            status.Render(ps => ps.Add(p => p.FloatRight, false));
            Assert.All(status.FindAll("button"), b => Assert.DoesNotContain("float-right", b.ClassName));
        }

        [Fact]
        public void IsDisabledAndTheSelectorsEnabledDisableTheButtons()
        {
            // Setting the selector's Enabled to true is expected to disable its buttons, just as
            // IsDisabled does on the status row.
            var status = Render<StatusBarButton>(ps => ps
                .Add(p => p.ButtonList, Statuses())
                .Add(p => p.IsDisabled, true));
            var selector = Render<MultipleButtonSelector>(ps => ps
                .Add(p => p.ButtonList, Choices())
                .Add(p => p.Enabled, true));
            // Control case with default parameters, whose buttons must stay without the disabled
            // attribute.
            var open = Render<MultipleButtonSelector>(ps => ps.Add(p => p.ButtonList, Choices()));

            // Each disabled button needs both the HTML disabled attribute and the btn-disable
            // styling class.
            foreach (var button in status.FindAll("button").Concat(selector.FindAll("button")))
            {
                Assert.True(button.HasAttribute("disabled"));
                Assert.Contains("btn-disable", button.ClassName);
            }
            Assert.All(open.FindAll("button"), b => Assert.False(b.HasAttribute("disabled")));
        }
    }
}
