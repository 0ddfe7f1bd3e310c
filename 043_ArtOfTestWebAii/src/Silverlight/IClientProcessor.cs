/*
 * Handles a string command and returns a string reply, and exposes a connection test value.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public interface IClientProcessor
    {
        string ProcessCommand(string command);

        string TestConnection { get; }
    }
}
