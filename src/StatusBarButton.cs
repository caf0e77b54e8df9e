/*
 * Renders a row of arrow-shaped buttons that act as a single-choice selector. Each ButtonList
 * entry becomes a button, and the one whose ValueId equals ButtonValueId gets the active class.
 * Clicking a button stores its ValueId, reports it through OnClicked and re-renders. FloatRight
 * and IsDisabled change the two class strings that every button uses, so the setter, OnInitialized
 * and rendering all share that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WebComponents
{
    public class StatusBarButton : ComponentBase
    {
        /// <summary>
        /// Emitted as raw markup on every render, so the arrow and btn-disable rules reach the page
        /// with the component. The arrows come from rotated pseudo-element squares. btn-disable
        /// turns off pointer events, which blocks clicks as well as showing the not-allowed cursor.
        /// </summary>
        private const string StyleMarkup = @"<style>
    .btn { /* just for this demo. */
        margin-top: 5px;
    }

    .btn-arrow-right,
    .btn-arrow-left {
        position: relative;
        padding-left: 18px;
        padding-right: 18px;
    }

    .btn-arrow-right {
        padding-left: 36px;
    }

    .btn-arrow-left {
        padding-right: 36px;
    }

        .btn-arrow-right:before,
        .btn-arrow-right:after,
        .btn-arrow-left:before,
        .btn-arrow-left:after { /* make two squares (before and after), looking similar to the button */
            content: """";
            position: absolute;
            top: 5px; /* move it down because of rounded corners */
            width: 22px; /* same as height */
            height: 22px; /* button_outer_height / sqrt(2) */
            background: inherit; /* use parent background */
            border: inherit; /* use parent border */
            border-left-color: transparent; /* hide left border */
            border-bottom-color: transparent; /* hide bottom border */
            border-radius: 0px 4px 0px 0px; /* round arrow corner, the shorthand property doesn't accept ""inherit"" so it is set to 4px */
            -webkit-border-radius: 0px 4px 0px 0px;
            -moz-border-radius: 0px 4px 0px 0px;
        }

    .btn-arrow-right:before,
    .btn-arrow-right:after {
        transform: rotate(45deg); /* rotate right arrow squares 45 deg to point right */
        -webkit-transform: rotate(45deg);
        -moz-transform: rotate(45deg);
        -o-transform: rotate(45deg);
        -ms-transform: rotate(45deg);
    }

    .btn-arrow-left:before,
    .btn-arrow-left:after {
        transform: rotate(225deg); /* rotate left arrow squares 225 deg to point left */
        -webkit-transform: rotate(225deg);
        -moz-transform: rotate(225deg);
        -o-transform: rotate(225deg);
        -ms-transform: rotate(225deg);
    }

    .btn-arrow-right:before,
    .btn-arrow-left:before { /* align the ""before"" square to the left */
        left: -11px;
    }

    .btn-arrow-right:after,
    .btn-arrow-left:after { /* align the ""after"" square to the right */
        right: -11px;
    }

    .btn-arrow-right:after,
    .btn-arrow-left:before { /* bring arrow pointers to front */
        z-index: 1;
    }

    .btn-arrow-right:before,
    .btn-arrow-left:after { /* hide arrow tails background */
        background-color: white;
    }

    .btn-disable {
        cursor: not-allowed;
        pointer-events: none;
    }
</style>
";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, StyleMarkup);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "width:100%; background-color:white;margin-bottom:5px;");
            builder.AddMarkupContent(3, "\r\n");
            // Floated buttons stack from the right edge with the first one rightmost, so the list
            // is emitted in descending ValueId order. For ValueIds 1, 2, 3 the markup order is 3,
            // 2, 1 and the screen shows 1 2 3 left to right. The margin-left keeps the buttons
            // apart once floated.
            if (FloatRight)
            {
                foreach (var item in ButtonList.OrderByDescending(o => o.ValueId).ToList())
                {
                    RenderButton(builder, item, "color:white;margin-left:3px;");
                }
            }
            else
            {
                // Without floating, buttons appear in the list's own order, unsorted.
                foreach (var item in ButtonList)
                {
                    RenderButton(builder, item, "color:white;");
                }
            }
            builder.AddMarkupContent(20, "\r\n");
            builder.CloseElement();
        }

        /// <summary>
        /// The sequence numbers are fixed constants, so every button in the loop reuses 10 to 18
        /// and the diff matches buttons by position.
        /// </summary>
        private void RenderButton(RenderTreeBuilder builder, Models.RadiobuttonListModel item, string style)
        {
            builder.AddContent(10, "                    ");
            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "type", "button");
            // If no item matches ButtonValueId, every button uses the default class.
            builder.AddAttribute(13, "class", ButtonValueId == item.ValueId ? ButtonActiveClass : ButtonDefautClass);
            // The lambda captures this iteration's item, so each button reports its own ValueId.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnButtonClicked(item.ValueId)));
            builder.AddAttribute(15, "style", style);
            if (IsDisabled)
            {
                builder.AddAttribute(16, "disabled", true);
            }
            builder.AddContent(17, item.DisplayText);
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n");
        }

        [Parameter]
        public bool FloatRight { get { return BRight; } 
            // Any earlier " float-right" is removed before appending, so the class strings don't
            // grow when the parameter is set repeatedly. Setting it to false leaves them without
            // the suffix.
            set 
            { 
                BRight = value;
                ButtonDefautClass = ButtonDefautClass.Replace(" float-right", "");
                ButtonActiveClass = ButtonActiveClass.Replace(" float-right", "");
                if (value)
                {
                    ButtonDefautClass += " float-right";
                    ButtonActiveClass += " float-right";
                    // The Contains check stops btn-disable from being appended a second time.
                    if (IsDisabled && !ButtonActiveClass.Contains("btn-disable"))
                    {
                        ButtonActiveClass += " btn-disable";
                        ButtonDefautClass += " btn-disable";
                    }
                    // Zero means nothing is selected, so the lowest ValueId becomes the selection:
                    // ValueIds 3, 1, 2 select 1. An empty list leaves it at 0.
                    if (ButtonValueId==0)
                    {
                        var firstItem = ButtonList.OrderBy(x => x.ValueId).FirstOrDefault();
                        if (firstItem != null)
                        {
                            ButtonValueId = firstItem.ValueId;
                        }
                    }
                }
            } 
        }
        [Parameter]
        public int ButtonValueId { get; set; } = 0;
        [Parameter]
        public Action<int> OnClicked { get; set; }
        [Parameter]
        public bool IsDisabled { get; set; } = false;
        [Parameter]
        public List<Models.RadiobuttonListModel> ButtonList { get; set; } = new List<Models.RadiobuttonListModel>();

        /// <summary>
        /// All buttons draw their class from these strings. FloatRight and OnInitialized append
        /// suffixes to them in place rather than rebuilding them.
        /// </summary>
        string ButtonActiveClass = "btn btn-warning btn-arrow-right";
        string ButtonDefautClass = "btn btn-info btn-arrow-right";

        bool BRight { get; set; } = false;

        /// <summary>
        /// Appends btn-disable to both class strings when IsDisabled is set at startup.
        /// </summary>
        protected override void OnInitialized()
        {
            if (IsDisabled)
            {
                ButtonActiveClass += " btn-disable";
                ButtonDefautClass += " btn-disable";
            }
            base.OnInitialized();
        }

        /// <summary>
        /// Proper way to sync both parent and child component is to use events to trigger and assign values down
        /// </summary>
        void OnButtonClicked(int value)
        {
            // The local value is set first so the re-render below highlights the clicked button.
            // OnClicked, when supplied, lets the parent learn the new value.
            ButtonValueId = value;
            if (OnClicked != null)
                OnClicked(value);
            StateHasChanged();
        }
    }
}
