/*
 * Code-behind for a modal dialog that edits performance settings held by a
 * PerformanceConfigurationViewModel taken from the DataContext. Button handlers switch the view
 * model's extra run options on and off. The save-location button opens the native shell folder
 * browser, preselected on the current folder, and writes the chosen path back to the view model.
 * The dialog host's OK and Cancel results are routed to the view model's SaveAndClose and Cancel
 * through OnPrePrompt.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Wpf;
using System.Windows.Shell;
using System.Windows.Interop;
using Telerik.TestingFramework.Interop;
using Telerik.TestingFramework.Interop.Win32;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for PerformanceConfigurationView.xaml
    /// </summary>
        [TemplateVisualStateAttribute(Name = SHOW_CREATE_PANEL_STATE, GroupName = "CreatePerfPanelStateGroup")]
        [TemplateVisualStateAttribute(Name = HIDE_CREATE_PANEL_STATE, GroupName = "CreatePerfPanelStateGroup")]
        [TemplateVisualStateAttribute(Name = SHOW_MORE_OPTIONS_PANEL_STATE, GroupName = "ShowMoreOptionsPanelStateGroup")]
        [TemplateVisualStateAttribute(Name = HIDE_MORE_OPTIONS_PANEL_STATE, GroupName = "ShowMoreOptionsPanelStateGroup")]
        [TemplateVisualStateAttribute(Name = SHOW_OPTIONS_PANEL_STATE, GroupName = "OptionsStateGroup")]
        [TemplateVisualStateAttribute(Name = HIDE_OPTIONS_PANEL_STATE, GroupName = "OptionsStateGroup")]
    public partial class PerformanceConfigurationView : ModalDialogContentBase
    {
        /// <summary>
        /// The visual state names are referenced by the TemplateVisualState attributes on the
        /// class, so the template's states must use these exact strings.
        /// </summary>
        public const string SHOW_CREATE_PANEL_STATE = "ShowCreatePanelState";
        public const string HIDE_CREATE_PANEL_STATE = "HideCreatePanelState";
        public const string SHOW_MORE_OPTIONS_PANEL_STATE = "ShowMoreOptionsPanelState";
        public const string HIDE_MORE_OPTIONS_PANEL_STATE = "HideMoreOptionsPanelState";
        public const string SHOW_OPTIONS_PANEL_STATE = "ShowOptionsState";
        public const string HIDE_OPTIONS_PANEL_STATE = "HideOptionsState";

        public event EventHandler<GenericEventArgs<bool>> ToggleMoreOptions;
        
        public PerformanceConfigurationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Yields null whenever the DataContext is not a PerformanceConfigurationViewModel.
        /// </summary>
        internal PerformanceConfigurationViewModel ViewModel
        {
            get
            {
                return DataContext as PerformanceConfigurationViewModel;
            }
        }

        /// <summary>
        /// Resolved on each read by searching the logical tree for the nearest PerformanceMainView
        /// ancestor.
        /// </summary>
        public PerformanceMainView MainViewParent
        {
            get
            {
                return this.FindLogicalParent<PerformanceMainView>(true);
            }
        }

        private void _moreOptionsButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            this.DoWaitUntilIdle();

            ViewModel.ShowMoreRunOptions = true;            
        }

        private void _lessOptionsButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            ViewModel.ShowMoreRunOptions = false;            
        }

        /// <summary>
        /// Callback for SHBrowseForFolder; lpData carries the bi.lParam set in
        /// _saveLocationButton_Click, which is the current folder string. Once the dialog reports
        /// Initialized, it sends WM_USER + 103 (BFFM_SETSELECTIONW) so the dialog opens on that
        /// folder. It returns 0 for every message.
        /// </summary>
        private int BrowseForFolderCallback(
            HWND hwnd,
            BrowseForFolderMessageId uMsg,
            INT_PTR lParam,
            INT_PTR lpData)
        {
            if (uMsg == BrowseForFolderMessageId.Initialized && lpData != INT_PTR.Zero)
            {
                // WParam is TRUE since you are passing a path.
                // It would be FALSE if you were passing a pidl.
                USER32.SendMessage(hwnd, WindowMessageId.User + 103, (UINT_PTR)1, lpData);
            }

            return 0;
        }

        /// <summary>
        /// Returns HWND.NULL when there is no element or no containing Window, which leaves the
        /// folder browser without an owner.
        /// </summary>
        private HWND GetHwnd(FrameworkElement element)
        {
            if (element == null) return HWND.NULL;

            Window w = element.FindLogicalParent<Window>(true);
            if (w == null) return HWND.NULL;

            return (HWND)new WindowInteropHelper(w).Handle;
        }

        private void _saveLocationButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            // The allocation group holds the native copy of the path and the locked callback
            // delegate until disposal. Both must outlive the blocking SHBrowseForFolder call,
            // which is why the call sits inside the using block.
            using (NativeHeapAllocationGroup allocs = new NativeHeapAllocationGroup(0))
            {
                BROWSEINFO bi = new BROWSEINFO();
                bi.hwndOwner = GetHwnd(this);
                bi.lpszTitle = "Select the path you want to save this profile in.";
                // Only file system folders can be picked, and the dialog shows the newer style
                // with an edit box for typing a path.
                bi.ulFlags =
                    BrowseInfoFlags.ReturnOnlyFsDirs
                    | BrowseInfoFlags.NewDialogStyle
                    | BrowseInfoFlags.EditBox;

                bi.lParam = (INT_PTR)allocs.AllocUnicodeCopy(
                        ViewModel.Folder);
                // The delegate is locked so the garbage collector cannot move or collect it while
                // native code still holds its function pointer.
                bi.lpfn = allocs.LockDelegate(
                    new BFFCALLBACK(
                        BrowseForFolderCallback));

                LPITEMIDLIST selectedPidl = SHELL32.SHBrowseForFolder(
                    ref bi);

                // An invalid pidl means the user closed the dialog without picking anything, so
                // Folder keeps its value.
                if (!selectedPidl.IsInvalid)
                {
                    // 260 is MAX_PATH, the buffer size that SHGetPathFromIDList expects.
                    StringBuilder sb = new StringBuilder(
                        260);

                    // This fails for items that are not file system paths, and in that case Folder
                    // is left unchanged.
                    if (SHELL32.SHGetPathFromIDList(
                        selectedPidl, sb))
                    {
                        ViewModel.Folder = sb.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// A successful SaveAndClose or Cancel returns false, and a failed one returns true. Any
        /// other dialog result returns false.
        /// </summary>
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                // True means allow prompt, False means don't.
                return (false == ViewModel.SaveAndClose());
            }
            else if (prompt == System.Windows.Forms.DialogResult.Cancel)
            {
                return (false == ViewModel.Cancel());
            }

            return false;
        }

        public override string Title
        {
            get
            {
                return "Configure Performance Settings";
            }
        }

        /// <summary>
        /// Every button other than OK is labelled Cancel.
        /// </summary>
        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.OK)
                return "Save";
            else
                return "Cancel";
        }
    }
}
