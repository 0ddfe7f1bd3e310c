/*
 * Defines one shared string constant: the namespace for the recorder host service.
 */
namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    public class Constants
    {
        public const string RecorderHostServiceNamespace =
            "http://artoftest.webaii.designcanvas.11";
    }
}
