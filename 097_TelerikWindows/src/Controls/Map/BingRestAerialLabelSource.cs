namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The aerial imagery of the Bing Maps REST services with labels.
    /// </summary>
    public class BingRestAerialLabelSource : BingRestAerialSource
    {
        public BingRestAerialLabelSource(string applicationId)
            : base(applicationId)
        {
        }
    }
}
