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
using Telerik.WebAii.Design.Translators.Xaml.DateTimePicker;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.DatePicker
{
    #region RadDatePicker Translator Group

    /// <summary>
    /// Registers only the date picker translator; no child part translators are added.
    /// </summary>
    public class DatePickerTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string ControlName
        {
            get
            {
                return "RadDatePicker";
            }
        }

        /// <summary>
        /// Icon for identify controls that can participate as children of this group
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.DatePicker;
            }
        }

        #endregion

        #region Public virtual methods

        /// <summary>
        /// Populate the translator collection.
        /// </summary>
        /// <remarks>
        /// If a child class overrides this method, they should not call the base version of this method.
        /// </remarks>
        public override void LoadLocators()
        {
            // This is the only translator in this group.
            this.Translators.Add(new DatePickerTranslator());
        }
        #endregion
    }
    #endregion

    #region RadDatePicker Translator

    public class DatePickerTranslator : DateTimePickerTranslator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Hides any locator cache in the base class; this array holds only the date picker tag.
        /// </summary>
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
                // Builds the locator once per instance, then reuses the cached array.
                if (this.findExpressions == null)
                    this.findExpressions = new[] { new XamlFindExpression(new[] { "XamlTagBase=raddatepicker" }) };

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
                return typeof(IRadDatePicker);
            }
        }

        ///<summary>
        /// The class identifier.
        ///</summary>
        public override string Name
        {
            get
            {
                return "RadDatePicker";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the available property types array.
        /// </summary>
        public new Type[] GetVerifications()
        {
            // The interface is declared again on this class, so callers that reach this type
            // through the interface get this list.
            return new[] { typeof(PopupOpenVerification), typeof(DatePickerStringPropertyVerification), typeof(DatePickerIsOrIsNotVerification) };
        }

        ///<summary>
        /// Translate a captured command into a recorded descriptor.
        ///</summary>
        ///<param name="translatorLocatorElement">The target element for this translator. The element that is returned by the
        ///'FindTranslator' operation.</param>
        ///<param name="command">The captured command.</param>
        ///<param name="recordedDescriptor">The recorded automation descriptor.</param>
        ///<returns>Returns true if the command creates a descriptor, false otherwise.</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // The direct cast throws if the captured element is not a FrameworkElement.
            var translateFocused = (FrameworkElement)command.Element;

            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // check if the command was applied on the toggle buttons showing the popup view
                var capDropdownButton = translateFocused.Parent<RadDropDownButton>();

                // The button must carry the template part name and sit inside this picker, so
                // other dropdown buttons are ignored.
                if (capDropdownButton != null && capDropdownButton.Name.Equals("PART_DropDownButton") && XamlTranslatorHelper.IsParentByXamlTag(capDropdownButton, translatorLocatorElement))
                {
                    var targetPicker = translatorLocatorElement.CastAs<IRadDatePicker>();
                    // The state is read before the click takes effect, so an open popup records
                    // Close.
                    var actionType = targetPicker.IsDropDownOpen ? OpenCloseActionType.Close : OpenCloseActionType.Open;
                    recordedDescriptor = new DatePickerTogglePopupAction(translatorLocatorElement, actionType);
                    return true;
                }
            }
            else if (command.Type == XamlCapturedCommand.CommandKind.SetText && translateFocused.XamlTag.Equals("radwatermarktextbox"))
            {
                var capDatePicker = translatorLocatorElement.CastAs<IRadDatePicker>();

                // A read-only picker records no set text step.
                if (!capDatePicker.IsReadOnly)
                {
                    // Targets the inner text box and keeps both the typed keys and the resulting
                    // content.
                    recordedDescriptor = new DatePickerSetTextAction(capDatePicker.TextBoxElement, command.TypedText, command.TextContent);
                    return true;
                }
            }
            // Unhandled commands return false and leave the descriptor null.
            return false;
        }
        #endregion
    }
    #endregion
}
