/*
 * Internal contract for coordinating a recording session. It exposes the recording and highlight
 * switches, the remote host, the translation manager, the parent window handle and the recording
 * surface. It also has entry points that translate captured commands and act on target elements.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    internal interface IRecordingManager
    {
        bool IsRecording { get; set; }
        bool IsHighlightEnabled { get; set; }
        IRecorderHost Host { get; }
        ArtOfTest.Common.Design.Translation.TranslationManager TranslationManager { get; }
        IntPtr ParentHandle { get; }

        void AddIndependentElement(ITargetElement element, Type customType);

        void LocateInDOM(ITargetElement element);
        void LoadVerificationBuilder(HighlightInfo info);
        void ResetSurface();

        IRecordingSurface RecordingSurface { get; }
        void Translate(CapturedCommand command);
        string HostId { get; }
    }
}
