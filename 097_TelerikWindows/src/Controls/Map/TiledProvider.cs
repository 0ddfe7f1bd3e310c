namespace Telerik.Windows.Controls.Map
{
    using System.Collections.Generic;

    /// <summary>
    /// A provider of tiled imagery with several sources (modes), of which one is shown at a time.
    /// </summary>
    public abstract class TiledProvider : MapProviderBase
    {
        private TilePresenter tilePresenter;

        protected TiledProvider()
        {
            this.MapSources = new Dictionary<string, IMapSource>();
        }

        public IMapSource CurrentSource { get; private set; }

        public TilePresenter TilePresenter
        {
            get
            {
                return this.tilePresenter;
            }

            set
            {
                if (this.tilePresenter != null)
                {
                    this.tilePresenter.MapSourceChanged -= this.TilePresenterMapSourceChanged;
                }

                this.tilePresenter = value;
                if (value != null)
                {
                    value.MapSourceChanged += this.TilePresenterMapSourceChanged;
                    value.Source = this.CurrentSource;
                }
            }
        }

        protected Dictionary<string, IMapSource> MapSources { get; private set; }

        /// <summary>
        /// Shows the source <paramref name="uniqueId"/>, or the variant of it the provider's modes call for.
        /// </summary>
        public void SetMapSource(string uniqueId)
        {
            string sourceId = this.ApplySourceModes(uniqueId);
            IMapSource source;
            if (!this.MapSources.TryGetValue(sourceId, out source) || !this.OnPreviewSourceChange(source))
            {
                return;
            }

            this.CurrentSource = source;
            if (this.TilePresenter != null)
            {
                this.TilePresenter.Source = source;
            }

            this.OnPreviewSourceChanged(source);
            this.SetCommandState(sourceId);
        }

        protected virtual string ApplySourceModes(string uniqueId)
        {
            return uniqueId;
        }

        /// <summary>
        /// Called before another source is shown; returning false keeps the current one.
        /// </summary>
        protected virtual bool OnPreviewSourceChange(IMapSource source)
        {
            return true;
        }

        protected virtual void OnPreviewSourceChanged(IMapSource source)
        {
        }

        protected virtual void TilePresenterMapSourceChanged(object sender, SourceChangedEventArgs e)
        {
        }
    }
}
