/*
 * Shows one IModalUIContent in a WPF dialog window. The window builds its footer buttons from the
 * content and sizes itself to the content's measured size plus fixed chrome. Eight edge and corner
 * thumbs resize it. A footer button click, or any close, goes through HandleAction: the content
 * can veto there through OnPrePrompt, and otherwise ButtonClicked is recorded and the window
 * closes. The content can enable or disable footer buttons at any time through its
 * ButtonStateChanged event. AddChild has to run before ShowDialog, since it sets the content,
 * title, size, resize mode and buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using ArtOfTest.Common;
using System.Windows.Interop;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Wpf;
using System.Windows.Controls.Primitives;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for ModalWindowFrame.xaml
    /// </summary>
    public partial class ModalWindowFrame : Window
    {
        /// <summary>
        /// Set by AddChild and cleared by HandleAction once an action is accepted, so a non-null
        /// value in the Closed handler means no result was chosen yet.
        /// </summary>
        IModalUIContent _content;

        /// <summary>
        /// Added to the content's measured size in AddChild: a desired size of 400 by 300 gives a
        /// window 430 wide and 395 high.
        /// </summary>
        double _chromeHeight = 95;
        double _chromeWidth = 30;

        /// <summary>
        /// Footer buttons in creation order, kept so a ButtonStateChanged event can find its button
        /// by name.
        /// </summary>
        List<Button> _buttons = new List<Button>();

        public ModalWindowFrame(string tag)
        {
            InitializeComponent();

            // A tag that parses as an integer is written into the GWL_USERDATA slot of the native
            // window handle; a null or non-numeric tag leaves that slot untouched.
            int windowOwner;
            if (int.TryParse(tag, out windowOwner))
            {
                IntPtr hWnd = WpfUtils.GetInteropHandle(new WindowInteropHelper(this));
                NativeMethods.User32.SetWindowLong(hWnd, NativeMethods.User32.GWL_USERDATA, windowOwner);
            }

            PreviewKeyDown += new KeyEventHandler(ModalWindowFrame_PreviewKeyDown);
            Closed += new EventHandler(ModalWindowFrame_Closed);

            // Each thumb is tagged with its ThumbType and shares one DragDelta handler, which
            // reads the tag back to pick the resize rule.
            AttachResizer(N, ThumbType.ElementNorthThumb);
            AttachResizer(W, ThumbType.ElementWestThumb);
            AttachResizer(S, ThumbType.ElementSouthThumb);
            AttachResizer(E, ThumbType.ElementEastThumb);

            AttachResizer(NW, ThumbType.ElementNorthWestThumb);
            AttachResizer(NE, ThumbType.ElementNorthEastThumb);
            AttachResizer(SW, ThumbType.ElementSouthWestThumb);
            AttachResizer(SE, ThumbType.ElementSouthEastThumb);
        }

        /// <summary>
        /// Keeps the minimize, maximize and restore buttons in step with every state change,
        /// including changes made by the title bar buttons below.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            EnsureMinMaxButtons();
        }

        void ModalWindowFrame_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window, which the Closed handler then treats as Cancel unless an
            // action was already accepted.
            if(e.Key == Key.Escape)
            {
                Close();
            }
        }

        internal void AttachResizer(Thumb th, ThumbType thType)
        {
            th.Tag = thType;
            th.DragDelta += new DragDeltaEventHandler(th_DragDelta);
        }

        void th_DragDelta(object sender, DragDeltaEventArgs e)
        {
           ThumbType type = 
                (ThumbType)((e.Source as Thumb).Tag);

           DoDrag(e.HorizontalChange, e.VerticalChange, type);
        }


        /// <summary>
        /// Turns drag deltas into new bounds. Dragging a west or north edge moves Left or Top by
        /// the change and shrinks the size by the same amount, so the opposite edge stays put.
        /// Example: a north-west drag by (-10, 5) from Left 100, Top 100, size 300 by 200 gives
        /// Left 90, Top 105, size 310 by 195. A ThumbType not listed leaves rc Empty and the window
        /// unchanged.
        /// </summary>
        internal void DoDrag(double horizontalChange, double verticalChange, ThumbType type)
        {
            Rect rc = Rect.Empty;

            switch (type)
            {
                case ThumbType.ElementNorthWestThumb:
                    rc = EnsureMinSizes(Left + horizontalChange, Top + verticalChange, Width - horizontalChange, Height - verticalChange);
                    break;

                case ThumbType.ElementNorthThumb:
                    rc = EnsureMinSizes(Left, Top + verticalChange, Width, Height - verticalChange);
                    break;

                case ThumbType.ElementNorthEastThumb:
                    rc = EnsureMinSizes(Left, Top + verticalChange, Width + horizontalChange, Height - verticalChange);
                    break;

                case ThumbType.ElementWestThumb:
                    rc = EnsureMinSizes(Left + horizontalChange, Top, Width - horizontalChange, Height);
                    break;

                case ThumbType.ElementEastThumb:
                    rc = EnsureMinSizes(Left, Top, Width + horizontalChange, Height);
                    break;

                case ThumbType.ElementSouthWestThumb:
                    rc = EnsureMinSizes(Left + horizontalChange, Top, Width - horizontalChange, Height + verticalChange);
                    break;

                case ThumbType.ElementSouthThumb:
                    rc = EnsureMinSizes(Left, Top, Width, Height + verticalChange);
                    break;

                case ThumbType.ElementSouthEastThumb:
                    rc = EnsureMinSizes(Left, Top, Width + horizontalChange, Height + verticalChange);
                    break;
            }

            if (rc != Rect.Empty)
            {
                SetWindowSizeAndLocation(rc);
            }
        }

        internal void SetWindowSizeAndLocation(Rect rectangle)
        {
            Left = rectangle.Left;
            Top = rectangle.Top;
            Width = rectangle.Width;
            Height = rectangle.Height;

            // Ensure the layout pass takes effect here.
            UpdateLayout();
        }

        /// <summary>
        /// Clamps width and height to at least 50 while x and y pass through unchanged, so a width
        /// of 30 becomes 50 and a north or west drag past the minimum still moves Left or Top.
        /// </summary>
        internal Rect EnsureMinSizes(double x, double y, double w, double h)
        {
            if (w < 50)
            {
                w = 50;
            }
            if (h < 50)
            {
                h = 50;
            }

            return new Rect(x, y, w, h);
        }

        /// <summary>
        /// The child must implement IModalUIContent. Otherwise this throws after the child has
        /// already been placed in AppContent. With measureToInfinity false the frame is not sized from the
        /// content's unconstrained desired size.
        /// </summary>
        internal void AddChild(UserControl child, bool measureToInfinity = true)
        {
            // Called from another thread, the whole call is marshalled to the window's
            // dispatcher.
            if (!this.CheckAccess())
            {
                // Invoke is synchronous, so the caller still returns only after the content is
                // fully set up; the return keeps the rest from running on the calling thread.
                Dispatcher.Invoke(new Action(() => { AddChild(child, measureToInfinity); }));
                return;
            }
            else
            {
                AppContent.Content = child;
            }

            if (_content != null)
            {
                // Detaches the handler from any earlier content, so a replaced child can no longer
                // toggle this window's buttons; a new delegate with the same target and method
                // removes the existing subscription.
                _content.ButtonStateChanged -= new ButtonStateChangedEventHandler(_content_ButtonStateChanged);
            }

            _content = child as IModalUIContent;
            if (_content == null)
            {
                throw new InvalidCastException("The child content needs to implement the IModalUIContent");
            }

            _content.ButtonStateChanged += new ButtonStateChangedEventHandler(_content_ButtonStateChanged);

            // Buttons are built before InitializeButtonStates, so state changes the content raises
            // while initialising find their matching buttons.
            AddCustomButtons(_content.GetButtons());

            _content.InitializeButtonStates();

            WindowHeaderText.Text = _content.Title;
            Title = _content.Title;

            // Measuring with unlimited space gives the content's natural size, and the window is
            // set to that plus the chrome. Content with IsAutoResizeEnabled set, or a caller
            // passing false, leaves the window size unchanged here.
            if (measureToInfinity && !ModalWindow.GetIsAutoResizeEnabled(child))
            {
                child.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                Height = child.DesiredSize.Height + _chromeHeight;
                Width = child.DesiredSize.Width + _chromeWidth;
            }

            if (_content.CanResize)
            {
                // Set before the two calls below, which both read ResizeMode.
                ResizeMode = System.Windows.ResizeMode.CanResize;
            }
            else
            {
                ResizeMode = System.Windows.ResizeMode.NoResize;
            }

            ConfigureResizeThumbs();
            EnsureMinMaxButtons();
        }

        /// <summary>
        /// Hides the inherited Window.Title, so within this class Title reads and writes the header
        /// text block rather than the native window caption.
        /// </summary>
        internal string Title 
        {
            get{return WindowHeaderText.Text;}
            set { WindowHeaderText.Text = value; }
        }


        internal void ConfigureResizeThumbs()
        {
            // Only hides the thumbs; with CanResize they keep the visibility given in XAML.
            if (ResizeMode == ResizeMode.NoResize)
            {
                N.Visibility = Visibility.Collapsed;
                W.Visibility = Visibility.Collapsed;
                E.Visibility = Visibility.Collapsed;
                S.Visibility = Visibility.Collapsed;

                NW.Visibility = Visibility.Collapsed;
                NE.Visibility = Visibility.Collapsed;
                SW.Visibility = Visibility.Collapsed;
                SE.Visibility = Visibility.Collapsed;
            }
        }

        internal void EnsureMinMaxButtons()
        {
            // NoResize hides all three buttons in any state. Otherwise each state shows the
            // buttons that lead to the other two; Maximized, for example, shows restore and
            // minimize.
            if (ResizeMode == ResizeMode.NoResize)
            {
                PART_RestoreButton.Visibility = Visibility.Collapsed;
                PART_MinimizeButton.Visibility = Visibility.Collapsed;
                PART_MaximizeButton.Visibility = Visibility.Collapsed;
                return;
            }

            switch (WindowState)
            {
                case WindowState.Normal:
                    PART_RestoreButton.Visibility = Visibility.Collapsed;
                    PART_MinimizeButton.Visibility = Visibility.Visible;
                    PART_MaximizeButton.Visibility = Visibility.Visible;
                    break;

                case WindowState.Minimized:
                    PART_RestoreButton.Visibility = Visibility.Visible;
                    PART_MinimizeButton.Visibility = Visibility.Collapsed;
                    PART_MaximizeButton.Visibility = Visibility.Visible;
                    break;

                case WindowState.Maximized:
                    PART_RestoreButton.Visibility = Visibility.Visible;
                    PART_MinimizeButton.Visibility = Visibility.Visible;
                    PART_MaximizeButton.Visibility = Visibility.Collapsed;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Stays DialogResult.None until HandleAction accepts an action; ModalWindow.Show returns
        /// it after ShowDialog.
        /// </summary>
        internal DialogResult ButtonClicked { get; set; }

        /// <summary>
        /// Separate from the inherited Window.ShowInTaskbar despite the similar name;
        /// ModalWindow.Show assigns this one.
        /// </summary>
        internal bool ShowInTaskBar { get; set; }

        void ModalWindowFrame_Closed(object sender, EventArgs e)
        {
            // Non-null content means the window is closing without an accepted action, through
            // Escape, the close button or a system close, so it is handled as Cancel.
            if (_content != null)
            {
                HandleAction(System.Windows.Forms.DialogResult.Cancel);
            }
        }

        void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            if (_content != null)
            {
                Button btn = (Button)sender;
                // Button names are the DialogResult names given in AddCustomButtons, so Enum.Parse
                // maps "OK" back to DialogResult.OK.
                DialogResult action = (DialogResult)Enum.Parse(typeof(DialogResult), btn.Name);
                HandleAction(action);
            }
        }

        void _content_ButtonStateChanged(object sender, ButtonStateChangedEventArgs e)
        {
            // Matches by name; a state change for a button this window does not show is ignored.
            Button match = _buttons.FirstOrDefault((b) => string.Equals(b.Name, e.Button.ToString()));

            if (match != null)
            {
                match.IsEnabled = e.Enabled;
            }
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void PART_MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void PART_RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        private void PART_MaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void HandleAction(DialogResult action)
        {
            // When OnPrePrompt returns true, the action is vetoed and the window stays open.
            // Otherwise the content is told through OnPostPrompt with closeCancelled false.
            // _content is then cleared before Close, so the Closed event that Close raises does
            // not handle a second Cancel, and ButtonClicked keeps the chosen action.
            if(!_content.OnPrePrompt(action))
            {
                _content.OnPostPrompt(action, false);
                _content = null;

                ButtonClicked = action;
                Close();
            }
        }

        /// <summary>
        /// A null list falls back to Cancel then OK. Each button is named after its DialogResult
        /// and docked right, so the first entry ends up rightmost. Tab order runs from 1 in list
        /// order. The label is the content's override text, or the enum name when that text is null
        /// or empty.
        /// </summary>
        private void AddCustomButtons(DialogResult[] buttons)
        {
            if (buttons != null)
            {
                ButtonsPanel.Children.Clear();
                _buttons.Clear();

                int tabIndex = 1;
                foreach (DialogResult item in buttons)
                {
                    Button btn = new Button();
                    btn.Name = item.ToString();

                    if (item == System.Windows.Forms.DialogResult.OK)
                    {
                        // OK becomes the default button, so Enter triggers it.
                        btn.IsDefault = true;
                    }

                    btn.TabIndex = tabIndex++;
                    DockPanel.SetDock(btn, Dock.Right);
                    btn.Margin = new Thickness(4);
                    btn.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    btn.MinWidth = 80;
                    btn.MinHeight = 22;

                    string buttonText = _content.OverrideButtonText(item);
                    btn.Content = string.IsNullOrEmpty(buttonText) ? item.ToString() : buttonText;

                    btn.Click += new RoutedEventHandler(CustomButton_Click);

                    ButtonsPanel.Children.Add(btn);

                    _buttons.Add(btn);
                }
            }
            else
            {
                AddCustomButtons(new DialogResult[]{
                    System.Windows.Forms.DialogResult.Cancel,
                    System.Windows.Forms.DialogResult.OK
                });
            }
        }



    }
}
