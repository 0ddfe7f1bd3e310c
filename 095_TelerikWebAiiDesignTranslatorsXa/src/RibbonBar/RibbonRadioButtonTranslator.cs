namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Buttons;
    /// <summary>
    /// A control translator for the RadRibbonRadioButton control.
    /// </summary>
    public class RibbonRadioButtonTranslator : RadioButtonTranslator, IVerificationProvider
    {
        #region Variables
        /// <summary>
        /// Separate from the base class field, because the base field is private and holds a
        /// different locator.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value representing the part of the associated control which identifies the control in the UI (e.g. when serializing the control in a Control Definition file).
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first read only; the hierarchy constraint is added before the array is
                // published.
                if (findExpressions == null)
                {
                    XamlFindExpression d = new XamlFindExpression(new string[] { "XamlTagBase=radribbonradiobutton" });
                    // Requires a strip panel ancestor at the "-1" hierarchy offset, which keeps
                    // plain radio buttons outside a ribbon from matching.
                    d.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression(new string[] { "XamlTagBase=strippanel" }), "-1"));
                    findExpressions = new XamlFindExpression[] { d };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override System.Type ControlType
        {
            get { return typeof(IRadRibbonRadioButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadRibbonRadioButton"; }
        }

        /// <summary>
        /// Gets a value representing the types of the translators providing capabilities for controls that may own the associated control in their Rendering Tree hierarchy.
        /// </summary>
        public override System.Type[] ParentLocators
        {
            get
            {
                // Only ribbon groups are offered as owners, unlike ribbon buttons, which may also
                // sit in the quick access toolbar.
                return new System.Type[] { typeof(RibbonGroupTranslator) };
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Records no action for this control.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned before returning, even when nothing is recorded.
            recordedDescriptor = null;
            // Returning false records nothing, which suppresses the click recording the base radio
            // button translator would otherwise do.
            return false;
        }

        /// <summary>
        /// Offers the ribbon radio button's own verifications.
        /// </summary>
        public System.Type[] GetVerifications()
        {
            return new System.Type[] { typeof(RibbonRadioButtonIsOrIsNotVerification), typeof(RibbonRadioButtonStringPropertyVerification) };
        }
        #endregion
    }
}
