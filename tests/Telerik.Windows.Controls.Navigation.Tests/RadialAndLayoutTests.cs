using System;
using System.Xml.Linq;
using Telerik.Windows.Controls.LayoutControl.Serialization;
using Telerik.Windows.Controls.RadialMenu;
using Xunit;

namespace Telerik.Windows.Controls.Navigation.Tests
{
    public class RadialAndLayoutTests
    {
        [Fact]
        public void EightSegmentsGoRoundFromTheStartAngle()
        {
            var layout = new FixedSegmentLayout { StartAngle = 337.5 };

            Assert.Equal(45, layout.GetSweepAngle(3));
            Assert.Equal(337.5, layout.GetStartAngle(0, 3));
            Assert.Equal(22.5, layout.GetStartAngle(1, 3));
        }

        [Theory]
        [InlineData(50, 10, true)]    // inside the ring, inside the angles
        [InlineData(50, 340, true)]   // the slot runs on past 360 to 30
        [InlineData(50, 30, false)]   // the end angle belongs to the next slot
        [InlineData(50, 335, false)]  // before the start angle
        [InlineData(20, 10, false)]   // inside the inner radius
        [InlineData(90, 10, false)]   // outside the outer radius
        public void ASlotHoldsThePointsBetweenItsRadiiAndAngles(double radius, double angle, bool expected)
        {
            var slot = new RadialLayoutSlot { StartAngle = 337.5, SweepAngle = 52.5, InnerRadius = 30, OuterRadius = 80 };

            Assert.Equal(expected, slot.Contains(new RadPolarPoint(radius, angle)));
        }

        [Fact]
        public void SavedLayoutIsXmlWithValuesAsAttributesAndChildrenUnderTheirRelation()
        {
            var group = new SerializationInfo(typeof(Version));
            group["SerializationId"] = "root";
            group["Width"] = 12.5;
            group["Header"] = null;
            var item = new SerializationInfo(typeof(Uri)) { ParentChildRelationType = "Items" };
            item["SerializationId"] = "a";
            var header = new SerializationInfo(typeof(Uri)) { ParentChildRelationType = "Header" };
            header["SerializationId"] = "h";
            group.Children.Add(item);
            group.Children.Add(header);

            XElement xml = XElement.Parse(group.GetXmlString());

            Assert.Equal("Version", xml.Name.LocalName);
            Assert.Equal("root", (string)xml.Attribute("SerializationId"));
            Assert.Equal("12.5", (string)xml.Attribute("Width"));
            Assert.Null(xml.Attribute("Header"));
            Assert.Equal("a", (string)xml.Element("Items").Element("Uri").Attribute("SerializationId"));
            Assert.Equal("h", (string)xml.Element("Header").Element("Uri").Attribute("SerializationId"));
            Assert.Null(group["Missing"]);
        }
    }
}
