using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The find element dialog's model without a window: the element's find expression shown as filter groups and made
    /// again from them, its validation against a page's DOM (and the backup search when the expression fails), the
    /// suggestions taken from the element found, and the save of the edited expression to the element.
    /// </summary>
    public class FindElementModelTests
    {
        private const string Markup = "<form><input id='user' name='login'/><input id='pass' name='secret'/></form>";

        /// <summary>
        /// A page's DOM as the host the dialog is connected to: an expression finds the first element it matches.
        /// </summary>
        private class PageHost : IAutomationHost
        {
            private readonly Element root = new HtmlTreeBuilder().BuildDomTree(Markup);

            public ITargetElement GetHostRoot() { return root; }

            public ITargetElement LocateInHost(string[] expression)
            {
                return LocateAllInHost(expression).FirstOrDefault();
            }

            public IList<ITargetElement> LocateAllInHost(string[] expression)
            {
                var find = new HtmlFindExpression(expression);
                return All(root).Where(e => find.Match(e)).ToList();
            }

            private static IEnumerable<ITargetElement> All(ITargetElement element)
            {
                return new[] { element }.Concat(element.GetChildren().SelectMany(All));
            }

            public TechnologyType TechnologyType { get { return TechnologyType.Html; } }
            public void EnsureStateIsCurrent() { }
            public string UniqueId { get { return "page"; } }
            public string StateHashCode { get { return string.Empty; } }
            public IAutomationHost[] GetChildHosts() { return new IAutomationHost[0]; }
            public string FriendlyName { get { return "page"; } }
            public void UpdateInterHostLinks() { }
            public Bitmap Capture() { return null; }
            public void ValidateMouseLocation(Point point) { }
            public bool SetWindowFocus() { return true; }
            public Rectangle GetWindowRectangle() { return Rectangle.Empty; }
        }

        private static FindExpressionElement Element(string backupPath, params string[] clauses)
        {
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression(clauses)) };
            return new FindExpressionElement(expressions, "user", TechnologyType.Html, ProjectModelNodeKind.ElementNode) { BackupSearchClause = backupPath };
        }

        private static FindElementModel Loaded(FindExpressionElement element, IAutomationHost host)
        {
            var model = new FindElementModel();
            model.LoadExpressionElement(element, host);
            model.BuildSentencesFromCurrentExpression();
            return model;
        }

        [Fact]
        public void The_filters_show_the_expression_a_group_a_chain_and_make_it_again_with_the_edits()
        {
            var model = Loaded(Element("/input[0]", "tagname=form", "|", "id=user", "name=login"), null);

            Assert.Equal(2, model.FilterGroups.Count);
            Assert.False(model.FilterGroups[0].IsThenGroup);
            Assert.True(model.FilterGroups[1].IsThenGroup);
            Assert.Equal(new[] { "id", "name" }, model.FilterGroups[1].Filters.Select(f => f.Name).OrderBy(n => n));
            Assert.False(model.IsDirty);

            FilterModel name = model.FilterGroups[1].Filters.Single(f => f.Name == "name");
            name.Value = "log";
            name.SelectedCompare = FindCompareType.StartsWith;
            Assert.True(model.IsDirty);

            FindExpressionElement saved = model.GenerateFindExpression(true);
            Assert.Equal(new HtmlFindExpression("tagname=form", "|", "id=user", "name=^log").StringRepresentation, saved.Expression);
            Assert.Equal("/input[0]", saved.BackupSearchClause);
            Assert.Null(model.GenerateFindExpression(false).BackupSearchClause);

            model.DeleteGroup(model.FilterGroups[0]);
            Assert.False(model.FilterGroups[0].IsThenGroup);
            Assert.Equal(new HtmlFindExpression("id=user", "name=^log").StringRepresentation, model.GenerateFindExpression(true).Expression);
        }

        [Fact]
        public void Validation_finds_the_element_by_the_edited_expression_else_by_its_backup_path_and_marks_the_filters_it_fails()
        {
            var host = new PageHost();
            string backup = HtmlFindClause.GenerateXPath(host.LocateInHost(new[] { "id=user" }));
            var model = Loaded(Element(backup, "id=user"), host);

            Assert.True(model.LocateInAllHosts());
            Assert.False(model.IsFromBackupSearch);
            Assert.True(model.Validate());
            Assert.Equal("login", ((Element)model.CurrentElement).GetAttributeValueOrEmpty("name"));

            FilterModel id = model.FilterGroups[0].Filters.Single();
            id.Value = "nobody";
            Assert.False(model.Validate());
            Assert.True(model.IsFromBackupSearch);
            Assert.True(id.IsWrong);
            Assert.Equal("user", ((Element)model.CurrentElement).GetAttributeValueOrEmpty("id"));

            var noBackup = Loaded(Element(null, "id=nobody"), host);
            Assert.False(noBackup.LocateInAllHosts());
            Assert.Null(noBackup.CurrentElement);
            Assert.False(Loaded(Element(backup, "id=user"), null).Validate());
        }

        [Fact]
        public void The_element_found_suggests_its_attributes_and_a_chosen_one_joins_the_selected_group()
        {
            var host = new PageHost();
            var model = Loaded(Element(null, "id=pass"), host);
            int validations = 0;
            model.ValidationRequest = (s, e) => validations++;
            Assert.True(model.LocateInAllHosts());

            model.BuildSuggestions(model.CurrentElement);

            Assert.Equal(new[] { "id=pass", "name=secret", "tagname=input" }, model.Suggestions.Select(s => s.SearchClause.Clause).OrderBy(c => c));
            Assert.True(model.Suggestions.Single(s => s.AttributeValue == "id").IsHideState);
            SuggestedExpressionModel name = model.Suggestions.Single(s => s.AttributeValue == "name");
            Assert.False(name.IsHideState);

            name.AddSuggestion();

            Assert.True(name.IsHideState);
            Assert.Equal(1, validations);
            Assert.Equal(new HtmlFindExpression("id=pass", "name=secret").StringRepresentation, model.GenerateFindExpression(true).Expression);
            Assert.True(model.Validate());
        }

        [Fact]
        public void The_advanced_text_replaces_the_filters_and_revert_brings_back_the_recorded_expression()
        {
            var model = Loaded(Element(null, "id=user"), new PageHost());

            model.SetAdvanceViewText();
            Assert.Equal("id=user", model.AdvancedText);
            model.AdvancedText = "tagname=input, name=secret";
            model.BuildSentancesFromAdvancedText();

            Assert.True(model.IsDirty);
            Assert.Equal(new[] { "name", "tagname" }, model.FilterGroups.Single().Filters.Select(f => f.Name).OrderBy(n => n));
            Assert.True(model.Validate());
            Assert.Equal("pass", ((Element)model.CurrentElement).GetAttributeValueOrEmpty("id"));

            Assert.True(model.ResetFilters());
            Assert.False(model.IsDirty);
            Assert.Equal("id=user", model.GenerateFindExpression(true).Expression);
            Assert.Equal("login", ((Element)model.CurrentElement).GetAttributeValueOrEmpty("name"));
        }

        [Fact]
        public void Saving_puts_the_edited_expression_on_the_element_and_every_step_descriptor_that_shares_it()
        {
            var page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");
            FindExpressionElement recorded = Element(null, "id=user");
            var node = new ElementNode(recorded, new ElementDescriptor("user", page, null, null, recorded, typeof(HtmlInputText), string.Empty));
            FindExpressionElement inStep = Element(null, "id=user");
            var stepDescriptor = new ElementDescriptor("user", page, null, null, inStep, typeof(HtmlInputText), string.Empty);
            node.AddShadow(inStep, stepDescriptor);

            var model = new FindElementModel();
            model.LoadNode(node);
            model.BuildSentencesFromCurrentExpression();
            model.FilterGroups[0].Filters.Single().Value = "login-name";

            List<ElementDescriptor> updated;
            DiagnosticsHelper.UpdateFindExpressionForElement(node, model.GenerateFindExpression(true), null, out updated, false, model.DataDrivenFilter, null, null, null, true, null);

            Assert.Contains(stepDescriptor, updated);
            Assert.Equal("id=login-name", inStep.Expression);
            Assert.Equal("id=login-name", ((FindExpressionElement)node.NodeData).Expression);
            Assert.Equal("user", inStep.FriendlyName);
        }
    }
}
