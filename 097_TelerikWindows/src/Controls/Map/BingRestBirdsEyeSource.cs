namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// The bird's eye imagery of the Bing Maps REST services. Its scenes have their own projection, which the provider
    /// uses once it is known.
    /// </summary>
    public class BingRestBirdsEyeSource : BingRestBaseMapSource
    {
        public BingRestBirdsEyeSource(string applicationId)
            : base(applicationId)
        {
        }

        public BingRestMapProvider Provider { get; set; }

        public ISpatialReference BingBirdsEyeProjection { get; protected set; }

        /// <summary>
        /// The shown scene depends on the map's center: when the center moves, the scene's projection no longer
        /// holds and the provider falls back to the Mercator projection until a new one is known.
        /// </summary>
        internal void MapControl_CenterChanged(object sender, EventArgs e)
        {
            this.BingBirdsEyeProjection = null;
        }
    }
}
