/*
 * Checks how many child items a RadMenu item has by comparing the live Items.Count with ItemsCount
 * under the Is/IsNot choice. Verify runs the check against the browser and throws a
 * VerificationException on mismatch. ToCode first writes the step comment, then hands the property
 * path and expected value to the shared Is/IsNot code builder, which emits an assertion or a wait.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// Verification description for Item control.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuItemChildrenCountVerificationDescriptor")]
    public class MenuItemChildrenCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2)

        /// <summary>
        /// Constructor for wizard.
        /// </summary>
        public MenuItemChildrenCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor for Menu Item control verification.
        /// </summary>
        /// <param name="node">Menu item element.</param>
        /// <param name="count">Children items expected count.</param>
        /// <param name="text">The Item text.</param>
        public MenuItemChildrenCountVerificationDescriptor(Element node, int count, string text)
            : base("RadMenuItem", node)
        {
            this.count = count;
            itemText = text;
            // The type is keyed by ControlName, which is still the namespace name "RadMenu" under
            // which the element was stored in Targets. "RadMenuItem" only becomes the custom
            // prefix shown in descriptions.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItemHtmlControl));
        }

        #endregion Constructors 

        #region Properties (3)

        /// <summary>
        /// Gets or sets the item text.
        /// </summary>
        [DataDriven]
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataMember(Name = "ItemText")]
        [Description("The item text.")]
        public string ItemText
        {
            get
            {
                return itemText;
            }
            set
            {
                itemText = value;
                OnPropertyChanged("ItemText");
            }
        }

        /// <summary>
        /// Gets or sets the expected count of the child items.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "ItemsCount")]
        [DataDriven]
        [Description("The child items count.")]
        public int ItemsCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: ItemText "File" with Is and 3 gives "item 'File' children's count is 3
                // ", with a trailing space.
                return String.Format("item '{0}' children's count {1} {2} ", ItemText,
                   (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"), ItemsCount);
            }
        }

        string itemText;

        int count;

        #endregion Properties 

        #region Methods (3)

        /// <summary>
        /// Performs the verification of the Item control.
        /// </summary>
        /// <param name="targetBrowser">Browser to be used for verification.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadMenuItemHtmlControl item = ControlElement.As<RadMenuItemHtmlControl>();
            int actualCount = item.Items.Count;

            // For Is the check passes only when the counts are equal, and for IsNot only when they
            // differ. For example, expected 3 and actual 2 passes IsNot and fails Is.
            bool condition = IsOrIsNot == SimpleBooleanLogic.Is ?
                actualCount == ItemsCount : actualCount != ItemsCount;

            if (!condition)
            {
                string description =
                    String.Format("Menu item '{0}' children count verification failed", ItemText);
                // The expected side reads "3" for Is or "not 3" for IsNot, and the actual count is
                // passed as text.
                string expectedText = IsOrIsNot == SimpleBooleanLogic.Is ? ItemsCount.ToString() : "not " + ItemsCount;
                throw new VerificationException(targetBrowser, this, description, expectedText, actualCount.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            string message = "Menu child items count verification failed";
            // The int goes into the code snippet unquoted. A Verification step therefore emits
            // Assert.IsTrue on an expression like control.Items.Count == 3 (!= for IsNot), and a
            // Wait step waits on the same expression.
            ToCode(message, typeof(RadMenuItemHtmlControl), "Items.Count", ItemsCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuItemChildrenCount() };
        }

        #endregion Methods 
    }
}
