/*
 * Describes a serializable check of which items a grid's group panel shows. The items are held as
 * one string and compared whole with the panel control's GroupItems. A null or empty expected
 * string means the data is not grouped. In that case the IsOrIsNot choice is made read-only and
 * the description always says "is". SetReadOnly runs in the element-taking constructor and on
 * every GroupItems change, so the lock follows the current value.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable()]
    [DataContract(Name = "GroupPanelItemsVerificationDescriptor")]
    public class GroupPanelItemsVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private string panelItems;

        #endregion

        #region Constructors

        public GroupPanelItemsVerificationDescriptor(Element groupPanel, string items)
                :
                base("RadGridGroupPanel", groupPanel)
        {
            this.panelItems = items;

            // Must come after the field assignment, because SetReadOnly reads the items through
            // GroupItems.
            this.SetReadOnly();

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupPanelHtmlControl));
        }

        /// <summary>
        /// Does not call SetReadOnly, so the IsOrIsNot lock is set only once GroupItems is
        /// assigned.
        /// </summary>
        public GroupPanelItemsVerificationDescriptor() { }

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// RefreshProperties.All makes a property grid query every property again after a change,
        /// so the new read-only state of IsOrIsNot is shown.
        /// </summary>
        [DataMember(Name = "GroupItems")]
        [Category("Behavior")]
        [Description("The group panel items.")]
        [RefreshProperties(RefreshProperties.All)]
        [DataDriven]
        public string GroupItems
        {
            get
            {
                return this.panelItems;
            }

            set
            {
                this.panelItems = value;

                // Updates the lock before raising the change, so anything reacting to the
                // notification sees the new read-only state.
                this.SetReadOnly();

                this.OnPropertyChanged("GroupItems");
            }
        }

        protected override string Description
        {
            get
            {
                // Examples: empty items give "data is not grouped."; "Country" with IsNot gives
                // "data is not grouped by Country.".
                string groupByText = string.IsNullOrEmpty(this.GroupItems) ? "not grouped" : "grouped by " + this.GroupItems;

                return string.Format("data {0} {1}.",
                                     string.IsNullOrEmpty(this.GroupItems) ? "is" : this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                     groupByText);
            }

        }

        #endregion // Properties

        #region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupPanelItemsQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridGroupPanelHtmlControl groupPanel = this.ControlElement.As<RadGridGroupPanelHtmlControl>();

            string actualItems = groupPanel.GroupItems;

            // Compares the whole strings exactly, and IsNot reverses the test. A null expected
            // value does not equal an empty actual value.
            bool failed = this.IsOrIsNot == SimpleBooleanLogic.Is ? (this.GroupItems != actualItems) : (this.GroupItems == actualItems);

            if (failed)
            {

                // The message always says "grouped by", even under IsNot. The expected value adds
                // "not " for IsNot.
                string message = string.Format("RadGridGroupPanel: data is grouped by {0}.", this.GroupItems);

                string expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.GroupItems : "not " + this.GroupItems;

                throw new VerificationException(targetBrowser,
                                                this,
                                                message,
                                                expectedValue,
                                                actualItems);
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string message = string.Format("RadGridGroupPanel: data is grouped by {0}.", this.GroupItems);

            this.ToCode(message,
                               typeof(RadGridGroupPanelHtmlControl),
                               "GroupItems",
                               GroupItems,
                               IsOrIsNot == SimpleBooleanLogic.Is);
        }

        private void SetReadOnly()
        {
            // True, meaning read-only, exactly when GroupItems is null or empty.
            this.DynamicReadOnlyProperties["IsOrIsNot"] = string.IsNullOrEmpty(this.GroupItems);
        }

        #endregion //Methods
    }
}
