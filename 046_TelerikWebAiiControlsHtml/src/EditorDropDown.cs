using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Globalization;
using System.Text.RegularExpressions;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor DropDown control.
    /// </summary>
    public class EditorDropDown : HtmlAnchor
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;
        private string commandName;
        private string editorId;

        #region Constructors

          /// <summary>
        /// Initializes the HtmlAnchor object
        /// </summary>
        public EditorDropDown()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlAnchor object using an existing frame Element.
        /// </summary>
        public EditorDropDown(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

        /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the dropdown.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return locator; }
        }

        public override string ClientSideLocator
        {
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
        /// Gets the RadEditor Id associated with the toolbar button
        /// </summary>
        public string EditorId
        {
            get { return editorId; }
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
                return CallMethod<bool>("isOn()");
            }
        }

        /// <summary>
        /// Returns whether the dropdown button has been expanded/opened
        /// </summary>
        /// <returns>Returns a boolean result indicating whether the dropdown button has been expanded/opened</returns>
        public bool IsExpanded
        {
            get
            {
                return CallMethod<bool>("isExpanded()");
            }
        }

        /// <summary>
        /// Returns the number of available dropdown items
        /// </summary>
        public int ItemCount
        {
            get
            {
                return CallMethod<int>("get_items().length"); 
            }
        }
            
        /// <summary>
        /// Sets the underlying RadEditor value. Use set_value() and get_value() methods which also apply to client comboboxes.
        /// </summary>
        public string DropDownValue
        {
            get
            {
                return CallMethod<string>("get_value()", string.Empty);
            }
            set
            {
                // The value is put inside single quotes without escaping, so a value containing a
                // quote breaks the script.
                string expression = string.Format(CultureInfo.CurrentCulture, "set_value('{0}')", value);
                CallMethod<string>(expression);
            }
        }

        /// <summary>
        /// This methods selects an item, by an index, from the dropdown
        /// </summary>
        public int SelectedIndex
        {
           get
            {
                return CallMethod<int>("get_selectedIndex()"); 
            }
            set
            {
                string actionArgument = string.Format(CultureInfo.CurrentCulture, "set_selectedIndex({0})", value);
                CallMethod<string>(actionArgument);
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
                // Get the command name
                string commandNameTemp = this.Title.Contains("(") ? Regex.Match(this.Title, @"^.*?(?=\()").ToString().Trim() : this.Title;

                // Remove whitespaces from Format Block and ApplyClass commands as these are settable with whitespaces but when you call them use no whitespaces
                commandNameTemp = commandNameTemp.Replace(" ", "");

                // Maps the visible titles to the command names the client-side getToolByName
                // expects; other titles pass through unchanged.
                switch (commandNameTemp)
                {
                    case "ParagraphStyle":
                        commandNameTemp = "FormatBlock";
                        break;
                    case "ApplyCSSClass":
                        commandNameTemp = "ApplyClass";
                        break;
                    case "CustomLinks":
                        commandNameTemp = "InsertCustomLink";
                        break;
                    default:
                        break;
                }

                commandName = commandNameTemp;

                //Get the editor id
                try
                {
                    RadEditor radEditor = Parent<RadEditor>();
                    editorId = radEditor.ID;
                }
                catch (Exception)
                {
                    // Reached when no RadEditor parent is found; throws too if there is no
                    // RadWindow parent either.
                    RadWindow radWindow = Parent<RadWindow>();
                    editorId = radWindow.ID;
                    editorId = editorId
                        .Replace("RadWindowWrapper_", string.Empty)
                        .Replace("_toolbarMode", string.Empty);
                }
            }
        }

        /// <summary>
        /// Returns an instance of the RadControlAssert which assists in common assertions for Telerik controls.
        /// </summary>
        /// <returns>Returns an instance of the RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Hides the RadEditor dropdown
        /// </summary>
        public void Hide()
        {
            CallMethod("hide()");
        }

        /// <summary>
        /// Opens the RadEditor dropdown
        /// </summary>
        public void Show()
        {
            CallMethod("show()");
        }

        /// <summary>
        /// This methods selects an item, by an index, from the dropdown
        /// </summary>
        /// <param name="index">Index of item to select</param>
        public void SelectItem(int index)
        {
            // Same effect as setting SelectedIndex; no range check is made here.
            SelectedIndex = index;
        }
       
        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression(
                "class=~reDropdown",
                "TagName=a");
        }
    }
}
