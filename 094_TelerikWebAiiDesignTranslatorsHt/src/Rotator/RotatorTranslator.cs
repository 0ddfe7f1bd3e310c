/*
 * Locates RadRotator controls on a page and turns recorded browser commands on them into rotator
 * action steps. Clicks and hovers on the arrow buttons become ScrollActionDescriptor steps, and a
 * mouse over or out on a rotator that pauses on hover becomes a Pause or Resume step. Which step
 * is produced depends on the command type, the CSS class of the element hit, and the rotator's
 * RotatorType and PauseOnMouseOver read from the live control. The class also lists the seven
 * verification descriptor types and the two action descriptor types that belong to the rotator.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Properties;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public class RotatorTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region RadControlLocator Members
        /// <summary>
        /// Built on the first read of Locators and then reused for the life of this translator
        /// instance.
        /// </summary>
        IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // A single expression that matches div elements on the class pattern
                    // "class=~RadRotator RadRotator_".
                    HtmlFindExpression id = new HtmlFindExpression("class=~RadRotator RadRotator_", "tagname=div");
                    findExpressions = new HtmlFindExpression[] { id };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadRotator); }
        }

        /// <summary>
        /// Recognises rotator button scrolls and Pause\Resume requests and registers the matching action descriptor.
        /// </summary>
        /// <param name="translatorLocatorElement"></param>
        /// <param name="command"></param>
        /// <param name="recordedDescriptor"></param>
        /// <returns></returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = (Element)command.Element;
            string classAttribute = element.CssClassAttributeValue;

            // The rotator settings come from the located rotator, while the CSS class comes from
            // the element the command actually hit, such as an arrow button inside it.
            RadRotator rotator = translatorLocatorElement.As<RadRotator>();
            RotatorType rotatorType = rotator.RotatorType;

            //recognise buttons
            if (command.BrowserCommandType == BrowserCommandType.Click
                && classAttribute.StartsWith("rrButton rrButton", StringComparison.Ordinal))
            {
                //verify
                if (rotatorType == RotatorType.Buttons || rotatorType == RotatorType.SlideShowButtons)
                {
                    // The direction is the class text left after removing "rrButton rrButton":
                    // "rrButton rrButtonRight" gives "Right" and so Right. Any other remainder,
                    // including further classes after the direction, makes GetDirection throw.
                    RotatorScrollDirection direction = GetDirection(classAttribute.Replace("rrButton rrButton", String.Empty));
                    recordedDescriptor = new ScrollActionDescriptor(translatorLocatorElement, RotatorScrollType.Click, direction);
                    return true;
                }
            }

            // A Click that was not a recognised button click also reaches this check. Because its
            // command type is not InvokeEvent, neither event branch matches and the method returns
            // false.
            if (command.BrowserCommandType == BrowserCommandType.InvokeEvent
                && "OnMouseOver".Equals(command.Data.ToString()))
            {
                //scroll on mouse over
                if (classAttribute.StartsWith("rrButton rrButton", StringComparison.Ordinal)
                    && rotatorType == RotatorType.ButtonsOver)
                {
                    RotatorScrollDirection direction = GetDirection(classAttribute.Replace("rrButton rrButton", String.Empty));
                    recordedDescriptor = new ScrollActionDescriptor(translatorLocatorElement, RotatorScrollType.HoverOver, direction);
                    return true;
                }

                //those are the cases where rotator is scrolling and we are trying to pause it.
                if (rotator.PauseOnMouseOver
                    && (rotatorType == RotatorType.AutomaticAdvance || rotatorType == RotatorType.SlideShow))
                {
                    recordedDescriptor = new PauseResumeActionDescriptor(translatorLocatorElement, PauseResumeActionType.Pause);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.InvokeEvent
                && "OnMouseOut".Equals(command.Data.ToString()) && rotator.PauseOnMouseOver)
            {
                //those are the cases where rotator is scrolling and we need to resume it
                if (rotatorType == RotatorType.AutomaticAdvance || rotatorType == RotatorType.SlideShow)
                {
                    recordedDescriptor = new PauseResumeActionDescriptor(translatorLocatorElement, PauseResumeActionType.Resume);
                    return true;
                }
            }

            // Returning false means no step was recorded, and recordedDescriptor stays null.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // The seven verification descriptor types offered for rotator elements.
            return new Type[] { 
                typeof(RotatorTypeVerificationDescriptor),
                typeof(ScrollDirectionVerificationDescriptor),
                typeof(DurationValuesVerificationDescriptor),
                typeof(BehaviorVerificationDescriptor),
                typeof(RotatorItemCountVerificationDescriptor),
                typeof(ItemIndexVerificationDescriptor),
                typeof(RotatorDimensionsVerificationDescriptor)
            };
        }
        #endregion

        #region IActionTranslator Members

        public override Type[] ControlActionTypes
        {
            // Lists the two action descriptors that TranslateCommand can produce. A new array is
            // returned on each read.
            get { return new Type[] { typeof(PauseResumeActionDescriptor), typeof(ScrollActionDescriptor) }; }
        }
        #endregion

        /// <summary>
        /// The match is exact and case-sensitive, so "left" or " Left" throws
        /// InvalidOperationException with the offending text quoted.
        /// </summary>
        private static RotatorScrollDirection GetDirection(string direction)
        {
            //the button class names are fixed, so this mapping is fine as is.
            switch (direction)
            {
                case "Left":
                    return RotatorScrollDirection.Left;
                case "Right":
                    return RotatorScrollDirection.Right;
                case "Up":
                    return RotatorScrollDirection.Up;
                case "Down":
                    return RotatorScrollDirection.Down;
                default:
                    throw new InvalidOperationException(String.Format("Unrecognized direction '{0}'!", direction));
            }
        }
    }
}
