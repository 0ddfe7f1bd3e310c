using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Globalization;
using ArtOfTest.WebAii.Extensions;
using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor Button control.
    /// </summary>
    public class EditorCommand : HtmlAnchor
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;
        /// <summary>
        /// Filled in by AssignElement; stays null until an element is assigned, so
        /// ClientSideLocator needs AssignElement to have run.
        /// </summary>
        private string commandName;
        private string editorId;
        private bool isNonDefaultToolBarMode;

        #region Constructors

         /// <summary>
        /// Initializes the HtmlAnchor object
        /// </summary>
        public EditorCommand()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlAnchor object using an existing frame Element.
        /// </summary>
        public EditorCommand(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

         /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the toolbar button.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        public override string ClientSideLocator
        {
            // Builds a client-side expression that finds the editor by its id and then the tool by
            // its command name; both fields must be set or the script gets 'null' parts.
            get { return string.Format(CultureInfo.CurrentCulture, "$find('{0}').getToolByName('{1}')", this.editorId, this.commandName); }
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
        /// Sets or gets whether the toolbar button is enabled. Disabled states cannot be set for modes. 
        /// No action will happen if you try to set disabled state and no exception will occur.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                // Lowercased so the script receives the JavaScript literals true or false rather
                // than True or False.
                string expression = string.Format(CultureInfo.CurrentCulture, "set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                CallMethod<string>(expression);
            }
        }

        /// <summary>
        /// Returns whether the toolbar button has been pressed 
        /// </summary>
        /// <returns>Returns a boolean result indicating the button state</returns>
        public bool IsOn
        {
            get
            {
                // Unlike the other members this reads through GetValue rather than CallMethod.
                return GetValue<bool>("isOn()");
            }
        }

        /// <summary>
        /// Gets the tooltip of the toolbar button
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_text()");
            }
        }

        public string EditorId
        {
            get
            {
                // Looks the editor up again on every read, so the id follows the current parent
                // container instead of the value cached at assignment.
                UpdateProperties();
                return editorId;
            }
        }

        public bool IsNonDefaultToolBarMode
        {
            get
            {
                UpdateProperties();
                return isNonDefaultToolBarMode;
            }
        }

        /// <summary>
        /// Internal use 
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                //Get the command name
                if (Find.ByTagIndex<HtmlSpan>("span", 0) != null)
                {
                    // A tool with an inner span takes its command name from the span's CSS class.
                    commandName = Find.ByTagIndex<HtmlSpan>("span", 0).CssClass;
                }
                else
                {
                    // Another way of getting the name is by taking the second portion of the CSS identifier
                    string[] splitStrings = this.CssClass.Split(' ');

                    // Expects at least two space-separated classes and throws
                    // IndexOutOfRangeException otherwise; only a leading "re" in the second
                    // class is removed.
                    commandName = splitStrings[1].StartsWith("re", StringComparison.Ordinal) ? splitStrings[1].Substring(2) : splitStrings[1];
                }
                
                UpdateProperties();
            }
        }

        private void UpdateProperties()
        {
            try
            {
                // Throws when no RadEditor container encloses the tool, which sends control to the
                // RadWindow fallback below.
                RadEditor radEditor = Parent<RadEditor>();

                editorId = radEditor.ID;
                isNonDefaultToolBarMode = radEditor.ToolBarMode != EditorToolBarMode.Default;
            }
            catch (Exception)
            {
                RadWindow radWindow = Parent<RadWindow>();
                editorId = radWindow.ID;
                // Strips the window wrapper prefix and suffix from the window id to recover the
                // editor id it wraps.
                editorId = editorId
                    .Replace("RadWindowWrapper_", string.Empty)
                    .Replace("_toolbarMode", string.Empty);

                // A tool found inside a RadWindow rather than an editor is always treated as
                // non-default toolbar mode.
                isNonDefaultToolBarMode = true;
            }
        }

        private void InitializeLocator()
        {
            // Matches anchors whose class contains reTool but excludes split buttons, which
            // EditorSplitButton handles.
            this.locator = new HtmlFindExpression(
                "class=~reTool",
                "class=!SplitButton",
               "TagName=a");
        }
    }
}
