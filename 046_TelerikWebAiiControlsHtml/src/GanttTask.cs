using System;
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
    /// Wrapper for one Gantt task bar; its data comes from the widget data source item matched
    /// through the task's data-uid.
    /// </summary>
    public class GanttTask : HtmlDiv
    {
        #region Fields

        /// <summary>
        /// ID of the owning Gantt, found in AssignElement; ClientSideLocator needs it, so task data
        /// cannot be read before an element is bound.
        /// </summary>
        private string ganttID;
        private HtmlFindExpression expressionList;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the GanttTask class.
        /// </summary>
        public GanttTask()
        {
            InitializeTaskLocator();
        }

        /// <summary>
        /// Creates a new instance of the GanttTask class.
        /// </summary>
        /// <param name="element">The base <see cref="Element">element</see> that represents the GanttTask</param>
        /// <example>
        /// The following example shows how to get the GanttTask instances
        /// <code lang="cs">
        /// // Get the tasks
        /// gantt.Tasks
        /// </code>
        /// </example>
        public GanttTask(Element element)
            : base(element)
        {
            InitializeTaskLocator();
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
                // Finds the row at RowIndex in the tasks table, reads its task's data-uid and uses
                // it to fetch the data item; the row order must match RowIndex.
                return string.Format("$find('{0}')._widget.dataSource.getByUid($telerik.$(\"#{0}\").find(\"table.rgtTasks tr:eq('{1}')\").find(\".rgtTask\").attr(\"data-uid\"))", ganttID, RowIndex); ;
            }
        }

        public int RowIndex
        {
            get
            {
                // Task rows are the rows of the nearest parent table.
                IList<HtmlTableRow> tableRows = new List<HtmlTableRow>(this.Parent<HtmlTable>().Find.AllControls<HtmlTableRow>());
                for (int i = 0; i < tableRows.Count; i++)
                {
                    // Compares each row's first descendant whose class contains "rgtTask " with
                    // this element by tag index; the trailing space skips classes such as
                    // rgtTaskWrap.
                    if (this.BaseElement.AbsoluteTagIndex == tableRows[i].Find.ByAttributes("class=~rgtTask ").AbsoluteTagIndex)
                    {
                        return i;
                    }
                }
                // Returns 0 when no row matches, so an unmatched task reads the first row's data.
                return 0;
            }
        }

        public string Title
        {
            get
            {
                return this.CallMethod<string>("get(\"title\")");
            }
        }

        public DateTime Start
        {
            get
            {
                // The client returns a date that is converted into a DateTime; the time zone is
                // whatever the conversion gives.
                return this.CallMethod<DateTime>("get(\"start\")");
            }
        }

        public DateTime End
        {
            get
            {
                return this.CallMethod<DateTime>("get(\"end\")");
            }
        }

        public int PercentComplete
        {
            get
            {
                return this.CallMethod<int>("get(\"percentComplete\")");
            }
        }

        public bool IsSummary
        {
            get
            {
                return this.CallMethod<bool>("get(\"summary\")");
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Replaces the current BaseElement with the new one. Also updates the id of the owning Gantt.
        /// </summary>
        /// <param name="e">The element to be used.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Always validate the control after assigning the element
            // to a control
            if (ValidateControl())
            {
                // Takes the parent of the tree list wrapper found in the nearest ancestor div that
                // holds one, so each task gets the ID of the Gantt that contains it.
                HtmlDiv container = this.Parent<HtmlDiv>();
                Element wrapper = container.Find.ByAttributes("class=~rgtTreelistWrapper");
                while (wrapper == null)
                {
                    container = container.Parent<HtmlDiv>();
                    wrapper = container.Find.ByAttributes("class=~rgtTreelistWrapper");
                }
                ganttID = wrapper.As<HtmlDiv>().Parent<HtmlDiv>().ID;
            }
        }


        private void InitializeTaskLocator()
        {
            HtmlFindExpression expression = new HtmlFindExpression("class=~rgtTask ", "tagname=div");
            HtmlFindExpression taskWrapExpression = new HtmlFindExpression("class=rgtTaskWrap", "tagname=div");
            // Only a div that is the direct child of the rgtTaskWrap div (offset -1) matches;
            // "class=" is exact here, unlike the contains match on the task.
            expression.AddHierarchyConstraint(new HierarchyConstraint(taskWrapExpression, -1));
            expressionList = expression;
        }

        #endregion Methods
    }
}
