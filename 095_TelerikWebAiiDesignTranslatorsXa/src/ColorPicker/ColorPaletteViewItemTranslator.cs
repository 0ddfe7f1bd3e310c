using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using System.Windows.Forms;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Creates automation commands for translated controls during design or record
    /// </summary>
    public class ColorPaletteViewItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
                // The array is built once on first use and reused afterwards.
                if (findExpressions == null)
                    findExpressions = new IFindExpression[]{
                        new XamlFindExpression(new string[]{"XamlTagBase=radcolorpaletteviewitem"})};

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
                return typeof(IRadColorPaletteViewItem);
            }
        }

        /// <summary>
        /// Gets a string indicating the name for the controls translator.
        /// </summary>
        public override string Name
        {
            // The name does not match the control type name; it is kept as it is.
            get { return "RadPaletteViewItem"; }
        }

        /// <summary>
        /// Gets an array of types of other RadControlTranslators that this translator will be child of.
        /// This would typically return a RadControlTranslator or inherited Type.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Items are recognised only under the palette view translator, and the recorded
                // action targets that parent.
                return new Type[] { typeof(ColorPaletteViewTranslator) };
            }
        }

        /// <summary>
        /// Gets array of verification types applicable for this translator.
        /// </summary>
        /// <returns>Array of verification types.</returns>
        public Type[] GetVerifications()
        {
            // The only verifications offered for a palette item.
            return new Type[] 
            {
                typeof(ColorPaletteViewItemStringPropertyVerification),
                typeof(PaletteViewItemIsOrIsNotVerification)
            };
        }

        /// <summary>
        /// Handles the translation of a captured Silverlight command for the RadColorPaletteViewItem translator.
        /// </summary>
        /// <param name="translatorLocatorElement">The Silverlight control element.</param>
        /// <param name="command">The captured processed command from debug/record.</param>
        /// <param name="recordedDescriptor">The translated action descriptor.</param>
        /// <returns>Translated action descriptor from captured command.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement
            , XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a left mouse click is recorded; other buttons and other command types give no
            // step.
            if ((command.Type == XamlCapturedCommand.CommandKind.Click)
                    && (command.Button == MouseButtons.Left))
            {
                IRadColorPaletteViewItem colorPaletteViewItem = translatorLocatorElement.CastAs<IRadColorPaletteViewItem>();
                // The action targets the parent view because SelectItem lives on the palette view,
                // not on the item.
                IRadColorPaletteView paletteView = ((IFrameworkElement)colorPaletteViewItem).Parent<IRadColorPaletteView>();

                // The item's sibling index identifies it inside the view; for example, the fourth
                // item gives index 3 if the index is zero-based.
                recordedDescriptor = new ColorSelectionAction((IFrameworkElement)paletteView
                    , ((IFrameworkElement)colorPaletteViewItem).AbsoluteSiblingTagIndex
                    , colorPaletteViewItem.ColorValue);
                // Returning true consumes the command, so no other translator records it.
                return true;
            }

            // The descriptor must be null when false is returned.
            recordedDescriptor = null;
            return false;
        }

        #endregion
    }
}
