/*
 * Records and replays actions on RadSplitter sliding panes. One constructor targets a sliding zone
 * element and keeps the id of the pane to expand; the other targets a sliding pane itself and
 * keeps only the action. Execute and ToCode both branch on whether ControlElement is a div. A div
 * is driven as a RadSlidingZone and expanded by PaneId; any other element is driven as a
 * RadSlidingPane with the method named by Action.
 */
using System;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter", Name = "SlidingPaneAction")]
    [Serializable]
    public class SlidingPaneAction : RadControlAction
    {
        /// <summary>
        /// Action applied on the pane branch; Execute handles Collapse, Dock and Undock.
        /// </summary>
        private SlidingPaneActionType currentAction;
        /// <summary>
        /// Set only by the zone constructor and used only on the div branch.
        /// </summary>
        private string paneId;

        /// <summary>
        /// Zone form: registers RadSlidingZone for ControlName and stores the pane id that Execute
        /// expands.
        /// </summary>
        public SlidingPaneAction(Element slidingZoneDiv, SlidingPaneActionType currentCommand, string paneId)
            : base("RadSlidingPane", slidingZoneDiv)
        {
            this.paneId = paneId;
            currentAction = currentCommand;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingZone));
        }
        /// <summary>
        /// Pane form: registers RadSlidingPane and leaves paneId null.
        /// </summary>
        public SlidingPaneAction(Element slidingPaneDiv, SlidingPaneActionType currentCommand)
            : base("RadSlidingPane", slidingPaneDiv)
        {
            currentAction = currentCommand;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSlidingPane));
        }
        public SlidingPaneAction()
        { }

        [DataMember]
        [DataDriven]
        [Description("SlidingPane Action.")]
        [Category("Behavior")]
        public SlidingPaneActionType Action
        {
            get { return currentAction; }
            set
            {
                currentAction = value;
                OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// ReadOnly(true) shows this property as read-only in a property grid, though the setter
        /// stays public.
        /// </summary>
        [DataMember]
        [DataDriven]
        [Description("Id of the pane, that will be expanded.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        public string PaneId
        {
            get { return paneId; }
            set
            {
                paneId = value;
                OnPropertyChanged("PaneId");
            }
        }

        protected override string Description
        {
            // Example: Action set to Dock gives "Command -> 'Dock'".
            get { return "Command -> '" + Action + "'"; }
        }

        public override void Execute(Browser browser)
        {
            // The element's type, not which constructor ran, picks the branch, and Action is
            // ignored on the div branch.
            if (ControlElement.ElementType == ElementType.Div)
            {
                RadSlidingZone slidingZone = ControlElement.As<RadSlidingZone>();
                slidingZone.Expand(PaneId);
            }
            else
            {
                RadSlidingPane slidingPane = ControlElement.As<RadSlidingPane>();
                switch (currentAction)
                {
                    case SlidingPaneActionType.Collapse:
                        slidingPane.Collapse();
                        break;
                    case SlidingPaneActionType.Dock:
                        slidingPane.Dock();
                        break;
                    case SlidingPaneActionType.Undock:
                        slidingPane.Undock();
                        break;
                    // Any other action value does nothing on a pane.
                    default:
                        break;
                }
            }
        }

        public override void ToCode()
        {
            // Base code is emitted before the method call.
            base.ToCode();
            if (ControlElement.ElementType == ElementType.Div)
            {
                // Emits Expand(paneId) on the zone, matching Execute, whatever the Action value is.
                InvokeMethod(ControlName,
                              typeof(RadSlidingZone),
                              true,
                              "Expand",
                              new object[] { PaneId });
            }
            else
            {
                // The method name is the enum name; for example, Undock emits a call to Undock()
                // on RadSlidingPane with no arguments.
                InvokeMethod(ControlName, typeof(RadSlidingPane), true, currentAction.ToString(), new object[] { });
            }
        }
    }
}
