/*
 * Holds the editable state behind a find expression editor: the element name, suggested
 * expressions, data-driven settings, and dirty and connected flags. It also holds the filter
 * groups it adds, deletes and rebuilds suggestions from.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public interface IFindElementModel
    {
        string CurrentElementName { get; set; }
        ObservableCollection<SuggestedExpressionModel> Suggestions { get; }
        bool CanBeDataBound { get; set; }
        string DataDrivenFilter { get; set; }
        bool IsDataDriven { get; set; }
        bool IsDirty { get; set; }
        bool SupportElementSplit { get; set; }
        bool IsConnected { get; set; }

        List<ElementDescriptor> ElementDescriptors { get; }

        void RebuildSuggestions(FilterGroupModel fgm);

        IAutomationHost CurrentHost { get; }

        void AddBlankGroup();
        void DeleteGroup(FilterGroupModel fmg);
        void OnValidationRequest();
        /// <summary>
        /// Paired with OnFilterNameChanged: the old name is passed before a rename and the new name
        /// after it.
        /// </summary>
        void OnFilterNameChanging(string oldName);
        void OnFilterNameChanged(string newName);

        void AddSuggestion(SuggestedExpressionModel suggestion);
    }
}
