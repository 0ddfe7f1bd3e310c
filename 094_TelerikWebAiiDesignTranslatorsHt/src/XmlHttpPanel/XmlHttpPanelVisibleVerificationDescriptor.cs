using System;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    /// <summary>
    /// Verification step that checks whether the panel is or is not visible. The expectation is
    /// held only in IsOrIsNot.
    /// </summary>
    [Serializable]
    [DataContract(Name = "XmlHttpPanelVisibleVerificationDescriptor")]
    public class XmlHttpPanelVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xmlHttpPanel">The xmlHttpPanel element to apply the verification on.</param>
        /// <param name="state">The state the verification will use.</param>
        public XmlHttpPanelVisibleVerificationDescriptor(Element xmlHttpPanel, bool state)
            : base(xmlHttpPanel)
        {
            // true maps to Is and false maps to IsNot, so the recorded visibility becomes the
            // expectation.
            IsOrIsNot = (state) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Do not use. Used by the Add-on engine to create instances of this descriptor.
        /// </summary>
        public XmlHttpPanelVisibleVerificationDescriptor()
        {
        }
        #endregion Constructors

        #region Overrides (6)

        /// <summary>
        /// Returns a description of the value being verified.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "XmlHttpPanel visible state";
                }
                else
                {
                    // Example: IsNot gives "XmlHttpPanel is not visible."
                    return string.Format("XmlHttpPanel {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
            }
        }

        /// <summary>
        /// Returns the message that will be used explaining the failure of the verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return "XmlHttpPanelcontrol visible verification failed!"; }
        }

        /// <summary>
        /// Returns a list of QuickTasks for this descriptor.
        /// </summary>
        /// <returns>The list of QuickTasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new XmlHttpPanelVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts the xmlHttpPanel visible state info 
        /// </summary>
        /// <param name="targetHost">The AUT.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stored as a bool under "Visible". Verify reads it back with the same key and type.
            dataStore.Add("Visible", ControlElement.As<RadXmlHttpPanel>().Visible);
        }

        /// <summary>
        /// Verifies the xmlHttpPanel visible state.
        /// </summary>
        /// <param name="dataStore">The data store that contains the current xmlHttpPanel visible state.</param>
        /// <returns>VerificationResult.Pass or VerificationResult.Fail</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualBool = dataStore.GetValue<bool>("Visible");
            // Is means the panel is expected to be visible. IsNot means it is expected to be
            // hidden.
            bool expectedBool = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualBool, expectedBool);
        }

        /// <summary>
        /// Generates executable code representing this descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode(typeof(RadXmlHttpPanel), "Visible");
        }
        #endregion Overrides
    }
}
