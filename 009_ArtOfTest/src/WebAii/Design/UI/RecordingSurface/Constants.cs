/*
 * Holds the fixed service namespace, HTTP metadata address and named-pipe address strings for the
 * recorder host.
 */
namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    public class Constants
    {
        public const string RecorderHostServiceNamespace = "http://webaii.designcanvas.example/11";

        public const string RecorderHostMetaDataUrl = "http://localhost:2021/WebAiiDesignCanvas_11";

        public const string RecorderPipeAddress = "net.pipe://localhost/WebAiiDesignCavnas_11/Recorder";
    }
}
