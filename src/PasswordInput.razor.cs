/*
 * Renders a password input only while Enabled is true, binds its text both ways, and runs a script
 * setup each time the input appears.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System;
using System.IO;
using System.Threading.Tasks;
using WebComponents.Shared;
using WebComponents.Models;

namespace WebComponents
{
	/// <summary>
	/// Password text box with a random id; the textBoxComponent script applies MaxLength after each
	/// render that brings the box in.
	/// </summary>
	public class PasswordInput : ComponentBase
	{
		[Inject]
		private IJSRuntime JSRuntime { get; set; }

		private string _value;

		private string style = "";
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
				if (string.IsNullOrEmpty(value))
				{
					style = "width:100%;";
				}
			}
		}

		[Parameter]
		public int MaxLength { get; set; } = 255;

		[Parameter]
		public string PlaceHolder { get; set; }

		[Parameter]
		public bool Enabled { get; set; } = true;

		private string Id { get; set; }

		private bool initialized;

		[Parameter]
		public string BindingValue
		{
			get
			{
				return _value;
			}

			set
			{
				// Equal strings return early, so the parent is notified only on a change; the
				// callback is not awaited.
				if (_value == value) { return; }
				_value = value;
				BindingValueChanged.InvokeAsync(value);
			}
		}

		[Parameter]
		public EventCallback<string> BindingValueChanged { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			if (Enabled)
			{
				builder.AddContent(0, "    ");
				builder.OpenElement(1, "input");
				builder.AddAttribute(2, "id", Id);
				builder.AddAttribute(3, "type", "password");
				builder.AddAttribute(4, "class", "form-control form-control-sm " + CssClass);
				builder.AddAttribute(5, "placeholder", PlaceHolder);
				builder.AddAttribute(6, "value", BindConverter.FormatValue(BindingValue));
				// The binder updates BindingValue on the change event. SetUpdatesAttributeName
				// tells the renderer that this event rewrites value, so the diff keeps the typed
				// text in step.
				builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, newValue => BindingValue = newValue, BindingValue));
				builder.SetUpdatesAttributeName("value");
				builder.CloseElement();
				builder.AddMarkupContent(8, "\r\n");
			}
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
			// Set once before the first render, so the input and the script call share one id.
			Id = "Password_" + Common.RandomString(20, true);
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			await base.OnAfterRenderAsync(firstRender);
			if (!initialized)
			{
				if(Enabled)
				{
					var dotNetReference = DotNetObjectReference.Create(this);
					await JSRuntime.InvokeVoidAsync("textBoxComponent.init", Id, MaxLength);
				}
				
			}
			// Tracking the last Enabled value makes the script run again each time the input
			// reappears. For Enabled true, false, true across three renders, init runs on the
			// first and third.
			initialized = Enabled;
		}
	}
}
