/*
 * Wraps the div that hosts a diagram and drives its client-side object through script calls.
 * ClientSideLocator resolves that object with $find using the element ID, and the properties read
 * or set visibility and zoom through it. DiagramElement reaches this class as its parent to query
 * the widget's shapes and connections.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html
{
    public class RadDiagram : HtmlContainerControl
    {
        private HtmlFindExpression htmlDiagramLocator;

        public RadDiagram()
        {
            InitializeDiagramLocator();
        }

        public RadDiagram(Element element)
            : base(element)
        {
            InitializeDiagramLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return htmlDiagramLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", ID);
            }
        }

        public string ClientId
        {
            get
            {
                return this.ID;
            }
        }

        public bool Visible
        {
            get
            {
                return CallMethod<bool>("get_visible()");
            }
            set
            {
                string script;

                // bool.ToString yields "True" or "False", so lowercasing produces the script
                // literal true or false.
                script = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(script);
            }
        }

        public decimal Zoom
        {
            get
            {
                // Convert.ToDecimal uses the invariant culture here, as the setter writes with
                // the invariant culture; on a comma-decimal machine a value such as "1.5" still
                // round-trips.
                return Convert.ToDecimal(CallMethod<string>("kendoWidget.zoom()"), CultureInfo.InvariantCulture);
            }
            set
            {
                // Written with the invariant culture, so a value such as 1.5 reaches the script as
                // "1.5" and not "1,5".
                string script = string.Format("kendoWidget.zoom({0})", value.ToString(CultureInfo.InvariantCulture));
                this.CallMethod<string>(script);
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        private void InitializeDiagramLocator()
        {
            // Matches a div whose class attribute contains RadDiagram.
            htmlDiagramLocator = new HtmlFindExpression("class=~RadDiagram", "TagName=div");
        }
    }
}
