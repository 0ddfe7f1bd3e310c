using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// The ComboBoxEnabledVerificationDescriptor is used to specify whether the desired combo should be enabled.<br/>
    /// The ComboBoxEnabledVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// // Add a verification/expectation that the 'People' combo box should be enabled.
    /// // Could make the below statement boolean state to false if we required the combo box to be disabled instead.
    /// Manager.Current.TargetedBrowsers[0].ActiveTab.Find.ByCustom&lt;RadComboBox&gt;("PeopleCombo").ValidateVerification();<br/><br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "ComboBoxEnabledVerificationDescriptor")]
    public class ComboBoxEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxEnabledVerificationDescriptor() { }

        /// <summary>
        /// Initializing the object constructor.
        /// </summary>
        /// <param name="combo">The combo that should be verified upon.</param>
        /// <param name="state">If true, the desired combo should be enabled.</param>
        public ComboBoxEnabledVerificationDescriptor(Element combo, bool state)
            : base(combo)
        {
            // A true state means the combo must be enabled, and false means it must be disabled.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Maps the control name to the combo wrapper so that As can resolve it when Verify
            // runs.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
        }
        #endregion

        #region Core Members Overrides

        protected override string Description
        {
            get
            {
                return string.Format("combo box {0} enabled", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Called by test to perform actual verification.
        /// </summary>
        /// <param name="targetBrowser">The Browser being targeted.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxHtmlControl combo = ControlElement.As<RadComboBoxHtmlControl>();

            // The state is read at verification time, not when the descriptor was recorded.
            bool isEnabled = combo.Enabled;
            bool expectedEnabled = IsOrIsNot == SimpleBooleanLogic.Is;

            //Pass or fail
            if (expectedEnabled != isEnabled)
            {
                throw new VerificationException(targetBrowser, this, "RadComboBox enabled verification failed",
                    expectedEnabled.ToString(), isEnabled.ToString());
            }

        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboEnabledQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMsg = "RadComboBox enabled verification failed";
            // The generated assertion checks Enabled against the same boolean that Verify uses.
            ToCode(errorMsg, typeof(RadComboBoxHtmlControl), "Enabled", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
