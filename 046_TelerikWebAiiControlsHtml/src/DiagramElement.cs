/*
 * Wraps one SVG group element inside a RadDiagram and reads its geometry and connection endpoints
 * from the client-side Kendo diagram widget. Each property first turns this element's DOM position
 * into an index, using GetShapeIndex for shapes or GetConnectionIndex for connections. It then
 * asks the parent RadDiagram to evaluate a script against that entry of the widget's shapes or
 * connections array. The locator is built at construction, and AssignElement validates each
 * element assigned later.
 */
using System;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    public class DiagramElement : HtmlContainerControl
    {
        /// <summary>
        /// Built by InitializeDiagramElement and returned unchanged by LocatorExpression.
        /// </summary>
        private HtmlFindExpression diagramShapeLocator;

        public DiagramElement()
        {
            InitializeDiagramElement();
        }

        public DiagramElement(Element element)
            : base(element)
        {
            // Both constructors build the locator, so LocatorExpression is set whichever
            // constructor is used.
            InitializeDiagramElement();
        }

        /// <summary>
        /// Returns the LocatorExpression for this particular element.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return diagramShapeLocator;
            }
        }

        public decimal Width
        {
            get
            {
                int shapeIndex = GetShapeIndex();
                // The widget replies with text, which is parsed with the invariant culture, so
                // "120.5" reads as 120.5 on any machine. The index is looked up again on each
                // read, so it follows the DOM as it is at that moment.
                return Convert.ToDecimal(this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().shapes[" + shapeIndex + "].bounds().width"), CultureInfo.InvariantCulture);
            }
        }

        public decimal Height
        {
            get
            {
                int shapeIndex = GetShapeIndex();
                return Convert.ToDecimal(this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().shapes[" + shapeIndex + "].bounds().height"), CultureInfo.InvariantCulture);
            }
        }

        public decimal PositionX
        {
            get
            {
                int shapeIndex = GetShapeIndex();
                return Convert.ToDecimal(this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().shapes[" + shapeIndex + "].bounds().x"), CultureInfo.InvariantCulture);
            }
        }

        public decimal PositionY
        {
            get
            {
                int shapeIndex = GetShapeIndex();
                return Convert.ToDecimal(this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().shapes[" + shapeIndex + "].bounds().y"), CultureInfo.InvariantCulture);
            }
        }

        public int RotationAngle
        {
            get
            {
                int shapeIndex = GetShapeIndex();
                // Unit.Parse accepts a bare number or one with a unit suffix, and the cast drops
                // any fraction, so an angle reported as "45.7" yields 45.
                return (int)Unit.Parse(this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().shapes[" + shapeIndex + "].options.rotation.angle")).Value;
            }
        }

        public string ConnectionFrom
        {
            get
            {
                int connectionIndex = GetConnectionIndex();
                // The shapeId stored in the connection's from options is returned as text, without
                // conversion.
                return this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().connections[" + connectionIndex + "].options.from.shapeId");
            }
        }

        public string ConnectionTo
        {
            get
            {
                int connectionIndex = GetConnectionIndex();
                return this.Parent<RadDiagram>().CallMethod<string>("get_kendoWidget().connections[" + connectionIndex + "].options.to.shapeId");
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // ValidateControl checks the newly assigned element against this control's locator.
            ValidateControl();
        }

        /// <summary>
        /// The shape index is this element's position among its parent's transform (shape)
        /// children, found by comparing parsed markup.
        /// </summary>
        private int GetShapeIndex()
        {
            HtmlControl tempParentElement = this.BaseElement.Parent.As<HtmlControl>();
            int shapeIndex = 0;
            int shapeCount = 0;
            for (int i = 0; i < tempParentElement.BaseElement.Children.Count; i++)
            {
                string childMarkup = tempParentElement.BaseElement.Children[i].ParsedElement.ToString();
                if (childMarkup == this.BaseElement.ParsedElement.ToString())
                {
                    // At the match, shapeCount does not yet include this child, so the result is
                    // this element's zero-based rank among transform siblings. For example,
                    // children [shape, connection, this shape] give a count of 1 at the match, so
                    // shapes[1] is used. If no child's markup equals this element's, 0 is
                    // returned.
                    shapeIndex = shapeCount;
                }
                if (childMarkup.Contains("transform"))
                {
                    shapeCount++;
                }
            }
            return shapeIndex;
        }

        /// <summary>
        /// Children whose markup contains "transform" are counted and subtracted, so the DOM index
        /// maps onto the connections array, e.g. DOM index 5 with 3 transform siblings gives
        /// connections[2]. Only the transform siblings before the match are subtracted, so the
        /// mapping holds wherever those siblings appear.
        /// </summary>
        private int GetConnectionIndex()
        {
            HtmlControl tempParentElement = this.BaseElement.Parent.As<HtmlControl>();
            int connectionIndex = 0;
            int transformCount = 0;
            for (int i = 0; i < tempParentElement.BaseElement.Children.Count; i++)
            {
                // Children without "transform" are compared by the markup of their first child's
                // first child. Each such child, and this element, must therefore have a child that
                // itself has a child.
                if (tempParentElement.BaseElement.Children[i].ParsedElement.ToString().Contains("transform"))
                {
                    transformCount++;
                }
                else if (tempParentElement.BaseElement.Children[i].Children[0].Children[0].ParsedElement.ToString() == this.BaseElement.Children[0].Children[0].ParsedElement.ToString())
                {
                    connectionIndex = i - transformCount;
                }
            }
            return connectionIndex;
        }

        private void InitializeDiagramElement()
        {
            // The locator matches a g element whose parent is also a g and whose element three
            // levels up is an svg.
            diagramShapeLocator = new HtmlFindExpression("TagName=g");
            HierarchyConstraint hConstraint = new HierarchyConstraint(new HtmlFindExpression("TagName=g"), -1);
            diagramShapeLocator.AddHierarchyConstraint(hConstraint);
            HierarchyConstraint hConstraint2 = new HierarchyConstraint(new HtmlFindExpression("TagName=svg"), -3);
            diagramShapeLocator.AddHierarchyConstraint(hConstraint2);
        }
    }
}
