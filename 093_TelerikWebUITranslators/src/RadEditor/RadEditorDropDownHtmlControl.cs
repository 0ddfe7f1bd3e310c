/*
 * Wraps a RadEditor drop-down tool as a WebAii control, located by anchor tags whose class is
 * rade_dropdown. Once an element is assigned and validated, it records the tool's command name
 * from the class of its first span and the ID of the enclosing RadEditor. Those two values build
 * the client-side locator. The state properties, Show and Hide all call client methods through
 * that locator.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;

    public class RadEditorDropDownHtmlControl : HtmlContainerControl
    {
        FindParam locator;
        string commandName;
        string editorId;

        public RadEditorDropDownHtmlControl() { this.InitializeLocator(); }

        public RadEditorDropDownHtmlControl(Element element) : base(element) { this.InitializeLocator(); }

        public override FindParam Locator { get { return this.locator; } }

        public override string ClientSideLocator
        {
            // For example, editor ID 'Editor1' with command 'FontName' gives
            // $find('Editor1').getToolByName('FontName').
            get { return string.Format("$find('{0}').getToolByName('{1}')", this.editorId, this.CommandName); }
        }

        public string CommandName { get { return this.commandName; } }

        public bool Enabled
        {
            get
            {
                string method = "get_enabled()";
                return CallMethod<bool>(method, false);
            }
        }

        public bool IsOn
        {
            get
            {
                string method = "isOn()";
                return CallMethod<bool>(method, false);
            }
        }

        public bool IsExpanded
        {
            get
            {
                string method = "isExpanded()";
                return CallMethod<bool>(method, false);
            }
        }

        public int ItemsCount
        {
            get
            {
                string method = "get_items().length";
                return CallMethod<int>(method);
            }
        }

        public override void AssignElement(Element element)
        {
            base.AssignElement(element);

            // When validation fails, the command name and editor ID stay null, and string.Format
            // leaves both slots in the locator empty.
            if (this.ValidateControl())
            {
                // Takes the class attribute of the tool's first span as the command name; the
                // OrEmpty lookup gives an empty name when the attribute is missing.
                this.commandName = this.Find.ByTagIndex<HtmlSpan>("span", 0).BaseElement.GetAttributeValueOrEmpty("class");
                this.editorId = this.Parent<RadEditorHtmlControl>().ID;
            }
        }

        public void Hide()
        {
            base.CallMethod("hide()");
        }

        public void Show()
        {
            base.CallMethod("show()");
        }

        private void InitializeLocator()
        {
            // Matches elements whose class attribute is rade_dropdown; the next line restricts the
            // match to anchor tags.
            this.locator = new FindParam(new string[] { "class=rade_dropdown" });
            this.locator.TagName = "a";
        }

    }
}
