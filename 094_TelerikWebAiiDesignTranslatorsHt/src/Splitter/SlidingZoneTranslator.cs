/*
 * Recognizes sliding zones, which are tables with class rspSlideZone under a splitter, and records
 * the expanding of a sliding pane from its tab. A click or double-click on a tab records an Expand
 * only when the zone has ClickToOpen set. A mouse-over on the tab's text span or container div
 * records an Expand without checking ClickToOpen. The pane name comes from the tab's id, and the
 * resulting SlidingPaneAction targets the zone, not the pane.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    public class SlidingZoneTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if(findExpressions == null)
                {

                    HtmlFindExpression childConstraint = new HtmlFindExpression(new string[] { "class=~rspSlideZone", "tagname=table" });
                    findExpressions = new[] { childConstraint };

                }
                return findExpressions;

            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new[] { typeof(SplitterTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadSlidingZone); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            
            BrowserCommandType cmdType = command.BrowserCommandType;
           var capturedElement = (Element)command.Element;
            string capturedCssClass = capturedElement.CssClassAttributeValue;
            ElementType capturedType = capturedElement.ElementType;

            // The captured element is either the tab container itself or a child such as its text
            // span, and in the child case the parent is used as the tab; this runs before the
            // command type is checked.
            var tab = capturedElement.CssClassAttributeValue.Contains("rspPaneTabContainer") ? capturedElement : capturedElement.Parent;
            string tabCssClasses = tab.CssClassAttributeValue;
            // For example, a tab id "RAD_SLIDING_PANE_TAB_Pane1" gives the pane name "Pane1"; an
            // id without that prefix is used whole.
            string paneName = tab.IdAttributeValue.Replace("RAD_SLIDING_PANE_TAB_",string.Empty);

            if (cmdType == BrowserCommandType.Click || cmdType == BrowserCommandType.DoubleClick)
            {
                var slidingZone = translatorLocatorElement.As<RadSlidingZone>();
                // The test uses the tab's classes rather than the captured element's, so a click
                // on the span inside a tab still qualifies.
                if (slidingZone.ClickToOpen && tabCssClasses.Contains("rspPaneTabContainer"))
                {
                    recordedDescriptor = new SlidingPaneAction(translatorLocatorElement, SlidingPaneActionType.Expand,paneName);
                    return true;
                }
                                
            }
            else if(cmdType == BrowserCommandType.InvokeEvent && command.Data.ToString().Contains("OnMouseOver"))
            {
                // On mouse-over, the captured element's own type and class decide the match: a
                // span with rspPaneTabText or a div with rspPaneTabContainer.
                if ((capturedType == ElementType.Span && capturedCssClass.Contains("rspPaneTabText")) ||
                    (capturedType== ElementType.Div && capturedCssClass.Contains("rspPaneTabContainer")))
                {
                    recordedDescriptor = new SlidingPaneAction(translatorLocatorElement, SlidingPaneActionType.Expand, paneName);
                    return true;
                }
                

            }

            // Anything else, including a click while ClickToOpen is off, records nothing.
            return false;
           
        }

        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                           typeof (SlidingPaneCountVerificationDescriptor),typeof(SlideDirectionVerificationDescriptor),typeof(ClickToOpenVerificationDescriptor)
                       };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                return new[] {typeof(SlidingPaneAction)};
            }
        }
    }
}
