/*
 * Recognises RadExpander controls during recording and turns left clicks on their toggle button
 * into ExpanderToggleAction steps. Locators matches elements by the XamlTagBase "radexpander"; it
 * is built once and then cached. GetVerifications lists the verification types the designer may
 * offer for a located expander. TranslateCommand receives each captured command with the located
 * expander element. It uses IsExpanderToggleButtonSubElement to confirm that the clicked element
 * lies inside that expander's own toggle button before recording.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    public class ExpanderTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Locator cache, null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and reused afterwards, so later reads return the same
                // array instance.
                if(findExpressions == null)
                {
                    XamlFindExpression translatorLocator = new XamlFindExpression("XamlTagBase=radexpander");

                    findExpressions = new XamlFindExpression[] { translatorLocator };
                }
                return findExpressions;
            }
        }

        //Needed when creating an action
        public override Type ControlType
        {
            get { return typeof(IRadExpander); }
        }



        public override string Name
        {
            get { return "RadExpander"; }
        }

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(ExpanderIsOrIsNotVerification), typeof(HeaderTextVerification),typeof(ExpanderHeaderHorizontalAlignmentVerification),
                                typeof(ExpanderHeaderVerticalAlignmentVerification), typeof(ExpanderClickModeVerification), typeof(ExpandeDirectionVerification)};
        }
		#endregion

        #region Commands Support
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path. Null with false means the command
            // is left for other translators.
            recordedDescriptor = null;
            // Mouse Click
            if (command.Type == XamlCapturedCommand.CommandKind.Click &&
                command.Button == MouseButtons.Left)
            {
                // Only left-button clicks reach this point; other commands fall through to false.
                FrameworkElement element = (FrameworkElement)command.Element;
                if (IsExpanderToggleButtonSubElement(element, translatorLocatorElement))
                {
                    IRadExpander expander = translatorLocatorElement.CastAs<IRadExpander>();
                    // The recorded type mirrors IsExpanded as read now: true gives Expand, false
                    // gives Collapse.
                    ExpandCollapseActionType actionType = expander.IsExpanded ? ExpandCollapseActionType.Expand : ExpandCollapseActionType.Collapse;
                    recordedDescriptor = new ExpanderToggleAction(translatorLocatorElement, actionType);
                    return true;
                }
            }

            return false;
        }
		#endregion

        private static bool IsExpanderToggleButtonSubElement(FrameworkElement element, FrameworkElement translatorElement)
        {
            // Finds the clicked element's nearest IToggleButton ancestor. A click outside any
            // toggle button, such as on the content, is not recorded.
            IToggleButton toggleButtonParent = element.Parent<IToggleButton>();
            if (toggleButtonParent == null)
            {
                return false;
            }

            // The toggle button's nearest expander must be the located one, so a click on a nested
            // expander's toggle button is not credited to an outer expander.
            IRadExpander expander = toggleButtonParent.Parent<IRadExpander>();
            return expander.Equals(translatorElement);
        }
    }
}
