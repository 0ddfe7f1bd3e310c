using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Html
{
    public class RadInputManager : HtmlContainerControl
    {
        HtmlFindExpression inputManagerLocator;

        #region Initialization

        #region Constructors

        public RadInputManager()
        { InitializeInputManagerLocator(); }

        public RadInputManager(Element element) : base(element)
        { InitializeInputManagerLocator(); }

        #endregion

        #region Miscellaneous

        public override string ClientSideLocator
        {
            get
            {
                // Loops over all registered client components and returns the first
                // RadInputManager found. It also pushes that instance into an inputManagers array
                // on the page, creating that array if it does not exist yet.
                return "(function(){var inputManagers = window.inputManagers || (window.inputManagers = []);for(var p in Sys.Application._components){var property = Sys.Application._components[p];if(Telerik.Web.UI.RadInputManager.isInstanceOfType(property)){inputManagers.push(property);return property}}})()";
            }
        }

        /// <summary>
        /// If overriden, returns the locator expression that will be used to identify
        /// the unique datatable user control on the page.
        /// This expression is a unique identifier that is generated internally by the compiler
        /// that identifies and finds a single user control within a given AutPage.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return inputManagerLocator; }
        }


        private void InitializeInputManagerLocator()
        {
            // Matches any span, so the locator alone does not single out an input manager.
            inputManagerLocator = new HtmlFindExpression(
                "tagname=span"
            );

        }
        #endregion

      
        #endregion    
    }
}
