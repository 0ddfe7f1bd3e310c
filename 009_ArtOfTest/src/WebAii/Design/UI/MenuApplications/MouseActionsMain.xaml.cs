/*
 * Shows a menu screen of mouse actions. A double-click on an action's handler passes the matching
 * DesktopCommandType to RecordAction, which builds a MouseActionCenterOrSpecificPoint screen for
 * that command and hands it to the menu host's GoForward. Separately, releasing the left button
 * over the left or right mouse button handlers raises LeftMouseClick or RightMouseClick. The host
 * must be supplied through the IMenu constructor before any action is recorded.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using ArtOfTest.Common.Surface;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design;
using System.Windows.Controls.Primitives;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// Interaction logic for MouseActionsMain.xaml 
    /// </summary>
    internal partial class MouseActionsMain : UserControl, IWizzardScreen
    {
        /// <summary>
        /// Both events are raised with a null sender and a fresh EventArgs, so subscribers cannot
        /// tell from the arguments which control fired them.
        /// </summary>
        public event EventHandler<EventArgs> LeftMouseClick;
        public event EventHandler<EventArgs> RightMouseClick;

        /// <summary>
        /// Set only by the IMenu constructor. With the parameterless constructor it stays null, and
        /// RecordAction would throw when it dereferences it.
        /// </summary>
        IMenu _menuHost;

        public MouseActionsMain()       
        {
            InitializeComponent();
        }

        public MouseActionsMain(IMenu menuHost)
        {
            InitializeComponent();
            _menuHost = menuHost;
        }
        
        /// <summary>
        /// Both button handlers react to the left button being released, whichever element they
        /// belong to, and forward to the matching raise method.
        /// </summary>
        void LeftMouseButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnLeftMouseClick();            
        }

        void RightMouseButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnRightMouseClick();            
        }

        protected void OnLeftMouseClick()
        {
            if (LeftMouseClick != null)
                LeftMouseClick(null, new EventArgs());
        }

        protected void OnRightMouseClick()
        {
            if (RightMouseClick != null)
                RightMouseClick(null, new EventArgs());
        }

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get { return this; }
        }

        public Size RequestedSize
        {
            // Reported to the host as a fixed 180 by 220 size.
            get { return new Size(180, 220); }
        }

        /// <summary>
        /// No execute button is requested, and Execute below does nothing; actions are recorded
        /// directly from the double-click handlers instead.
        /// </summary>
        public bool ShowExecuteButton
        {
            get { return false; }
        }

        public void Execute()
        {
        }

        /// <summary>
        /// No icons or tooltip are supplied: both icon properties return null and the tooltip is
        /// empty.
        /// </summary>
        public BitmapSource ApplicationIcon
        {
            get { return null; }
        }

        public BitmapSource ApplicationIconRollover
        {
            get { return null; }
        }

        public string ButtonToolTip
        {
            get { return String.Empty; }
        }

        #endregion

        #region MouseButtonMethods

        void LeftClick_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.LeftClick);
        }

        void LeftDoubleClick_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.LeftDoubleClick);
        }

        void LeftMouseDown_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.LeftMouseDown);
        }
        void LeftMouseUp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.LeftMouseUp);
        }

        void RightClick_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.RightClick);
        }

        void RightMouseDown_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.RightMouseDown);
        }

        void RightMouseUp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.RightMouseUp);
        }

        void MouseHover_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            RecordAction(DesktopCommandType.HoverOver);
        }

        /// <summary>
        /// Each call creates a new MouseActionCenterOrSpecificPoint carrying the command and the
        /// same host, so that next screen can in turn navigate through the host. For example, a
        /// double-click on the hover entry passes DesktopCommandType.HoverOver here.
        /// </summary>
        void RecordAction(DesktopCommandType command)
        {
            _menuHost.GoForward(new MouseActionCenterOrSpecificPoint(command, _menuHost));
        }

        #endregion
    }
}
