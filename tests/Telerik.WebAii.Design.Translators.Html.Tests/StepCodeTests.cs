using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestStudio.Translators.KendoUI.Menu;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Rating;
using Telerik.WebAii.Design.Translators.Html.Rotator;
using MenuOrientationType = Telerik.TestingFramework.Controls.KendoUI.MenuOrientationType;
using Xunit;
using static Tests.Shared.StepCode;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The code a web control's step generates into a coded test, where the step binds its value to the control's
    /// property by the name of its own property: a rotator scroll sets the rotator's scroll direction, a rating click
    /// sets the rating's selected value, a Kendo menu orientation check asserts the menu's orientation. Shown offline: the step's element is its find expression only.
    /// </summary>
    public class StepCodeTests
    {
        private static readonly PageUri Page = new PageUri(new Uri("http://127.0.0.1:18024/shop.html"), "Shop");

        private static void AddElement(AutomationDescriptor step, string name, Type controlType)
        {
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=" + name)) };
            var find = new FindExpressionElement(expressions, name, TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            step.ElementDescriptors.Add(step.PrimaryTargetKey, new ElementDescriptor(step.PrimaryTargetKey, Page, null, null, find, controlType, string.Empty));
            new AutomationStep(step, string.Empty, null);
        }

        [Theory]
        [InlineData("$(Way)", "Pages.Shop.Banner.ScrollDirection = ((Telerik.WebAii.Controls.Html.RotatorScrollDirection)(System.Convert.ChangeType(Data[\"Way\"], ")]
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

        [Fact]
        public void A_menu_orientation_check_asserts_the_menus_orientation()
        {
            var orientation = new KendoMenuOrientationVerificationDescriptor { Orientation = MenuOrientationType.vertical, IsOrIsNot = SimpleBooleanLogic.Is };
            AddElement(orientation, "Nav", typeof(KendoMenu));

            string code = Code(orientation);

            Assert.Contains("Assert.IsTrue((Pages.Shop.Nav.OrientationType == Telerik.TestingFramework.Controls.KendoUI.MenuOrientationType.vertical), \"Menu orientation verification failed\");", code);
        }
    }
}
