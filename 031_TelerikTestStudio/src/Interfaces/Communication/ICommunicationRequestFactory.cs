/*
 * Builds requests from a URI, defaulting to empty input and the GET method.
 */
namespace Telerik.TestStudio.Interfaces.Communication
{
    public interface ICommunicationRequestFactory
    {
        ICommunicationRequest Create(string uri, string input = "", string method = "GET");
    }
}
