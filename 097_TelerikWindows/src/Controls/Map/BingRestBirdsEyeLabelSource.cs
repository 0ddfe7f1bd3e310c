namespace Telerik.Windows.Controls.Map
{
    /// <summary>
    /// The bird's eye imagery of the Bing Maps REST services with labels.
    /// </summary>
    public class BingRestBirdsEyeLabelSource : BingRestBirdsEyeSource
    {
        public BingRestBirdsEyeLabelSource(string applicationId)
            : base(applicationId)
        {
        }
    }
}
