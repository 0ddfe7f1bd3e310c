/*
 * Integer verification for a single tree view item. "sub item count" maps to NodeElements.Count
 * and "item index" maps to ItemIndex; GetValueByProperty answers both, and one quick task is
 * offered for each. The default sentence parameter is "sub item count".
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
    [Sentence("TreeViewItem Number", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name="RadTreeViewItemIntegerPropertyVerification")]
    public class TreeViewItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type, leaving the element, value
        /// and property name unset.
        /// </summary>
        public TreeViewItemIntegerPropertyVerification() : base("radtreeviewitem", typeof(IRadTreeViewItem))
        {
        }
        
        public TreeViewItemIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtreeviewitem", element, value, typeof(IRadTreeViewItem), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The quick tasks are listed index first, then sub item count.
            return new IQuickTask[] { new ItemIndexQuickTask(), new SubItemCountQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Values must equal the case labels below exactly, or the read throws
            // InvalidOperationException.
            DescriptionPropertyReference["sub item count"] = "NodeElements.Count";
            DescriptionPropertyReference["item index"] = "ItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This matches the "sub item count" key, so the default lines up with
            // NodeElements.Count.
            DefaultSentenceLoadParameters["PropertyDescription"] = "sub item count";
        }

        protected override object GetValueByProperty(string name)
        {
            // Values are read from the live item on each call; for example, an item with four
            // entries in NodeElements gives 4.
            RadTreeViewItem treeViewItem = ControlElement.CastAs<RadTreeViewItem>();
            switch (name)
            {
                case "ItemIndex":
                    return treeViewItem.ItemIndex;
                case "NodeElements.Count":
                    return treeViewItem.NodeElements.Count;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
