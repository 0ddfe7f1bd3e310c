/*
 * Lets the recorder recognise diagram container shapes and attach a verification to them, while
 * recording no actions. Elements are matched by the XAML tag base raddiagramcontainershape and are
 * nested under DiagramTranslator through ParentLocators. GetVerifications offers
 * ContainerShapeDoublePropertyVerification as its single entry. TranslateCommand declines every
 * command it is given.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
    #region Usings

    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    /// <summary>
    ///   Translator for <see cref="Telerik.WebAii.Controls.Xaml.IRadDiagramContainerShape">RadDiagramContainerShape</see> control.
    /// </summary>
    public class RadDiagramContainerShapeTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Holds the cached locator array; it stays null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion
        #region Constructors and Destructors

        #endregion

        #region Properties

        /// <summary>
        ///   Gets an array that defines how to find a control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The array is created lazily on first access, and the same instance is returned
                // from then on.
                if (this.findExpressions == null)
                {
                    var xamlTagBase = new XamlFindExpression("XamlTagBase=raddiagramcontainershape");
                    this.findExpressions = new[] { xamlTagBase };
                }
                return this.findExpressions;
            }
        }

        /// <summary>Gets the type of the supported control.</summary>
        public override Type ControlType
        {
            get { return typeof(IRadDiagramContainerShape); }
        }

        public override string Name
        {
            get { return "RadDiagramContainerShape"; }
        }
        /// <summary>
        /// A fresh array naming DiagramTranslator as the parent is allocated on every read.
        /// </summary>
        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(DiagramTranslator) }; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Lists the verification types available once a container shape is found.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ContainerShapeDoublePropertyVerification) };
        }

        /// <summary>
        /// For any command this sets the descriptor to null and reports no translation.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
