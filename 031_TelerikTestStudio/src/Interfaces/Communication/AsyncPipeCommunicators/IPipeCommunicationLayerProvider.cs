/*
 * Creates a pipe communication layer from a short process name and process id, looks it up by id
 * as a requested layer type, and destroys it by id.
 */
namespace Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators
{
    public interface IPipeCommunicationLayerProvider
    {
        T GetPipeCommunicationLayer<T>(int processId) where T : class, IBasePipeCommunicationLayer;

        IBasePipeCommunicationLayer CreatePipeCommunicationLayer(string shortProcessName, int processId);

        bool DestroyPipeCommunicationLayer(int processId);
    }
}
