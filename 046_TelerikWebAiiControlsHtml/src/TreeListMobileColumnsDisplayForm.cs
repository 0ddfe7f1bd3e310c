using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using HtmlSpan = ArtOfTest.WebAii.Controls.HtmlControls.HtmlSpan;

namespace Telerik.WebAii.Controls.Html
{
    #region [ TreeListMobileColumnsDisplayForm class ]

    /// <summary>
    /// This class allows you to automate the drop-down control for the Telerik TreeList MobileColumnsDisplayForm.
    /// </summary>
    public class TreeListMobileColumnsDisplayForm : HtmlDiv
    {
        #region [ Fields ]

        HtmlFindExpression columnsDisplayLocator;
        IList<HtmlInputCheckBox> showHideButtons;
        HtmlInputCheckBox selectButton;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Default contstructor.
        /// </summary>
        public TreeListMobileColumnsDisplayForm()
        {
            //
            // Setup locator expression
            //
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="element">The <see cref="Element" /> of the TreeListMobileColumnsDisplayForm.</param>
        public TreeListMobileColumnsDisplayForm(Element element)
            : base(element)
        {
            //
            // Setup locator expression
            //
            InitializeFilterItemLocator();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Retrieves the HTML expression used to search for this control using Find class.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return columnsDisplayLocator;
            }
        }

        /// <summary>
        /// Use to get the constant expression of the find expression that would be used to locate this 
        /// Element when it exists in the DOM.
        /// Example a constant expresion would be "MyTagName=Div class=MyDiv1"
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", ID);
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Override to perform needed processing.
        /// </summary>
        /// <param name="e">New Element to assign.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                ValidateControl();
            }
            catch (Exception ex)
            {
                // Assign failled
                AssignFailed(ex);
                // Rethrow
                throw;
            }
        }
        #endregion

        #region [ Public Mehtods ]
        /// <summary>
        /// A list of checkboxes for each and every column allowing their display.
        /// </summary>
        public IList<HtmlInputCheckBox> ShowHideButtons
        {
            get
            {
                if (showHideButtons == null)
                {
                    // Cached on first read, in document order. Call Refresh and reassign the
                    // element to see columns added later.
                    showHideButtons = new List<HtmlInputCheckBox>(Find.AllControls<HtmlInputCheckBox>());
                }

                return showHideButtons;
            }
        }

        /// <summary>
        /// Clicks the 'show/hide' checkbox by column index (starting from 1).
        /// </summary>
        /// <param name="index">The index of the checkbox/column.</param>
        public void ShowHideButtonClick(int index)
        {
            // The caller passes a 1-based index, which is converted here to a 0-based list
            // position. An index of 0 or one past the count throws ArgumentOutOfRangeException.
            index--;
            ShowHideButtons[index].MouseClick();
            // The form is refreshed after the click so its DOM reflects the checkbox change.
            this.Refresh();
        }

        /// <summary>
        /// Clicks on one of the built-in export buttons (Excel/Word/PDF).
        /// </summary>
        /// <param name="type">The type of the export buttons..</param>
        public void ExportToButtonClick(TreeListExportType type)
        {
            // The class is built from the enum name, so Excel gives "ExcelExport". Renaming an
            // enum member changes which class is searched for.
            Find.ByAttributes("class=~" + type.ToString() + "Export").As<HtmlSpan>().MouseClick();
        }
        #endregion

        #region [ Asserts ]
        /// <summary>
        /// Returns TRUE if the TreeListMobileColumnsDisplayForm is visible/displayed.
        /// </summary>
        public bool isMobileColumnsDisplayFormVisible
        {
            get
            {
                // Asks the client component found by ID through ClientSideLocator. The element
                // therefore needs an id that $find recognises.
                return CallMethod<bool>("get_visible()");
            }
        }
        #endregion

        #region [ Utility Methods ]

        private void InitializeFilterItemLocator()
        {
            columnsDisplayLocator = new HtmlFindExpression("class=~rtlMobileForm",
                                     "tagname=div");
        }

        #endregion
    }
    #endregion
}
