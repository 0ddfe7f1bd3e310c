using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The recorder window of a test package: the framework manager of the browsers it records in.
    /// </summary>
    public interface IRecorderWindowManager
    {
        Manager Manager { get; }
    }
}
