using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadDockCommand control in browser.
    /// </summary>
    public class RadDockCommand : HtmlControl
    {
        #region Fields
        private HtmlFindExpression locator;
        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Wraps calls to the RadDockCommand control in browser.
        ///  Inherits from HtmlControl.
        /// </summary>
        public RadDockCommand()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Constructor receiving an element as a parameter.
        /// </summary>
        /// <param name="element"></param>
        public RadDockCommand(Element element)
            : base(element)
        {
            InitializeLocator();
        }
        #endregion //Constructors

        #region Members

        /// <summary>
        /// Method used internally by WebAii controls
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        /// <summary>
        /// Get or Set AutoPostBack property.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                // Commands have no $find client object; the calls go through the element's control
                // property.
                return this.CallMethod<bool>("control.get_autoPostBack()");
            }
            set
            {
                // Lower-cased so the bool becomes a JavaScript literal true or false.
                string method = string.Format(CultureInfo.CurrentCulture, "control.set_autoPostBack({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Returns the command name.
        /// </summary>
        public string CommandName
        {
            get
            {
                return this.CallMethod<string>("control.get_name()");
            }
        }
        #endregion //Members

        #region Extension Methods
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion //Extension Methods

        #region Privates

        private void InitializeLocator()
        {
            locator = new HtmlFindExpression();
            // A command element sits two levels below a ul with class rdCommands; -2 in the
            // constraint expresses that distance, so only direct command elements of that list
            // match.
            HierarchyConstraint parentUl = new HierarchyConstraint(new HtmlFindExpression(new string[] { "class=rdCommands", "TagName=ul" }), new int[] { -2 });

            this.locator.AddHierarchyConstraint(parentUl);
        }
        #endregion //Privates
    }
}
