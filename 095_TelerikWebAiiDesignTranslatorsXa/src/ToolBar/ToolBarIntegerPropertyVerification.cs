/*
 * Checks one of four whole-number properties of a toolbar: its item count, band, band index or
 * overflow item count. Each description text maps to a property path, and GetValueByProperty reads
 * the live value for that path from the element cast to IRadToolBar. "item count" is the default
 * description. GetQuickTasks offers four quick task types.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    [Sentence("ToolBar Number","{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    [DataContract(Name = "RadToolBarIntegerPropertyVerification")]
    public class ToolBarIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public ToolBarIntegerPropertyVerification() : base("radtoolbar", typeof(IRadToolBar)) { }

        public ToolBarIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtoolbar", element, value, typeof(IRadToolBar), propertyName, propertyDescription) { }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemCountQuickTask(), new BandQuickTask(), new BandIndexQuickTask(), new OverflowItemCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each value here must equal a case label in GetValueByProperty; a path added here
            // without a matching case throws when it is read.
            this.DescriptionPropertyReference["item count"] = "Items.Count";
            this.DescriptionPropertyReference["band"] = "Band";
            this.DescriptionPropertyReference["band index"] = "BandIndex";
            this.DescriptionPropertyReference["overflow item count"] = "OverflowItems.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default must be one of the keys above, here the item count.
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        protected override object GetValueByProperty(string name)
        {
            IRadToolBar toolBar= base.ControlElement.CastAs<IRadToolBar>();

            switch (name)
            {
                case "Items.Count":
                    return toolBar.Items.Count;
                case "Band":
                    return toolBar.Band;
                case "BandIndex":
                    return toolBar.BandIndex;
                case "OverflowItems.Count":
                    return toolBar.OverflowItems.Count;
                // Unknown paths throw and name the path; for example, "Items.Length" gives a
                // message ending in "Property: [Items.Length]."
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
    }
}
