using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A wrapper class representing the SynoNia RadGantt control.
    /// </summary>
    public class RadGantt : HtmlDiv
    {
        #region Fields

        /// <summary>
        /// Locator for the Gantt root: a div whose class contains "RadGantt RadGantt".
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Lazy task cache; null means not yet read, and AssignElement resets it.
        /// </summary>
        private IList<GanttTask> tasksList;
        private HtmlAnchor dayViewLink;
        private HtmlAnchor weekViewLink;
        private HtmlAnchor monthViewLink;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the RadGantt class.
        /// </summary>
        public RadGantt()
        {
            InitializeGanttLocator();
        }

        /// <summary>
        /// Creates a new instance of the RadGantt class.
        /// </summary>
        /// <param name="element">The base <see cref="Element">element</see> that represents the RadGantt</param>
        /// <example>
        /// The following example shows how to use the RadGantt class
        /// <code lang="cs">
        /// // Get a RadGantt from client
        /// RadGantt gantt = new RadGantt(this.Find.ByAttributes("class=~RadGantt"));
        /// </code>
        /// </example>
        public RadGantt(Element element)
            : base(element)
        {
            InitializeGanttLocator();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return expressionList;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID); ;
            }
        }

        public void NavigateDayView()
        {
            // Client view index 0 is the day view; the same numbering is read back by
            // SelectedView.
            this.CallMethod<bool>("set_selectedView(0)");
        }

        public void NavigateWeekView()
        {
            this.CallMethod<bool>("set_selectedView(1)");
        }

        public void NavigateMonthView()
        {
            this.CallMethod<bool>("set_selectedView(2)");
        }

        public GanttViewNavigationType SelectedView
        {
            get
            {
                int tempEnum = this.CallMethod<int>("get_selectedView()");
                // Fallback for any index other than 0, 1 or 2, so an unknown view reads as DayView
                // instead of throwing.
                GanttViewNavigationType ganView = GanttViewNavigationType.DayView;
                switch (tempEnum)
                {
                    case 0:
                        return GanttViewNavigationType.DayView;
                    case 1:
                        return GanttViewNavigationType.WeekView;
                    case 2:
                        return GanttViewNavigationType.MonthView;
                    default:
                        return ganView;
                }
            }
        }

        /// <summary>
        /// Returns the tasks on this Gantt
        /// </summary>
        public IList<GanttTask> Tasks
        {
            get
            {
                if (tasksList == null)
                {
                    // Snapshot taken on first access; tasks rendered after a view change or reload
                    // are not seen until AssignElement clears the cache.
                    tasksList = new List<GanttTask>(Find.AllControls<GanttTask>());
                }
                return tasksList;
            }
        }

        public bool ShowFullWeek
        {
            get
            {
                return this.CallMethod<bool>("get_showFullWeek()");
            }
        }

        public bool ShowFullTime
        {
            get
            {
                return this.CallMethod<bool>("get_showFullTime()");
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Replaces the current BaseElement with the new one. Also updates all nodes elements.
        /// </summary>
        /// <param name="e">The element to be used.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element
            // to a control
            if (ValidateControl())
            {
                // Reset so the next Tasks call searches under the newly bound element.
                tasksList = null;
                dayViewLink = Find.ByAttributes<HtmlListItem>("class=~rgtViewButton-day").Find.ByAttributes<HtmlAnchor>("class=~radButton");
                weekViewLink = Find.ByAttributes<HtmlListItem>("class=~rgtViewButton-week").Find.ByAttributes<HtmlAnchor>("class=~radButton");
                monthViewLink = Find.ByAttributes<HtmlListItem>("class=~rgtViewButton-month").Find.ByAttributes<HtmlAnchor>("class=~radButton");
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        private void InitializeGanttLocator()
        {
            expressionList = new HtmlFindExpression("class=~RadGantt RadGantt", "TagName=div");
        }
        #endregion Methods
    }
}
