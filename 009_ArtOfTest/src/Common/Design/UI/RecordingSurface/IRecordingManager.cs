using ArtOfTest.Common.Design.Translation;
using System;
using System.Windows.Forms;
using ArtOfTest.Common; using ArtOfTest.Common.Design;


namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    /// <summary>
    /// Coordinates recording, highlighting, translation of captured commands, and the recording
    /// surface.
    /// </summary>
    internal interface IRecordingManager
    {
        bool IsRecording { get;set; }
        bool IsHighlightEnabled { get; set; }

        IRecorderHost Host { get; }
        TranslationManager TranslationManager { get; }

        IntPtr ParentHandle { get; }

        void AddIndependentElement(ITargetElement element, Type customType);
        void AddManualStep(string stepName);

        void LocateInDOM(ITargetElement element);
        void LoadVerificationBuilder(HighlightInfo info);

        /// <summary>
        /// Gets the surface who is doing the actual recording. 
        /// </summary>
        IRecordingSurface RecordingSurface { get; }

        /// <summary>
        /// Resets the recording surface.
        /// </summary>
        void ResetSurface();

        /// <summary>
        /// Passes a captured user action to translation.
        /// </summary>
        void Translate(CapturedCommand command);

        /// <summary>
        /// Gets the ID used to identify pools of HostSurfaces. 
        /// </summary>
        string HostId { get; }
    
    }
}
