using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Drawing;
using System.Resources;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using System.Globalization;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Extensions;
using Telerik.WebAii.Controls.Html;


namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents a RadEditor Split Button control.
    /// </summary>
    public class EditorSplitButton : HtmlAnchor
    {
        // The Find expression used to find/construct this control
        private HtmlFindExpression locator;
        private string commandName;
        private string editorId;

        #region Constructors
        /// <summary>
        /// Initializes the HtmlAnchor object
        /// </summary>
        public EditorSplitButton()
            : base()
        {
            InitializeLocator();
        }

        /// <summary>
        /// Initializes the HtmlAnchor object using an existing frame Element.
        /// </summary>
        public EditorSplitButton(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        #endregion

        #region Overridden Find Expression Related Members

        /// <summary>
        /// Returns an 'Ordered' IFindExpression of HtmlFindClause used to find the split button.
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
        /// Returns whether the opener splitter button has been expanded/opened
        /// </summary>
        /// <returns>Returns a boolean result indicating whether the opener splitter button has been expanded/opened</returns>
        public bool IsExpanded
        {
            get
            {
                return CallMethod<bool>("isExpanded()");
            }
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
        /// Returns the number of available splitter items
        /// </summary>
        public int ItemCount
        {
            get
            {
                // Counts the items on the client; a tool that has no items array makes the script
                // fail.
                return CallMethod<int>("get_items().length"); 
            }
        }

        /// <summary>
        /// Returns the number of items in a row (applies only for Color, Emoticon and some Split-Buttons)
        /// 
        /// <remarks>
        /// This methods applies only if the user of the UIAutomation API overrides the default RadEditor tools
        /// (for example developer writes a tool that uses Emoticons)
        /// </remarks>
        /// 
        /// </summary>
        /// <returns>Returns the number of items in a row</returns>
        public int ItemsPerRow
        {
            get
            {
                return CallMethod<int>("get_itemsperrow()"); 
            }
        }
       
        /// <summary>
        /// This methods selects an item, from the opened splitter, by an index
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
        /// Returns a boolean flag whether the table helper of the expanded split button has been clicked (applies only for the insert-table button)
        /// 
        /// <remarks>
        /// This attribute is internal use only. Telerik only, used for building UIAutomation tests
        /// </remarks>
        /// 
        /// </summary>
        public bool TableHelperClicked
        {
            get
            {
                // Passes false as the fallback when the client member cannot be read.
                return CallMethod<bool>("_tableHelperClicked", false);
            }
        }

        /// <summary>
        /// Returns the selected index of the TableHelper HtmlTable
        /// </summary>
        public int TableHelperSelectedIndex
        {
            get
            {
                return CallMethod<int>("_tableHelper.get_selectedIndex()");
            }            
            set
            {
                string actionArgument = string.Format(CultureInfo.CurrentCulture, "_tableHelper.set_selectedIndex({0})", value);
                CallMethod<string>(actionArgument);
            }
        }

        /// <summary>
        /// Gets or sets the color for BackColor and ForeColor commands
        /// </summary>
        public string Color
        {
            get
            {
                // Only the two color tools expose get_color; every other command returns an empty
                // string without calling the client.
                if (commandName == "BackColor" || commandName == "ForeColor")
                {
                    return CallMethod<string>("get_color()");                    
                }

                return string.Empty;
            }

            set
            {
                // The setter applies no command check and puts the value inside quotes without
                // escaping.
                string actionArgument = string.Format(CultureInfo.CurrentCulture, "set_color('{0}')", value);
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
                // Get command name
                commandName = GetSplitButtonName();

                // Get editor ID
                try
                {
                    RadEditor radEditor = Parent<RadEditor>();

                    editorId = radEditor.ID;
                }
                catch(Exception)
                {
                    RadWindow radWindow = Parent<RadWindow>();
                    editorId = radWindow.ID;
                    editorId = editorId
                        .Replace("RadWindowWrapper_", string.Empty)
                        .Replace("_toolbarMode", string.Empty);
                }
            }
        }

        #region Public Methods

        /// <summary>
        /// Returns an instance of the RadControlAssert which assists in common assertions for Telerik controls.
        /// </summary>
        /// <returns>Returns an instance of the RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Expands/Opens the opener splitter button
        /// </summary>
        public void Show()
        {
            CallMethod("show()");
        }

        /// <summary>
        /// Hides/Collapses the opener splitter button
        /// </summary>
        public void Hide()
        {
            CallMethod("hide()");
        }

        /// <summary>
        /// This method selects an item, from the opened splitter, by an index
        /// </summary>
        /// <param name="index">Index of item to select</param>
        public void SelectItem(int index)
        {
            SelectedIndex = index;
        }

        /// <summary>
        /// Selects an item, from the table helper, by an index
        /// </summary>
        /// <param name="index">Index of item to select</param>
        public void SelectItemOfTableHelper(int index)
        {
            TableHelperSelectedIndex = index;
        }

        #endregion

        #region Private Methods

        private string GetSplitButtonName()
        {
            // Same title-to-name rule as EditorDropDown: text before "(" is kept and spaces are
            // dropped, so "Paste From Word" becomes "PasteFromWord".
            string commandNameTemp = this.Title.Contains("(") ? Regex.Match(this.Title, @"^.*?(?=\()").ToString().Trim() : this.Title;

            // Remove whitespaces from Format Block and ApplyClass commands as these are settable with whitespaces but when you call them use no whitespaces
            commandNameTemp = commandNameTemp.Replace(" ", "");
            
            // Several variant titles share one client tool, so each group collapses to the name
            // getToolByName knows, e.g. every Strip* title becomes "FormatStripper".
            switch(commandNameTemp)
            {
                case "PasteFromWord":
                case "Paste":
                case "PasteFromWordNoFontsNoSizes":
                case "PastePlainText":
                case "PasteAsHtml":
                    commandNameTemp = "PasteStrip";
                    break;
                case "FormatPainterApply":
                case "FormatPainterCopy":
                    commandNameTemp = "FormatPainter";
                    break;
                case "StripAll":
                case "StripCss":
                case "StripFont":
                case "StripSpan":
                case "StripWord":
                    commandNameTemp = "FormatStripper";
                    break;
                case "InsertFormForm":
                case "InsertFormButton":
                case "InsertFormCheckbox":
                case "InsertFormHidden":                  
                case "InsertFormPassword":
                case "InsertFormRadio":
                case "InsertFormReset":
                case "InsertFormSelect":
                case "InsertFormSubmit":
                case "InsertFormTextarea":
                case "InsertFormText":
                    commandNameTemp = "InsertFormElement";
                    break;
                case "ForegroundColor":                
                    commandNameTemp = "ForeColor";                    
                    break;
                case "BackgroundColor":
                    commandNameTemp = "BackColor";                    
                    break;
                case "InsertCodeSnippet":
                    commandNameTemp = "InsertSnippet";
                    break;
                default:
                    break;
            }
            
            return commandNameTemp;
        }

        private void InitializeLocator()
        {
            this.locator = new HtmlFindExpression(
               "class=~reSplitButton",
               "TagName=a");
        }
        #endregion
    }
}
