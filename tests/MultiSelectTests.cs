/*
 * Exercises MultiSelect, which wraps a select element driven by select2 through JavaScript
 * interop. The first test checks option-text truncation, the init call and its arguments, and the
 * select and unselect callbacks that name Change_SelectWithFilterBase. It then follows a reported
 * selection through Change into the bound list and back out through updateMultiSelectValues. The
 * second test checks that a disabled instance is initialised disabled and registers its callbacks
 * only after it is re-rendered enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using Microsoft.JSInterop;
using WebComponents.Models;
using Xunit;

namespace WebComponents.Tests
{
    public class MultiSelectTests : BunitContext
    {
        /// <summary>
        /// The second label has 24 characters, so it is rendered as its first 20 characters plus an
        /// ellipsis.
        /// </summary>
        private readonly List<DropdownListModel> items = new List<DropdownListModel>
        {
            new DropdownListModel { ValueId = 1, DisplayText = "One" },
            new DropdownListModel { ValueId = 2, DisplayText = "A text of twenty-five ch" },
            new DropdownListModel { ValueId = 3, DisplayText = "Three" },
        };

        public MultiSelectTests()
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        /// <summary>
        /// Renders with the fixed items and placeholder; Bind passes initial as BindingValue and
        /// sends each change to changed.
        /// </summary>
        private IRenderedComponent<MultiSelect> RenderBound(List<int> initial, bool enabled, System.Action<List<int>> changed)
        {
            return Render<MultiSelect>(ps => ps
                .Add(p => p.DataSource, items)
                .Add(p => p.PlaceHolder, "Choose")
                .Add(p => p.Enabled, enabled)
                .Bind(p => p.BindingValue, initial, changed));
        }

        [Fact]
        public void InitsSelect2AndBindsWhatTheScriptReports()
        {
            List<int> bound = new List<int> { 2 };
            var cut = RenderBound(bound, true, v => bound = v);

            var select = cut.Find("select");
            Assert.Equal(new[] { "One", "A text of twenty-fiv...", "Three" }, cut.FindAll("option").Select(o => o.TextContent.Trim()));
            var init = JSInterop.VerifyInvoke("select2Component.initMultiSelect");
            // The first three init arguments are the select's id, the enabled flag and the
            // placeholder; the fourth is the bound list, so select2 starts with 2 selected.
            Assert.Equal(new object[] { select.Id, true, "Choose" }, init.Arguments.Take(3));
            Assert.Equal(new[] { 2 }, (List<int>)init.Arguments[3]);
            foreach (var name in new[] { "select2Component.onSelect", "select2Component.onUnselect" })
            {
                var call = JSInterop.VerifyInvoke(name);
                Assert.Equal(select.Id, call.Arguments[0]);
                // The second argument wraps this same component instance, so the script can call
                // the named method back on it.
                Assert.Same(cut.Instance, ((DotNetObjectReference<MultiSelect>)call.Arguments[1]).Value);
                Assert.Equal("Change_SelectWithFilterBase", call.Arguments[2]);
            }

            // Calls Change directly with ids as strings, as the script would; they must be parsed
            // into the ints 1 and 3 for the binding.
            cut.InvokeAsync(() => cut.Instance.Change(new[] { "1", "3" }));
            Assert.Equal(new[] { 1, 3 }, bound);
            // The value attribute takes the string form, and the int list is sent back to select2;
            // Last picks the most recent update call.
            Assert.Equal("[\"1\", \"3\"]", cut.Find("select").GetAttribute("value"));
            var update = JSInterop.Invocations["select2Component.updateMultiSelectValues"].Last();
            Assert.Equal(select.Id, update.Arguments[0]);
            Assert.Equal(new[] { 1, 3 }, (List<int>)update.Arguments[1]);

            // An empty selection must replace the bound list with an empty one rather than keep
            // the old values.
            cut.InvokeAsync(() => cut.Instance.Change(new string[0]));
            Assert.Empty(bound);
        }

        [Fact]
        public void DisabledSelectIsInitedDisabledWithoutChangeEventsUntilEnabled()
        {
            var cut = RenderBound(new List<int> { 1 }, false, v => { });

            Assert.True(cut.Find("select").HasAttribute("disabled"));
            // The second init argument is the enabled flag, here false.
            Assert.False((bool)JSInterop.VerifyInvoke("select2Component.initMultiSelect").Arguments[1]);
            JSInterop.VerifyNotInvoke("select2Component.onSelect");

            // Re-rendering with Enabled true must run init a second time, now enabled, and only
            // then register onSelect and onUnselect.
            cut.Render(ps => ps.Add(p => p.Enabled, true));
            Assert.True((bool)JSInterop.VerifyInvoke("select2Component.initMultiSelect", 2)[1].Arguments[1]);
            JSInterop.VerifyInvoke("select2Component.onSelect");
            JSInterop.VerifyInvoke("select2Component.onUnselect");
        }
    }
}
