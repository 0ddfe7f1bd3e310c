using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verification descriptor, designed to verify whether a RadTreeList has scrolling enabled.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListScrollingVerification")]
    public class TreeListScrollingVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private bool staticHeadersEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListScrollingVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="treeList">The RadTreeList control element.</param>
        /// <param name="scrollingEnabled">Whether scrolling is enabled.</param>
        /// <param name="staticHeadersEnabled">Whether static headers are enabled.</param>
        public TreeListScrollingVerificationDescriptor(Element treeList,
            bool scrollingEnabled, bool staticHeadersEnabled) : base(treeList)
        {
            this.staticHeadersEnabled = staticHeadersEnabled;
            // The scrolling state is carried in IsOrIsNot, while static headers have their own
            // property.
            this.IsOrIsNot = scrollingEnabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListScrollingVerificationDescriptor"/> class.
        /// </summary>
        public TreeListScrollingVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Gets or sets whether static headers are enabled.
        /// </summary>
        /// <value><c>true</c> if [static headers enabled]; otherwise, <c>false</c>.</value>
        [PrimaryProperty]
        [Category("Behavior")]
        [Description("Whether static headers are enabled for the TreeList.")]
        [DataMember]
        public bool StaticHeadersEnabled
        {
            get { return staticHeadersEnabled; }
            set
            {
                staticHeadersEnabled = value;
                OnPropertyChanged("StaticHeadersEnabled");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                string special = (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                // When static headers are off this is empty, which leaves a double space in the
                // text, for example "Scrolling  is enabled.".
                string staticHeaders = (StaticHeadersEnabled) ? "with static headers" : string.Empty;
                return string.Format("Scrolling {0} {1} enabled.", staticHeaders, special);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                string special = (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                string staticHeaders = (StaticHeadersEnabled) ? "with static headers" : string.Empty;
                return string.Format("RadTreeList: 'Scrolling {0} {1} enabled' verification failed!", staticHeaders, special);
            }
        }

        /// <summary>
        /// Gets the quick tasks associated with this element.
        /// </summary>
        /// <returns>An array of quick tasks to associate with this element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TreeListScrollingQuickTask() };
        }

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The host proxy.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();
            // Both values are always stored, because Verify reads both keys.
            dataStore.Add("ScrollingEnabled", radTreeList.IsScrollingEnabled);
            dataStore.Add("StaticHeadersEnabled", radTreeList.StaticHeadersEnabled);
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns>The verification result.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("ScrollingEnabled");
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;

            bool actualStaticHeadersEnabled = dataStore.GetValue<bool>("StaticHeadersEnabled");
            // The static header state is compared only when scrolling is actually on; with
            // scrolling off, a header mismatch is ignored and only the scrolling state is checked.
            if (actualStaticHeadersEnabled != StaticHeadersEnabled && actual)
            {
                return new VerificationResult(false,
                        string.Format("Static headers verification failed! \r\nExpected: '{0}', Actual: '{1}'.",
                        StaticHeadersEnabled.ToString(), actualStaticHeadersEnabled.ToString()));
            }

            // Reached when headers match or scrolling is off; it compares the actual scrolling
            // state with IsOrIsNot.
            return GenerateVerificationResult(actual, expected);
        }

        /// <summary>
        /// Converts information on this element to code for use in tests.
        /// </summary>
        public override void ToCode()
        {
            // Two checks are emitted, one per stored value, in the same order ExtractData reads
            // them.
            this.ToCode(typeof(RadTreeList), "StaticHeadersEnabled");
            this.ToCode(typeof(RadTreeList), "IsScrollingEnabled");
        }
    }
}
