/*
 * Wraps a gauge's host div and reads or changes the client-side gauge through script calls on the
 * object that $find returns for the element's ID. Size and value getters parse the returned text
 * with Unit.Parse and truncate it to int, while setters pass the number quoted inside the script.
 * Scale limits are written straight into the gauge options and followed by a repaint. The gauge
 * kind is found by testing the client object against each gauge type in turn, using scripts built
 * by CheckGaugeType.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Controls.Html
{
    public class RadGauge : HtmlContainerControl
    {
        private HtmlFindExpression htmlGaugeLocator;

        public RadGauge()
        {
            InitializeGaugeLocator();
        }

        public RadGauge(Element element)
            : base(element)
        {
            InitializeGaugeLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return htmlGaugeLocator;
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

                // Lowercasing turns "True" or "False" into the script literal true or false.
                script = string.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(script);
            }

        }

        public int Width
        {
            get
            {
                // Unit.Parse reads text such as "250px" as 250, and the cast to int drops any
                // fraction.
                return (int)Unit.Parse(CallMethod<string>("get_width()")).Value;
            }
            set
            {
                // The number is sent as a quoted string, so 300 becomes set_width('300').
                string script = string.Format("set_width('{0}')", value);
                this.CallMethod<string>(script);
            }
        }

        public int Height
        {
            get
            {
                return (int)Unit.Parse(CallMethod<string>("get_height()")).Value;
            }
            set
            {
                string script = string.Format("set_height('{0}')", value);
                this.CallMethod<string>(script);
            }
        }

        public int Value
        {
            get
            {
                return (int)Unit.Parse(CallMethod<string>("get_value()")).Value;
            }
            set
            {
                string script = string.Format("set_value('{0}')", value);
                this.CallMethod<string>(script);
            }
        }
        public int MinValue
        {
            get
            {
                return (int)Unit.Parse(CallMethod<string>("_gaugeObject.options.scale.min")).Value;
            }
            set
            {
                string script = string.Format("_gaugeObject.options.scale.min = '{0}'", value);
                this.CallMethod<string>(script);
                // repaint() follows the options write so that the gauge is drawn again with the
                // new minimum.
                this.CallMethod<string>("repaint()");
            }
        }

        public int MaxValue
        {
            get
            {
                return (int)Unit.Parse(CallMethod<string>("_gaugeObject.options.scale.max")).Value;
            }
            set
            {
                string script = string.Format("_gaugeObject.options.scale.max = '{0}'", value);
                this.CallMethod<string>(script);
                // As with MinValue, the maximum is written to the options first and the repaint
                // comes second.
                this.CallMethod<string>("repaint()");
            }
        }

        public GaugeType GaugeType
        {
            get
            {
                string[] gaugeTypes = { "Linear", "Radial" };
                string script;
                // Linear is tested before Radial, and the first script that returns true decides
                // the result. If neither does, Linear is returned as the default.
                for (int i = 0; i < 2; i++)
                {
                    script = CheckGaugeType(gaugeTypes[i], this.ID);
                    bool gtype = base.OwnerBrowser.Actions.InvokeScript<bool>(script);
                    if (gtype == true)
                    {
                        return (GaugeType)Enum.Parse(typeof(GaugeType), gaugeTypes[i].ToString());
                    }
                }
                return GaugeType.Linear;
            }
        }

        public static string CheckGaugeType(string type, string id)
        {
            // For type "Radial" and id "g1", the script assigns
            // Telerik.Web.UI.RadRadialGauge.isInstanceOfType($find('g1')) to isLinear when that
            // type exists on the page. Otherwise it assigns false, so a page without that gauge
            // type gives false.
            string script = "Telerik.Web.UI.Rad" + type + "Gauge" + string.Format(".isInstanceOfType($find('{0}'))", id);
            return "var isLinear; if(Telerik.Web.UI.Rad" + type + "Gauge){isLinear = " + script + ";}else{isLinear = false; }";
        }

        public string Skin
        {
            get
            {
                return this.CallMethod<string>("get_skin()");
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        private void InitializeGaugeLocator()
        {
            // Matches a div whose class attribute contains k-gauge.
            htmlGaugeLocator = new HtmlFindExpression("class=~k-gauge", "TagName=div");
        }
    }
}
