/*
 * Verifies a tree node's navigate URL as a string comparison step. NavigateUrlQuickTask creates it
 * from the URL and text read from the node at design time. At run time ExtractData stores the live
 * node's NavigateUrl under "NavigateUrl", and Verify compares it with the expected string bound
 * under that name, using CompareType. ToCode emits code that checks the same node property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Represents the navigate URL of the node that should be loaded on click.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView",
                                                         Name = "TreeNodeNavigateUrlVerificationDescriptor")]
    public class TreeNodeNavigateUrlVerificationDescriptor : Telerik.WebAii.Design.Translators.Html.Common.StringComparerVerificationDescriptor
    {
        #region fields

        /// <summary>
        /// This is the expected URL. It is read, bound and serialized through NavigateUrl.
        /// </summary>
        private string navigateUrl;
        private string text;

        #endregion
        #region constructors

        public TreeNodeNavigateUrlVerificationDescriptor()
        { }

        /// <summary>
        /// After the base receives the control name and element, the constructor maps ControlName
        /// to the tree node type. That mapping is what allows ExtractData to read the element as a
        /// tree node.
        /// </summary>
        public TreeNodeNavigateUrlVerificationDescriptor(Element item, string url, string text)
            :
            base("RadPanelBarItem", item)
        {
            navigateUrl = url;
            this.text = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTreeNode));
        }

        #endregion
        #region properties

        /// <summary>
        /// Gets or sets the text of the RadTreeNode the navigation will be executed from.
        /// </summary>
        [DataDriven]
        [ReadOnly(true)]
        [Category("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "NodeText")]
        [Description("Get or set the text of the node.")]
        public string NodeText
        {
            get
            {
                return text;
            }
            // NodeText only labels the step in messages. The URL comparison never reads it.
            set
            {
                text = value;
                OnPropertyChanged("NodeText");
            }
        }

        /// <summary>
        ///  Gets or sets the navigation URL of the RadTreeNode.
        /// </summary>
        [DataDriven]
        [Description("Get or set the navigate URL of the node.")]
        [SentenceParam("url",
            IsExtractedValue=true)]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "NavigateUrl")]
        [Category("Behavior")]
        public string NavigateUrl
        {
            get
            {
                return navigateUrl;
            }
            // The property name "NavigateUrl" is also the store key shared by ExtractData and
            // Verify.
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }

        #endregion
        #region overrides

        protected override string Description
        {
            get
            {
                // In action mode only the node text is shown. Otherwise the node text, CompareType
                // and the expected URL are listed.
                if (StepType == AutomationDescriptorType.Action)
                    return string.Format("'{0}' navigate URL", NodeText);

                return string.Format("'{0}' navigate URL '{1}' '{2}'.",
                    NodeText,
                    CompareType,
                    NavigateUrl);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The failure message names the node text and the comparison, but neither URL.
                return string.Format("{0}: '{1}' navigate URL '{2}' verification failed",
                    "RadTreeNode",
                    NodeText,
                    CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the URL from the live node when the step runs, not from the captured field.
            string url = ControlElement.As<RadTreeNode>().NavigateUrl;
            dataStore.Add("NavigateUrl", url);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("NavigateUrl");
            // The expected value is fetched through BindData using the NavigateUrl property name,
            // and compared with the extracted value under CompareType.
            string expected = BindData<string>("NavigateUrl");
            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Only the node property name is passed. The index descriptors also pass the name of
            // the bound value.
            ToCode(typeof(Telerik.WebAii.Controls.Html.RadTreeNode),
                "NavigateUrl");
        }

        /// <summary>
        /// Adds the Quick task for verifying the navigate URL.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers the single quick task that builds this descriptor from the node's current
            // URL.
            return new IQuickTask[] { new NavigateUrlQuickTask() };
        }

        #endregion
    }
}
