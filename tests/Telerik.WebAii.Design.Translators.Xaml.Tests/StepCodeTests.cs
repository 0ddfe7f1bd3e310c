using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Calendar;
using Telerik.WebAii.Design.Translators.Xaml.CoverFlow;
using Telerik.WebAii.Design.Translators.Xaml.GridView;
using Xunit;
using static Tests.Shared.StepCode;

namespace Telerik.WebAii.Design.Translators.Xaml.Tests
{
    /// <summary>
    /// The code the XAML controls' steps generate into a coded test, one family each: an action calls the
    /// control wrapper's method with the step's values, a property verification compares the property through
    /// its comparer (an assert, or a wait for the element), an is-or-is-not verification asserts the flag.
    /// Shown offline: the steps' element is described by its find expression only.
    /// </summary>
    public class StepCodeTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18024/app.html"), "Shop");

        internal static void AddElement(AutomationDescriptor step, string name, Type controlType, PageUri page = null)
        {
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Silverlight, new XamlFindExpression("Name=" + name)) };
            var find = new FindExpressionElement(expressions, name, TechnologyType.Silverlight, ProjectModelNodeKind.ElementNode);
            step.ElementDescriptors.Add(step.PrimaryTargetKey, new ElementDescriptor(step.PrimaryTargetKey, page ?? Page, null, null, find, controlType, string.Empty));
            // the step belongs to a test step, as a recorded one does (its failure message comes from there)
            new AutomationStep(step, string.Empty, null);
        }

        [Fact]
        public void An_action_calls_the_wrappers_method_with_the_steps_values()
        {
            var select = new CalendarButtonSelectionAction { ItemText = "15", TextOccurrence = 2 };
            AddElement(select, "DayView", typeof(ICalendarView));

            string code = Code(select);

            Assert.Contains("// CalendarButtonSelectionAction: select '15' action.", code);
            Assert.Contains("DayView.ButtonClick(\"15\", 2);", code);
        }

        [Fact]
        public void A_column_reorder_step_drags_to_the_recorded_thumb_as_its_replay_does()
        {
            var reorder = new RadGridViewDragToReorderAction(new FrameworkElement(), 2) { ThumbName = HeaderCellThumbName.RightThumb };
            AddElement(reorder, "PriceHeader", typeof(IGridViewHeaderCell));

            string code = Code(reorder);

            Assert.Contains("PriceHeader.DragToHeaderGripper(2, Telerik.WebAii.Controls.Xaml.HeaderCellThumbName.RightThumb);", code);
        }

        [Fact]
        public void A_shift_selection_step_selects_with_the_shift_key()
        {
            // a Shift+click step as a saved test loads it (the step's class is internal to the translators)
            Type type = typeof(Telerik.WebAii.Design.Translators.Xaml.ListBox.ListBoxItemTranslator).Assembly
                .GetType("Telerik.WebAii.Design.Translators.Xaml.ListBox.ShiftSelectItem+ShiftListBoxSelectAction");
            var select = (AutomationDescriptor)Activator.CreateInstance(type);
            type.GetProperty("SelectionText").SetValue(select, "Pear");
            AddElement(select, "Fruits", typeof(IRadListBox));

            string code = Code(select);

            Assert.Contains("Fruits.SelectItem(\"Pear\", Telerik.WebAii.Controls.Xaml.ListBoxSelectionModifierKey.Shift);", code);
        }

        [Fact]
        public void A_property_verification_asserts_or_waits_through_its_comparer()
        {
            var count = new CoverFlowIntegerPropertyVerification(new FrameworkElement(), 5, "Items.Count", "item count");
            AddElement(count, "Covers", typeof(RadCoverFlow));

            string assert = Code(count);
            count.SetRole(VerificationDescriptorRole.Wait);
            string wait = Code(count);

            Assert.Contains("Assert.IsTrue(ArtOfTest.Common.CompareUtils.NumberCompare(", assert);
            Assert.Contains("Covers.Items.Count, 5, ArtOfTest.Common.NumberCompareType.Equals)", assert);
            Assert.Contains("Wait.For(", wait);
            Assert.Contains("a_.Items.Count, 5, ArtOfTest.Common.NumberCompareType.Equals)", wait);
            Assert.Contains("Covers, false, " + count.Timeout + ");", wait);
        }

        [Fact]
        public void A_property_verification_bound_to_a_data_column_compares_against_the_column()
        {
            var count = new CoverFlowIntegerPropertyVerification(new FrameworkElement(), 5, "Items.Count", "item count");
            AddElement(count, "Covers", typeof(RadCoverFlow));
            // the (Bindings) editor keys a binding by the step's data-driven property
            count.DataBindingExpressions["Value"] = "$(Expected)";

            string code = Code(count);

            Assert.Contains("Covers.Items.Count, ", code);
            Assert.Contains("Data[\"Expected\"]", code);
            Assert.DoesNotContain("Covers.Items.Count, 5,", code);
        }

        [Theory]
        [InlineData(true, "Assert.AreEqual(true, ", "is")]
        [InlineData(false, "Assert.AreNotEqual(true, ", "is not")]
        public void An_is_or_is_not_verification_asserts_the_flag(bool enabled, string assert, string words)
        {
            var reflection = new CoverFlowReflectionEnabledVerification(new FrameworkElement(), enabled, "IsReflectionEnabled");
            AddElement(reflection, "Covers", typeof(RadCoverFlow));

            string code = Code(reflection);

            Assert.Contains("// radcoverflow(Covers): reflection " + words + " enabled.", code);
            Assert.Contains(assert, code);
            Assert.Contains("Covers.IsReflectionEnabled", code);
        }
    }
}
