namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.RadDataForm class.
    /// </summary>
    public class RadDataForm : HtmlContainerControl
    {
        // Private members
        private HtmlFindExpression DataFormLocator;
        #region Constructors

        /// <summary>
        /// Call this construtor if you want to use Telerik.WebAii.Controls.Html.RadDataForm outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public RadDataForm()
            : base()
        {
            // Initialize this class search expression
            InitializeDataFormLocator();
        }

        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public RadDataForm(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializeDataFormLocator();
        }
        #endregion

        #region Properties FOR CLIENT-SIDE USAGE
        #region ClientSideLocator
        /// <summary>
        /// Gets the client-side ClientSideLocator value or direct to the client-side control.
        /// </summary>
        public override string ClientSideLocator
        {
            get {
                // Scans every registered client component and takes the first one that defines
                // _Insert; the form's client object is located by that member, not by this
                // element's id.
                string script = @"(function () { for (var component in Sys.Application._components) { if (typeof ($find(component)._Insert) !== 'undefined') { return $find(component) } } }())._uniqueID";
                // Runs in the browser on every read, so each ClientSideLocator access costs a
                // script round trip.
                string dataFormID = this.OwnerBrowser.Actions.InvokeScript(script);
                // The unique id uses '$' separators, while $find expects the client id with '_' in
                // their place.
                return String.Format("$find('{0}')", dataFormID.Replace("$", "_"));
            }
        }

        #endregion

        #region PageIndex
        /// <summary>
        /// Gets the client-side PageIndex value or direct to the client-side control.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return CallMethod<int>("get_currentPageIndex()");
                
            }
        }
        #endregion
        #region HasClientBinding
        /// <summary>
        /// Gets whether the client-side control is bound to a client data source.
        /// </summary>
        public bool HasClientBinding
        {
            get
            {
                // An empty or null data source id means the form is not bound to a client data
                // source.
                return !String.IsNullOrEmpty(this.CallMethod<string>("get_clientDataSourceID()",null));

            }
        }
        #endregion
        #region VirtualItemCount
        /// <summary>
        /// Gets the client-side VirtualItemCount value or direct to the client-side control.
        /// </summary>
        public int VirtualItemCount
        {
            get
            {
                // The virtual item count is asked of the client only when a client data source is
                // bound; otherwise it is reported as 0.
                if(HasClientBinding)return CallMethod<int>("get_virtualItemCount()");
                return 0;

            }
        }
        #endregion

        #endregion //#endregion Properties FOR CLIENT-SIDE USAGE

        #region Overridden methods
        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return DataFormLocator; }
        }

        /// <summary>
        /// Finds the RadDataForm using the applied FindExpression.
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
        #endregion //#endregion overridden methods

        #region Helper methods
        
        private void InitializeDataFormLocator()
        {
            DataFormLocator = new HtmlFindExpression(
                "class=~RadDataForm_",
                "tagname=div"
            );
        }
#endregion
    }
}
