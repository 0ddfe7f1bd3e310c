namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// Data of the event raised when the tile presenter shows another map source.
    /// </summary>
    public class SourceChangedEventArgs : EventArgs
    {
        public SourceChangedEventArgs(IMapSource oldSource, IMapSource newSource)
        {
            this.OldSource = oldSource;
            this.NewSource = newSource;
        }

        public IMapSource OldSource { get; private set; }

        public IMapSource NewSource { get; private set; }
    }
}
