/*
 * Captures a RadToolTip's text and offers it as a verification step. Initialize reads Text from
 * the live control and DisplayMessage shows it. GetTask builds a ToolTipTextVerificationDescriptor
 * expecting that text, so Initialize must run before the other two.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Represents a RadToolTip quick task.
    /// </summary>
    public class ToolTipTextQuickTask : RadControlQuickTask
    {
        #region Protected properties
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty text both give "text is empty.", so the prompt does not tell them
                // apart.
                if (!string.IsNullOrEmpty(text))
                {
                    return string.Format("text is '{0}'.", text);
                }
                return "text is empty.";
            }
        }
        #endregion

        #region RadControlQuickTask Abstract Method Implementation
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadToolTipHtmlControl toolTip = currentElement.As<RadToolTipHtmlControl>();
            text = toolTip.Text;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The captured text is passed as it is, including when it is null or empty.
            return new ToolTipTextVerificationDescriptor(ControlElement, text);
        }
        #endregion 
        #region Private fields

         private string text;
         
        #endregion

    }
}
