/*
 * Checks TextAreaInput and PasswordInput under bUnit. When enabled, each renders an editor with a
 * generated id, calls a JavaScript init function with that id and its limits, and pushes typed
 * text back through two-way binding. When disabled, neither renders an editor or calls any script.
 */
using Bunit;
using Xunit;

namespace WebComponents.Tests
{
    public class InputTests : BunitContext
    {
        public InputTests()
        {
            // Loose mode lets the components' JavaScript calls return defaults instead of failing,
            // while every invocation is still recorded for verification.
            JSInterop.Mode = JSRuntimeMode.Loose;
        }

        [Fact]
        public void TextAreaInitsItsScriptAndBindsTheTypedText()
        {
            string bound = "old";
            var cut = Render<TextAreaInput>(ps => ps
                .Bind(p => p.BindingValue, bound, v => bound = v)
                .Add(p => p.MaxLength, 10)
                .Add(p => p.Rows, 6));
            // A second, unconfigured instance is rendered so the test can show that generated ids
            // differ between instances.
            var other = Render<TextAreaInput>();

            var textarea = cut.Find("textarea");
            Assert.StartsWith("textArea_", textarea.Id);
            Assert.NotEqual(textarea.Id, other.Find("textarea").Id);
            // The count 2 expects exactly two init calls, one per text area; the first belongs to
            // the configured one and passes its id, MaxLength 10 and Rows 6.
            var init = JSInterop.VerifyInvoke("textAreaComponent.init", 2)[0];
            Assert.Equal(new object[] { textarea.Id, 10, 6 }, init.Arguments);

            // Change raises the change event, which the binding is expected to carry back into
            // bound.
            textarea.Change("new text");
            Assert.Equal("new text", bound);
        }

        [Fact]
        public void PasswordInitsItsScriptAndBindsTheTypedText()
        {
            string bound = null;
            var cut = Render<PasswordInput>(ps => ps
                .Bind(p => p.BindingValue, bound, v => bound = v)
                .Add(p => p.MaxLength, 8));

            var input = cut.Find("input[type=password]");
            var init = JSInterop.VerifyInvoke("textBoxComponent.init");
            Assert.Equal(new object[] { input.Id, 8 }, init.Arguments);

            input.Change("secret");
            Assert.Equal("secret", bound);
        }

        [Fact]
        public void DisabledInputsRenderNoEditorAndCallNoScript()
        {
            var textArea = Render<TextAreaInput>(ps => ps
                .Add(p => p.BindingValue, "read only")
                .Add(p => p.Enabled, false));
            var password = Render<PasswordInput>(ps => ps
                .Add(p => p.BindingValue, "secret")
                .Add(p => p.Enabled, false));

            // The disabled text area shows its value as plain text in a div, while the disabled
            // password renders no nodes, so its value does not appear in the markup.
            Assert.Empty(textArea.FindAll("textarea"));
            Assert.Equal("read only", textArea.Find("div").TextContent);
            Assert.Empty(password.Nodes);
            Assert.Empty(JSInterop.Invocations);
        }
    }
}
