using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    using System;

    /// <summary>
    /// Represents a command that changes the UnderlineDecoration of Selection in a <see cref="RadRichTextBox"/>.
    /// </summary>
    public class ChangeUnderlineDecorationCommand : RichTextBoxCommandBase
    {
        IUnderlineUIDecorationProvider lastValue;

        /// <summary>
        /// Occurs when the <see cref="Span.UnderlineDecorationProperty"/> property of the selection changes.
        /// </summary>
        public event EventHandler<StylePropertyChangedEventArgs<IUnderlineUIDecorationProvider>> UnderlineChanged;

        /// <summary>
        /// Initializes a new instance of the ChangeUnderlineDecorationCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public ChangeUnderlineDecorationCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override void ExecuteOverride(object parameter)
        {
            IUnderlineUIDecorationProvider underline = null;

            if (parameter is IUnderlineUIDecorationProvider)
            {
                //Keeping the reference to the passed value is dangerous. The passed in value may be a "Local Value" of a Xaml item from the UI.
                //This can cause the application to break. DO NOT keep the reference to such values!
                underline = parameter as IUnderlineUIDecorationProvider;
            }
            else if (parameter is string)
            {
                // The cast throws if the converter returns an object that is not an
                // IUnderlineUIDecorationProvider.
                underline = (IUnderlineUIDecorationProvider)new DecorationUIConverter().ConvertFromString(parameter as string);
            }
            else if (parameter is System.Windows.FrameworkElement)
            {
                // Convert.ToString turns a null Tag into an empty string, so the check below skips
                // it.
                string controlTag = Convert.ToString(((System.Windows.FrameworkElement)parameter).Tag);
                if (!string.IsNullOrEmpty(controlTag))
                {
                    underline = (IUnderlineUIDecorationProvider)new DecorationUIConverter().ConvertFromString(controlTag);
                }
            }

            if (underline != null)
            {
                this.AssociatedRichTextBox.ChangeUnderlineDecoration(underline);
            }
        }

        protected override void UpdateSpanStyle()
        {
            var spanStyle = this.GetCurrentSpanStyle();

            IUnderlineUIDecorationProvider newValue = spanStyle.UnderlineDecoration;

            // Providers are compared by reference. Any change to the underline raises the event,
            // and a default value is not turned into null here.
            if (this.lastValue != newValue)
            {
                this.OnUnderlineChanged(new StylePropertyChangedEventArgs<IUnderlineUIDecorationProvider>(this.lastValue, newValue));

                this.lastValue = newValue;
            }
        }

        /// <summary>
        /// Raises the <see cref="UnderlineChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="StylePropertyChangedEventArgs&lt;UnderlineDecoration&gt;"/> instance containing the event data.</param>
        protected virtual void OnUnderlineChanged(StylePropertyChangedEventArgs<IUnderlineUIDecorationProvider> e)
        {
            if (this.UnderlineChanged != null)
            {
                this.UnderlineChanged(this, e);
            }
        }
    }
}
