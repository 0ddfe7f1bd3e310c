namespace Telerik.WebAii.Controls.Html
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// This class provides a Footer Cell for the rad telerik Grid.
    /// </summary>
    public class GridFooterCell : HtmlTableCell
    {
        private HtmlFindExpression cellLocator;

        /// <summary>
        /// Instantializes a new instance of this class. This constructor
        /// is usually not called explicity by users. It will be called when you
        /// call a .As(...) convertor method, or by the Actions class when you call
        /// Project.Dom.Locate or Project.DomNavigate methods.
        /// </summary>
        public GridFooterCell()
        {
            this.InitializeCellLocator();
        }

        /// <summary>
        /// Instantializes a new instance of this class with the LocatorExpression property of the Control class
        /// over the given Element instance. 
        /// <param name="element">Element instance to use.</param>
        /// </summary>
        public GridFooterCell(Element element) : base(element)
        {
            this.InitializeCellLocator();
        }

        /// <summary>
        /// The Find expression to use when locating the dom element that corresponds to 
        /// this class instance
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.cellLocator;
            }
        }

        public string CellText
        {
            get
            {
                var value = this.BaseElement.GetPreservedInnerText(true);

                // A cell holding only "&nbsp;" yields an empty string; other entities are turned
                // into spaces and the result is trimmed.
                return !"&nbsp;".Equals(value) ? value.Replace("&nbsp;", " ").Trim() : string.Empty;
            }
        }

        /// <summary>
        /// Assigns the given Element instance to this class invalidating the Gettee
        /// (calls base and adds/updates data cell instance properties).
        /// <param name="e">Element instance to use.</param>
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                this.ValidateControl();
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        /// <summary>
        /// Gets ASP.NET AJAX Control Assert which provides an additional set 
        /// of actions, verifications and synchronization options specifically for the RadControls.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #region Initialization
        private void InitializeCellLocator()
        {
            //Initialize findExpression
            this.cellLocator = new HtmlFindExpression(
                "class=-",
                "tagname=td");

            // additional constraint to narrow down the search space. 
            var classConstraint = new HierarchyConstraint(new HtmlFindExpression("class=~rgFooter"), -1);
            // -1 allows any ancestor with rgFooter in its class, not only the direct parent.
            this.cellLocator.AddHierarchyConstraint(classConstraint);
        }
        #endregion

    }
}
