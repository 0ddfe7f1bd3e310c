/*
 * Drives a textbox of class k-textbox under a form of class k-filter-menu. TypeText and Clear use
 * real mouse and desktop keyboard input, while InputValue reads and writes the value through
 * script.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoFilterMenuInput : KendoUIControlBase
    {

        public KendoFilterMenuInput()
        {
        }

        public KendoFilterMenuInput(Element element) : base(element)
        { }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        public void TypeText(string valueTyped)
        {
            // The overloads chain down to the three-argument form, filling in 50 for both the
            // key-press and key-hold times.
            TypeText(valueTyped, 50);
        }

        public void TypeText(string valueTyped, int keyPressTime)
        {
            TypeText(valueTyped, keyPressTime, 50);
        }

        public void TypeText(string valueTyped, int keyPressTime, int keyHoldTime)
        {
            // The click gives the input focus, so the desktop keyboard events land in it.
            this.MouseClick(MouseClickType.LeftClick);
            this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, keyPressTime, keyHoldTime, false);
        }

        public void Clear()
        {
            string valueTyped = string.Empty;
            // Focuses this input, selects its text and deletes it before typing the empty string.
            this.MouseClick(MouseClickType.LeftClick);
            // Ctrl+A selects the existing text so that the following Delete removes all of it.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control);
            this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Delete);
            // Types an empty string with the same 50/50 timings that TypeText uses by default.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, 50, 50, false);
        }

        protected override void InitializeMatchExpression()
        {
            HierarchyConstraint criteria = new HierarchyConstraint
            (
                new HtmlFindExpression()
                {
                    "tagname=form",
                    "class=~k-filter-menu"
                }
                , -1
            );

            HtmlFindExpression expression = new HtmlFindExpression()
            {
                "class=~k-textbox",
                "TagName=input"
            };

            // The form constraint keeps textboxes outside a filter-menu form from matching.
            expression.AddHierarchyConstraint(criteria);

            matchExpression = expression;
        }

        public string InputValue
        {
            get
            {
                return CallMethod<string>("val().toString()", string.Empty);
            }
            set
            {
                // Sets the value with jQuery val(), which raises no key or change events, unlike
                // TypeText.
                CallMethod<string>(string.Format("val('{0}');", value));
            }
        }

    }
}
