using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.SLExtension
{
    /// <summary>
    /// Implementations take one SilverlightCommand and return a SilverlightResponse, with
    /// ClientServices passed in.
    /// </summary>
    interface ICommandProcessor
    {
        SilverlightResponse Process(SilverlightCommand command, ClientServices services);
    }
}
