/*
 * Locates RadNotification controls on a page and links them to recording and verification.
 * Locators builds one find expression on first use and caches it. TranslateCommand turns recorded
 * clicks into NotificationClickAction steps, and GetVerifications and ControlActionTypes list the
 * descriptor and action types offered for the control. ControlActionTypes names the same action
 * type that TranslateCommand creates.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Notification
{
    public class RadNotificationTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        /// <summary>
        /// Cache for Locators; null until first read, and built only once after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Lazy creation: the expression array is built on first access and reused
                // afterwards.
                if (findExpressions == null)
                {
                    // Matches div elements whose class attribute partially matches
                    // "RadNotification", since "=~" is a contains comparison in the find syntax.
                    HtmlFindExpression findByC1 = new HtmlFindExpression(new string[] {"class=~RadNotification", "TagName=div"});

                    findExpressions = new HtmlFindExpression[] { findByC1 };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadNotification);
            }
        }
        
        #region Handle Recording
        
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter is assigned first so it is null on every path that does not handle
            // the command.
            recordedDescriptor = null;

            // Only Click commands are translated; any other command type falls through and returns
            // false.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // The recorded step is tied to the element that this locator matched.
                recordedDescriptor = new NotificationClickAction(translatorLocatorElement);

                // return true since we handled the command
                return true;
            }

            // Returns false with a null descriptor for non-click commands.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // A new array of 20 descriptor types is built on each call; the order here is the
            // order returned.
            return new Type[] {
                typeof(NotificationIdVerificationDescriptor),
                typeof(NotificationTextVerificationDescriptor),
                typeof(NotificationTitleVerificationDescriptor),
                typeof(NotificationAnimationIsOrIsNotVerificationDescriptor),
                typeof(NotificationLoadTypeIsOrIsNotVerificationDescriptor),
                typeof(NotificationPositionIsOrIsNotVerificationDescriptor),
                typeof(NotificationScrollingIsOrIsNotVerificationDescriptor),
                typeof(NotificationAnimationDurationDescriptor),
                typeof(NotificationWidthDescriptor),
                typeof(NotificationHeightDescriptor),
                typeof(NotificationLeftDescriptor),
                typeof(NotificationTopDescriptor),
                typeof(NotificationOffsetXDescriptor),
                typeof(NotificationOffsetYDescriptor),
                typeof(NotificationOpacityDescriptor),
                typeof(NotificationAutoCloseDelayDescriptor),
                typeof(NotificationVisibleVerificationDescriptor),
                typeof(NotificationPinnedVerificationDescriptor),
                typeof(NotificationKeepOnMouseOverVerificationDescriptor),
                typeof(NotificationVisibleTitlebarVerificationDescriptor)
            };
        }

        #endregion

        #region IActionTranslator Members

        public override Type[] ControlActionTypes
        {
            // Lists the single action type this translator produces, matching the one created in
            // TranslateCommand.
            get { return new Type[] { typeof(NotificationClickAction) }; }
        }
        #endregion
    }
}
