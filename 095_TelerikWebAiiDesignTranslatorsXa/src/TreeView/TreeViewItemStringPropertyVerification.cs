/*
 * String verification of a tree view item's text. The single description "item text" maps to the
 * ItemText path, GetValueByProperty reads that path from the live item, and ItemTextQuickTask is
 * the only quick task. The Sentence template composes the property description, comparison and
 * value.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    [Serializable]
    [Sentence("TreeViewItem Text", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name="RadTreeViewItemStringPropertyVerification")]
    public class TreeViewItemStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type, leaving the element, value
        /// and property name unset.
        /// </summary>
        public TreeViewItemStringPropertyVerification() : base("radtreeviewitem", typeof(IRadTreeViewItem))
        {
        }
        
        public TreeViewItemStringPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtreeviewitem", element, value, typeof(IRadTreeViewItem), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemTextQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // "ItemText" must equal the case label in GetValueByProperty, because any other path
            // throws there.
            DescriptionPropertyReference["item text"] = "ItemText";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This is the same key as the map entry above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item text";
        }

        protected override object GetValueByProperty(string name)
        {
            // Returns the item's current ItemText, and any name other than "ItemText" throws with
            // that name in the message.
            IRadTreeViewItem treeViewItem = ControlElement.CastAs<IRadTreeViewItem>();
            switch (name)
            {
                case "ItemText":
                    return treeViewItem.ItemText;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
