/*
 * Recorded action that selects a ribbon tab by clicking it, both during playback and in generated
 * code. The constructor binds the action to a target under the "radribbontab" tag with the
 * IRadRibbonTab type and stores the item text. That text is serialized under the name "ItemText"
 * and feeds the description. Execute and ToCode both click the tab itself.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;  using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    /// <summary>
    /// The contract name "RadRibbonViewTabSelectAction" is what serialized data refers to, so
    /// renaming the class keeps existing data readable only while this name stays the same.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadRibbonViewTabSelectAction")]
    public class RibbonViewTabSelectAction : RadControlActionDescriptor
    {
        private string text;

        #region Constructors

        /// <summary>
        /// A serializer creates the object through this constructor, and it leaves the text null
        /// until ItemText is set.
        /// </summary>
        public RibbonViewTabSelectAction() { }//For XML Serialization

        public RibbonViewTabSelectAction(FrameworkElement target, string itemText)
            : base("radribbontab", typeof(IRadRibbonTab), target)
        {
            text = itemText;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The DataMember name fixes the stored key. ReadOnly(true) keeps the value from being
        /// edited in a property grid.
        /// </summary>
        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "ItemText")]
        [Description("The text of the item to select.")]
        public string ItemText { get { return text; } set { text = value; } }

        protected override string Description
        {
            get
            {
                // With an ItemText of Home, for example, this produces "item 'Home' select
                // action."; a null text gives "item '' select action.".
                return string.Format("item '{0}' select action.", ItemText);
            }
        }

        #endregion

        #region Methods

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // The tab element itself is clicked through the IRadRibbonTab cast. ItemText takes no
            // part in playback.
            ControlElement.CastAs<IRadRibbonTab>().Click();
        }

        public override void ToCode()
        {
            // This emits code that invokes Click on the target, matching what Execute does at
            // playback.
            ToCodeTargetInvokeMethod("Click");
        }
        #endregion
    }
}
