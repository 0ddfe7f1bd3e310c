/*
 * Wraps one RadEditor tool button so that its state can be read through the editor's client-side
 * API. The locator finds anchors whose class contains rade_tool and excludes split buttons.
 * AssignElement reads the command name from the first span's class and the editor id from the
 * parent editor control. ClientSideLocator combines these two values into the script expression
 * that the Enabled, IsOn and Text properties call methods on.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class RadEditorCommandHtmlControl : HtmlContainerControl
    {
        #region Fields

        /// <summary>
        /// Represents the locator that is needed to locate editor commands.
        /// </summary>
        private FindParam locator;
        private string editorId;
        private string commandName;
        #endregion
        
        #region Ctor
        
        /// <summary>
        /// Both constructors build the locator, so Locator is never null, however the control is
        /// created.
        /// </summary>
        public RadEditorCommandHtmlControl()
        {
            this.InitializeLocator();
        }

        public RadEditorCommandHtmlControl(Element element) 
            : base(element)
        {
            this.InitializeLocator();
        }
        #endregion
        
        #region Locator & ClientSideLocator

        public override FindParam Locator
        {
            get { return locator; }
        }

        public override string ClientSideLocator 
        { 
            get
            {
                // With editor id RadEditor1 and command Bold, this yields
                // "$find('RadEditor1').getToolByName('Bold')".
                return string.Format("$find('{0}').getToolByName('{1}')", editorId, this.commandName);
            }
        }
        #endregion
        
        #region Properties

        public string CommandName
        {
            get { return commandName; }
        }

        public bool Enabled
        {
            get
            {
                // The script runs on the tool returned by ClientSideLocator, so it needs editorId
                // and commandName to have been set by AssignElement.
                string script = "get_enabled()";
                return CallMethod<bool>(script, false);
            }
        }

        public bool IsOn
        {
            get
            {
                string script = "isOn()";
                return CallMethod<bool>(script, false);
            }
        }

        public string Text
        {
            get
            {
                string getTextScript = "get_text()";
                return CallMethod<string>(getTextScript);
            }
        }
        #endregion

        #region AssignElement
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);

            // The name and editor id are set only when validation passes; otherwise they keep
            // their previous values, which are null on a new instance.
            if (ValidateControl())
            {
                // Takes the class of the first span inside the anchor as the command name; if that
                // span has no class, the name is empty.
                this.commandName = this.Find.ByTagIndex<HtmlSpan>("span", 0).BaseElement.GetAttributeValueOrEmpty("class");

                // The client id of the command is the id of its parent editor.
                this.editorId = this.Parent<RadEditorHtmlControl>().ID;
            }
        }
        #endregion

        #region Private methods

        private void InitializeLocator()
        {
            // The "=~" condition needs rade_tool somewhere in the class value, and the second
            // condition excludes anchors whose class matches _splitbutton.
            locator = new FindParam("class=~rade_tool", "class=!_splitbutton");
            locator.TagName = "a";
        }
        #endregion
    }
}
