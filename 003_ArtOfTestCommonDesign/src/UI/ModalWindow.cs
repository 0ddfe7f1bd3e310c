/*
 * Hosts a UserControl in a ModalWindowFrame, shows it modally and returns the DialogResult of the
 * button that ended it. The overloads differ in the parent they take. A Win32 Window is used only
 * to compute a centred position. A WPF Window becomes the real owner. A width or height of NaN
 * keeps the size the frame derived from the content in AddChild. The ownerTag string is passed on
 * to the frame constructor.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows;
using ArtOfTest.Common.Win32;
using UserControl = System.Windows.Controls.UserControl;

namespace ArtOfTest.Common.Design.UI
{
    public static class ModalWindow
    {
        #region Attached properties (mainly used for auto-resizing)

        /// <summary>
        /// Defaults to false; when set to true on the content, AddChild skips measuring it with
        /// unlimited space and leaves the frame size alone.
        /// </summary>
        public static readonly DependencyProperty IsAutoResizeEnabledProperty =
            DependencyProperty.RegisterAttached("IsAutoResizeEnabled", typeof(bool), typeof(ModalWindow), new UIPropertyMetadata(false));

        public static bool GetIsAutoResizeEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAutoResizeEnabledProperty);
        }
        public static void SetIsAutoResizeEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAutoResizeEnabledProperty, value);
        }
        #endregion


        public static DialogResult Show(UserControl content, string ownerTag = null)
        {
            // NaN for both sizes keeps whatever size AddChild derived from the content.
            return Show(content, (ArtOfTest.Common.Win32.Window)null, double.NaN, double.NaN, ownerTag);
        }

        public static DialogResult Show(UserControl content, double width, double height, string ownerTag = null)
        {
            return Show(content, (ArtOfTest.Common.Win32.Window)null, width, height, ownerTag);
        }

        public static DialogResult Show(UserControl content, ArtOfTest.Common.Win32.Window parent, double width, double height, string ownerTag = null)
        {
            DialogResult result;

            ModalWindowFrame frame = new ModalWindowFrame(ownerTag);
            frame.AddChild(content);

            // double.Equals, unlike ==, treats NaN as equal to NaN, so this is true only for a
            // real size: height 400 sets Height, while NaN keeps the measured height.
            if (!(height).Equals(double.NaN))
            {
                frame.Height = height;
            }

            if (!(width).Equals(double.NaN))
            {
                frame.Width = width;
            }

            var activeScreen = WindowManager.GetActiveScreen();

            if (parent != null)
            {
                // Means we are being called from another process
                var point = WindowManager.CenterSize(
                    new System.Drawing.Size((int)frame.Width, (int)frame.Height), parent.Rectangle);

                // Manual placement makes the Left and Top take effect; CenterSize computes them
                // from the frame size and the parent's rectangle.
                frame.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                frame.Left = point.X;
                frame.Top = point.Y;

                // Means we are running in the designer
                if (System.Windows.Application.Current != null)
                {
                    frame.ShowInTaskBar = false;
                }
            }
            else if (System.Windows.Application.Current != null)
            {
                // Inside a WPF application, the main window becomes the owner, the frame is
                // centred over it and it is kept off the taskbar.
                frame.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                frame.Owner = System.Windows.Application.Current.MainWindow;
                frame.ShowInTaskBar = false;
            }
            else
            {
                // With no parent and no WPF Application, the frame is centred on the active
                // screen's working area and marked to show on the taskbar.
                var point = WindowManager.CenterSize(new System.Drawing.Size((int)frame.Width, (int)frame.Height), activeScreen.WorkingArea);

                frame.WindowStartupLocation = WindowStartupLocation.Manual;
                frame.Left = point.X;
                frame.Top = point.Y;
                frame.ShowInTaskBar = true;
            }

            frame.WindowState = System.Windows.WindowState.Normal;
            // ShowDialog blocks until the frame closes. ButtonClicked then holds the action
            // HandleAction accepted, or DialogResult.None if none was accepted.
            frame.ShowDialog();
            result = frame.ButtonClicked;

            frame = null;
            return result;

        }

        public static DialogResult Show(UserControl content, System.Windows.Window parent, double width, double height, bool showInTaskBar, string ownerTag = null)
        {
            return Show(content, parent, width, height, showInTaskBar, false, ownerTag);
        }

        public static DialogResult Show(UserControl content, System.Windows.Window parent, double width, double height, bool showInTaskBar, bool topMost, string ownerTag = null)
        {
            DialogResult result;

            ModalWindowFrame frame = new ModalWindowFrame(ownerTag);
            frame.AddChild(content);

            if (!(height).Equals(double.NaN))
            {
                frame.Height = height;
            }

            if (!(width).Equals(double.NaN))
            {
                frame.Width = width;
            }

            // With a parent, showInTaskBar is applied to the parent window itself and the parent
            // becomes the owner; a null parent skips both.
            if (parent != null)
            {
                parent.ShowInTaskbar = showInTaskBar;
                frame.Owner = parent;
            }

            frame.WindowState = System.Windows.WindowState.Normal;
            frame.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            frame.Topmost = topMost;
            frame.ShowDialog();
            result = frame.ButtonClicked;

            frame = null;
            return result;
        }
    }
}
