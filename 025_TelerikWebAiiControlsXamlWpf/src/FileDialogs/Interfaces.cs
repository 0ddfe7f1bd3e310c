/*
 * Declares two contracts through which test code reaches the child controls and state of a file
 * dialog and of a file path picker; only the picker exposes an action.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs
{
    public interface IRadFileDialog : IControl
    {
        Telerik.WebAii.Controls.Xaml.Wpf.FileDialogs.ExplorerControl Explorer { get; }

        string Header { get; }

        ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid OperationsPane { get; }
        RadAutoCompleteBox SelectedFilesAutoCompleteBox { get; }
        
        RadButton CloseButton { get; }
        RadButton CancelButton { get;}
    }

    public interface IRadFilePathPicker : IControl
    {
        bool IsReadOnly { get; }

        string FilePath { get; }

        RadButton ClearButton { get; }
        RadButton ShowDialogButton { get;}
        /// <summary>
        /// The only action member in either interface; how the text and keyPressTime are applied is
        /// left to the implementing class.
        /// </summary>
        void TypeText(string text, int keyPressTime);
    }
}
