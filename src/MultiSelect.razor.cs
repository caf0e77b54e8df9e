/*
 * Wraps a multiple select element that a select2Component script drives, and binds it to a list of
 * integer ids. BuildRenderTree writes the options from DataSource. OnAfterRenderAsync sets up the
 * script on the first render and again whenever Enabled flips; when enabled, it also registers
 * Change as the script's select and unselect callback. Change turns the script's strings into
 * integers and assigns BindingValue. That setter pushes the list back to the script, notifies the
 * parent and rerenders. _values mirrors _value as strings for the select's value attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using WebComponents.Models;
using WebComponents.Shared;

namespace WebComponents
{
	public class MultiSelect : ComponentBase, IDisposable
	{
		[Parameter]
		public List<DropdownListModel> DataSource { get; set; } = new List<DropdownListModel>();

		[Inject]
		private IJSRuntime JSRuntime { get; set; }

		private string Id = "";

		private List<int> _value = new List<int>();

		/// <summary>
		/// Created once at the first setup and reused, so every later setup hands the script the
		/// same reference; Dispose releases it.
		/// </summary>
		private DotNetObjectReference<MultiSelect> dotNetReference;

		/// <summary>
		/// Enabled as last passed to the script. A change swaps the select element, which is then
		/// set up again.
		/// </summary>
		private bool renderedEnabled;

		public List<string> _values = new List<string>();

		[Parameter]
		public List<int> BindingValue
		{
			get
			{
				return _value;
			}

			set
			{
				// Compares list references, not contents. Assigning the same list instance again
				// is ignored, while a new list with equal items still goes through.
				if (_value == value) { return; }
				_value = value;
				_values = new List<string>();
				foreach (var item in _value)
				{
					_values.Add(item.ToString());
				}
				// The script call and the parent callback are started without awaiting, so the
				// order in which they finish is not fixed.
				JSRuntime.InvokeVoidAsync("select2Component.updateMultiSelectValues", Id, _value);
				BindingValueChanged.InvokeAsync(value);
				base.StateHasChanged();
			}
		}

		[Parameter]
		public EventCallback<List<int>> BindingValueChanged { get; set; }

		[Parameter]
		public string PlaceHolder { get; set; }

		[Parameter]
		public bool AllowClear { get; set; }

		private string css = "";
		[Parameter]
		public string CssClass
		{
			get
			{
				return css;
			}
			set
			{
				css = value;
				// A null or empty class falls back to MaxWidth. Until the first assignment, css
				// stays empty.
				if (string.IsNullOrEmpty(css))
				{
					css = "MaxWidth";
				}
			}
		}
		[Parameter]
		public bool Enabled { get; set; } = true;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(0, "<style>\r\n    .dropdownlistfont {\r\n        font-size: 12px;\r\n    }\r\n    .MaxWidth{\r\n        padding:0;\r\n        margin:0;\r\n        position:relative;\r\n    }\r\n</style>\r\n");
			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "select2-primary dropdownlistfont MaxWidth " + CssClass);
			builder.AddMarkupContent(3, "\r\n");

			// The select takes nineteen numbers from sequence: 4 to 22 when enabled and 23 to 41
			// when not. A change of Enabled therefore yields a new element rather than an edited
			// one.
			int sequence = Enabled ? 4 : 23;
			builder.AddContent(sequence, "        ");
			builder.OpenElement(sequence + 1, "select");
			builder.AddAttribute(sequence + 2, "id", Id);
			builder.AddAttribute(sequence + 3, "class", Enabled
				? "select2 multiselector form-control-sm dropdownlistfont"
				: "select2 form-control-sm dropdownlistfont");
			if (!Enabled)
			{
				builder.AddAttribute(sequence + 4, "disabled", true);
			}
			builder.AddAttribute(sequence + 5, "multiple", "multiple");
			builder.AddAttribute(sequence + 6, "style", "width:100%");
			builder.AddAttribute(sequence + 7, "data-dropdown-css-class", "select2-primary dropdownlistfont");
			builder.AddAttribute(sequence + 8, "value", BindConverter.FormatValue(_values.ToArray()));
			builder.AddMarkupContent(sequence + 9, "\r\n");

			foreach (var option in DataSource)
			{
				builder.AddContent(sequence + 10, "            ");
				builder.OpenElement(sequence + 11, "option");
				builder.AddAttribute(sequence + 12, "value", option.ValueId);
				builder.AddMarkupContent(sequence + 13, "\r\n");
				// Texts longer than 20 characters are cut to 20 plus an ellipsis, so a
				// 25-character text shows as 23 characters.
				string text = option.DisplayText.Length > 20
					? option.DisplayText.Substring(0, 20) + "..."
					: option.DisplayText;
				builder.AddContent(sequence + 14, text);
				builder.AddContent(sequence + 15, "            ");
				builder.CloseElement();
				builder.AddMarkupContent(sequence + 16, "\r\n");
			}

			builder.AddContent(sequence + 17, "        ");
			builder.CloseElement();
			builder.AddMarkupContent(sequence + 18, "\r\n");
			builder.CloseElement();
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Id = "multidropdownlist_" + Common.RandomString(20, true);
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			await base.OnAfterRenderAsync(firstRender);
			if (firstRender || Enabled != renderedEnabled)
			{
				renderedEnabled = Enabled;
				dotNetReference ??= DotNetObjectReference.Create(this);
				// Only the enabled select gets select and unselect handlers. The disabled one is
				// set up from BindingValue, which returns the same list as _value.
				if (Enabled)
				{
					await JSRuntime.InvokeVoidAsync("select2Component.initMultiSelect", Id, Enabled, PlaceHolder, _value);
					await JSRuntime.InvokeVoidAsync("select2Component.onSelect", Id, dotNetReference, "Change_SelectWithFilterBase");
					await JSRuntime.InvokeVoidAsync("select2Component.onUnselect", Id, dotNetReference, "Change_SelectWithFilterBase");
				}
				else
					await JSRuntime.InvokeVoidAsync("select2Component.initMultiSelect", Id, Enabled, PlaceHolder, BindingValue);
			}
		}

		public void Dispose()
		{
			dotNetReference?.Dispose();
		}

		/// <summary>
		/// The script calls this with the selected option values. Each string goes through
		/// Convert.ToInt32, so a value that is not an integer throws FormatException, and an empty
		/// array clears the selection. Both branches assign a new list, so the reference check in
		/// the setter always passes and the script and the parent are always told.
		/// </summary>
		[JSInvokable("Change_SelectWithFilterBase")]
		public void Change(string[] values)
		{
			if (values.Length != 0)
			{
				List<int> res = new List<int>();
				foreach (var item in values)
				{
					res.Add(Convert.ToInt32(item));
				}
				BindingValue = res;
			}
			else
			{
				BindingValue = new List<int>();
			}
			_values = new List<string>();
			foreach (var item in _value)
			{
				_values.Add(item.ToString());
			}
		}
	}
}
