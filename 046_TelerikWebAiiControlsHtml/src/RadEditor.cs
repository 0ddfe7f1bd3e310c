using System;
using System.Web;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    ///<summary>
    ///RadEditor.
    ///</summary>
    public class RadEditor : HtmlContainerControl
    {
        HtmlFindExpression locator;

        ///<summary>
        ///RadEditor.
        ///</summary>
        public RadEditor()
            : base()
        {
            this.InitializeLocator();
        } 

        ///<summary>
        ///RadEditor.
        ///</summary>
        ///<param name="element"></param>
        public RadEditor(Element element)
            : base(element)
        {
            this.InitializeLocator();
        }

        /// <summary>
        /// This property is used internally as the <see cref="IFindExpression"/> used by the Find
        /// module based HTML to locate this control. This property may also be used to locate the UI element
        /// represented by this instance if used with the <see cref="ArtOfTest.Common.Find"/> Find module.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.locator;
            }
        }

        /// <summary>
        /// Used internally
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }

        /// <summary>
        /// Gets/Sets the HTML value of the editor (in a decoded form). In other words you may pass the HTML without encoding it
        /// </summary>
        public string DecodedHtml
        {
            get
            {
                return CallMethod<string>("get_html()");
            }
            set
            {
                // The value is script-string-encoded before it is put inside the quoted script argument.
                string method = string.Format("set_html('{0}')", HttpUtility.JavaScriptStringEncode(value));
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets/Sets the HTML value of the editor
        /// </summary>
        public string Html
        {
            get
            {
                return CallMethod<string>("get_html()");
            }

            set
            {
                // The value is script-string-encoded before it is put inside the quoted script argument.
                string method = string.Format("set_html('{0}')", HttpUtility.JavaScriptStringEncode(value));
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets/Sets the HTML value of the editor filter out all RadEditor generated tags.
        /// </summary>
        public string CleanHtml
        {
            get
            {
                // Passing true to get_html asks for the HTML with editor-generated tags filtered
                // out.
                return CallMethod<string>("get_html(true)");
            }
            set
            {
                string method = string.Format("set_html('{0}')", HttpUtility.JavaScriptStringEncode(value));
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets the text of the selection.
        /// </summary>
        public string SelectionText
        {
            get
            {
                return CallMethod<string>("getSelection().getText()");
            }
        }

        /// <summary>
        /// Gets the HTML representation of the selection.
        /// </summary>
        public string SelectionHtml
        {
            get
            {
                return CallMethod<string>("getSelectionHtml()");
            }
        }

        /// <summary>
        /// Gets the value indicating the type of the editor exposed for edit.
        /// </summary>
        public EditorEditType EditType
        {
            get
            {
                // 1 is Normal and 2 is Inline; any other value is reported as Normal.
                switch (CallMethod<int>("get_editType();"))
                {
                    case 1: return EditorEditType.Normal;
                    case 2: return EditorEditType.Inline;
                    default: return EditorEditType.Normal;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the current Mode of the RadEditor.
        /// </summary>
        public EditorMode Mode
        {
            get
            {
                // The modes are 1 for Design, 2 for Html and 4 for Preview; any other value is
                // reported as Design.
                switch (CallMethod<int>("get_mode();"))
                {
                    case 1: return EditorMode.Design;
                    case 2: return EditorMode.Html;
                    case 4: return EditorMode.Preview;
                    default: return EditorMode.Design;
                }
            }

            set
            {
                // An enum value not handled below leaves id at 0, which is sent to set_mode as 0.
                int id = 0;
                switch (value)
                {
                    case EditorMode.Design:
                        id = 1;
                        break;
                    case EditorMode.Html:
                        id = 2;
                        break;
                    case EditorMode.Preview:
                        id = 4;
                        break;
                }

                string method = string.Format("set_mode({0})", id);
                CallMethod<string>(method); ;
            }
        }

        /// <summary>
        /// Gets the searchable text of the HtmlEditor
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_text()");
            }
        }

        /// <summary>
        /// Gets/Sets the current width of the editor
        /// </summary>
        public int Width
        {
            set
            {
                // The height is read back from the page, so changing the width keeps the current
                // height.
                string method = String.Format("setSize({0},{1})", value, Height);
                CallMethod<string>(method);
            }

            get
            {
                // clientWidth is parsed as a Unit, so a value such as "300" or "300px" gives 300.
                return (int)System.Web.UI.WebControls.Unit.Parse(CallMethod<string>("get_element().clientWidth")).Value;
            }
        }

        /// <summary>
        /// Gets/Sets the current height of the editor
        /// </summary>
        public int Height
        {
            get
            {
                return (int)System.Web.UI.WebControls.Unit.Parse(CallMethod<string>("get_element().clientHeight")).Value;
            }

            set
            {
                string method = String.Format("setSize({0},{1})", Width, value);
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets/Sets whether comments are enabled.
        /// </summary>
        public bool CommentsEnabled
        {
            get
            {
                return CallMethod<bool>("get_enableComments()");
            }
            set
            {
                // C# prints booleans as "True" or "False"; lowercasing gives the script literals
                // true and false.
                string method = String.Format("set_enableComments({0})", value.ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets whether the editor is in full screen mode.
        /// </summary>
        public bool IsFullScreen
        {
            get
            {
                // isFullScreen is called with a second argument of false.
                return CallMethod<bool>("isFullScreen()", false);
            }
        }

        /// <summary>
        /// Gets/Sets allowed edit modes for the editor.		
        /// </summary>
        public int EditModes
        {
            get
            {
                return CallMethod<int>("get_editModes()");
            }
            set
            {
                string method = String.Format("set_editModes('{0}')", value);
                CallMethod<string>(method);
            }
        }

        /// <summary>
        /// Gets the number of tools in the editor toolbar.
        /// </summary>	
        public int ToolCount
        {
            get
            {
                return CallMethod<int>("get_toolAdapter().get_tools().length");
            }
        }

        /// <summary>
        /// Gets/Sets the current ToolBar Mode.
        /// </summary>
        public EditorToolBarMode ToolBarMode
        {
            get
            {
                // The toolbar modes are the flags 1, 2, 4 and 8; any other value, such as a
                // combination of flags, is reported as Default.
                switch (Int32.Parse(CallMethod<string>("get_toolbarMode()")))
                {

                    case 1: return EditorToolBarMode.Default;
                    case 2: return EditorToolBarMode.Floating;
                    case 4: return EditorToolBarMode.PageTop;
                    case 8: return EditorToolBarMode.ShowOnFocus;
                    default: return EditorToolBarMode.Default;
                }
            }
            set
            {

                // An unhandled enum value falls back to 1, which is Default.
                int id = 1;
                switch (value)
                {
                    case EditorToolBarMode.Default:
                        id = 1;
                        break;
                    case EditorToolBarMode.Floating:
                        id = 2;
                        break;
                    case EditorToolBarMode.PageTop:
                        id = 4;
                        break;
                    case EditorToolBarMode.ShowOnFocus:
                        id = 8;
                        break;
                }

                string method = String.Format("set_toolbarMode('{0}')", id);
                CallMethod<string>(method);
            }
        }

        #region Overrides

        /// <summary>
        /// Assigns a native Element object to this control and caches 
        /// the UI identifying properties (if any are available) for this control. 
        /// This can be called ONLY once in the lifetime of this control.
        /// </summary>
        /// <param name="e">The native element to assign</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        #endregion

        /// <summary>
        /// Shows the toolbar
        /// </summary>
        public void ShowToolBar()
        {
            CallMethod<string>("get_toolAdapter().get_window().show()");
        }

        /// <summary>
        /// Returns the contextMenu objecte of the RadEditor
        /// </summary>
        public RadMenu GetContextMenu()
        {
            string controlId = CallMethod<string>("get_radContextMenu().get_id()");
            // The context menu element is found by the menu ID plus "_detached".
            controlId += "_detached";
            return this.Find.ById<RadMenu>(controlId);
        }
        /// <summary>
        /// Selects a contextMenu item by its text.
        /// </summary>
        /// <param name="item"></param>
        public void SelectContextMenuItemByText(string item)
        {
            CallMethod<string>(String.Format("get_radContextMenu().findItemByText('{0}').click()", item));
        }

        /// <summary>
        /// Returns RadControl assert object.
        /// </summary>
        /// <returns></returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        /// <summary>
        /// return a Drop Down item by its command name
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        public EditorDropDown FindDropDownByName(String commandName)
        {
            // In non-default toolbar modes the tools are in a separate window wrapper, found
            // through the form by "RadWindowWrapper_" plus the editor ID plus "_toolbarMode".
            if (this.ToolBarMode == EditorToolBarMode.Default)
            {
                return this.Find.ByCustom<EditorDropDown>(dropDown => dropDown.CommandName == commandName);
            }
            else
            {
                return this.BaseElement.As<HtmlDiv>().Parent<HtmlForm>().Find.ById<HtmlDiv>("RadWindowWrapper_" + this.ID + "_toolbarMode").Find.ByCustom<EditorDropDown>(dropDown => dropDown.CommandName == commandName);
            }
        }

        /// <summary>
        /// return a Split Button item by its command name
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        public EditorSplitButton FindSplitButtonByName(String commandName)
        {
            if (this.ToolBarMode == EditorToolBarMode.Default)
            {
                return this.Find.ByCustom<EditorSplitButton>(dropDown => dropDown.CommandName == commandName);
            }
            else
            {
                return this.BaseElement.As<HtmlDiv>().Parent<HtmlForm>().Find.ById<HtmlDiv>("RadWindowWrapper_" + this.ID + "_toolbarMode").Find.ByCustom<EditorSplitButton>(dropDown => dropDown.CommandName == commandName);
            }
        }

        /// <summary>
        /// Initializes the find expression
        /// </summary>
        private void InitializeLocator()
        {
            // Matches div elements whose class contains "reWrapper".
            this.locator = new HtmlFindExpression(new string[] { "class=~reWrapper", "TagName=div"});
        }
    }
}
