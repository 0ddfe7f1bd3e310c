/*
 * Lists the action types a hosted designer document can carry and declares the contract such a
 * document implements, so the host can call it before and after a dialog prompt.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows;
using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Editors;

using System.ServiceModel;
using ArtOfTest.WebAii.Design.Translation;


namespace ArtOfTest.WebAii.Design.UI.DocumentUIHost
{
    //- Internal enums
    /// <summary>
    /// Contains doc action types
    /// </summary>
    enum HostDocumentActionType
    {
        /// <summary>
        /// As the first member, NotSet is the default value, which an unassigned field of this type
        /// holds.
        /// </summary>
        NotSet,
        BuildVerification,
        EditVerification,
        EditElement,
        ShowStepFailure
    }

    /// <summary>
    /// Defines the class that shows designer documents
    /// </summary>
    interface IDesignerDocumentUI
    {
        bool OnPrePrompt(DialogResult prompt);
        /// <summary>
        /// Receives the prompt result together with whether the close was cancelled.
        /// </summary>
        void OnPostPrompt(DialogResult prompt, bool closeCancelled);
        HostDocumentActionType Action { get; set;}
    }
}
