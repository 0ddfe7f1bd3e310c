using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;

namespace Telerik.TestStudio.ImageProcessor.Communication
{
    /// <summary>
    /// The image processor's end of the pipe: it connects to the framework's pipe server and answers its
    /// find and compare requests.
    /// </summary>
    internal interface IImageProcessorPipeClient : IBasePipeCommunicationLayer
    {
    }
}
