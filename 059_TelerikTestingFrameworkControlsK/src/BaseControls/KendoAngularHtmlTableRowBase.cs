using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using Telerik.TestStudio.Translators.Common.Asserts;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.BaseControls
{
    /// <summary>
    /// Base for table-row wrappers whose locator is built lazily by the subclass and rebuilt
    /// whenever the components version changes.
    /// </summary>
    public abstract class KendoAngularHtmlTableRowBase : HtmlTableRow
    {
        #region Fields

        /// <summary>
        /// Match expression
        /// </summary>
        protected HtmlFindExpression matchExpression;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Initialize control specific find expression
        /// </summary>
        protected abstract void InitializeMatchExpression();

        #endregion

        #region Constructors

        /// <summary>
        ///  Default Constructor
        /// </summary>
        public KendoAngularHtmlTableRowBase() { }

        /// <summary>
        ///  Constructs the HtmlTableRow from an already existing element. Use this constructor to wrap already existing Elements in the HtmlTableRow object model so that you can use the methods on this control.
        /// </summary>
        /// <param name="element"> The Element this object will wrap. </param>
        public KendoAngularHtmlTableRowBase(Element element) : base(element) { }

        #endregion

        #region Properties

        /// <summary>
        /// <BookmarkLink BookMark="~/htmlcontrols/html_controls_locator_expression.htm"/>
        ///Gets the current Locator Expression which will be used to find the element on the actual page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            // The expression is built on first use, so subclasses may rely on state set after
            // construction, such as the components version.
            get
            {
                // if matchExpression is empty, initialize it
                if (matchExpression == null)
                    InitializeMatchExpression();

                // Can still be null if the subclass's InitializeMatchExpression leaves
                // matchExpression unset.
                return matchExpression;
            }
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// Get the asserts object model for the Kendo Angular controls
        /// </summary>
        /// <returns>Asserts object model</returns>
        public CommonControlAsserts ControlAssert()
        {
            // A new asserts object is created on every call; it holds no state of its own between
            // calls.
            return new CommonControlAsserts(this);
        }

        /// <summary>
        /// Invoked when telerik components version is set
        /// </summary>
        /// <param name="newTelerikComponentsVersion">The new version</param>
        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            // The base sets the version first so the rebuilt expression reads the new version, not
            // the old one.
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);

            // After setting the proper telerik components version
            // refresh the find expression based on the changes
            InitializeMatchExpression();
        }

        #endregion
    }
}
