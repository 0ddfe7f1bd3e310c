namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// Holds constants shared by the recording surface.
    /// </summary>
    public class Constants
    {
        //// Don't change this value without a dev lead's approval
        public const string RecorderHostServiceNamespace = "http://artoftest.webaii.designcanvas.11";
    }
}
