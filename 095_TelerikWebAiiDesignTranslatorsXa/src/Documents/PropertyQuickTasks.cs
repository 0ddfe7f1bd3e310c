/*
 * Offers three quick tasks for a rich text box's string content: plain text, XAML and HTML. Each
 * Initialize reads the current content from the control and hands it to the base as the expected
 * value. GetTask then turns that value into a RichTextBoxStringPropertyVerification for the
 * property "Xaml", "Text" or "Html". Each label and property string must match the corresponding
 * entries in that verification.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents
{
    /// <summary>
    /// RichTextBoxStringPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class XamlQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // The uppercase label must equal the "XAML" key registered by the verification.
            get { return "XAML"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "Xaml" is the path that GetValueByProperty switches on, and the expected value is
            // the markup captured at initialization.
            return new RichTextBoxStringPropertyVerification
                (ControlElement, Value, "Xaml", PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Reads through the IFrameworkElement interface rather than through the element
            // variable; both refer to currentElement. The whole XAML string becomes the expected
            // value.
            string currValue = ((ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement)currentElement).CastAs<IRadRichTextBox>().Xaml;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// RichTextBoxStringPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class TextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // The lowercase label "text" is the map key, while the path passed below is "Text".
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RichTextBoxStringPropertyVerification
                (ControlElement, Value, "Text", PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // The plain text at initialization time becomes the default expected value.
            string currValue = ((ArtOfTest.WebAii.Controls.Xaml.IFrameworkElement)currentElement).CastAs<IRadRichTextBox>().Text;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// RichTextBoxStringPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class HtmlQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "HTML"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the captured HTML with the "Html" path.
            return new RichTextBoxStringPropertyVerification
                (ControlElement, Value, "Html", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Casts through the element variable directly; the result is the same Html string the
            // verification reads later.
            string currValue = element.CastAs<IRadRichTextBox>().Html;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }
}
