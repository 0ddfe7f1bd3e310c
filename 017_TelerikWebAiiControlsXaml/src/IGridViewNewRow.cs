/*
 * Contract for a grid's new row: its cells, and CommitNewRow, which takes the user input as one
 * string.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewNewRow : IControl, ITargetElement
    {
        void CommitNewRow(string userInput);

        IList<IGridViewCell> Cells { get; }
    }
}
