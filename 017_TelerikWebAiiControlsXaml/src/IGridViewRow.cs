/*
 * Contract for a grid row: click it, toggle it, list its cells, and read its index or read and set
 * its selected, current and expanded flags.
 */
using System.Collections.Generic;
using System.Security;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;
using System.Windows.Automation;
using System.Windows;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewRow : IControl
    {
        void MouseClick(MouseClickType clickType, int offset,  bool offsetFromLeft, int index);

        /// <summary>
        /// Overload without the offsetFromLeft flag.
        /// </summary>
        void MouseClick(MouseClickType clickType, int offset, int index);

        void Toggle();

        IList<IGridViewCell> Cells { get; }

        int Index { get; }

        bool IsSelected { get; set; }

        bool IsCurrent { get; set; }

        bool IsExpanded { get; set; }
    }
}
