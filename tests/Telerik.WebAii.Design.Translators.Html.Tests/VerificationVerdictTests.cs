using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Design.Translators.Html.RibbonBar;
using Telerik.WebAii.Design.Translators.Html.Scheduler;
using Telerik.WebAii.Design.Translators.Html.Slider;
using Telerik.WebAii.Design.Translators.Html.Spell;
using Telerik.WebAii.Design.Translators.Html.Splitter;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A control verification's verdict on the value its extraction stored: an "is not" check fails
    /// on the very value it names, and a number check compares the live value with the expected one
    /// by the comparison the step chose.
    /// </summary>
    public class VerificationVerdictTests
    {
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
            var store = new DescriptorValueStore();
            store.Add(key, value);

            Assert.False(check.Verify(store).Passed);
        }

        public static IEnumerable<object[]> GreaterThanChecks()
        {
            yield return new object[] { new BoundaryValuesVerificationDescriptor { BoundaryType = SliderBoundaryValueType.Maximum, BoundaryValue = 50m }, "BoundaryType", 100m };
            yield return new object[] { new SliderSelectionValuesVerificationDescriptor { SelectionType = SliderSelectionValueType.End, SelectionValue = 50m }, "SelectionType", 100m };
            yield return new object[] { new PaneDimensionsVerificationDescriptor { DimensionValue = 200 }, "DimensionValue", 300 };
        }

        [Theory]
        [MemberData(nameof(GreaterThanChecks))]
        public void A_number_check_passes_a_live_value_that_satisfies_its_comparison(NumberComparerVerificationDescriptor check, string key, object live)
        {
            check.CompareType = NumberCompareType.GreaterThan;
            var store = new DescriptorValueStore();
            store.Add(key, live);

            Assert.True(check.Verify(store).Passed);
        }
    }
}
