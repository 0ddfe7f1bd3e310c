using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Forms;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Creates automation commands for translated controls during design or record
    /// </summary>
    public class ColorSelectorTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Privates Members
        private IFindExpression[] findExpressions;
        #endregion

        #region Overrides From Base
        /// <summary>
        /// Gets an array of locator strings used by this translator.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The locator array is built once on first use and the same array is returned
                // afterwards.
                if (findExpressions == null)
                    findExpressions = new IFindExpression[]{
                        new XamlFindExpression(new string[]{"XamlTagBase=radcolorselector"})};

                return findExpressions;
            }
        }

        /// <summary>
        /// Gets the Type of RadControl for the translator
        /// </summary>
        public override Type ControlType
        {
            get
            {
                // Located elements are cast to this interface.
                return typeof(IRadColorSelector);
            }
        }

        /// <summary>
        /// Gets a string indicating the name for the controls translator.
        /// </summary>
        public override string Name
        {
            // Display name of this translator.
            get { return "RadColorSelector"; }
        }

        /// <summary>
        /// Gets an array of types of other RadControlTranslators that this translator will be child of.
        /// This would typically return a RadControlTranslator or inherited Type.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // The selector is recognised only as a child of the color picker translator.
                return new Type[] { typeof(ColorPickerTranslator) };
            }
        }

        /// <summary>
        /// Gets array of verification types applicable for this translator.
        /// </summary>
        /// <returns>Array of verification types.</returns>
        public Type[] GetVerifications()
        {
            // The only verifications offered for the selector.
            return new Type[] 
            {
                typeof(ColorSelectorStringPropertyVerification),
                typeof(ColorSelectorVisibilityPropertyVerification)
            };
        }

        /// <summary>
        /// Handles the translation of a captured Silverlight command for the RadColorSelector translator.
        /// </summary>
        /// <param name="translatorLocatorElement">The Silverlight control element.</param>
        /// <param name="command">The captured processed command from debug/record.</param>
        /// <param name="recordedDescriptor">The translated action descriptor.</param>
        /// <returns>Translated action descriptor from captured command.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement
            , XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Returns false for every command, so actions inside the selector are left to child
            // translators such as the palette item.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
}
