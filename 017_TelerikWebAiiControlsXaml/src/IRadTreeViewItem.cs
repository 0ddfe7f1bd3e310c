/*
 * Describes one tree node by its read-only expansion and selection state, text and index, and its
 * expander, check box and radio button elements. It also holds its nested node list and offers
 * Toggle, Select and Check actions.
 */
namespace Telerik.WebAii.Controls.Xaml
{
	#region Imports

	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;

	using ArtOfTest.Common;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Controls;
	using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Controls.HtmlControls;

	#endregion // Imports

    public interface IRadTreeViewItem : IControl
    {
        bool IsExpanded { get; }
        bool IsSelected { get; }
        string ItemText { get; }
        int ItemIndex { get; }

        FrameworkElement ItemExpander { get; }
        FrameworkElement CheckBoxFrameworkElement { get; }
        FrameworkElement RadioButtonFrameworkElement { get; }

        /// <summary>
        /// NodeElements returns the same item type, which makes the interface recursive.
        /// </summary>
        IList<IRadTreeViewItem> NodeElements { get; }

        void Toggle();
        void Select();
        void Check();
    }
}
