/*
 * Checks that a toolbar item's displayed text is, or is not, an expected string. The recording
 * constructor stores the text and maps ControlName to the toolbar item wrapper; the parameterless
 * one sets neither. Verify reads the live item's Text and compares it exactly. ToCode emits the
 * same check as code, and GetQuickTasks offers the item-text quick task for editing.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadToolBar;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// RadToolBar Item verification
    /// </summary>
    [Serializable]
    [DataContract (Name = "ToolBarItemTextVerificationDescriptor")]
    public class ToolBarItemTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Members & constructors

        /// <summary>
        /// Expected text; it is exposed and serialized through ItemText.
        /// </summary>
        private string text;

        public ToolBarItemTextVerificationDescriptor()
        {
        }

        public ToolBarItemTextVerificationDescriptor(Element item, string text)
            : base("RadToolBarItem", item)
        {
            this.text = text;
            // This mapping lets Verify and the generated code treat the target as the toolbar item
            // wrapper.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItemHtmlControl));
        }

        #endregion

        #region Properties

        [DataMember(Name = "ItemText")]
        [Description("Get or set the text of the item to validate.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven()]
        [Category("Behavior")]
        public string ItemText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Verification information
        /// </summary>
        protected override string Description
        {
            // Example: IsNot with "Save" gives "text is not 'Save' ".
            get { return string.Format("text {0} '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemText); }
        }

        /// <summary>
        /// Executes action verification
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadToolBarItemHtmlControl m_control = ControlElement.As<RadToolBarItemHtmlControl>();

            string actualValue = m_control.Text;

            // Is fails when the texts differ and IsNot fails when they are equal. The string ==
            // operator compares ordinally and is case-sensitive, so "save" and "Save" count as
            // different.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actualValue != ItemText : actualValue == ItemText)
            {
                // For IsNot, the report shows the expected value with "not " in front. For
                // example, "not Save" is reported when the actual text is also "Save".
                string expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? ItemText : "not " + ItemText;
                throw new
                    ArtOfTest.WebAii.Design.Exceptions.
                    VerificationException(targetBrowser, this, "ToolBar item text verification failed", expectedValue, actualValue);
            }
        }

        /// <summary>
        /// Write the code representation of the descriptor
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Verification failed string format
            string vfailed = "ToolBar item text verification failed";

            // The failure text is the same message Verify throws, and the final flag is true for
            // Is.
            ToCode(vfailed, typeof(RadToolBarItemHtmlControl), "Text", ItemText, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// QuickTasks for editing control verification information
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Offers only the item-text quick task.
            return new IQuickTask[]
                       {
                           new ItemTextQuickTask()
                       };
        }

        #endregion
    }
}
