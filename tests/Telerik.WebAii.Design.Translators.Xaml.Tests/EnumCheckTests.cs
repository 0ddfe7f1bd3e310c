using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Microsoft.VisualBasic;
using Telerik.WebAii.Controls.Xaml;
using SchedulerViewType = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerViewType;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Expander;
using Telerik.WebAii.Design.Translators.Xaml.Scheduler;
using Telerik.WebAii.Design.Translators.Xaml.TabControl;
using Telerik.WebAii.Design.Translators.Xaml.TileView;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The checks of an enum property (an alignment, orientation, visibility, click mode, expand direction, display mode, tab position, state or view type): a check bound to a data column expects
    /// the column's value, and the code it generates for a Visual Basic project compares the values with "=".
    /// </summary>
    public class EnumCheckTests
    {
        public static IEnumerable<object[]> BoundChecks()
        {
            yield return new object[] { new ExpanderHeaderHorizontalAlignmentVerification(new FrameworkElement(), HorizontalAlignment.Left, "HorizontalAlignment"), "Right", HorizontalAlignment.Right };
            yield return new object[] { new ExpanderHeaderVerticalAlignmentVerification(new FrameworkElement(), VerticalAlignment.Top, "VerticalAlignment"), "Bottom", VerticalAlignment.Bottom };
            yield return new object[] { new TabControlOrientationPropertyVerification(new FrameworkElement(), Orientation.Horizontal, "Orientation", "orientation"), "Vertical", Orientation.Vertical };
            yield return new object[] { new TabControlVisibilityPropertyVerification(new FrameworkElement(), Visibility.Visible, "Visibility", "visibility"), "Collapsed", Visibility.Collapsed };
            yield return new object[] { new ExpanderClickModeVerification { Value = ClickMode.Release }, "Press", ClickMode.Press };
            yield return new object[] { new ExpandeDirectionVerification { Value = ExpandDirection.Down }, "Up", ExpandDirection.Up };
            yield return new object[] { new ViewDisplayModePropertyVerification(new FrameworkElement(), CalendarDisplayMode.Month, "DisplayMode", "display mode"), "Year", CalendarDisplayMode.Year };
            yield return new object[] { new TabPositionPropertyVerification(new FrameworkElement(), Position.Top, "TabPosition", "tab position"), "Bottom", Position.Bottom };
            yield return new object[] { new FluidContentPropertyVerification(new FrameworkElement(), FluidContentControlState.Normal, "State", "state"), "Large", FluidContentControlState.Large };
            yield return new object[] { new SchedulerPresenterTypePropertyVerification(new FrameworkElement(), SchedulerViewType.Day, "PresenterType", "presenter type"), "Week", SchedulerViewType.Week };
            yield return new object[] { new SchedulerViewTypePropertyVerification(new FrameworkElement(), SchedulerViewType.Day, "CurrentView", "current view"), "Month", SchedulerViewType.Month };
        }

        [Theory]
        [MemberData(nameof(BoundChecks))]
        public void An_enum_check_bound_to_a_data_column_expects_the_columns_value(RadControlPropertyVerificationDescriptor check, string column, object actual)
        {
            var table = new DataTable();
            table.Columns.Add("Expected");
            table.Rows.Add(column);
            check.Data = table.Rows[0];
            check.OwnerTest = new Test("Layout", "Layout.tstest") { DataEnabled = true };
            check.DataBindingExpressions["Value"] = "$(Expected)";
            var store = new DescriptorValueStore();
            store.Add(check.PropertyName, actual);

            Assert.True(check.Verify(store).Passed);
        }

        [Theory]
        [InlineData(VerificationDescriptorRole.Verification)]
        [InlineData(VerificationDescriptorRole.Wait)]
        public void An_enum_check_compares_by_value_in_visual_basic(VerificationDescriptorRole role)
        {
            var check = new ExpanderHeaderHorizontalAlignmentVerification(new FrameworkElement(), HorizontalAlignment.Left, "HorizontalAlignment");
            StepCodeTests.AddElement(check, "Details", typeof(IRadExpander));
            check.SetRole(role);
            check.CodeGenLang = CodeGenerationLanguage.VisualBasic;
            check.TestMethod = new CodeMemberMethod();
            check.ToCode();

            var writer = new StringWriter();
            using (var vb = new VBCodeProvider())
            {
                foreach (CodeStatement statement in check.TestMethod.Statements)
                {
                    vb.GenerateCodeFromStatement(statement, writer, new CodeGeneratorOptions());
                }
            }

            Assert.Contains(".HorizontalAlignment = ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment.Left)", writer.ToString());
        }
    }
}
