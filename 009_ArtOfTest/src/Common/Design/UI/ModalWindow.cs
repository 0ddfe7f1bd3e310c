/*
 * Shows a UserControl inside a ModalWindowFrame and returns the frame's ButtonClicked value as a
 * Windows Forms DialogResult. Two families of Show overloads funnel into two full overloads: one
 * takes a Win32 parent window or a screen rectangle and works out the position itself, the other
 * takes a WPF parent and lets WPF centre the frame on it. Both validate the content, size the
 * frame, set the icon, show the frame and then read ButtonClicked. The class also registers the
 * IsAutoResizeEnabled attached property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.Common.Design.UI
{
    public static class ModalWindow
    {
        /// <summary>
        /// Throws ArgumentNullException for null content, and VerifyAccess throws if the calling
        /// thread does not own the control's dispatcher, so every Show overload fails before any
        /// frame is created.
        /// </summary>
        static void ValidateContent(UserControl content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            // When creating a child of a special window (like 
            // a window created by another process), we don't have
            // the same dispatcher.
            content.VerifyAccess();
        }
        /// <summary>
        /// With no parent and NaN for width and height, the frame keeps whatever size
        /// ModalWindowFrame gives it, and its position comes from the branches of the full
        /// overload.
        /// </summary>
        public static System.Windows.Forms.DialogResult Show(UserControl content, string ownerTag = null, ImageSource icon = null)
        {
            return Show(content, (ArtOfTest.Common.Win32.Window)null, Double.NaN, Double.NaN, ownerTag, icon);
        }

        public static System.Windows.Forms.DialogResult Show(UserControl content, double width, double height, string ownerTag = null, ImageSource icon = null)
        {
            return Show(content, (ArtOfTest.Common.Win32.Window)null, width, height, ownerTag, icon);
        }

        public static System.Windows.Forms.DialogResult Show(
            UserControl content, 
            ArtOfTest.Common.Win32.Window parent,
            double width,
            double height,
            string ownerTag = null, ImageSource icon = null,
            System.Drawing.Rectangle? customRect = null)
        {
            // Picks the position by the first rule that matches: a Win32 parent, then a running
            // WPF application when no customRect is given, then customRect, and last the working
            // area of the active screen.
            ValidateContent(content);

            System.Windows.Forms.DialogResult result;

            ModalWindowFrame frame = new ModalWindowFrame( ownerTag );
            frame.AddChild(content);         

            // NaN marks an unset dimension, so only real values overwrite the frame's size; Equals
            // is used because NaN compared with == or != is never equal to itself.
            if( !height.Equals( double.NaN ) )
            {
                frame.Height = height;
            }

            if( !width.Equals( double.NaN ) )
            {
                frame.Width = width;
            }

            // Only the final fallback branch uses this screen.
            var activeScreen = WindowManager.GetActiveScreen();

            if(parent != null)
            {
                // The frame size, truncated to int, and the parent's rectangle go to
                // WindowManager.CenterSize, and the X and Y of the result become Left and Top in
                // Manual startup mode.
                var r = WindowManager.CenterSize(new System.Drawing.Size((int)frame.Width,(int)frame.Height), parent.Rectangle);

                frame.WindowStartupLocation = WindowStartupLocation.Manual;
                frame.Left = r.X;
                frame.Top = r.Y;

                if (Application.Current != null)
                {
                    // ShowInTaskBar is turned off only when a WPF Application exists; without one
                    // the frame keeps its own setting.
                    frame.ShowInTaskBar = false;
                }
            }
            else if (Application.Current != null && !customRect.HasValue)
            {
                // Example: parent null, Application.Current set and customRect null selects this
                // branch, and the frame is centred on the application's main window and owned by
                // it.
                frame.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                frame.Owner = Application.Current.MainWindow;
                frame.ShowInTaskBar = false;
            }
            else if (customRect.HasValue)
            {
                var r = WindowManager.CenterSize(new System.Drawing.Size((int)frame.Width, (int)frame.Height), customRect.Value);

                frame.WindowStartupLocation = WindowStartupLocation.Manual;
                frame.Left = r.X;
                frame.Top = r.Y;
                // This is the only branch that forces the frame to be Topmost, because it has no
                // owner to stay above.
                frame.Topmost = true;

                frame.ShowInTaskBar = true;
            }
            else
            {
                // center to active screen
                var r = WindowManager.CenterSize(
                    new System.Drawing.Size((int)frame.Width, (int)frame.Height),
                    activeScreen.WorkingArea);

                frame.WindowStartupLocation = WindowStartupLocation.Manual;
                frame.Left = r.X;
                frame.Top = r.Y;

                frame.ShowInTaskBar = true;
            }
            
            frame.WindowState = WindowState.Normal;

            if (icon != null)
            {
                // A failure to set the icon is caught and reported, and the frame is still shown
                // without it.
                try
                {
                    frame.Icon = icon;
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex, "Unable to set icon {0}", icon.ToString());
                }
            }

            frame.ShowDialog();

            // ShowDialog blocks until the frame closes, so ButtonClicked holds the button that
            // closed it.
            result = frame.ButtonClicked;

            frame = null;

            return result;
        }

        /// <summary>
        /// showInTaskBar (off unless given) is applied to the parent window, not to the dialog frame.
        /// </summary>
        public static System.Windows.Forms.DialogResult Show( 
            System.Windows.Controls.UserControl content, 
            System.Windows.Window parent,
            double width,
            double height,
            bool showInTaskBar = false,
            string ownerTag = null, ImageSource icon = null)
        {
            // Delegates with topMost set to false.
            return Show(content, parent, width, height, showInTaskBar, false, ownerTag, icon);
        }

        public static System.Windows.Forms.DialogResult Show(
            System.Windows.Controls.UserControl content, 
            System.Windows.Window parent,
            double width,
            double height,
            bool showInTaskBar,
            bool topMost,
            string ownerTag = null, ImageSource icon = null)
        {
            // Delegates as a modal dialog with measureToInfinity set to true.
            return Show(content, parent, width, height, showInTaskBar, topMost, true, true, ownerTag, icon);
        }

        public static System.Windows.Forms.DialogResult Show( 
            System.Windows.Controls.UserControl content, 
            System.Windows.Window parent,
            double width,
            double height,
            bool showInTaskBar,
            bool topMost,
            bool isModal,
            bool measureToInfinity,
            string ownerTag = null, ImageSource icon = null)
        {
            ValidateContent(content);

            System.Windows.Forms.DialogResult result;

            ModalWindowFrame frame = new ModalWindowFrame(ownerTag);
            // measureToInfinity is passed to AddChild here; the Win32-parent overload uses the
            // single-argument AddChild.
            frame.AddChild( content, measureToInfinity );         

            if( !height.Equals( double.NaN ) )
            {
                frame.Height = height;
            }

            if( !width.Equals( double.NaN ) )
            {
                frame.Width = width;
            }

            // Copies the content's minimum height and width to the frame so the window cannot be
            // resized below them.
            if(content.MinHeight != double.NaN)
            {
                frame.MinHeight = content.MinHeight;
            }

            if(content.MinWidth != double.NaN)
            {
                frame.MinWidth = content.MinWidth;
            }
            
            if (parent != null)
            {
                parent.ShowInTaskbar = showInTaskBar;
                // The frame is owned by parent only when one is given; CenterOwner below centres
                // it on that owner.
                frame.Owner = parent;
            }

            frame.WindowState = WindowState.Normal;
            frame.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            frame.Topmost = topMost;

            if (icon != null)
            {
                try
                {
                    frame.Icon = icon;
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex, "Unable to set icon {0}", icon.ToString());
                }
            }

            // When isModal is false, Show returns at once, so the result is whatever ButtonClicked
            // holds while the frame is still open.
            if(isModal)
            {
                frame.ShowDialog();
            }
            else
            {
                frame.Show();
            }

            result = frame.ButtonClicked;

            frame = null;

            return result;
        }

        #region IsAutoResizeEnabled

            /// <summary>
            /// Key for the <see cref="IsAutoResizeEnabled"/> dependency property.
            /// </summary>
            public static readonly DependencyProperty IsAutoResizeEnabledProperty =
                    DependencyProperty.RegisterAttached(
                        "IsAutoResizeEnabled",
                        typeof(bool),
                        typeof(ModalWindow),
                        new UIPropertyMetadata(false));

            /// <summary>
            /// Property accessor for getting the value of <see cref="IsAutoResizeEnabledProperty"/>.
            /// </summary>
            /// <param name="obj">The object from which to get the value.</param>
            /// <returns>Value of <see cref="IsAutoResizeEnabledProperty"/></returns>
            public static bool GetIsAutoResizeEnabled(DependencyObject obj)
            {
                // The registered default is false, so unboxing to bool succeeds even where the
                // property was never set.
                return (bool)obj.GetValue(IsAutoResizeEnabledProperty);
            }

            /// <summary>
            /// Property accessor for setting the value of <see cref="IsAutoResizeEnabledProperty"/>.
            /// </summary>
            /// <param name="obj">The object on which to set the value.</param>
            /// <param name="value">The value to set.</param>
            public static void SetIsAutoResizeEnabled(DependencyObject obj, bool value)
            {
                // Stores the flag on obj as an attached value; nothing in ModalWindow itself reads
                // it.
                obj.SetValue(IsAutoResizeEnabledProperty, value);
            }

        #endregion IsAutoResizeEnabled
    }
}
