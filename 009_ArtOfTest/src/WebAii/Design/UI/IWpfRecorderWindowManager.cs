using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The recorder window of WPF tests (the host's Recorders entry of TestType.Wpf).
    /// </summary>
    public interface IWpfRecorderWindowManager : IRecorderWindowManager
    {
        /// <summary>
        /// The application window the recorder is connected to now (null with none).
        /// </summary>
        WpfWindow ActiveRecorder { get; }
    }
}
