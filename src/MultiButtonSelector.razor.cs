/*
 * Renders a row of arrow-shaped buttons, one per ButtonList entry, and keeps one selected integer
 * in two-way binding. BuildRenderTree writes a fixed style block and a div, then passes each
 * button to RenderButton. Each button gets a block of sequence numbers chosen by FloatRight,
 * Enabled and whether it is the active entry. A click goes through OnButtonClicked into the
 * BindingValue setter, which notifies the parent, and then on to OnClicked. The FloatRight setter
 * and OnInitialized both change the shared class strings that decide how every button looks.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using WebComponents.Shared;
using System.Linq;
using WebComponents.Models;

namespace WebComponents
{
	public class MultipleButtonSelector : ComponentBase
	{
		private const string StyleMarkup = "<style>\r\n    .btn { /* just for this demo. */\r\n        margin-top: 5px;\r\n    }\r\n\r\n    .btn-arrow-right,\r\n    .btn-arrow-left {\r\n        position: relative;\r\n        padding-left: 18px;\r\n        padding-right: 18px;\r\n    }\r\n\r\n    .btn-arrow-right {\r\n        padding-left: 36px;\r\n    }\r\n\r\n    .btn-arrow-left {\r\n        padding-right: 36px;\r\n    }\r\n\r\n        .btn-arrow-right:before,\r\n        .btn-arrow-right:after,\r\n        .btn-arrow-left:before,\r\n        .btn-arrow-left:after { /* make two squares (before and after), looking similar to the button */\r\n            content: \"\";\r\n            position: absolute;\r\n            top: 5px; /* move it down because of rounded corners */\r\n            width: 22px; /* same as height */\r\n            height: 22px; /* button_outer_height / sqrt(2) */\r\n            background: inherit; /* use parent background */\r\n            border: inherit; /* use parent border */\r\n            border-left-color: transparent; /* hide left border */\r\n            border-bottom-color: transparent; /* hide bottom border */\r\n            border-radius: 0px 4px 0px 0px; /* round arrow corner, the shorthand property doesn't accept \"inherit\" so it is set to 4px */\r\n            -webkit-border-radius: 0px 4px 0px 0px;\r\n            -moz-border-radius: 0px 4px 0px 0px;\r\n        }\r\n\r\n    .btn-arrow-right:before,\r\n    .btn-arrow-right:after {\r\n        transform: rotate(45deg); /* rotate right arrow squares 45 deg to point right */\r\n        -webkit-transform: rotate(45deg);\r\n        -moz-transform: rotate(45deg);\r\n        -o-transform: rotate(45deg);\r\n        -ms-transform: rotate(45deg);\r\n    }\r\n\r\n    .btn-arrow-left:before,\r\n    .btn-arrow-left:after {\r\n        transform: rotate(225deg); /* rotate left arrow squares 225 deg to point left */\r\n        -webkit-transform: rotate(225deg);\r\n        -moz-transform: rotate(225deg);\r\n        -o-transform: rotate(225deg);\r\n        -ms-transform: rotate(225deg);\r\n    }\r\n\r\n    .btn-arrow-right:before,\r\n    .btn-arrow-left:before { /* align the \"before\" square to the left */\r\n        left: -11px;\r\n    }\r\n\r\n    .btn-arrow-right:after,\r\n    .btn-arrow-left:after { /* align the \"after\" square to the right */\r\n        right: -11px;\r\n    }\r\n\r\n    .btn-arrow-right:after,\r\n    .btn-arrow-left:before { /* bring arrow pointers to front */\r\n        z-index: 1;\r\n    }\r\n\r\n    .btn-arrow-right:before,\r\n    .btn-arrow-left:after { /* hide arrow tails background */\r\n        background-color: white;\r\n    }\r\n\r\n    .btn-disable {\r\n        cursor: not-allowed;\r\n        pointer-events: none;\r\n    }\r\n</style>\r\n";

		/// <summary>
		/// Backing store for BindingValue. The FloatRight setter treats 0 as "nothing chosen" and
		/// replaces it.
		/// </summary>
		private int _value = 0;
		private bool BRight { get; set; }

		/// <summary>
		/// Class string for the button whose Value equals BindingValue; the next field is used for
		/// all the other buttons. FloatRight and OnInitialized append suffixes to both.
		/// </summary>
		private string ButtonActiveClass = "btn btn-warning btn-arrow-right";
		private string ButtonDefautClass = "btn btn-info btn-arrow-right";

		[Parameter]
		public bool FloatRight
		{
			get { return BRight; }
			set
			{
				BRight = value;
				// Each assignment drops the suffix first, so a parent passing true again does not
				// repeat it and false removes it.
				ButtonDefautClass = ButtonDefautClass.Replace(" float-right", "");
				ButtonActiveClass = ButtonActiveClass.Replace(" float-right", "");
				if (value)
				{
					ButtonDefautClass += " float-right";
					ButtonActiveClass += " float-right";
					if (Enabled && !ButtonActiveClass.Contains("btn-disable"))
					{
						ButtonActiveClass += " btn-disable";
						ButtonDefautClass += " btn-disable";
					}
					// With no selection yet, the smallest Value is picked. For values 3, 1 and 2,
					// BindingValue becomes 1 and the parent is notified. An empty ButtonList
					// leaves it at 0.
					if (BindingValue == 0)
					{
						var item = ButtonList.OrderBy(x => x.Value).FirstOrDefault();
						if (item != null)
							BindingValue = item.Value;
					}
				}
			}
		}

		[Parameter]
		public List<MultipleButtonSelectModel> ButtonList { get; set; } = new List<MultipleButtonSelectModel>();

		[Parameter]
		public int BindingValue
		{
			get
			{
				return _value;
			}

			set
			{
				// Equal values return early, so BindingValueChanged fires only on a real change.
				// The callback is started without being awaited.
				if (_value == value) { return; }
				_value = value;
				BindingValueChanged.InvokeAsync(value);
			}
		}

		[Parameter]
		public EventCallback<int> BindingValueChanged { get; set; }

		[Parameter]
		public Action<int> OnClicked { get; set; }

		[Parameter]
		public bool Enabled { get; set; } = false;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, StyleMarkup);
			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "style", "width:100%; background-color:white;margin-bottom:5px;");
			builder.AddMarkupContent(3, "\r\n");

			// Floated buttons stack from the right, with the first one rightmost, so sorting in
			// descending order makes them read ascending from left to right. Values 1, 2, 3 are
			// emitted as 3, 2, 1 and display as 1, 2, 3. Without FloatRight the list order is
			// kept.
			List<MultipleButtonSelectModel> buttons = FloatRight
				? ButtonList.OrderByDescending(o => o.Value).ToList()
				: ButtonList;
			string buttonStyle = FloatRight ? "color:white;margin-left:3px;" : "color:white;";
			// Each button takes nine sequence numbers, from sequence to sequence+8, and each of
			// the four Enabled/active cases gets its own block. The diff therefore never matches a
			// button against one built for another case. With FloatRight off and Enabled on, an
			// active button uses 40 to 48 and an inactive one 49 to 57. The other two cases use 58
			// to 66 and 67 to 75. With FloatRight on, the same blocks start at 4 and end at 39,
			// below the closing 80.
			int baseSequence = FloatRight ? 4 : 40;

			foreach (var item in buttons)
			{
				bool active = BindingValue == item.Value;
				string cssClass = active ? ButtonActiveClass : ButtonDefautClass;
				int offset = Enabled ? (active ? 0 : 9) : (active ? 18 : 27);
				RenderButton(builder, baseSequence + offset, item, cssClass, buttonStyle, Enabled);
			}

			builder.AddMarkupContent(80, "\r\n");
			builder.CloseElement();
		}

		/// <summary>
		/// Writes the disabled attribute only when the last argument is true, and the caller passes
		/// Enabled there. The click lambda captures item, so each button reports its own Value.
		/// </summary>
		private void RenderButton(RenderTreeBuilder builder, int sequence, MultipleButtonSelectModel item, string cssClass, string buttonStyle, bool disabled)
		{
			builder.AddContent(sequence, "                    ");
			builder.OpenElement(sequence + 1, "button");
			builder.AddAttribute(sequence + 2, "type", "button");
			builder.AddAttribute(sequence + 3, "class", cssClass);
			builder.AddAttribute(sequence + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClicked(item.Value)));
			builder.AddAttribute(sequence + 5, "style", buttonStyle);
			if (disabled)
			{
				builder.AddAttribute(sequence + 6, "disabled", true);
			}
			builder.AddContent(sequence + 7, item.Text);
			builder.CloseElement();
			builder.AddMarkupContent(sequence + 8, "\r\n");
		}

		/// <summary>
		/// Parameters are already set at this point, so Enabled is read at its initial value. A
		/// later change to Enabled on its own does not touch the class strings.
		/// </summary>
		protected override void OnInitialized()
		{
			if (Enabled)
			{
				ButtonActiveClass += " btn-disable";
				ButtonDefautClass += " btn-disable";
			}
			base.OnInitialized();
		}

		private void OnButtonClicked(int value)
		{
			// BindingValue is set first, then OnClicked runs on every click, even when the clicked
			// button was already selected.
			BindingValue = value;
			OnClicked?.Invoke(value);
		}

	}
}
