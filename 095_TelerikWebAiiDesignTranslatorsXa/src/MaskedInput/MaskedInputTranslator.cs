/*
 * Translator for Rad masked inputs during recording. Its locators match the base masked input tag
 * and four specific variants. TranslateCommand turns captured set-text commands and left clicks on
 * a matched element into the masked input actions, and hands other commands to the base
 * translator. It offers one verification type, the string property check.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedInput
{
    using System;
    using System.Windows.Forms;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Control locators and translations for the following control:
    /// - RadMaskedInput
    /// </summary>
    public class MaskedInputTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Member Vars

        /// <summary>
        /// Built lazily by Locators and reused on later reads.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region Translator overrides
        /// <summary>
        /// Specifies the ControlLocators for this translator.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Only the first read creates the expressions; later reads return the same array
                // instance.
                if (findExpressions == null)
                {
                    XamlFindExpression maskedInput = new XamlFindExpression("XamlTagBase=radmaskedinputbase");
                    XamlFindExpression maskedTextInput = new XamlFindExpression("XamlTagBase=radmaskedtextinput");
                    XamlFindExpression maskedNumericInput = new XamlFindExpression("XamlTagBase=radmaskednumericinput");
                    XamlFindExpression maskedCurrencyInput = new XamlFindExpression("XamlTagBase=radmaskedcurrencyinput");
                    XamlFindExpression maskedDateTimeInput = new XamlFindExpression("XamlTagBase=radmaskeddatetimeinput");

                    // Order: the base tag first, then the text, numeric, currency and date-time
                    // variants.
                    findExpressions = new XamlFindExpression[]{
                        maskedInput, maskedTextInput, maskedNumericInput, maskedCurrencyInput, maskedDateTimeInput};
                }

                return findExpressions;
            }
        }

        #endregion

        #region Verifications

        public Type[] GetVerifications()
        {
            // The only verification type this translator offers is the masked input string
            // property check.
            return new Type[] { typeof(MaskedInputStringPropertyVerification) };
        }

        #endregion

        #region Overrides
        public override Type ControlType
        {
            get
            {
                return typeof(IRadMaskedInput);
            }
        }

        public override string Name
        {
            get
            {
                return "RadMaskedInput";
            }
        }

        /// <summary>
        /// Override TranslateCommand so we can translate our own action types.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Set-text is tested first; any other command falls through to the click test.
            if (command.Type == XamlCapturedCommand.CommandKind.SetText)
            {
                // A fixed key press time of 10 is stored with the typed text; it can be changed
                // afterwards through the action's KeyPressTime property.
                recordedDescriptor = new MaskedInputSetTextAction(translatorLocatorElement, command.TypedText, 10);
                return true;
            }

            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // Records a left click with a fixed offset of 5 counted from the left; the
                // position is not taken from the command here.
                recordedDescriptor = new MaskedInputClickAction(translatorLocatorElement, 5, true);
                return true;
            }

            // Right clicks and other command kinds go to the base translator, which sets
            // recordedDescriptor and the return value.
            return base.TranslateCommand(translatorLocatorElement, command, out recordedDescriptor);
        }
        #endregion
    }
}
