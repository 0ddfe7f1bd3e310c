/*
 * Compares one string property of a rich text box, namely its text, XAML or HTML, against an
 * expected value, using the comparison chosen in the step's sentence. Quick tasks from
 * GetQuickTasks supply the property path and label. InitializeDescriptionPropertyReference links
 * each label to its path, and GetValueByProperty reads the actual string for a path from the
 * control.
 */
using System;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents
{
    /// <summary>
    /// Files the step under "Rich Content", with the same three-part sentence of description,
    /// comparison and value as the statistics verification.
    /// </summary>
    [DataContract(Name = "RichTextBoxStringPropertyVerification"), Serializable]
    [Sentence("Rich Content", "{PropertyDescription}{Comparison}{Value}")]
    public class RichTextBoxStringPropertyVerification :
        RadControlStringPropertyVerificationDescriptor,
        IQuickTasks
    {
       public RichTextBoxStringPropertyVerification() :
            base("radrichtextbox", typeof(IRadRichTextBox))
        {
        }

        /// <summary>
        /// The propertyName argument must be "Text", "Xaml" or "Html", and propertyDescription
        /// should be the matching label.
        /// </summary>
        public RichTextBoxStringPropertyVerification(
            ArtOfTest.WebAii.Silverlight.FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base("radrichtextbox", element, value, typeof(IRadRichTextBox), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// IQuickTasks and Sentence attribute implementation
        /// to provide control specific quick tasks
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // Quick tasks are offered in the order text, XAML, HTML.
            return new IQuickTask[] { new TextQuickTask()
                , new XamlQuickTask()
                , new HtmlQuickTask()
            };
        }

        #region Helpers

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys must match each quick task's PropertyDescription exactly, including case:
            // "text" is lowercase, while "XAML" and "HTML" are uppercase.
            DescriptionPropertyReference["text"] = "Text";
            DescriptionPropertyReference["XAML"] = "Xaml";
            DescriptionPropertyReference["HTML"] = "Html";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Determines the property sentence defaults for 
            // this verification, event these defaults are acceptable
            // by base class, we may still need to mark the sentence
            // as IQuickTasks to allow additional user selection.
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "HTML";
            // Each line writes the same key, so "text" is the value left when this method ends.
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "XAML";
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "text";
        }

        protected override object GetValueByProperty(string name)
        {
            // The cast happens on each call, so the value read reflects the control at the time of
            // the check.
            IRadRichTextBox editor = ControlElement.CastAs<IRadRichTextBox>();

            switch (name)
            {
                case "Text":
                    return editor.Text;
                case "Xaml":
                    return editor.Xaml;
                case "Html":
                    return editor.Html;

                // Any other path, including a label such as "text" in place of "Text", raises
                // InvalidOperationException.
                default:
                    throw new
                        InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]."
                        );
            }
        }

        #endregion
    }
}
