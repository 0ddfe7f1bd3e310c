using System;
using System.Web;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Win32.Dialogs;

using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    /// <summary>
    /// Page object for a window widget. The outer k-window div is matched, but script calls go to
    /// the inner content div.
    /// </summary>
    public class KendoWindow : KendoUIControlBase
    {
        string windowId;
        HtmlDiv ContentWindowDiv;

        public KendoWindow() : base()
        {

        }

        public KendoWindow(Element element)
            : base(element)
        {

        }

        public override string ClientSideLocator
        {
            get
            {
                // The widget data lives on the content div, so that div's ID is used and not the
                // outer element's. This getter throws when AssignElement found no content div.
                if (ContentWindowDiv.ID != String.Empty)
                {
                    return String.Format("$('#{0}').data('kendoWindow')", ContentWindowDiv.ID);
                }
                else
                {
                    // Mixes the outer tag name with the content div's tag index, so both elements
                    // must be divs for the selector to work.
                    return String.Format("$(\"{0}:eq({1})\").data(\"kendoWindow\")", this.BaseElement.TagName, ContentWindowDiv.BaseElement.TagNameIndex);
                }
            }
        }

        /// <summary>
        /// Gets the ID of the window.
        /// </summary>
        public string WindowId
        {
            get
            {
                return windowId;
            }
        }

        /// <summary>
        /// Gets/Sets the Title of the Window
        /// </summary>
        public string Title
        {
            get
            {
                return this.CallMethod<string>("title()");
            }
            set
            {
                // Escapes backslashes first, then quotes and line breaks, so the value stays a
                // single-quoted script literal. For example, a'b becomes a\'b.
                string escaped = value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                string script = string.Format("title('{0}')", escaped);

                this.CallMethod<string>(script);
            }
        }

        /// <summary>
        /// Closes the Window
        /// </summary>
        public void Close()
        {
            this.CallMethod<String>("close()");
        }

        /// <summary>
        /// Maximizes the Window
        /// </summary>
        public void Maximize()
        {
            this.CallMethod<String>("maximize()");
        }

        /// <summary>
        /// Minimizes the Window
        /// </summary>
        public void Minimize()
        {
            this.CallMethod<String>("minimize()");
        }

        /// <summary>
        /// Restore the window to it's original size before maximize or minimize operations are performed.
        /// </summary>
        public void Restore()
        {
            this.CallMethod<String>("restore()");
        }

        /// <summary>
        /// Gets whether the Window is Maximized or not
        /// </summary>
        public bool IsWindowMaximized
        {
            get
            {
                return this.CallMethod<bool>("isMaximized()");
            }
        }

        /// <summary>
        /// Gets whether the Window is Minimized or not
        /// </summary>
        public bool IsWindowMinimized
        {
            get
            {
                // The trailing semicolon is part of the script text that is sent.
                return this.CallMethod<bool>("isMinimized();");
            }
        }

        /// <summary>
        /// Gets whether the Window is opened as Modal or not
        /// </summary>
        public bool IsWindowModal()
        {
            // Treats the window as modal when the element just before it has a class exactly equal
            // to k-overlay. Throws when there is no previous sibling.
            return this.BaseElement.GetPreviousSibling().CssClassAttributeValue.Equals("k-overlay");

        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // The content div is found only on a valid element; otherwise it stays null.
                ContentWindowDiv = this.Find.ByAttributes<HtmlDiv>("class=~k-window-content");
            }
        }

        protected override void InitializeMatchExpression()
        {
            // The class must contain "k-widget k-window" as written.
            matchExpression = new HtmlFindExpression(
                String.Format("class=~{0}", "k-widget k-window"),
                    "TagName=div"
                    );
        }
    }
}
