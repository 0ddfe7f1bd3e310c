using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml.BulletGraph;
using Telerik.WebAii.Design.Translators.Xaml.Charting;
using Xunit;
using static Tests.Shared.StepCode;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The code that the chart's and the bullet graph's checks generate, for the two families StepCodeTests leaves:
    /// a size compared as a double (DoubleComparer), and a value compared as text (StringComparer), which reads the
    /// live value by the wrapper's string property, by a property of another type as its text, or, for a path the
    /// wrapper has no property of, through the element's automation property. Shown offline, as in StepCodeTests.
    /// </summary>
    public class ChartStepCodeTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18024/app.html"), "Sales");

        [Fact]
        public void A_bar_series_height_is_compared_as_a_number()
        {
            // the step the bar height quick task makes
            var height = new BarSeriesDimensionsVerification(new FrameworkElement(), 12.5, "BarHeight", "bar height");
            StepCodeTests.AddElement(height, "Revenue", typeof(ChartSeriesBar), Page);

            string code = Code(height);

            Assert.Contains("// bar(Revenue): bar height 'Equal' '12.5'.", code);
            Assert.Contains("Assert.IsTrue(ArtOfTest.Common.CompareUtils.NumberCompare(Pages.Sales.Revenue.BarHeight, 12.5D, ArtOfTest.Common.NumberCompareType.Equals)", code);
        }

        public static IEnumerable<object[]> TextChecks()
        {
            // a string property of the wrapper
            yield return new object[] { new BarSeriesColorVerification(new FrameworkElement(), "#FF4F81BD", "BarSeriesColorValue"), "Revenue", typeof(ChartSeriesBar),
                "StringCompare(Pages.Sales.Revenue.BarSeriesColorValue, \"#FF4F81BD\", ArtOfTest.Common.StringCompareType.Same) == false)" };
            // a double property, read as its text
            yield return new object[] { new ComparativeMeasureDimensionsVerification(new FrameworkElement(), "12", "Width", "comparative measure width"), "Target", typeof(ComparativeMeasure),
                "StringCompare(Pages.Sales.Target.Width.ToString(), \"12\", ArtOfTest.Common.StringCompareType.Same) == false)" };
            // a path, which no property of the wrapper is named
            yield return new object[] { new FeaturedBarItemsCountVerification(new FrameworkElement(), "3", "BarItems.Count"), "Featured", typeof(FeaturedMeasurePresenter),
                "StringCompare(((string)(Pages.Sales.Featured.GetProperty(new ArtOfTest.WebAii.Silverlight.AutomationProperty(\"BarItems.Count\", typeof(string))))), \"3\", ArtOfTest.Common.StringCompareType.Same) == false)" };
        }

        [Theory]
        [MemberData(nameof(TextChecks))]
        public void A_text_check_reads_the_live_value_as_text(AutomationDescriptor check, string name, Type controlType, string compare)
        {
            StepCodeTests.AddElement(check, name, controlType, Page);

            string code = Code(check);

            Assert.Contains("Assert.IsFalse((ArtOfTest.Common.CompareUtils." + compare, code);
        }
    }
}
