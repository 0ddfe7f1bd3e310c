using System.Collections.Generic;
using System.Collections.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A filter of the find element dialog: the clause it builds from the name, compare and value edited over a
    /// recorded clause, and the renames it reports to the dialog's model.
    /// </summary>
    public class FindElementFilterTests
    {
        /// <summary>
        /// The dialog's model, as far as a filter talks to it: it keeps the renames it is told of.
        /// </summary>
        private class DialogModel : IFindElementModel
        {
            public readonly List<string> Renames = new List<string>();

            public string CurrentElementName { get; set; }
            public ObservableCollection<SuggestedExpressionModel> Suggestions { get; } = new ObservableCollection<SuggestedExpressionModel>();
            public bool CanBeDataBound { get; set; }
            public string DataDrivenFilter { get; set; }
            public bool IsDataDriven { get; set; }
            public bool IsDirty { get; set; }
            public bool SupportElementSplit { get; set; }
            public bool IsConnected { get; set; }
            public List<ElementDescriptor> ElementDescriptors { get; } = new List<ElementDescriptor>();
            public IAutomationHost CurrentHost { get { return null; } }
            public void RebuildSuggestions(FilterGroupModel fgm) { }
            public void AddBlankGroup() { }
            public void DeleteGroup(FilterGroupModel fmg) { }
            public void OnValidationRequest() { }
            public void OnFilterNameChanging(string oldName) { Renames.Add("from " + oldName); }
            public void OnFilterNameChanged(string newName) { Renames.Add("to " + newName); }
            public void AddSuggestion(SuggestedExpressionModel suggestion) { }
        }

        [Fact]
        public void A_filter_builds_its_clause_from_the_edited_name_compare_and_value_and_reports_renames()
        {
            var dialog = new DialogModel();
            var filter = new FilterModel(new FilterGroupModel(dialog));
            filter.Clause = new HtmlFindClause("id=login");
            Assert.Equal("login", filter.Value);

            filter.Name = "name";
            Assert.Equal(new[] { "to id", "from id", "to name" }, dialog.Renames);

            filter.Value = "log";
            filter.SelectedCompare = FindCompareType.Contains;
            var clause = filter.NewClause;
            Assert.IsType<HtmlFindClause>(clause);
            Assert.Equal(TechnologyType.Html, filter.TechType);
            Assert.Equal("name", clause.Name);
            Assert.Equal("log", clause.Value);
            Assert.Equal(FindCompareType.Contains, clause.CompareType);
        }
    }
}
