namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Collections.Generic;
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
    /// This is the Telerik.WebAii.Controls.Html.GridMobileColumnsDisplayForm class
    /// </summary>
    public class GridMobileColumnsDisplayForm: HtmlDiv
    {
        private HtmlFindExpression columnsDisplayLocator;

        private IList<HtmlInputCheckBox> showHideButtons;
        private HtmlInputCheckBox selectButton;








        /// <summary>
        /// Call this construtor if you want to use this Telerik.WebAii.Controls.Html.GridMobileColumnsDisplayForm outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public GridMobileColumnsDisplayForm()
            : base()
        {
            // Initialize this class search expression
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public GridMobileColumnsDisplayForm(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return columnsDisplayLocator; }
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
        /// Finds the columns display form using the applied FindExpression.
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
        /// Clicks the button whose CSS class contains "rgBack"; throws InvalidOperationException
        /// when no such button is found inside this form.
        /// </summary>
        public void BackButtonMobileFormClick()
        {
            HtmlButton backButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgBack"); }).As<HtmlButton>();
            if (backButton == null)
            {
                throw new InvalidOperationException("Back button of mobile columns display form form is not available!");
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
        /// <summary>
        /// Clicks the button whose class contains "rgCancel"; throws InvalidOperationException when
        /// it is absent.
        /// </summary>
        public void CancelButtonMobileFormClick()
        {
            HtmlButton cancelButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgCancel"); }).As<HtmlButton>();
            if (cancelButton == null)
            {
                throw new InvalidOperationException("Cancel button of mobile filter form is not available!");
            }
            cancelButton.MouseClick();
        }

        /// <summary>
        /// Gets the buttons that shows/hides forcibly a column.
        /// </summary>
        public IList<HtmlInputCheckBox> ShowHideButtons
        {
            get
            {
                // Built once from the checkboxes present on first access and cached; later DOM
                // changes are not picked up by this list.
                if (this.showHideButtons == null)
                {
                    this.showHideButtons = new List<HtmlInputCheckBox>(this.Find.AllControls<HtmlInputCheckBox>());
                }
                return this.showHideButtons;
            }
        }

        /// <summary>
        /// Clicks the given "Show/Hide" button
        /// </summary>
        /// <param name="index">The index of the button you want to be clicked</param>
        public void ShowHideButtonClick(int index)
        {
            // The index is one-based, so 1 clicks the first checkbox; 0 or a value above the count
            // throws ArgumentOutOfRangeException from the list.
            index--;
            this.ShowHideButtons[index].MouseClick();
            // Refreshes the wrapper after the click so it reads the DOM as the click left it.
            this.Refresh();
        }

        #region isMobileColumnsDisplayFormVisible
        /// <summary>
        /// Gets the client-side isMobileColumnsDisplayFormVisible value or checks whether the columns display form is visible.
        /// </summary>
        public bool isMobileColumnsDisplayFormVisible
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
        }

        #endregion
        private void InitializeFilterItemLocator()
        {
            // All three conditions must hold: a div whose class contains "rgMobileMenu" and whose
            // id contains "ColumnsView".
            columnsDisplayLocator = new HtmlFindExpression(
                "class=~rgMobileMenu",
                "tagname=div",
                "id=~ColumnsView"
            );
        }
    }

}
