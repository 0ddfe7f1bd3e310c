/*
 * Lets the recorder recognise a diagram settings pane by the XAML tag base settingspane and nest
 * it under DiagramTranslator. The translator records no actions, because TranslateCommand declines
 * every command. GetVerifications returns an empty array, so it offers no verifications either,
 * and the translator serves only to locate the pane.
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
    ///   Translator for <see cref="Telerik.WebAii.Controls.Xaml.ISettingsPane">SettingsPane</see> control.
    /// </summary>
    public class SettingsPaneTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Locator cache, filled lazily by Locators.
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
                // Built on first read; each later read returns this same array.
                if (this.findExpressions == null)
                {
                    var xamlTagBase = new XamlFindExpression("XamlTagBase=settingspane");
                    this.findExpressions = new[] { xamlTagBase };
                }
                return this.findExpressions;
            }
        }

        /// <summary>Gets the type of the supported control.</summary>
        public override Type ControlType
        {
            get { return typeof(ISettingsPane); }
        }

        public override string Name
        {
            get { return "SettingsPane"; }
        }
        /// <summary>
        /// Each read yields a new array naming DiagramTranslator as the parent.
        /// </summary>
        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(DiagramTranslator) }; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// An empty array: no verification types are offered for this pane.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
            };
        }

        /// <summary>
        /// The descriptor is set to null and false is returned for any command.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
