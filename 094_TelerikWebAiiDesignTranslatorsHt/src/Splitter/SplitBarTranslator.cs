/*
 * Recognizes splitter bars, which are td cells with class rspResizeBar under a splitter, and turns
 * two kinds of input into SplitBarAction steps. A mouse-down on a collapse button becomes a
 * Collapse or Expand of the previous or next pane. The bar's CollapseMode and the button's class
 * decide which one, and the same operation is performed on the live bar while recording. A desktop
 * drag-and-drop becomes a Resize carrying the splitter's orientation and the current sizes of both
 * neighbouring panes. GetVerifications and ControlActionTypes list the related checks and the
 * single action type.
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
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;


namespace Telerik.WebAii.Design.Translators.Html.Splitter
{

	public class SplitBarTranslator : RadControlLocator, IActionTranslator,IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override  IFindExpression[] Locators
        {
            get
            {
                if(findExpressions == null)
                {
                    findExpressions = new[] { new HtmlFindExpression(new[] { "class=~rspResizeBar", "tagname=td" }) };
                }
                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(SplitterTranslator)  }; }
        }

        public override Type ControlType
        {
            get { return typeof(RadSplitBar); }
        }

		public override bool TranslateCommand(Element translatorLocatorElement , HtmlCapturedCommand command , out ActionDescriptor recordedDescriptor)
		{
			recordedDescriptor = null;

            Element capturedElement = (Element)command.Element;
		    string capturedCssClass = capturedElement.CssClassAttributeValue;
			// Data must equal "OnMouseDown" exactly here, whereas the sliding translators only
			// test that it contains the event name.
			if(command.BrowserCommandType == BrowserCommandType.InvokeEvent && 
				command.Data.ToString().Equals("OnMouseDown") && capturedCssClass.Contains("rspCollapseBar"))
			{
				// create a collapse action
				SplitBarActionType cmdType = SplitBarActionType.Expand;
				
				RadSplitBar splitBar = translatorLocatorElement.As<RadSplitBar>();
				// CollapseMode selects the pane a button acts on: Forward uses the previous pane,
				// Backward uses the next pane, and Both may use either.
				SplitBarCollapseDirection direction = splitBar.CollapseMode;
				switch(direction)
				{
                    case SplitBarCollapseDirection.Forward:
                        // Under Forward, a class containing rspCollapseBarCollapse or
                        // rspCollapseBarHorizontalCollapse means Collapse; any other collapse-bar
                        // class means Expand.
                        cmdType = capturedCssClass.Contains("rspCollapseBarCollapse") ||capturedCssClass.Contains("rspCollapseBarHorizontalCollapse") ? SplitBarActionType.Collapse : SplitBarActionType.Expand;
                        recordedDescriptor = new SplitBarAction(translatorLocatorElement, cmdType,SplitterPaneType.Previous);
					    // The step is recorded first, and then the live bar is driven the same
					    // way.
					    if(cmdType == SplitBarActionType.Collapse)
					       splitBar.CollapsePane(SplitterPaneType.Previous);
                        else
                            splitBar.ExpandPane(SplitterPaneType.Previous);
                        return true;

                    case SplitBarCollapseDirection.Backward:
                        // Backward reads the same classes the other way round: a collapse class
                        // yields Expand of the next pane, and anything else yields Collapse.
                        cmdType = capturedCssClass.Contains("rspCollapseBarCollapse") || capturedCssClass.Contains("rspCollapseBarHorizontalCollapse") ? SplitBarActionType.Expand : SplitBarActionType.Collapse;
                        recordedDescriptor = new SplitBarAction(translatorLocatorElement, cmdType, SplitterPaneType.Next);
					    if(cmdType == SplitBarActionType.Collapse)
                            splitBar.CollapsePane(SplitterPaneType.Next);
                        else
                            splitBar.ExpandPane(SplitterPaneType.Next);
                        return true;

                    case SplitBarCollapseDirection.Both:
                        SplitterPaneType pane = SplitterPaneType.Previous;
						// If the bar is already collapsed, a click always records an Expand, and
						// LeftPaneCollapsed picks the side regardless of the button class.
						if(splitBar.Collapsed)
						{
							pane = splitBar.LeftPaneCollapsed ? SplitterPaneType.Previous : SplitterPaneType.Next;
							recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Expand,pane);
							splitBar.ExpandPane(pane);
							return true;
						}
						// Currently expanded
						if(capturedCssClass.Contains("rspCollapseBarCollapse") ||capturedCssClass.Contains("rspCollapseBarHorizontalCollapse")  )
						{
                            recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Collapse, SplitterPaneType.Previous);
							splitBar.CollapsePane(SplitterPaneType.Previous);
							return true;
						}
                        // While the bar is expanded, an expand-classed button records a Collapse
                        // of the next pane.
                        if (capturedCssClass.Contains("rspCollapseBarExpand") || capturedCssClass.Contains("rspCollapseBarHorizontalExpand")  )
						{
                            recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Collapse, SplitterPaneType.Next);
							splitBar.CollapsePane(SplitterPaneType.Next);
							return true;
						}
					    // Under Both, an expanded bar with a button class matching neither pattern
					    // records nothing.
					    return false;

                    default:
                        // Any other collapse mode records nothing.
                        return false;
                   
				}
			}

            // Reached only when the command is not a mouse-down on a collapse button; the pane
            // sizes are read from the bar at the moment of translation.
            if (command.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                // Create a resize descriptor
                var splitBar = translatorLocatorElement.As<RadSplitBar>();
                var parent = splitBar.Parent<RadSplitter>();
                var orientation = parent.Orientation;

                // For example, a vertical splitter with panes 200 and 300 wide records
                // PreviousPaneSize 200 and NextPaneSize 300; a horizontal splitter records the
                // pane heights instead.
                var previousPaneSize = orientation == SplitterOrientation.Vertical
                                           ? splitBar.PreviousPaneWidth
                                           : splitBar.PreviousPaneHeight;

                var nextPaneSize = orientation == SplitterOrientation.Vertical
                                           ? splitBar.NextPaneWidth
                                           : splitBar.NextPaneHeight;

                recordedDescriptor = new SplitBarAction(translatorLocatorElement, SplitBarActionType.Resize, orientation,
                                                        previousPaneSize, nextPaneSize);
                return true;

            }

			// Any other command records nothing.
			return false;
		}

        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                           typeof (CollapseModeVerificationDescriptor),typeof(EnabledResizeVerificationDescriptor),typeof(IsCollapsedVerificationDescriptor)
                       };
        }

        public override Type[] ControlActionTypes
        {
            get { return new[] { typeof(SplitBarAction) }; }
        }
    }
}
