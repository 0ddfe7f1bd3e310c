using System.Data;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.ColorPicker;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Editor;
using Telerik.WebAii.Design.Translators.Html.Gauge;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A control verification judges the value it read from the page against its expected value
    /// as the step asks: is or is not, the chosen number comparison, the value of a bound data column.
    /// </summary>
    public class VerifyTests
    {
        private static DescriptorValueStore Read(string name, object value)
        {
            var store = new DescriptorValueStore();
            store.Add(name, value);
            return store;
        }

        [Theory]
        [InlineData("#00FF00", true)]
        [InlineData("#FF0000", false)]
        public void A_selected_color_is_not_check_passes_only_on_another_color(string read, bool passed)
        {
            var check = new PaletteSelectedColorVerificationDescriptor { SelectedColor = "#FF0000", IsOrIsNot = SimpleBooleanLogic.IsNot };

            Assert.Equal(passed, check.Verify(Read("SelectedColor", read)).Passed);
        }

        [Fact]
        public void A_tool_count_check_uses_its_comparison()
        {
            var check = new EditorToolCountVerificationDescriptor { ToolCount = 10, CompareType = NumberCompareType.GreaterThan };

            Assert.True(check.Verify(Read("ToolCount", 12)).Passed);
        }

        [Fact]
        public void A_gauge_type_check_bound_to_a_data_column_expects_the_columns_type()
        {
            var table = new DataTable();
            table.Columns.Add("Type");
            table.Rows.Add("Radial");
            var test = new Test("Gauges", "Gauges.tstest") { DataEnabled = true };
            var check = new GaugeTypeIsOrIsNotVerificationDescriptor { GaugeType = GaugeType.Linear, Data = table.Rows[0], OwnerTest = test };
            check.DataBindingExpressions["GaugeType"] = "$(Type)";

            Assert.True(check.Verify(Read("GaugeType", GaugeType.Radial)).Passed);
        }
    }
}
