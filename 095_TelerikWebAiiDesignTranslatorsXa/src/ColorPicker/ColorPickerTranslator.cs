using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    #region Control class

    /// <summary>
    /// Groups the color picker translator with the translators for its selector, palette view and
    /// palette items under one icon and name.
    /// </summary>
    public class ColorPickerTranslatorGroup : RadControlTranslatorGroup
    {
        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string ControlName
        {
            get
            {
                return "RadColorPicker";
            }
        }

        ///<summary>
        /// Icon for identify controls that can participate as children of this group 
        ///</summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Colorpicker;
            }
        }

        ///<summary>
        /// Populate the translator collection.
        ///</summary>
        ///<remarks>
        /// If a child class overrides this method, they should not call the base version of this method.
        ///</remarks>
        public override void LoadLocators()
        {
            // Listed in this order; the picker translator itself is added first.
            Translators.Add(new ColorPickerTranslator());
            Translators.Add(new ColorSelectorTranslator());
            Translators.Add(new ColorPaletteViewTranslator());
            Translators.Add(new ColorPaletteViewItemTranslator());
        }
    }
    #endregion

    #region RadColorPicker translator class

    public class ColorPickerTranslator : RadControlActionTranslatorBase, IVerificationProvider 
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets an array of IFindExpression objects that are used when locating an element, if null or empty then this locator will not be included.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Builds the locator lazily once per translator instance and reuses the same array
                // afterwards.
                if (this.findExpressions == null)
                    this.findExpressions = new[] { new XamlFindExpression(new[] { "XamlTagBase=radcolorpicker" }) };

                return this.findExpressions;
            }
        }

        ///<summary>
        /// The type of the control(s) that this locator targets.
        ///</summary>
        public override Type ControlType
        {
            get
            {
                return typeof(IRadColorPicker);
            }
        }

        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string Name
        {
            get
            {
                return "RadColorPicker";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the available property types array.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Offers the popup open check and string property checks on this control.
            return new[] { typeof(SelectorIsOpenVerification), typeof(ColorPickerStringPropertyVerification) };
        }

        ///<summary>
        /// Translate a captured command into a recorded descriptor.
        ///</summary>
        ///<param name="translatorLocatorElement">The target element for this translator. The element that is returned by the
        ///'FindTranslator' operation.</param>
        ///<param name="command">The captured command.</param>
        ///<param name="recordedDescriptor">The recorded automation descriptor.</param>
        ///<returns>Returns true if the command creates a descriptor, false otherwise.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,  XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The direct cast throws if the captured element is not a FrameworkElement.
            var translateFocused = (FrameworkElement)command.Element;

            // Only left clicks on a focused element can record a toggle; every other command
            // yields false and no descriptor.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                    // check if the command was applied on the toggle buttons showing the popup view
                    var capButton = translateFocused.Parent<IToggleButton>();

                    // The toggle button must carry this template part name, so clicks on other
                    // toggle buttons inside the picker are ignored.
                    if (capButton != null && capButton.Name.Equals("ToggleButtonElement"))
                    {
                        var capToggleButtonPicker = capButton.Parent<IRadColorPicker>();
                        var targetPicker = translatorLocatorElement.CastAs<IRadColorPicker>();
                        // The clicked button must belong to this very picker, so clicks that
                        // bubble up to an outer picker do not record a step here.
                        if (targetPicker.Equals(capToggleButtonPicker))
                        {
                            // The state is read before the click takes effect, so an open popup
                            // records Close and a closed one records Open.
                            var actionType = targetPicker.IsPopupOpen ? OpenCloseActionType.Close : OpenCloseActionType.Open;
                            recordedDescriptor = new ColorPickerTogglePopupAction(translatorLocatorElement, actionType);
                            return true;
                        }
                    }
            }
           
            // Leaves recordedDescriptor null so other translators can handle the command.
            return false;
        }
        #endregion
    }
    #endregion
}
