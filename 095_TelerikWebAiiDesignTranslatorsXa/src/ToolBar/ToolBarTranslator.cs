using System;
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

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    /// <summary>
    /// A control translator for the RadToolBar control.
    /// </summary>
    public class ToolBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Variables
        /// <summary>
        /// Built on first read and reused for the life of this translator instance.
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
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radtoolbar") };
                return findExpressions;
            }
        }

        /// <summary>
        /// Gets a value representing the CLR control type (i.e. classname) the translator instance will provide design-time capabilities for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(IRadToolBar); }
        }

        /// <summary>
        /// Gets a value representing the name of the control to be displayed in the WebAii Translators list.
        /// </summary>
        public override string Name
        {
            get { return "RadToolBar"; }
        }

        /// <summary>
        /// Gets a value representing the types of the translators providing capabilities for controls that may own the associated control in their Rendering Tree hierarchy.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Toolbars are located through the toolbar tray translator as their owner.
                return new Type[] { typeof(ToolBarTrayTranslator) };
            }
        }

        /// <summary>
        /// Offers integer, orientation and is-or-is-not property checks for the toolbar.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ToolBarIntegerPropertyVerification), typeof(ToolBarOrientationPropertyVerification), typeof(ToolBarIsOrIsNotVerification) };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Assigned first so that every path that falls through to the end returns null.
            recordedDescriptor = null;
            if (command.Type == XamlCapturedCommand.CommandKind.Click)
            {
                if (command.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    FrameworkElement element = (FrameworkElement)command.Element;
                    // Searches up the tree from the clicked element for an enclosing toggle
                    // button.
                    IToggleButton toggleButton = element.Parent<IToggleButton>();
                    IRadToolBar radToolBar = translatorLocatorElement.CastAs<IRadToolBar>();
                    // Records only clicks on the overflow toggle named PART_DropdownButton; an
                    // unnamed or different toggle records nothing.
                    if (toggleButton != null && toggleButton.Name.Equals("PART_DropdownButton") &&
                        (element.Parent<IRadToolBar>()).Equals(radToolBar))
                    {
                        // Reads the overflow popup state after the click: open means the click
                        // opened it.
                        OpenCloseActionType action = radToolBar.IsOverflowPopupOpen ? OpenCloseActionType.Open : OpenCloseActionType.Close;
                        recordedDescriptor = new OverflowDropDownToggleAction(translatorLocatorElement, action);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
