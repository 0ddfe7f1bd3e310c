/*
 * Shows a WinForms control as a tool-window dialog owned by a native window handle and centered on
 * it. Show wraps a non-Form control in a new frame, or uses a Form as it is, then blocks in
 * ShowDialog. CreateNoShow builds a frame sized to the control's client size, records the control
 * and the owner, and returns it unshown. Only frames from CreateNoShow can use FitToContent and
 * Recenter, which depend on that stored state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.Common.Design.UI.CommonDialogs
{
    /// <summary>
    /// A WinForms modal form that hosts a control and is parented to,
    /// and centered on, a native window handle.
    /// </summary>
    public class WinFormModalFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// The hosted control. Only CreateNoShow sets it, and FitToContent reads its size.
        /// </summary>
        private Control _control;
        /// <summary>
        /// The owner window. Only CreateNoShow sets it, and Recenter casts it back to Win32Window.
        /// </summary>
        private IWin32Window _parentWindow;

        public WinFormModalFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A Form passed in is used directly as the dialog, and its title, icon, taskbar and border
        /// settings are overwritten. Any other control is docked to fill a new frame, which keeps
        /// the default form size. The call blocks until the dialog closes.
        /// </summary>
        public static void Show(Control control, IntPtr parent, string title)
        {
            Win32Window win32Parent = new Win32Window( parent );
            Form frame = null;

            if( control is Form )
            {
                frame = (Form)control;
            }
            else
            {
                frame = new WinFormModalFrame();
                control.Dock = DockStyle.Fill;
                frame.Controls.Add(control);
            }

            frame.Text = title;
            frame.ShowIcon = false;
            frame.ShowInTaskbar = false;
            frame.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            // Manual start position makes WinForms keep the Location set on the next line instead
            // of placing the form itself.
            frame.StartPosition = FormStartPosition.Manual;
            frame.Location = win32Parent.Center(frame.Bounds);

            frame.ShowDialog( win32Parent );
        }

        /// <summary>
        /// The frame is returned without being shown, so the caller chooses when to show it.
        /// </summary>
        public static WinFormModalFrame CreateNoShow(Control control, IntPtr parent, string title)
        {
            Win32Window win32Parent = new Win32Window(parent);

            WinFormModalFrame frame = new WinFormModalFrame();
            // SizeFromClientSize adds the title bar and borders, so the client area matches the
            // control's size before it is docked.
            frame.Size = frame.SizeFromClientSize(control.Size);

            frame._parentWindow = win32Parent;

            control.Dock = DockStyle.Fill;    
            
            frame.Text = title;
            frame.ShowIcon = false;
            frame.ShowInTaskbar = false;
            frame.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            frame.StartPosition = FormStartPosition.Manual;
            frame.Controls.Add(control);
            frame._control = control;            
            // Centering happens after sizing, so it uses the frame's final bounds.
            frame.Location = win32Parent.Center(frame.Bounds);

            return frame;
        }

        /// <summary>
        /// _control is null unless the frame came from CreateNoShow. Location does not change here,
        /// so call Recenter to re-center around the new size.
        /// </summary>
        public void FitToContent()
        {
            this.Size = this.SizeFromClientSize( _control.Size );
        }

        public void Recenter()
        {
            // The cast requires _parentWindow to be the Win32Window stored by CreateNoShow.
            this.Location = ((Win32Window)_parentWindow).Center(this.Bounds);
        }

        #region Disposal

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on explicit disposal, not when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposal

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "WinFormModalFrame";
            TopMost = true;
        }

        #endregion Windows Form Designer generated code
    }
 }
