using System;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    /// <summary>
    /// A translator for the RadDropDownButton control.
    /// </summary>
    public class DropDownButtonTranslator : RadControlActionTranslatorBase , IVerificationProvider
    {
        #region Variables
        /// <summary>
        /// Built on first read and cached per instance.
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
                if (findExpressions == null)
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=raddropdownbutton") };
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(IRadDropDownButton); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadDropDownButton"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the Verification types the control supports.
        /// </summary>
        /// <returns>Array of IVerificationProvider types supported</returns>
        public Type[] GetVerifications()
        {
            // Any type added here must be a verification class the design surface can construct
            // for a drop-down button.
            return new Type[] { typeof(DropDownIsOrIsNotVerification), typeof(DropDownDoublePropertyVerification),
                   typeof(DropDownVisibilityPropertyVerification), typeof(DropDownClosesOnEscapeVerification)};
        }

        /// <summary>
        /// Records an open or close only for a left click that lands outside the button's own
        /// popup; every other input records nothing.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            if (command.Type == XamlCapturedCommand.CommandKind.Click)
            {
                if (command.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Null when the drop-down has no popup element; then nothing is recorded.
                    IPopup popup = translatorLocatorElement.CastAs<IRadDropDownButton>().DropDownPopupElement;

                    if (popup != null)
                    {
                        FrameworkElement element = (FrameworkElement)command.Element;
                        // A click on an element inside this drop-down button's popup records
                        // nothing; all other left clicks record a toggle.
                        if (!popup.Equals(element.Parent<IPopup>()))
                        {
                            // Reads IsOpen after the click has been captured, so the state it sees
                            // is the result of that click: open means the click opened the popup.
                            OpenCloseActionType action = popup.IsOpen ? OpenCloseActionType.Open : OpenCloseActionType.Close;
                            recordedDescriptor = new DropDownToggleAction(translatorLocatorElement, action);
                            return true;
                        }
                    }

                }
            }
            // Reached for non-mouse commands, other buttons, a null popup, or a click handled
            // above, and reports that nothing was recorded.
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
