/*
 * Turns a click on an empty scheduler time slot into a TimeSlotAction step. Two cached locators
 * find slot cells, and the translator sits under SchedulerTranslator as its parent locator.
 * TranslateCommand resolves the clicked element to the slot cell, wraps it as a SchedulerTimeSlot,
 * and records the slot's start text and resource text.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public class SchedulerTableCellTranslator : RadControlLocator, IActionTranslator
    {
        /// <summary>
        /// Built on the first read of Locators and reused after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override bool IdentifyAsContainer
        {
            get { return false; }
        }

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression cellExpression =
                        new HtmlFindExpression(new string[] {
                            "class=~rsAptCreate",
                            "tagname=td"});

                    HtmlFindExpression findParentCell =
                        new HtmlFindExpression(new string[] {
                            "class=~rsWrap",
                            "tagname=div"});

                    // Lets an rsWrap div be located through its relation to an rsAptCreate cell at
                    // hierarchy offset -1. Both expressions are cached and returned together.
                    findParentCell.AddHierarchyConstraint(new HierarchyConstraint(cellExpression, -1));

                    findExpressions = new HtmlFindExpression[] { cellExpression, findParentCell};
                }

                return findExpressions;
            }
        }

        public override string Name
        {
            get
            {
                return "SchedulerTableCellTranslator";
            }
        }

        public override Type ControlType
        {
            get { return typeof(SchedulerTimeSlot); }
        }

        public override Type[] ParentLocators

        {
            get { return new Type[] { typeof(SchedulerTranslator) }; }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement,
                                              ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command,
                                              out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                Element capturedElement = command.Element;

                Element actualElement;
                SchedulerTimeSlot schedulerTimeSlot;
                switch (capturedElement.ElementType)
                {
                    // A click captured on a div is resolved to its parent before wrapping; any
                    // other element type is used as is.
                    case ElementType.Div:
                        actualElement = capturedElement.Parent;
                        break;
                    default:
                        actualElement = capturedElement;
                        break;
                }

                schedulerTimeSlot = actualElement.As<SchedulerTimeSlot>();
                var isAllDay = schedulerTimeSlot.IsAllDay;
                var resourceText = schedulerTimeSlot.ResourceText;
                // All-day slots get an "all day" prefix except in the timeline view. The prefix is
                // joined directly to the start time, with no separator.
                var startTime = isAllDay && (schedulerTimeSlot.Scheduler.SelectedView != SchedulerViewNavigationType.TimelineView) ? "all day" : String.Empty;                

                startTime += schedulerTimeSlot.StartTime;

                // The descriptor targets the resolved element, not the one that was captured.
                recordedDescriptor = new TimeSlotAction(actualElement, startTime, resourceText);
                return true;
            }

            // Commands other than clicks are not translated.
            return false;
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // No action types are listed for time slots.
                return new Type[] { };
            }
        }
    }
}
