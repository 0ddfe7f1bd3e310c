/*
 * Extends IContentControl for a field filter: SelectFilterOperator takes an operator as a string,
 * and the control exposes the operator drop-down, the operator list box, and the content control
 * holding the filter editor.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using System.Windows.Automation;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IFieldFilterControl : IContentControl
    {
        void SelectFilterOperator(string filterOperator);

		ArtOfTest.WebAii.Silverlight.UI.ContentControl FilterEditorContentControl { get;	}

		IRadDropDownButton FilterOperatorsDropDown { get; }

		ArtOfTest.WebAii.Silverlight.UI.ListBox FilterOperatorsListBox { get; }
	}			
}
