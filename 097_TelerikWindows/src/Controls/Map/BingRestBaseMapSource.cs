namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// A source of the Bing Maps REST imagery, identified to the service by the application's key.
    /// </summary>
    public abstract class BingRestBaseMapSource : TiledMapSource
    {
        protected BingRestBaseMapSource(string applicationId)
        {
            this.ApplicationId = applicationId;
            this.UseSession = true;
        }

        public string ApplicationId { get; set; }

        /// <summary>
        /// Whether the tile requests are counted as one session of the key.
        /// </summary>
        public bool UseSession { get; set; }
    }
}
