using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Button = System.Windows.Controls.Button;
using Control = System.Windows.Forms.Control;
using DockPanel = System.Windows.Controls.DockPanel;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// Shows a dialog's content in a modal window with the content's title and buttons. A button
    /// closes the window unless the content's OnPrePrompt keeps it open; Escape or closing the
    /// window answers Cancel.
    /// </summary>
    public static class ModalWindow
    {
        // GWL_USERDATA: where a numeric owner tag is kept on the window.
        private const int GWL_USERDATA = -21;

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// The window sizes to its content and has no owner; the button that closed it is given as a WinForms
        /// dialog result.
        /// </summary>
        public static DialogResult Show(ModalDialogContentBase content)
        {
            return (DialogResult)Show(content, null);
        }

        /// <summary>
        /// The window sizes to its content.
        /// </summary>
        public static ModalWindowResult Show(ModalDialogContentBase content, Control owner, string ownerTag = null, ImageSource icon = null, Rectangle? customRect = null, bool topMost = false)
        {
            return Show(content, owner, double.NaN, double.NaN, ownerTag, icon, customRect, topMost);
        }

        /// <summary>
        /// The window has no owner and the given size; the button that closed it is given as a WinForms dialog result
        /// (the performance counter templates' dialogs, the scheduling wizard's steps, the test list builders).
        /// </summary>
        public static DialogResult Show(ModalDialogContentBase content, double width, double height, string ownerTag = null, ImageSource icon = null)
        {
            return (DialogResult)Show(content, null, width, height, ownerTag, icon);
        }

        /// <summary>
        /// Shows a plain view (not a dialog's content: no buttons) in a modal window of the given size, or of its
        /// content's size with sizeToContent; the window is centred on the owner, else on the screen. Closing the
        /// window answers Cancel.
        /// </summary>
        public static DialogResult Show(System.Windows.Controls.UserControl content, Control owner, double width, double height, bool sizeToContent = false)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            Window window = new Window();
            window.Content = content;
            window.Width = width;
            window.Height = height;
            window.SizeToContent = sizeToContent ? SizeToContent.WidthAndHeight : SizeToContent.Manual;
            window.ShowInTaskbar = owner == null;
            if (owner != null)
            {
                new WindowInteropHelper(window).Owner = owner.Handle;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            window.ShowDialog();
            // The content can be shown again in another window.
            window.Content = null;
            return window.DialogResult == true ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// A NaN width or height sizes the window to its content that way. The window is centred on
        /// the owner, else on customRect, else on the screen.
        /// </summary>
        public static ModalWindowResult Show(ModalDialogContentBase content, Control owner, double width, double height, string ownerTag = null, ImageSource icon = null, Rectangle? customRect = null, bool topMost = false)
        {
            return Show(content, owner != null ? owner.Handle : IntPtr.Zero, width, height, ownerTag, icon, customRect, topMost, owner == null, true);
        }

        /// <summary>
        /// A dialog opened from another dialog's window: centred on that window, which owns it.
        /// </summary>
        public static DialogResult Show(ModalDialogContentBase content, Window parent, double width, double height, bool showInTaskBar, string ownerTag = null, ImageSource icon = null)
        {
            return Show(content, parent, width, height, showInTaskBar, false, true, true, ownerTag, icon);
        }

        /// <summary>
        /// A dialog opened from another dialog's window; a window that is not modal is shown without waiting and
        /// answers Cancel. The frame lays its content out by WPF's measure either way (measureToInfinity).
        /// </summary>
        public static DialogResult Show(ModalDialogContentBase content, Window parent, double width, double height, bool showInTaskBar, bool topMost, bool isModal, bool measureToInfinity, string ownerTag = null, ImageSource icon = null)
        {
            IntPtr owner = parent != null ? new WindowInteropHelper(parent).Handle : IntPtr.Zero;
            return (DialogResult)Show(content, owner, width, height, ownerTag, icon, null, topMost, showInTaskBar, isModal);
        }

        private static ModalWindowResult Show(ModalDialogContentBase content, IntPtr owner, double width, double height, string ownerTag, ImageSource icon, Rectangle? customRect, bool topMost, bool showInTaskBar, bool isModal)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            DialogResult clicked = DialogResult.Cancel;
            bool answered = false;

            ModalWindowFrame window = new ModalWindowFrame();
            window.Title = content.Title;
            window.ResizeMode = content.CanResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            window.Topmost = topMost;
            window.ShowInTaskbar = showInTaskBar;
            if (icon != null)
            {
                window.Icon = icon;
            }
            window.SizeToContent = double.IsNaN(width)
                ? (double.IsNaN(height) ? SizeToContent.WidthAndHeight : SizeToContent.Width)
                : (double.IsNaN(height) ? SizeToContent.Height : SizeToContent.Manual);
            if (!double.IsNaN(width))
            {
                window.Width = width;
            }
            if (!double.IsNaN(height))
            {
                window.Height = height;
            }

            // A button answers the content first; it stays open when the content says so.
            Action<DialogResult> handleAction = action =>
            {
                if (!content.OnPrePrompt(action))
                {
                    content.OnPostPrompt(action, false);
                    clicked = action;
                    answered = true;
                    window.Close();
                }
            };

            // No buttons given means Cancel and OK; the first button sits rightmost.
            DockPanel buttons = window.ButtonsPanel;
            var buttonsByResult = new System.Collections.Generic.Dictionary<DialogResult, Button>();
            foreach (DialogResult item in content.GetButtons() ?? new[] { DialogResult.Cancel, DialogResult.OK })
            {
                DialogResult action = item;
                Button button = new Button();
                string text = content.OverrideButtonText(action);
                button.Content = string.IsNullOrEmpty(text) ? action.ToString() : text;
                button.IsDefault = action == DialogResult.OK;
                button.MinWidth = 80;
                button.Margin = new Thickness(4);
                button.Click += (s, e) => handleAction(action);
                DockPanel.SetDock(button, Dock.Right);
                buttons.Children.Add(button);
                buttonsByResult[action] = button;
            }

            // The content shows or hides its buttons as its views change.
            Action<DialogResult, bool> showButton = (result, visible) =>
            {
                Button button;
                if (buttonsByResult.TryGetValue(result, out button))
                {
                    button.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
                }
            };
            content.ButtonVisibilityStateChanged += showButton;

            // The content turns its buttons on or off (first in InitializeButtonStates), renames its window, or
            // answers as one of its buttons would.
            Telerik.TestStudio.Interfaces.UI.ButtonStateChangedEventHandler enableButton = (s, e) =>
            {
                Button button;
                if (buttonsByResult.TryGetValue(e.Button, out button))
                {
                    button.IsEnabled = e.Enabled;
                }
            };
            Action<string> setTitle = title => window.Title = title;
            content.ButtonStateChanged += enableButton;
            content.RequestTitleChange += setTitle;
            content.DialogResultAction += handleAction;

            window.DialogContent = content;
            content.InitializeButtonStates();

            window.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    window.Close();
                }
            };
            window.Closed += (s, e) =>
            {
                if (!answered)
                {
                    answered = true;
                    content.OnPostPrompt(DialogResult.Cancel, false);
                }
                // The content can be shown again in another window.
                content.ButtonVisibilityStateChanged -= showButton;
                content.ButtonStateChanged -= enableButton;
                content.RequestTitleChange -= setTitle;
                content.DialogResultAction -= handleAction;
                window.DialogContent = null;
            };

            WindowInteropHelper helper = new WindowInteropHelper(window);
            int windowOwner;
            if (int.TryParse(ownerTag, out windowOwner))
            {
                SetWindowLong(helper.EnsureHandle(), GWL_USERDATA, windowOwner);
            }

            if (owner != IntPtr.Zero)
            {
                helper.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else if (customRect.HasValue)
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Loaded += (s, e) =>
                {
                    window.Left = customRect.Value.X + (customRect.Value.Width - window.ActualWidth) / 2;
                    window.Top = customRect.Value.Y + (customRect.Value.Height - window.ActualHeight) / 2;
                };
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            if (!isModal)
            {
                window.Show();
                return ModalWindowResult.Cancel;
            }

            window.ShowDialog();
            return (ModalWindowResult)clicked;
        }
    }
}
