namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// Shows the current map source of a tiled provider in a map.
    /// </summary>
    public class TilePresenter
    {
        private IMapSource source;

        public event EventHandler<SourceChangedEventArgs> MapSourceChanged;

        public IMapControl MapControl { get; set; }

        public IMapSource Source
        {
            get
            {
                return this.source;
            }

            set
            {
                IMapSource oldSource = this.source;
                this.source = value;
                if (oldSource != value && this.MapSourceChanged != null)
                {
                    this.MapSourceChanged(this, new SourceChangedEventArgs(oldSource, value));
                }
            }
        }
    }
}
