using System.Collections.Generic;
using System.Data;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.ColorPicker;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.Editor;
using Telerik.WebAii.Design.Translators.Html.Gauge;
using Telerik.WebAii.Design.Translators.Html.Notification;
using Telerik.WebAii.Design.Translators.Html.RibbonBar;
using Telerik.WebAii.Design.Translators.Html.Scheduler;
using Telerik.WebAii.Design.Translators.Html.Slider;
using Telerik.WebAii.Design.Translators.Html.Spell;
using Telerik.WebAii.Design.Translators.Html.Splitter;
using Telerik.WebAii.Design.Translators.Html.ToolBar;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A control verification's verdict on the value its extraction stored: an "is not" check fails
    /// on the very value it names, a number check compares the live value with the expected one
    /// by the comparison the step chose, and a check bound to a data column expects the column's value.
    /// </summary>
    public class VerificationVerdictTests
    {
        private static DescriptorValueStore Read(string name, object value)
        {
            var store = new DescriptorValueStore();
            store.Add(name, value);
            return store;
        }

        public static IEnumerable<object[]> IsNotChecks()
        {
            yield return new object[] { new ApplicationTabTextVerificationDescriptor { Text = "File" }, "Text", "File" };
            yield return new object[] { new AppointmentSubjectVerificationDescriptor { ExpectedSubject = "Lunch" }, "ExpectedSubject", "Lunch" };
            yield return new object[] { new SliderOrientationVerificationDescriptor { Orientation = SliderOrientation.Vertical }, "Orientation", SliderOrientation.Vertical };
            yield return new object[] { new SliderValueVerificationDescriptor { SliderValue = 25.5m }, "SliderValue", 25.5m };
            yield return new object[] { new ControlToCheckVerificationDescriptor { ControlToCheck = "Editor" }, "ControlToCheck", "Editor" };
            yield return new object[] { new DialogOpenerSkinVerificationDescriptor { DialogSkin = "Default" }, "DialogSkin", "Default" };
            yield return new object[] { new LanguageVerificationDescriptor { LanguageType = LanguageType.Selected, Language = "en-US" }, "LanguageType", "en-US" };
            yield return new object[] { new ContentUrlVerificationDescriptor { ContentUrl = "page.aspx" }, "ContentUrl", "page.aspx" };
        }

        [Theory]
        [MemberData(nameof(IsNotChecks))]
        public void An_is_not_check_fails_on_the_value_it_names(IsOrIsNotVerificationDescriptor check, string key, object value)
        {
            check.IsOrIsNot = SimpleBooleanLogic.IsNot;

            Assert.False(check.Verify(Read(key, value)).Passed);
        }

        public static IEnumerable<object[]> GreaterThanChecks()
        {
            yield return new object[] { new BoundaryValuesVerificationDescriptor { BoundaryType = SliderBoundaryValueType.Maximum, BoundaryValue = 50m }, "BoundaryType", 100m };
            yield return new object[] { new SliderSelectionValuesVerificationDescriptor { SelectionType = SliderSelectionValueType.End, SelectionValue = 50m }, "SelectionType", 100m };
            yield return new object[] { new PaneDimensionsVerificationDescriptor { DimensionValue = 200 }, "DimensionValue", 300 };
            yield return new object[] { new EditorToolCountVerificationDescriptor { ToolCount = 10 }, "ToolCount", 12 };
        }

        [Theory]
        [MemberData(nameof(GreaterThanChecks))]
        public void A_number_check_passes_a_live_value_that_satisfies_its_comparison(NumberComparerVerificationDescriptor check, string key, object live)
        {
            check.CompareType = NumberCompareType.GreaterThan;

            Assert.True(check.Verify(Read(key, live)).Passed);
        }

        [Theory]
        [InlineData("#00FF00", true)]
        [InlineData("#FF0000", false)]
        public void A_selected_color_is_not_check_passes_only_on_another_color(string read, bool passed)
        {
            var check = new PaletteSelectedColorVerificationDescriptor { SelectedColor = "#FF0000", IsOrIsNot = SimpleBooleanLogic.IsNot };

            Assert.Equal(passed, check.Verify(Read("SelectedColor", read)).Passed);
        }

        public static IEnumerable<object[]> BoundChecks()
        {
            yield return new object[] { new RadToolBarItemTextVerificationDescriptor { ItemText = "Save" }, "ItemText", "ItemText", "Open" };
            yield return new object[] { new ChangeValuesVerificationDescriptor { ChangeValue = 1m }, "ChangeValue", "ChangeType", 5m };
            yield return new object[] { new BoundaryValuesVerificationDescriptor { BoundaryValue = 50m }, "BoundaryValue", "BoundaryType", 100m };
            yield return new object[] { new SliderSelectionValuesVerificationDescriptor { SelectionValue = 50m }, "SelectionValue", "SelectionType", 100m };
            yield return new object[] { new SliderValueVerificationDescriptor { SliderValue = 25m }, "SliderValue", "SliderValue", 30m };
            yield return new object[] { new GaugeTypeIsOrIsNotVerificationDescriptor { GaugeType = GaugeType.Linear }, "GaugeType", "GaugeType", GaugeType.Radial };
            yield return new object[] { new NotificationAnimationVerificationDescriptor { NotificationAnimation = NotificationAnimation.Fade }, "NotificationAnimation", "NotificationAnimation", NotificationAnimation.Slide };
            yield return new object[] { new NotificationAnimationIsOrIsNotVerificationDescriptor { NotificationAnimation = NotificationAnimation.Fade }, "NotificationAnimation", "NotificationAnimation", NotificationAnimation.Slide };
        }

        [Theory]
        [MemberData(nameof(BoundChecks))]
        public void A_check_bound_to_a_data_column_expects_the_columns_value(VerificationDescriptor check, string property, string key, object live)
        {
            var table = new DataTable();
            table.Columns.Add("Expected");
            table.Rows.Add(live.ToString());
            check.Data = table.Rows[0];
            check.OwnerTest = new Test("Bound", "Bound.tstest") { DataEnabled = true };
            check.DataBindingExpressions[property] = "$(Expected)";

            Assert.True(check.Verify(Read(key, live)).Passed);
        }
    }
}
