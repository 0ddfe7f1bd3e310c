namespace Telerik.Windows.Controls.HeatMap
{
    using System;

    /// <summary>
    /// Data of the events about rows or columns of a heat map's table that changed.
    /// </summary>
    public class TableChangedEventArgs : EventArgs
    {
    }
}
