namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.Win32.Dialogs;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.GridMobileFilterForm class
    /// </summary>
    public class GridMobileFilterForm: HtmlDiv
    {
        private HtmlFindExpression filterLocator;








        /// <summary>
        /// Call this construtor if you want to use this Telerik.WebAii.Controls.Html.GridMobileFilterForm outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public GridMobileFilterForm()
            : base()
        {
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Builds the wrapper over an element found with the Find methods.
        /// </summary>
        public GridMobileFilterForm(Element element)
            : base(element)
        {
            InitializeFilterItemLocator();
        }
        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return filterLocator; }
        }
        /// <summary>
        /// Gets the ClientSideLocator value.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Finds the filter using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                this.ValidateControl();
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }

        }
        /// <summary>
        /// Clicks the button whose class contains "rgBack"; throws InvalidOperationException when
        /// it is absent.
        /// </summary>
        public void BackButtonMobileFormClick()
        {
            HtmlButton backButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgBack"); }).As<HtmlButton>();
            if (backButton == null)
            {
                throw new InvalidOperationException("Back button of mobile filter form is not available!");
            }
            backButton.MouseClick();
        }
        /// <summary>
        /// Clicks the button whose class contains "rgDone"; throws InvalidOperationException when
        /// it is absent.
        /// </summary>
        public void ApplyButtonMobileFormClick()
        {
            HtmlButton applyButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgDone"); }).As<HtmlButton>();
            if (applyButton == null)
            {
                throw new InvalidOperationException("Apply button of mobile filter form is not available!");
            }
            applyButton.MouseClick();
        }

        #region isMobileFilterFormVisible
        /// <summary>
        /// Gets the client-side isMobileFilterFormVisible value or checks whether the filter form is visible.
        /// </summary>
        public bool isMobileFilterFormVisible
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
        }

        #endregion
        private void InitializeFilterItemLocator()
        {
            filterLocator = new HtmlFindExpression(
                "class=~rgMobileMenu rgMobileFilterForm",
                "tagname=div"
            );
        }
    }

}
