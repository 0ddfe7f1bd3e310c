using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using Telerik.WebAii.Design.Translators.Xaml.BulletGraph;
using Telerik.WebAii.Design.Translators.Xaml.Charting;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Sparklines;
using Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap;
using Xunit;
using static Tests.Shared.StepCode;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The steps that the chart's, the sparklines' and the bullet graph's quick tasks make: the value they check is
    /// read under the name it was recorded under, and the code they generate compares text with text. Offline, as in
    /// StepCodeTests: the element is described by its find expression only.
    /// </summary>
    public class ChartCheckValueTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18024/app.html"), "Sales");

        private static void AddElement(AutomationDescriptor step, string name, Type controlType)
        {
            StepCodeTests.AddElement(step, name, controlType, Page);
        }

        private static RadControlStringPropertyVerificationDescriptor Step(RadControlPropertyQuickTask task, object recorded, string name, Type controlType)
        {
            task.Initialize("recorded", new FrameworkElement(), recorded);
            var step = (RadControlStringPropertyVerificationDescriptor)task.GetTask();
            AddElement(step, name, controlType);
            return step;
        }

        public static IEnumerable<object[]> TypeTasks()
        {
            yield return new object[] { new PieSeriesTypeQuickTask(), "pie", "Revenue", typeof(ChartSeriesPie), "ChartType" };
            yield return new object[] { new LinearSparklineTypeQuickTask(), "radlinearsparkline", "Trend", typeof(RadLinearSparkline), "SparklineType" };
            yield return new object[] { new VerticalBulletGraphTypeQuickTask(), "radverticalbulletgraph", "Target", typeof(RadVerticalBulletGraph), "BulletGraphType" };
            yield return new object[] { new RadTreeMapTypeQuickTask(), "Squarified", "Map", typeof(RadTreeMap), "RadTreeMapAndPivotMapTypes" };
            yield return new object[] { new RadPivotMapTypeQuickTask(), "SliceDice", "Pivot", typeof(RadPivotMap), "RadTreeMapAndPivotMapTypes" };
        }

        [Theory]
        [MemberData(nameof(TypeTasks))]
        public void A_type_quick_tasks_step_reads_the_wrappers_type_member(RadControlPropertyQuickTask task, string recorded, string name, Type controlType, string member)
        {
            var step = Step(task, recorded, name, controlType);

            string code = Code(step);

            Assert.Equal(member, step.PropertyName);
            Assert.Contains("StringCompare(Pages.Sales." + name + "." + member + ".ToString(), \"" + recorded + "\", ArtOfTest.Common.StringCompareType.Same) == false)", code);
        }

        [Fact]
        public void A_wait_on_a_count_path_reads_it_through_the_automation_property()
        {
            var step = Step(new FeaturedBarItemsCountQuickTask(), 3D, "Featured", typeof(FeaturedMeasurePresenter));
            step.SetRole(VerificationDescriptorRole.Wait);

            string code = Code(step);

            Assert.Equal("BarItems.Count", step.PropertyName);
            Assert.Contains("StringCompare(((string)(a_.GetProperty(new ArtOfTest.WebAii.Silverlight.AutomationProperty(\"BarItems.Count\", typeof(string))))), ", code);
            Assert.Contains("Featured, false, " + step.Timeout + ");", code);
        }
        [Theory]
        [InlineData("pie", true)]
        [InlineData("bar", false)]
        public void A_type_check_compares_the_stored_type_as_text(string recorded, bool passes)
        {
            var step = Step(new PieSeriesTypeQuickTask(), recorded, "Revenue", typeof(ChartSeriesPie));
            var store = new DescriptorValueStore();
            // what ExtractData stores under the step's name: the wrapper's ChartType member
            store.Add(step.PropertyName, ChartTypes.pie);

            Assert.Equal(passes, step.Verify(store).Passed);
        }

        [Fact]
        public void A_range_bar_color_step_checks_the_range_bar_color_member()
        {
            var step = Step(new RangeBarSeriesColorQuickTask(), "#FF336699", "Ranges", typeof(ChartSeriesRangeBar));

            string code = Code(step);

            Assert.Contains("Pages.Sales.Ranges.RangeBarSeriesColorValue, \"#FF336699\"", code);
        }

        [Fact]
        public void The_stacked_spline_area_100_point_check_offers_tasks_that_make_its_own_steps()
        {
            var offering = new StackedSplineArea100SeriesStartEndPointPropertyVerification();

            foreach (RadControlPropertyQuickTask task in offering.GetQuickTasks())
            {
                task.Initialize("stackedsplinearea100", new FrameworkElement(), 12D);
                Assert.IsType<StackedSplineArea100SeriesStartEndPointPropertyVerification>(task.GetTask());
            }
        }

        [Fact]
        public void A_count_check_records_and_compares_the_count_as_text()
        {
            // the count quick task records the count as a double, the verification reads it as an int
            var step = Step(new FeaturedBarItemsCountQuickTask(), 3D, "Featured", typeof(FeaturedMeasurePresenter));
            var store = new DescriptorValueStore();
            store.Add(step.PropertyName, 3);

            string code = Code(step);

            Assert.True(step.Verify(store).Passed);
            Assert.Contains("typeof(string))))), \"3\", ArtOfTest.Common.StringCompareType.Same) == false)", code);
        }
    }
}
