using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Handles the Save As dialog of a WPF application: types FilePath into it and dismisses it with HandleButton (SAVE
    /// by default; CANCEL and CLOSE too), as the open dialog's handler does with its dialog (the common file dialog,
    /// found by its title "Save As").
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.1.0")]
    internal class SaveFileDialogHandlerDescriptor : OpenFileDialogHandlerDescriptor
    {
        public SaveFileDialogHandlerDescriptor()
            : base(DialogType.SaveFile, DialogButton.SAVE)
        {
        }

        protected override DialogType KindOfDialog
        {
            get { return DialogType.SaveFile; }
        }

        protected override string DialogTitle
        {
            get { return "Save As"; }
        }
    }
}
