namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// The map a tile presenter draws into: its zoom level, and the event of its center moving.
    /// </summary>
    public interface IMapControl
    {
        event EventHandler CenterChanged;

        double ZoomLevel { get; }
    }
}
