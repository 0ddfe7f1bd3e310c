/*
 * Contract for a filtering control: SelectDistinctValues takes the values to choose, and the
 * control exposes the distinct values panel and list, a select-all check box, close, apply and
 * clear buttons, two filter combo boxes, a logical operators combo box, and a string filter
 * editor.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Windows;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IFilteringControl : IControl
    {
        void SelectDistinctValues(IEnumerable<string> distinctValues);

        StackPanel DistinctFilter { get; }

        CheckBox SelectAllCheckBox { get; }

        IRadButton CloseFilterButton { get; }

        Button ApplyFilterButton { get; }

        Button ClearFilterButton { get; }

        IRadComboBox Filter1ComboBox { get; }

        IRadComboBox Filter2ComboBox { get; }

        IRadComboBox LogicalOperatorsComboBox { get; }

        ListBox DistinctValuesList { get; }

        IStringFilterEditor StringFilterEditor { get; }
    }
}
