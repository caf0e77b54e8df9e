/*
 * Shows a text value either as an editable textarea with two-way binding or, when Enabled is
 * false, as plain text in a div. Edits go through the BindingValue setter, which raises
 * BindingValueChanged only when the text changes. After rendering, a JavaScript function gets the
 * element's generated id, MaxLength and Rows to set up the textarea in the browser.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace WebComponents
{
    public class TextAreaInput : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Enabled)
            {
                builder.AddContent(0, "    ");
                builder.OpenElement(1, "textarea");
                builder.AddAttribute(2, "id", Id);
                builder.AddAttribute(3, "class", "form-control form-control-sm " + CssClass);
                builder.AddAttribute(4, "rows", "3");
                builder.AddAttribute(5, "placeholder", PlaceHolder);
                builder.AddAttribute(6, "value", BindConverter.FormatValue(BindingValue));
                // Bound to onchange, so the value updates when the textarea loses focus after an
                // edit, not on each keystroke. SetUpdatesAttributeName tells the renderer that
                // this browser event changes value.
                builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, newValue => BindingValue = newValue, BindingValue));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(8, "\r\n");
            }
            else
            {
                builder.AddContent(9, "    ");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", CssClass);
                builder.AddAttribute(12, "style", "padding:8px;");
                builder.AddContent(13, BindingValue);
                builder.CloseElement();
                builder.AddMarkupContent(14, "\r\n");
            }
        }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        private string _value;
        [Parameter]
        public string CssClass { get; set; }
        [Parameter]
        public string PlaceHolder { get; set; }
        [Parameter]
        public int MaxLength { get; set; } = 255;
        [Parameter]
        public bool Enabled { get; set; } = true;
        [Parameter]
        public int Rows { get; set; } = 4;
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
                // The equality check stops a parameter write of the same text from raising
                // BindingValueChanged again.
                if (_value == value)
                    return;

                _value = value;
                // The callback's task is not awaited, so the setter returns before the parent has
                // handled it.
                BindingValueChanged.InvokeAsync(value);
            }
        }
        [Parameter]
        public EventCallback<string> BindingValueChanged { get; set; }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // A random suffix gives each instance its own element id, which the script call uses
            // to find the textarea.
            Id = "textArea_" + Shared.Common.RandomString(20, true);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);
            // The script runs once for each new textarea: on the first render when enabled, and
            // again each time Enabled turns true.
            if (Enabled && !initialized)
            {
                DotNetObjectReference.Create(this);
                await this.JSRuntime.InvokeVoidAsync("textAreaComponent.init", Id, MaxLength,Rows);
            }
            initialized = Enabled;
        }
    }
}
