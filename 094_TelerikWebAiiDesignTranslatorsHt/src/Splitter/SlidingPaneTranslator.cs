/*
 * Recognizes sliding panes and turns clicks on their header icons into SlidingPaneAction steps. A
 * pane is a div with class rspSlidePane that has a table with class rspSlideContainer as a
 * hierarchy constraint, searched only under sliding zones. TranslateCommand inspects a captured
 * mouse-down and picks Dock, Collapse or Undock from the icon's class. It performs that operation
 * on the live pane and returns a descriptor carrying the chosen action.
 */
using System;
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
    public class SlidingPaneTranslator : RadControlLocator, IActionTranslator,IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                if(findExpressions == null)
                {

                    HtmlFindExpression parentConstraint = new HtmlFindExpression(new string[] { "class=rspSlidePane", "tagname=div" });
                    HtmlFindExpression childConstraint = new HtmlFindExpression(new string[] { "class=~rspSlideContainer", "tagname=table" });
                    // The container table is attached to the div as a hierarchy constraint, so a
                    // div with the right class alone is not enough to match.
                    parentConstraint.AddHierarchyConstraint(new HierarchyConstraint(childConstraint, 1));
                    findExpressions = new[] { parentConstraint };

                }
                return findExpressions;

            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return   new Type[] { typeof(SlidingZoneTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadSlidingPane); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            
            BrowserCommandType cmdType = command.BrowserCommandType;
            var capturedElement = (Element)command.Element;
            string capturedCssClass = capturedElement.GetAttributeValueOrEmpty("class");

            var slidingPane = translatorLocatorElement.As<RadSlidingPane>();

            // Only mouse-down events on a div whose class holds both rspSlideHeader and Icon
            // qualify; every other command falls through to false.
            if ((cmdType == BrowserCommandType.InvokeEvent && command.Data.ToString().Contains("OnMouseDown")
                && capturedElement.ElementType == ElementType.Div && capturedCssClass.Contains("rspSlideHeader")
                && capturedCssClass.Contains("Icon")))
            {
                // The class names are built from the enum member names, so for Dock the test looks
                // for "rspSlideHeaderDockIcon"; renaming an enum member changes the class text
                // that is matched.
                SlidingPaneActionType commandType=SlidingPaneActionType.Dock;
                
                if (capturedCssClass.Contains("rspSlideHeader" + SlidingPaneActionType.Dock + "Icon"))
                {
                    commandType = SlidingPaneActionType.Dock;
                    // Each matching branch also performs the same operation on the live pane
                    // during recording, before the descriptor is created.
                    slidingPane.Dock();
                }
                else if (capturedCssClass.Contains("rspSlideHeader" + SlidingPaneActionType.Collapse + "Icon"))
                {
                    commandType = SlidingPaneActionType.Collapse;
                    slidingPane.Collapse();
                }
                else if (capturedCssClass.Contains("rspSlideHeader" + SlidingPaneActionType.Undock + "Icon"))
                {
                    commandType = SlidingPaneActionType.Undock;
                    slidingPane.Undock();
                }
                else
                    return false;

                // The descriptor targets the located pane element, not the clicked icon.
                recordedDescriptor = new SlidingPaneAction(translatorLocatorElement, commandType);
                
                return true;

            }

            return false;
           
        }

        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                           typeof (ExpandedVerificationDescriptor),typeof(SlidingPaneDockedVerificationDescriptor),typeof(EnabledSlidingPaneScrollingVerificationDescriptor)
                       };
        }

        public override Type[] ControlActionTypes
        {
            get { return new[] {typeof(SlidingPaneAction)}; }
        }
    }
}
