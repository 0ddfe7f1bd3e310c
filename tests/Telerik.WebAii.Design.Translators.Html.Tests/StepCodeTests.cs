using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Calendar;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Menu;
using Telerik.TestStudio.Translators.KendoUI.TreeView;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Rating;
using Telerik.WebAii.Design.Translators.Html.RibbonBar;
using Telerik.WebAii.Design.Translators.Html.Rotator;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Telerik.WebAii.Design.Translators.Html.ToolTip;
using Telerik.WebAii.Design.Translators.Html.TreeList;
using Telerik.WebAii.Design.Translators.Html.TreeView;
using Telerik.WebAii.Design.Translators.Html.Window;
using Telerik.WebAii.Design.Translators.Html.PivotGrid;
using Telerik.WebAii.Design.Translators.Html.Slider;
using Telerik.WebAii.Design.Translators.Html.Spell;
using Telerik.WebAii.Design.Translators.Html.Scheduler;
using Telerik.WebAii.Design.Translators.Html.Notification;
using Telerik.WebAii.Design.Translators.Html.Splitter;
using Telerik.WebAii.Design.Translators.Html.ImageEditor;
using Telerik.WebAii.Design.Translators.Html.Grid;
using MenuOrientationType = Telerik.TestingFramework.Controls.KendoUI.MenuOrientationType;
using Xunit;
using Tests.Shared;
using static Tests.Shared.StepCode;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The code a web control's step generates into a coded test, where the step binds its value to the control's
    /// property by the name of its own property: a rotator scroll sets the rotator's scroll direction, a rating click
    /// sets the rating's selected value, a Kendo menu orientation check asserts the menu's orientation, and a count, index
    /// or text check hands the control's property name to the control's assert, which reads that property by name when the
    /// coded test runs, with the value of the step's own property; an is-or-is-not check's code names a member the control's
    /// wrapper has, so it compiles against the wrapper; a string check of an enum-valued property hands the assert the enum's
    /// name, or the text of the data column it is bound to; an enum bound to a data column is read from the column's text
    /// when the coded test runs. Shown offline: the step's element is its find expression only.
    /// </summary>
    public class StepCodeTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18024/shop.html"), "Shop");

        private static void AddElement(AutomationDescriptor step, string name, Type controlType)
        {
            HtmlElements.AddElement(step, Page, name, name, controlType);
            new AutomationStep(step, string.Empty, null);
        }

        [Theory]
        [InlineData("$(Way)", "Pages.Shop.Banner.ScrollDirection = ((Telerik.WebAii.Controls.Html.RotatorScrollDirection)(System.Enum.Parse(typeof(Telerik.WebAii.Controls.Html.RotatorScrollDirection), Data[\"Way\"].ToString())));")]
        [InlineData(null, "Pages.Shop.Banner.ScrollDirection = Telerik.WebAii.Controls.Html.RotatorScrollDirection.Right;")]
        public void A_rotator_scroll_sets_the_rotators_scroll_direction_fixed_or_from_the_data(string binding, string expected)
        {
            var scroll = new ScrollActionDescriptor { ScrollType = RotatorScrollType.Click, Direction = RotatorScrollDirection.Right };
            AddElement(scroll, "Banner", typeof(RadRotator));
            if (binding != null)
            {
                // the direction bound to a data column, as the step's (Bindings) editor stores it
                scroll.DataBindingExpressions["Direction"] = binding;
            }

            string code = Code(scroll);

            Assert.Contains(expected, code);
        }

        [Fact]
        public void A_rating_click_sets_the_ratings_selected_value_to_the_item_number()
        {
            var click = new RatingClickAction { ItemNumber = 3 };
            AddElement(click, "Stars", typeof(RadRating));

            string code = Code(click);

            Assert.Contains("Pages.Shop.Stars.SelectedValue = 3;", code);
        }

        public static IEnumerable<object[]> Clicks()
        {
            yield return new object[] { new SocialShareClickAction { ButtonName = SocialShareButton.ShareOnTwitter }, typeof(RadSocialShare), ".ClickOption(Telerik.WebAii.Controls.Html.SocialShareButton.ShareOnTwitter);" };
            yield return new object[] { new RibbonBarApplicationTabClickActionDescriptor(null, "File"), typeof(RadRibbonBarApplicationTab), ".Click();" };
        }

        [Theory]
        [MemberData(nameof(Clicks))]
        public void A_click_calls_on_its_element_what_the_step_clicks(AutomationDescriptor click, Type controlType, string expected)
        {
            AddElement(click, "Target", controlType);

            string code = Code(click);

            Assert.Contains(expected, code);
        }

        public static IEnumerable<object[]> DragsToElement()
        {
            yield return new object[] { new ListBox.DragAndDropToElement(), typeof(RadListBoxItem) };
            yield return new object[] { new TreeView.DragAndDropToElement(), typeof(RadTreeNode) };
        }

        [Theory]
        [MemberData(nameof(DragsToElement))]
        public void A_drag_to_an_element_drops_on_the_recorded_destination(AutomationDescriptor drag, Type controlType)
        {
            AddElement(drag, "Apple", controlType);
            HtmlElements.AddElement(drag, Page, "Pear", "Pear", controlType, "Pear");

            string code = Code(drag);

            Assert.Contains("Pages.Shop.Apple.DragAndDropTo(Pages.Shop.Pear);", code);
        }

        [Fact]
        public void A_menu_orientation_check_asserts_the_menus_orientation()
        {
            var orientation = new KendoMenuOrientationVerificationDescriptor { Orientation = MenuOrientationType.vertical, IsOrIsNot = SimpleBooleanLogic.Is };
            AddElement(orientation, "Nav", typeof(KendoMenu));

            string code = Code(orientation);

            Assert.Contains("Assert.IsTrue((Pages.Shop.Nav.OrientationType == Telerik.TestingFramework.Controls.KendoUI.MenuOrientationType.vertical), \"Menu orientation verification failed\");", code);
        }

        [Fact]
        public void A_string_checks_literal_keeps_the_values_backslashes()
        {
            var check = new KendoUICalendarDateValueVerificationDescriptor { DateValue = @"C:\a\b", IsOrIsNot = SimpleBooleanLogic.Is };
            AddElement(check, "Cal", typeof(KendoCalendar));

            string code = Code(check);

            Assert.Contains("Pages.Shop.Cal.DateValue == \"C:\\\\a\\\\b\"", code);
        }

        public static IEnumerable<object[]> PropertyChecks()
        {
            yield return new object[] { new KendoUINodeIndexVerificationDescriptor { TreeNodeIndex = 2 }, typeof(KendoTreeNode), "NumberValue(\"NodeIndex\", 2," };
            yield return new object[] { new NodeHierarchicalIndexVerificationDescriptor { NodeHierarchicalIndex = "0:1" }, typeof(RadTreeNode), "StringValue(\"HierarchicalIndex\", \"0:1\"," };
            yield return new object[] { new ContextualGroupTabCountVerificationDescriptor { TabCount = 3 }, typeof(RadRibbonBarContextualTabGroup), "NumberValue(\"TabCount\", 3," };
            yield return new object[] { new RibbonBarQuickAccessButtonCountVerificationDescriptor { QuickAccessButtonCount = 4 }, typeof(RadRibbonBar), "NumberValue(\"QATButtonCount\", 4," };
            yield return new object[] { new RibbonBarItemImageUrlVerificationDescriptor { ImageUrl = "save.png", ImageUrlState = ItemImageUrlVariants.ImageUrlLarge }, typeof(RadRibbonBarItem), "StringValue(\"ImageUrlLarge\", \"save.png\"," };
            yield return new object[] { new ToolTipTextVerificationDescriptor { Text = "Help" }, typeof(RadToolTip), "StringValue(\"Text\", \"Help\"," };
            yield return new object[] { new StatusStringCompareVerificationDescriptor { Status = "Done" }, typeof(RadWindow), "StringValue(\"Status\", \"Done\"," };
            yield return new object[] { new TitleStringCompareVerificationDescriptor { Title = "Cart" }, typeof(RadWindow), "StringValue(\"Title\", \"Cart\"," };
            yield return new object[] { new TreeListPagerModeVerificationDescriptor { Mode = "NextPrev" }, typeof(TreeListPager), "StringValue(\"Mode\", \"NextPrev\"," };
            yield return new object[] { new SocialShareGoogleBookmarksTextVerificationDescriptor { SocialShareGoogleBookmarksText = "Share" }, typeof(SocialShareGoogleBookmarks), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareLinkedInTextVerificationDescriptor { SocialShareLinkedInText = "Share" }, typeof(SocialShareLinkedIn), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareMailToTextVerificationDescriptor { SocialShareMailToText = "Share" }, typeof(SocialShareMailTo), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareMySpaceTextVerificationDescriptor { SocialShareMySpaceText = "Share" }, typeof(SocialShareMySpace), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareRedditTextVerificationDescriptor { SocialShareRedditText = "Share" }, typeof(SocialShareReddit), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareSendEmailTextVerificationDescriptor { SocialShareSendEmailText = "Share" }, typeof(SocialShareSendEmail), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareStumbleUponTextVerificationDescriptor { SocialShareStumbleUponText = "Share" }, typeof(SocialShareStumbleUpon), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareDiggTextVerificationDescriptor { SocialShareDiggText = "Share" }, typeof(SocialShareDigg), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareDeliciousTextVerificationDescriptor { SocialShareDeliciousText = "Share" }, typeof(SocialShareDelicious), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareCompactButtonTextVerificationDescriptor { SocialShareCompactButtonText = "Share" }, typeof(SocialShareCompactButton), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareBloggerTextVerificationDescriptor { SocialShareBloggerText = "Share" }, typeof(SocialShareBlogger), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareFacebookTextVerificationDescriptor { SocialShareFacebookText = "Share" }, typeof(SocialShareFacebook), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareTumblrTextVerificationDescriptor { SocialShareTumblrText = "Share" }, typeof(SocialShareTumblr), "StringValue(\"Text\", \"Share\"," };
            yield return new object[] { new SocialShareMainButtonsCountDescriptor { SocialShareMainButtonsCount = 5 }, typeof(RadSocialShare), "NumberValue(\"MainButtonsCount\", 5," };
            yield return new object[] { new SocialShareTweeterTextVerificationDescriptor { SocialShareTweeterText = "Share" }, typeof(SocialShareTweeter), "StringValue(\"Text\", \"Share\"," };
            // a string check of an enum-valued property: the step's value is written as the enum's name, the text Verify compares
            yield return new object[] { new NotificationAnimationVerificationDescriptor { NotificationAnimation = NotificationAnimation.Fade }, typeof(RadNotification), "StringValue(\"Animation\", \"Fade\"," };
            yield return new object[] { new NotificationLoadTypeVerificationDescriptor { NotificationLoadType = NotificationLoadType.EveryShow }, typeof(RadNotification), "StringValue(\"LoadType\", \"EveryShow\"," };
            yield return new object[] { new NotificationPositionVerificationDescriptor { NotificationPosition = NotificationPosition.BottomRight }, typeof(RadNotification), "StringValue(\"Position\", \"BottomRight\"," };
            yield return new object[] { new NotificationScrollingVerificationDescriptor { NotificationScrolling = NotificationScrolling.Y }, typeof(RadNotification), "StringValue(\"Scrolling\", \"Y\"," };
            yield return new object[] { new SlideDirectionVerificationDescriptor { SlideDirection = SplitterSlideDirection.Left }, typeof(RadSlidingZone), "StringValue(\"SlideDirection\", \"Left\"," };
            yield return new object[] { new SplitterOrientationVerificationDescriptor { Orientation = SplitterOrientation.Vertical }, typeof(RadSplitter), "StringValue(\"Orientation\", \"Vertical\"," };
            yield return new object[] { new ImageEditorFlipModeVerificationDescriptor { ImageEditorFlipMode = ImageEditorFlip.Both }, typeof(RadImageEditor), "StringValue(\"FlipMode\", \"Both\"," };
        }

        [Theory]
        [MemberData(nameof(PropertyChecks))]
        public void A_check_asserts_a_property_the_control_has_against_the_steps_value(AutomationDescriptor check, Type controlType, string expected)
        {
            AddElement(check, "Target", controlType);

            string code = Code(check);

            Assert.Contains("Pages.Shop.Target.ControlAssert()." + expected, code);
        }

        public static IEnumerable<object[]> CompiledChecks()
        {
            yield return new object[] { new AllowFieldsReorderingVerificationDescriptor(), typeof(RadPivotGrid) };
            yield return new object[] { new ContextualTabsEnabled(), typeof(RadRibbonBar) };
            yield return new object[] { new SliderValueVerificationDescriptor { SliderValue = 25.5m }, typeof(RadSlider) };
            // a group header's is-or-is-not text check: the wrapper holds the text as HeaderText
            yield return new object[] { new Grid.GroupHeaderTextIsOrIsNotVerificationDescriptor { Text = "Fruit" }, typeof(GridGroupHeader) };
            yield return new object[] { new SocialShareBloggerVisibleVerificationDescriptor(), typeof(SocialShareBlogger) };
            yield return new object[] { new SocialShareDeliciousVisibleVerificationDescriptor(), typeof(SocialShareDelicious) };
            yield return new object[] { new SocialShareDiggVisibleVerificationDescriptor(), typeof(SocialShareDigg) };
            yield return new object[] { new SocialShareFaceBookVisibleVerificationDescriptor(), typeof(SocialShareFacebook) };
            yield return new object[] { new SocialShareGoogleBookmarksVisibleVerificationDescriptor(), typeof(SocialShareGoogleBookmarks) };
            yield return new object[] { new SocialShareLinkedInVisibleVerificationDescriptor(), typeof(SocialShareLinkedIn) };
            yield return new object[] { new SocialShareMySpaceVisibleVerificationDescriptor(), typeof(SocialShareMySpace) };
            yield return new object[] { new SocialShareRedditVisibleVerificationDescriptor(), typeof(SocialShareReddit) };
            yield return new object[] { new SocialShareStumbleUponVisibleVerificationDescriptor(), typeof(SocialShareStumbleUpon) };
            yield return new object[] { new SocialShareCompactButtonVisibleVerificationDescriptor(), typeof(SocialShareCompactButton) };
            yield return new object[] { new SocialShareSendEmailVisibleVerificationDescriptor(), typeof(SocialShareSendEmail) };
            yield return new object[] { new SocialShareMailToVisibleVerificationDescriptor(), typeof(SocialShareMailTo) };
            yield return new object[] { new SocialShareTumblrVisibleVerificationDescriptor(), typeof(SocialShareTumblr) };
            yield return new object[] { new SocialShareTweeterVisibleVerificationDescriptor(), typeof(SocialShareTweeter) };
            yield return new object[] { new DialogOpenerSkinVerificationDescriptor { DialogSkin = "Default" }, typeof(RadSpellDialog) };
            yield return new object[] { new ControlToCheckVerificationDescriptor { ControlToCheck = "Editor" }, typeof(RadSpellDialog) };
            yield return new object[] { new LanguageVerificationDescriptor { LanguageType = LanguageType.Dictionary, Language = "en-US" }, typeof(RadSpellDialog) };
            // a wait: Wait.For<the element's type>(c => c.ResourceString == ..., element, timeout)
            yield return new object[] { new AppointmentResourcesVerificationDescriptor { Resources = "Room A", StepType = AutomationDescriptorType.Wait }, typeof(SchedulerAppointment) };
            // a string check of an enum-valued property bound to a data column: StringValue takes the column's text
            yield return new object[] { new NotificationPositionVerificationDescriptor { DataBindingExpressions = { { "NotificationPosition", "$(Corner)" } } }, typeof(RadNotification) };
            // a text with backslashes, such as a path: each one is escaped in the literal
            yield return new object[] { new DataCellTextIsOrIsNotVerificationDescriptor { CellText = @"C:\logs\" }, typeof(GridDataCell) };
        }

        [Theory]
        [MemberData(nameof(CompiledChecks))]
        public void A_checks_code_compiles_against_the_controls_wrapper(AutomationDescriptor check, Type controlType)
        {
            AddElement(check, "Target", controlType);

            string code = Code(check);

            // the coded test as the element's page holds it: Pages.Shop.Target is the control's wrapper, and the test's base
            // class gives Wait; the file imports the control's namespace
            string source = "using System;\nusing ArtOfTest.Common.UnitTesting;\nusing " + controlType.Namespace + ";\nnamespace Coded\n{\n"
                + "public class ShopPage { public " + controlType.FullName + " Target { get { return null; } } }\n"
                + "public class AppPages { public ShopPage Shop { get { return null; } } }\n"
                + "public class CodedStep : ArtOfTest.WebAii.Design.BaseWebAiiTest { public AppPages Pages { get { return null; } }\npublic void Step()\n{\n" + code + "}\n}\n}\n";

            CompilerResults results = Compile(source, controlType.Assembly.Location);

            Assert.True(results.Errors.Count == 0, code + string.Join("\n", results.Errors.Cast<CompilerError>().Select(e => e.ErrorText)));
        }

        [Fact]
        public void A_data_bound_enum_is_read_from_the_datas_text()
        {
            var scroll = new ScrollActionDescriptor { ScrollType = RotatorScrollType.Click, Direction = RotatorScrollDirection.Left };
            AddElement(scroll, "Banner", typeof(RadRotator));
            scroll.DataBindingExpressions["Direction"] = "$(Way)";
            string code = Code(scroll);
            string assignment = "Pages.Shop.Banner.ScrollDirection = ";
            Assert.Contains(assignment, code);
            string value = code.Substring(code.IndexOf(assignment) + assignment.Length);
            value = value.Substring(0, value.IndexOf(";"));

            // the generated value, run against a data row: the coded test's Data gives a column's value as text
            string source = "using System;\nnamespace Coded\n{\npublic static class Step\n{\n"
                + "public static object Value(System.Collections.Generic.IDictionary<string, object> Data) { return " + value + "; }\n}\n}\n";
            CompilerResults results = Compile(source, typeof(RadRotator).Assembly.Location);
            Assert.True(results.Errors.Count == 0, value + string.Join("\n", results.Errors.Cast<CompilerError>().Select(e => e.ErrorText)));
            var data = new Dictionary<string, object> { { "Way", "Right" } };

            object direction = results.CompiledAssembly.GetType("Coded.Step").GetMethod("Value").Invoke(null, new object[] { data });

            Assert.Equal(RotatorScrollDirection.Right, direction);
        }

        private static CompilerResults Compile(string source, string controlAssembly)
        {
            var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Data.dll", typeof(ArtOfTest.Common.UnitTesting.Assert).Assembly.Location,
                controlAssembly, typeof(ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl).Assembly.Location,
                typeof(ArtOfTest.WebAii.Design.BaseWebAiiTest).Assembly.Location, typeof(AutomationDescriptor).Assembly.Location }) { GenerateInMemory = true };
            CompilerResults results;
            using (var provider = new Microsoft.CSharp.CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromSource(parameters, source);
            }
            results.TempFiles.Delete();
            return results;
        }
    }
}
