using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Text.RegularExpressions;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor Mode control.
    /// </summary>
    public class EditorModeCommand : HtmlAnchor
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;
        private string commandName;
        /// <summary>
        /// Depth passed to the hierarchy constraint in InitializeLocator; it starts at -3 and
        /// AssignElement drops it to -1 when an element does not match at that depth.
        /// </summary>
        private int i = -3;
        /// <summary>
        /// Not read anywhere in this class; InitializeLocator builds its own copy.
        /// </summary>
        HtmlFindExpression parentExpression = new HtmlFindExpression("class=?Modes");

        #region Constructors

        /// <summary>
        /// Initializes the HtmlAnchor object
        /// </summary>
        public EditorModeCommand()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlAnchor object using an existing frame Element.
        /// </summary>
        public EditorModeCommand(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

          /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the mode button.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        #endregion

        /// <summary>
        /// Gets the respective command name
        /// </summary>
        public string CommandName
        {
            get { return commandName; }
        }

        /// <summary>
        /// Determines if the toolbar button is selected (clicked).
        /// </summary>
        public bool Selected
        {
            get
            {
                // Checks both selected-mode class names so either markup form counts as selected.
                return CssClass.Contains("reMode_selected") || CssClass.Contains("reSelectedMode");
            }

        }

        /// <summary>
        /// Internal use 
        /// </summary>
        public override void AssignElement(Element e)
        {
            // Must run before base.AssignElement so that validation uses the rebuilt locator; once
            // i is -1 it stays -1 for the instance.
            if (!locator.Match(e))
            {
                i = -1;
                InitializeLocator();
            }

            base.AssignElement(e);

            if (ValidateControl())
            {
                // Get command name
                commandName = Title;
            }
        }

        private void InitializeLocator()
        {


            HtmlFindExpression contextLocator = new HtmlFindExpression("tagname=a");
            HtmlFindExpression childExpression = new HtmlFindExpression("class=?Modes");
            // Requires an ancestor whose class contains "Modes" at the depth given by i.
            HierarchyConstraint constraint = new HierarchyConstraint(childExpression, i);

            contextLocator.AddHierarchyConstraint(constraint);
            locator = contextLocator;
        }
    }
}
