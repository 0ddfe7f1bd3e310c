/*
 * Contract for a browser navigation control: it raises events for navigating, going back and
 * forward, refreshing, stopping, highlight and recording toggles, dialog recording and recorder
 * reconfiguration, and can be enabled or disabled.
 */
using ArtOfTest.WebAii.Design.EventArguments;
using System;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal interface IBrowserNavigation
    {
        event EventHandler<NavigateToEventArgs> NavigateTo;
        event EventHandler<EventArgs> GoBack;
        event EventHandler<EventArgs> GoFoward;
        event EventHandler<EventArgs> RefreshBrowser;
        event EventHandler<HighlightEventArgs> ToggleHighlightElement;
        event EventHandler<EventArgs> NavigateStop;
        event EventHandler<GenericEventArgs<DialogType>> RecordDialogHandler;
        event EventHandler<GenericEventArgs<bool>> ToggleRecording;
        event EventHandler<EventArgs> ReconfigureRecorderRequested;

        /// <summary>
        /// Both toggle methods take the wanted state as turnOn.
        /// </summary>
        void DoToggleRecording(bool turnOn);
        void DoToggleHighlighting(bool turnOn);

        bool Enabled { get; set; }
    }
}
