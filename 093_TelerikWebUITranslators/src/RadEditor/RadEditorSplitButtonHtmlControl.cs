using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// RadEditor SplitButton control.
    /// </summary>
    public class RadEditorSplitButtonHtmlControl : HtmlContainerControl
    {
        #region Members & Constructors

        private FindParam locator;        
        private string commandName;
        private string editorId;

        /// <summary>
        /// Initializes a new instance of the RadEditorSplitButtonHtmlControl class.
        /// </summary>
        public RadEditorSplitButtonHtmlControl()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes a new instance of the RadEditorSplitButtonHtmlControl class using the specified DOM element.
        /// </summary>
        /// <param name="element">The RadEditorSplitButtonHtmlControl root DOM element.</param>
        public RadEditorSplitButtonHtmlControl(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the FindParamlocator for this control.
        /// </summary>
        public override FindParam Locator
        {
            get { return locator; }
        }

        /// <summary>
        /// Gets the Client Side Locator for this control.
        /// </summary>
        public override string ClientSideLocator
        {
            // Addresses the tool through the editor object, so editorId and commandName must be
            // set by AssignElement first.
            get { return String.Format("$find('{0}').getToolByName('{1}')", editorId, commandName); }
        }

        /// <summary>
        /// Gets the name of command associated with the button.
        /// </summary>
        public string CommandName
        {
            get { return commandName; }
        }

        /// <summary>
        /// Indicates whether the drop-down window is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                string method = "isExpanded()";
                return CallMethod<bool>(method);
            }
        }

        /// <summary>
        /// Indicates whether the control is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                string method = "get_enabled()";
                // The false argument is passed on to CallMethod with the script call.
                return CallMethod<bool>(method, false);
            }
        }

        /// <summary>
        /// Indicates whether the button is pressed (a.k.a. "on" status).
        /// </summary>
        public bool IsOn
        {
            get
            {
                string method = "isOn()";
                return CallMethod<bool>(method, false);
            }
        }


        #endregion

        #region Implementation

        /// <summary>
        /// Associates an Element based control using various types of constructors.
        /// </summary>
        /// <param name="e">Element reference</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                // The command name is read from the class of the first span inside the button.
                commandName =
                    Find.ByTagIndex<HtmlSpan>("span", 0).BaseElement.GetAttributeValueOrEmpty("class");
                // Needs an enclosing RadEditor to get the id used by ClientSideLocator.
                editorId = Parent<RadEditorHtmlControl>().ID;
            }
        }

        private void InitializeLocator()
        {
            // Exact class match, so a split button carrying any extra class is not found.
            locator = new FindParam(new[] { "class=rade_tool rad_splitbutton" });
            locator.TagName = "a";
        }

        #endregion
    }
}
