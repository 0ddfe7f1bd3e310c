/*
 * Drives a rich-text editor on a web page through its client-side object rather than its markup.
 * Locator picks out the editor's wrapper div. AssignElement stores the element's ID once the
 * control validates, and ClientSideLocator turns that ID into a $find call. Each property builds a
 * script call such as get_html() or set_text('...') and hands it to CallMethod. String arguments
 * go through EscapeScriptString first so they fit inside single quotes.
 */
using System;

using ArtOfTest.WebAii.Core;
using Core = ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class RadEditorHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Match rule built by InitializeLocator in both constructors, so Locator is never null
        /// after construction.
        /// </summary>
        private FindParam locator;
        private string editorId;

        public RadEditorHtmlControl()
            : base()
        {
            InitializeLocator();
        }

        public RadEditorHtmlControl(Element element)
            : base(element)
        {
            InitializeLocator();
        }

        public string EditorId
        {
            get { return editorId; }
        }

        public override FindParam Locator
        {
            get { return locator; }
        }

        public override string ClientSideLocator
        {
            // Example: an editor whose ID is Editor1 yields $find('Editor1').
            get { return string.Format("$find('{0}')", editorId); }
        }

        public string Html
        {
            get 
            {
                string propertyName = "get_html()";
                return CallMethod<string>(propertyName);
            }
            set 
            {
                // The value is escaped before it is placed between the quotes, and a null value
                // becomes set_html('').
                string propertyName = string.Format("set_html('{0}')", EscapeScriptString(value));
                CallMethod<string>(propertyName);
            }
        }

        public string SelectionHtml
        {
            get 
            {
                string methodName = "getSelectionHtml()";
                return CallMethod<string>(methodName);
            }
        }

        public RadEditorMode Mode
        {
            get
            {
                string setModeProperty = "get_mode();";
                int mode = CallMethod<int>(setModeProperty);
                // Client mode codes map 1 to Design, 2 to Html and 4 to Preview. Any other number,
                // such as 0 or 3, also falls back to Design.
                switch (mode)
                {
                    case 1:
                        return RadEditorMode.Design;
                    case 2:
                        return RadEditorMode.Html;
                    case 4:
                        return RadEditorMode.Preview;
                    default:
                        return RadEditorMode.Design;
                }
            }
        }

        public string Text
        {
            get
            {
                string propertyName = "get_text()";
                return CallMethod<string>(propertyName);
            }
            set
            {
                string propertyName = string.Format("set_text('{0}')", EscapeScriptString(value));
                CallMethod<string>(propertyName);
            }
        }
        
        public string Width
        {
            get
            {
                string propertyName = "get_width()";
                return CallMethod<string>(propertyName);
            }
        }

        public string Height
        {
            get
            {
                string propertyName = "get_height()";
                return CallMethod<string>(propertyName);
            }
        }

        public bool IsFullScreen
        {
            get
            {
                string methodName = "isFullScreen()";
                // Unlike the other getters here, this call supplies false as a second argument to
                // CallMethod.
                return CallMethod<bool>(methodName, false);
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // The ID is only recorded when ValidateControl succeeds. Otherwise editorId keeps
            // whatever value it already had, and ClientSideLocator keeps using it.
            if (ValidateControl())
            {
                this.editorId = this.ID;
            }
        }

        public RadAssertString AssertString()
        {
            return new RadAssertString(this);
        }

        #region Helpers

        private void InitializeLocator()
        {
            // Matches a div whose class attribute contains rade_wrapper (the =~ form), so extra
            // classes on the wrapper still match.
            locator = new FindParam("class=~rade_wrapper");
            locator.TagName = "div";
        }

        private static string EscapeScriptString(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // Backslashes are doubled first, because doing it later would also double the
            // backslashes that the quote step inserts. Example: a\b'c becomes a\\b\'c. Line breaks
            // become the two characters \r or \n, so the quoted script literal is not split across
            // lines.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        #endregion
    }
}
