/*
 * Verifies a string property of a grid view cell, either its Text or its tooltip text, against an
 * expected value using a comparison. The sentence word chosen by the user ("text" or "tooltip
 * text") is mapped to a property name, and "text" is the default when a sentence loads.
 * GetValueByProperty then reads the live value for the mapped name from the cell. GetQuickTasks
 * lists two quick tasks for this verification.
 */
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    [System.Serializable]
    [DataContract(Name = "RadGridViewCellStringPropertyVerification")]
    [Sentence("Cell Text", "{PropertyDescription}{Comparison}{Value}")]
    public class CellStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public CellStringPropertyVerification() : base("gridviewcell", typeof(IGridViewCell)) { }

        /// <summary>
        /// Both constructors pass the same tag string and IGridViewCell type, so a descriptor built
        /// either way targets the same kind of element.
        /// </summary>
        public CellStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("gridviewcell", element, value, typeof(IGridViewCell), propertyName, propertyDescription)
        { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new GridViewCellTextQuickTask(),
                new GridViewCellToolTipTextQuickTask()
            };
        }

        /// <summary>
        /// Keys are the words shown in the sentence; values are the names GetValueByProperty
        /// switches on, so a new key needs a matching case there or verification throws.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            DescriptionPropertyReference["text"] = "Text";
            DescriptionPropertyReference["tooltip text"] = "ToolTipText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        /// <summary>
        /// Example: the sentence word "tooltip text" maps to "ToolTipText"; if the cast cell is a
        /// Silverlight FrameworkElement its ToolTipText is returned, otherwise an empty string.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IGridViewCell ControlElementLocal = this.ControlElement.CastAs<IGridViewCell>();
            switch (name)
            {
                case "Text":
                    return ControlElementLocal.Text;
                case "ToolTipText":
                    if (ControlElementLocal is ArtOfTest.WebAii.Silverlight.FrameworkElement)
                    {
                        return (ControlElementLocal as ArtOfTest.WebAii.Silverlight.FrameworkElement).ToolTipText;
                    }
                    else return string.Empty;
            }
            // Any name without a case above, such as a mapping added without a matching case, ends
            // here.
            throw new System.InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
    }
}
