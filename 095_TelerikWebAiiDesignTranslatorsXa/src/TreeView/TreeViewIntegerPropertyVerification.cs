/*
 * Integer verification of tree view node counts. Four user-facing descriptions map to four
 * property paths, each read by a matching case in GetValueByProperty, and four quick tasks are
 * offered. The default sentence parameter is "root node count". Adding a count means keeping a map
 * entry and a case label in step, because a path without a case throws.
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
    [Sentence("TreeView Node Count", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name="RadTreeViewIntegerPropertyVerification")]
    public class TreeViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The parameterless form sets only the key and control type.
        /// </summary>
        public TreeViewIntegerPropertyVerification() : base("radtreeview", typeof(IRadTreeView))
        {
        }
        
        public TreeViewIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) : base("radtreeview", element, value, typeof(IRadTreeView), propertyName, propertyDescription)
        {
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The four tasks are listed in the same order as the four descriptions in the map
            // below.
            return new IQuickTask[] { new RootItemCountQuickTask(), new RootSelectedItemCountQuickTask(), new AllItemCountQuickTask(), new AllSelectedItemCountQuickTask() };
        }

        #endregion

        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the texts shown to the user, and values are the exact path strings switched
            // on below. A typo in a value makes its read throw InvalidOperationException.
            DescriptionPropertyReference["root node count"] = "RootNodeElements.Count";
            DescriptionPropertyReference["root selected node count"] = "RootSelectedNodeElements.Count";
            DescriptionPropertyReference["all node count"] = "AllNodeElements.Count";
            DescriptionPropertyReference["all selected node count"] = "AllSelectedNodeElements.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // "root node count" is a key of the map above, so the default lines up with
            // RootNodeElements.Count.
            DefaultSentenceLoadParameters["PropertyDescription"] = "root node count";
        }

        protected override object GetValueByProperty(string name)
        {
            // Each case returns the Count of the like-named collection on the live tree view, cast
            // again on every call, and any other path throws.
            IRadTreeView treeView = ControlElement.CastAs<IRadTreeView>();
            switch (name)
            {
                case "RootNodeElements.Count":
                    return treeView.RootNodeElements.Count;
                case "RootSelectedNodeElements.Count":
                    return treeView.RootSelectedNodeElements.Count;
                case "AllNodeElements.Count":
                    return treeView.AllNodeElements.Count;
                case "AllSelectedNodeElements.Count":
                    return treeView.AllSelectedNodeElements.Count;
                default:
                    throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
            }
        }
    }
}
