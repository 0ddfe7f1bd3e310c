/*
 * A WPF control that lets the user drag a target marker over a canvas sized to a window, with one
 * element's bounds optionally masked. It turns the marker's canvas position into action point X
 * and Y values, in pixels or percent, measured against a chosen offset reference. Both full
 * constructors place the marker and its tooltip at the centre, load the action point with events
 * suppressed, then recompute X and Y from the marker. A press on the marker starts a captured drag
 * that rewrites the action point on each move, and the offset images and unit buttons change the
 * reference or unit and recompute. Changes go out through OffsetChanged and UnitTypeChanged, and
 * the close and accept buttons raise CloseMeter and Accept for the host.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    using ActionPointUnitType = ArtOfTest.Common.ActionPointUnitType;

    internal partial class SelectionMeter : System.Windows.Controls.UserControl, ArtOfTest.Common.Surface.IStandaloneApp
    {
        /// <summary>
        /// Sources swapped onto the offset reference images: the hover one marks the selected
        /// reference, and the normal one restores the previously selected image.
        /// </summary>
        BitmapSource _offSetHover;
        BitmapSource _offSetNormal;
        /// <summary>
        /// The offset image currently shown as selected; null until SetOffsetReference first finds
        /// an image by name.
        /// </summary>
        Image _currentOffset;

        /// <summary>
        /// True while SetActionPointState applies an incoming action point, so OnOffsetChanged and
        /// OnUnitTypeChanged raise nothing for values the caller already supplied.
        /// </summary>
        bool _isLoading;

        /// <summary>
        /// Chooses the formulas in CalculateX and CalculateY: window mode measures against the
        /// whole window size, element mode subtracts the element's position and divides by its
        /// size.
        /// </summary>
        DropTarget _currentDropTarget;

        ActionPoint _currentActionPoint;

        public ActionPoint CurrentActionPoint
        {
            get { return _currentActionPoint; }
            set { _currentActionPoint = value; }
        }
        /// <summary>
        /// Only its WindowWidth and WindowHeight are read here, as the size of the target in window
        /// mode.
        /// </summary>
        DragDropWindowData _windowData;
        
        public bool IsDragTarget
        {
            get;
            set;
        }

        /// <summary>
        /// Bounds of the target element; read only when _currentDropTarget is Element.
        /// </summary>
        HighlightInfo _currentDropElement;

        /// <summary>
        /// _isDown is set by a press on the marker, and _isDragging is set only once the pointer
        /// has moved past the system drag threshold.
        /// </summary>
        bool _isDown;
        bool _isDragging;
        /// <summary>
        /// _startPoint is the press position on the canvas, used for the drag threshold;
        /// _dragTargetOffset is the press position inside the marker, so the marker keeps its grab
        /// point while it moves.
        /// </summary>
        Point _startPoint;
        Point _dragTargetOffset;

        public event EventHandler<GenericEventArgs<OffsetReference>> OffsetChanged;

        public event EventHandler CloseMeter;

        public event EventHandler Accept;

        public event EventHandler<GenericEventArgs<ActionPointUnitType>> UnitTypeChanged;
        #region Constructor
        public SelectionMeter()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SelectionMeter_Loaded);

            // Relative pack URIs load the two offset images from the component resources of the
            // named assembly.
            _offSetHover = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/DragDropApp/images/DragDrop/relative_on.png", UriKind.Relative));
            _offSetNormal = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/DragDropApp/images/DragDrop/relative_off.png", UriKind.Relative));

            // Preview handlers on the canvas receive mouse events as they tunnel down, before the
            // marker itself does, so a press on the marker is caught at the canvas.
            InitializeDD();
        }

        public SelectionMeter(ActionPoint actionPoint, ArtOfTest.Common.Win32.Window window, HighlightInfo elementTarget, bool isDragTarget)
            : this()
        {
            // The first mask geometry covers the whole window and the second the element's bounds,
            // both in canvas coordinates.
            elementMaskG1.Rect = new Rect(0, 0, window.Rectangle.Width, window.Rectangle.Height);
            elementMaskG2.Rect = new Rect(elementTarget.Rectangle.X, elementTarget.Rectangle.Y, elementTarget.Rectangle.Width, elementTarget.Rectangle.Height);
            _currentDropTarget = DropTarget.Element;
            IsDragTarget = isDragTarget;
            _currentDropElement = elementTarget;
            _windowData = new DragDropWindowData(window.Rectangle, new System.Drawing.Point(), OffsetReference.TopLeftCorner);
            // The marker starts at the element's centre; for example, an element at X 100 with
            // width 200 puts it at left 200. The tooltip sits 7 to the right and 33 above that
            // point, the same offsets DragMoved keeps.
            Canvas.SetLeft(target, elementTarget.Rectangle.X + (elementTarget.Rectangle.Width / 2));
            Canvas.SetTop(target, elementTarget.Rectangle.Y + (elementTarget.Rectangle.Height / 2));

            Canvas.SetLeft(toolTip, elementTarget.Rectangle.X + (elementTarget.Rectangle.Width / 2) + 7);
            Canvas.SetTop(toolTip, elementTarget.Rectangle.Y + (elementTarget.Rectangle.Height / 2) - 33);
            // _windowData, _currentDropElement and the action point must all be set before
            // UpdateXYCoordinates, which reads them. The recompute replaces the incoming X and Y
            // with values for the marker's starting position.
            SetActionPointState(actionPoint);
            UpdateXYCoordinates();
        }
        #endregion

        public SelectionMeter(ActionPoint actionPoint, ArtOfTest.Common.Win32.Window window, bool isDragTarget)
            : this()
        {
            // Window mode has no element to outline, so the element mask is hidden and every value
            // is measured against the window size.
            elementMask.Visibility = Visibility.Hidden;

            IsDragTarget = isDragTarget;
            _currentDropTarget = DropTarget.Window;
            _windowData = new DragDropWindowData(window.Rectangle, new System.Drawing.Point(), OffsetReference.TopLeftCorner);
            // The marker is placed at the window centre; for example, width 800 and height 600
            // give 400 and 300, which in percent mode with TopLeftCorner read 50% and 50%.
            Canvas.SetLeft(target, _windowData.WindowWidth/2);
            Canvas.SetTop(target, _windowData.WindowHeight / 2);

            Canvas.SetLeft(toolTip, _windowData.WindowWidth / 2 + 7);
            Canvas.SetTop(toolTip, _windowData.WindowHeight / 2 - 33);
            SetActionPointState(actionPoint);
            UpdateXYCoordinates();
        }
        private void InitializeDD()
        {
            this.canvasArea.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(canvasArea_PreviewMouseLeftButtonDown);
            this.canvasArea.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(canvasArea_PreviewMouseLeftButtonUp);
            this.canvasArea.PreviewMouseMove += new MouseEventHandler(canvasArea_PreviewMouseMove);
        }
        private void DragStarted()
        {
            _isDragging = true;
        }
        private void DragFinished()
        {
            // Releasing capture restores normal mouse routing, and both flags reset so later moves
            // are ignored until a new press on the marker.
            Mouse.Capture(null);
            _isDown = false;
            _isDragging = false;
        }
        private void ChangeUnitType(ActionPointUnitType newValue)
        {
            // The chosen unit's button is lit and the other is set to near-zero opacity, so the
            // pair shows the active unit. The event raised afterwards is suppressed while loading.
            _currentActionPoint.ClickUnitType = newValue;
            if (_currentActionPoint.ClickUnitType == ActionPointUnitType.Percentage)
            {
                this.percentageButton.Opacity = 100;
                this.pixelButton.Opacity = 0.0000001;
            }
            else
            {
                pixelButton.Opacity = 100;
                percentageButton.Opacity = 0.0000001;
            }
            OnUnitTypeChanged(newValue);
        }
        private void SetOffsetReference(OffsetReference offset)
        {
            // Before switching, the previously selected image is set back to the normal source.
            if (_currentOffset != null)
            {
                _currentOffset.Source = _offSetNormal;
            }
            // The image is looked up by the enum member's name, so each offset image must carry
            // the name of an OffsetReference value. If none is found, the previous image stays
            // current.
            Image i = (Image)this.FindName(offset.ToString());
            if (i != null)
            {
                _currentOffset = i;
            }
            // The reference is stored on the action point because GetXRelativeValue and
            // GetYRelativeValue read it from there on the next recompute.
            _currentActionPoint.OffsetReference = offset;

            MoveOffsetImage(offset);
            _currentOffset.Source = _offSetHover;

            OnOffsetChanged(offset);
        }
        private void MoveOffsetImage(OffsetReference offset)
        {
            // Moves the offset image by a fixed translation for each reference; an unlisted value
            // leaves the previous translation in place.
            switch (offset)
            {
                case OffsetReference.TopLeftCorner:
                    this.offSetTransform.X = -20;
                    this.offSetTransform.Y = -20;
                    break;
                case OffsetReference.TopCenter:
                    this.offSetTransform.X = -27;
                    this.offSetTransform.Y = -3;
                    break;
                case OffsetReference.TopRightCorner:
                    this.offSetTransform.X = -20;
                    this.offSetTransform.Y = 15;
                    break;
                case OffsetReference.LeftCenter:
                    this.offSetTransform.X = -2;
                    this.offSetTransform.Y = 22;
                    break;
                case OffsetReference.BottomRightCorner:
                    this.offSetTransform.X = 15;
                    this.offSetTransform.Y = 15;
                    break;
                case OffsetReference.RightCenter:
                    this.offSetTransform.X = 22;
                    this.offSetTransform.Y = -2;
                    break;
                case OffsetReference.BottomLeftCorner:
                    this.offSetTransform.X = 15;
                    this.offSetTransform.Y = -20;
                    break;
                case OffsetReference.BottomCenter:
                    this.offSetTransform.X = -2;
                    this.offSetTransform.Y = -27;
                    break;
                case OffsetReference.AbsoluteCenter:
                    this.offSetTransform.X = -2;
                    this.offSetTransform.Y = -2;
                    break;
                default:
                    break;
            }
        } 
        private void SetActionPointState(ActionPoint actionPoint)
        {
            // Unit, reference and display are all applied from the incoming point while _isLoading
            // holds back the change events, and it is cleared only after all three.
            _isLoading = true;
            _currentActionPoint = actionPoint;
            
            ChangeUnitType(actionPoint.ClickUnitType);

            SetOffsetReference(actionPoint.OffsetReference);
            
            // Shows the action point's own X and Y; the constructors then recompute them from the
            // marker.
            UpdateXYDisplay();

            _isLoading = false;
        }

        private void DragMoved()
        {
            Point currentPoint = Mouse.GetPosition(this.canvasArea);

            // When fewer than 156 pixels remain to the canvas's right edge, the meter is shifted
            // left by 156, and when fewer than 97 remain below, it is shifted up by 97. Otherwise
            // each shift is reset to 0.
            if ((this.canvasArea.ActualWidth - currentPoint.X) < 156)
            {
                MeterOffSet.X = -156;
            }
            else
            {
                MeterOffSet.X = 0;
            }
            if ((this.canvasArea.ActualHeight - currentPoint.Y) < 97)
            {
                MeterOffSet.Y = -97;
            }
            else
            {
                MeterOffSet.Y = 0;
            }

            // The marker's new position is the pointer plus 25 minus the grab offset. For example,
            // a pointer at 300,200 with the marker grabbed 10,10 into its box gives left 315 and
            // top 215; the tooltip keeps its +7 and -33 offsets.
            Canvas.SetTop(target, currentPoint.Y + 25 - _dragTargetOffset.Y);
            Canvas.SetLeft(target, currentPoint.X + 25 - _dragTargetOffset.X);
            
            Canvas.SetLeft(toolTip, currentPoint.X + 25 - _dragTargetOffset.X + 7);
            Canvas.SetTop(toolTip, currentPoint.Y + 25 - _dragTargetOffset.Y - 33);

            // X and Y use the exact marker position just set, so they match what
            // UpdateXYCoordinates would read back.
            _currentActionPoint.X = CalculateX(currentPoint.X + 25- _dragTargetOffset.X);
            _currentActionPoint.Y = CalculateY(currentPoint.Y + 25 - _dragTargetOffset.Y);

            UpdateXYDisplay();
        }
        /// <summary>
        /// Turns a marker left position into the action point X. Percent in window mode divides by
        /// the window width: width 800, p 200 and TopLeftCorner give 25. Element mode first
        /// subtracts the element's X: an element at 100 with width 200 and p 150 gives 50 px or
        /// 25%. Any other unit type gives 0. Convert.ToInt32 rounds to the nearest value with ties
        /// to even, so 12.5 becomes 12.
        /// </summary>
        private int CalculateX(double p)
        {
            if(_currentActionPoint.ClickUnitType == ActionPointUnitType.Percentage)
            {
                if(_currentDropTarget == DropTarget.Window)
                {
                    return Convert.ToInt32(((p + GetXRelativeValue())/(double)_windowData.WindowWidth)*100);
                }
                else
                {
                    // A zero element width makes the quotient infinite or NaN, and Convert.ToInt32
                    // then throws OverflowException.
                    return Convert.ToInt32(((p + GetXRelativeValue() - (double)_currentDropElement.Rectangle.X)/(double)_currentDropElement.Rectangle.Width)*100);
                }
            }
            else if(_currentActionPoint.ClickUnitType ==  ActionPointUnitType.Pixel)
            {
                if(_currentDropTarget == DropTarget.Window)
                {
                    return Convert.ToInt32(p + GetXRelativeValue());
                }
                else
                {
                    return Convert.ToInt32(p + GetXRelativeValue() - (double)_currentDropElement.Rectangle.X);
                }
            }
            return 0;
        }

        /// <summary>
        /// Shifts the X origin by 0, minus half, or minus the full width of the current target,
        /// chosen by the offset reference as listed. For example, BottomRightCorner on an 800-wide
        /// window gives -800, so a marker at 600 reads -200 px.
        /// </summary>
        private double GetXRelativeValue()
        {
            double width = _currentDropTarget == DropTarget.Window ? _windowData.WindowWidth : _currentDropElement.Rectangle.Width;
            switch (_currentActionPoint.OffsetReference)
            {
                case OffsetReference.TopLeftCorner:
                    return 0;
                case OffsetReference.TopCenter:
                    return 0;
                case OffsetReference.TopRightCorner:
                    return 0;
                case OffsetReference.LeftCenter:
                    return -(width/2);
                case OffsetReference.BottomRightCorner:
                    return -width;
                case OffsetReference.RightCenter:
                    return -width;
                case OffsetReference.BottomLeftCorner:
                    return -width;
                case OffsetReference.BottomCenter:
                    return -(width/2);
                case OffsetReference.AbsoluteCenter:
                    return -(width/2);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same scheme as CalculateX on the vertical axis, using heights and the element's Y; for
        /// example, window height 600, p 150 and TopLeftCorner give 150 px or 25%.
        /// </summary>
        private int CalculateY(double p)
        {
            if(_currentActionPoint.ClickUnitType == ActionPointUnitType.Percentage)
            {
                if(_currentDropTarget == DropTarget.Window)
                {
                    return Convert.ToInt32(((p + GetYRelativeValue())/(double)_windowData.WindowHeight)*100);
                }
                else
                {
                    return Convert.ToInt32(((p + GetYRelativeValue() - (double)_currentDropElement.Rectangle.Y)/(double)_currentDropElement.Rectangle.Height)*100);
                }
            }
            else if(_currentActionPoint.ClickUnitType ==  ActionPointUnitType.Pixel)
            {
                if(_currentDropTarget == DropTarget.Window)
                {
                    return Convert.ToInt32(p + GetYRelativeValue());
                }
                else
                {
                    return Convert.ToInt32(p + GetYRelativeValue() - (double)_currentDropElement.Rectangle.Y);
                }
            }
            return 0;
        }

        /// <summary>
        /// Y counterpart returning 0, minus half, or minus the full height per reference as listed.
        /// The choice need not match the X choice for the same reference: TopCenter gives 0 for X
        /// but minus half the height for Y.
        /// </summary>
        private double GetYRelativeValue()
        {
            double height = _currentDropTarget == DropTarget.Window ? _windowData.WindowHeight : _currentDropElement.Rectangle.Height;
            switch (_currentActionPoint.OffsetReference)
            {
                case OffsetReference.TopLeftCorner:
                    return 0;
                case OffsetReference.TopCenter:
                    return -(height/2);
                case OffsetReference.TopRightCorner:
                    return -height;
                case OffsetReference.LeftCenter:
                    return -height;
                case OffsetReference.BottomRightCorner:
                    return -height;
                case OffsetReference.RightCenter:
                    return -(height/2);
                case OffsetReference.BottomLeftCorner:
                    return 0;
                case OffsetReference.BottomCenter:
                    return 0;
                case OffsetReference.AbsoluteCenter:
                    return -(height/2);
                default:
                    return 0;
            }
        }

        void topLeftOffset_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        void topLeftOffset_MouseLeave(object sender, MouseEventArgs e)
        {
        }
        
        /// <summary>
        /// The clicked image's Name is parsed as an OffsetReference, so Enum.Parse throws
        /// ArgumentException unless the name matches an enum member. X and Y are then recomputed
        /// against the new reference.
        /// </summary>
        void topLeftOffset_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            string s = ((Image)sender).Name;
            OffsetReference off = (OffsetReference)Enum.Parse(typeof(OffsetReference), s);
            SetOffsetReference(off);
            UpdateXYCoordinates();
        }
        /// <summary>
        /// Reads the marker's canvas left and top, which are meaningful only after a constructor or
        /// a drag has set them.
        /// </summary>
        private void UpdateXYCoordinates()
        {
            _currentActionPoint.X = CalculateX(Canvas.GetLeft(target));
            _currentActionPoint.Y = CalculateY(Canvas.GetTop(target));

            UpdateXYDisplay();
        }

        private void UpdateXYDisplay()
        {
            // Any unit other than Percentage is labelled px.
            xAxisText.Text = this._currentActionPoint.X.ToString() + (_currentActionPoint.ClickUnitType == ActionPointUnitType.Percentage? "%": "px");
            yAxisText.Text = this._currentActionPoint.Y.ToString() + (_currentActionPoint.ClickUnitType == ActionPointUnitType.Percentage? "%": "px");
        }

        /// <summary>
        /// Releasing the button dims what the press lit and raises CloseMeter; actually closing the
        /// meter is left to subscribers.
        /// </summary>
        private void closeButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.closeButton.Opacity = 0.0000001;
            OnCloseMeter();
        }
        private void closeButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.closeButton.Opacity = 100;
        }

        /// <summary>
        /// Releasing the button dims what the press lit and raises Accept for subscribers.
        /// </summary>
        private void acceptButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.acceptButton.Opacity = 0.0000001;
            OnAccept();
        }
        private void acceptButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.acceptButton.Opacity = 100;
        }

        /// <summary>
        /// Leaving a lit button that is not the active unit dims it again, so a press dragged off
        /// without release does not leave it showing as selected.
        /// </summary>
        private void pixelButton_MouseLeave(object sender, MouseEventArgs e)
        {
 	        if(_currentActionPoint.ClickUnitType != ActionPointUnitType.Pixel)
            {
                this.pixelButton.Opacity = 0.0000001;
            }
        }
        /// <summary>
        /// After the unit changes, X and Y are recomputed from the marker position rather than
        /// converted from their old values.
        /// </summary>
        private void pixelButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeUnitType(ActionPointUnitType.Pixel);
            UpdateXYCoordinates();
        }
        private void pixelButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.pixelButton.Opacity = 100;
        }

        /// <summary>
        /// Percentage counterpart of pixelButton_MouseLeave.
        /// </summary>
        private void percentageButton_MouseLeave(object sender, MouseEventArgs e)
        {
 	        if(_currentActionPoint.ClickUnitType != ActionPointUnitType.Percentage)
            {
                this.percentageButton.Opacity = 0.0000001;
            }
        }
        /// <summary>
        /// Switches to percent and recomputes X and Y from the marker position.
        /// </summary>
        private void percentageButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeUnitType(ActionPointUnitType.Percentage);
            UpdateXYCoordinates();
        }
        private void percentageButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.percentageButton.Opacity = 100;
        }

        #region Events caller
        /// <summary>
        /// Events caused by loading are dropped via _isLoading; CloseMeter and Accept have no such
        /// check.
        /// </summary>
        protected void OnOffsetChanged(OffsetReference reference)
        {
            if (OffsetChanged != null && !_isLoading)
            {
                OffsetChanged(this, new GenericEventArgs<OffsetReference>(reference));
            }
        }
        protected void OnCloseMeter()
        {
            if (CloseMeter != null)
            {
                CloseMeter(this, new EventArgs());
            }
        }
        protected void OnAccept()
        {
            if(Accept != null)
            {
                Accept(this, new EventArgs());
            }
        }
        protected void OnUnitTypeChanged(ActionPointUnitType newUnitType)
        {
            if(UnitTypeChanged != null && !_isLoading)
            {
                UnitTypeChanged(this, new GenericEventArgs<ActionPointUnitType>(newUnitType));
            }
        }
        #endregion

        /// <summary>
        /// Until a drag starts, a move only tests whether the pointer has passed the system minimum
        /// drag distance on either axis from the press point. The move that crosses it also moves
        /// the marker.
        /// </summary>
        void canvasArea_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDown)
            {
                if ((!_isDragging))
                {
                    Point position = e.GetPosition(canvasArea);
                    if ((Math.Abs(position.X - _startPoint.X) >
                            SystemParameters.MinimumHorizontalDragDistance) ||
                        (Math.Abs(e.GetPosition(this.canvasArea).Y - _startPoint.Y) >
                            SystemParameters.MinimumVerticalDragDistance))      
                    {
                        DragStarted();
                    }
                }
                if ((_isDragging))
                {
                    DragMoved();
                }
            }
        }

        void canvasArea_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A press that never passed the drag threshold also clears _isDown and releases the
            // capture.
            if (_isDown)
            {
                DragFinished();
            }
        }

        /// <summary>
        /// Only presses whose source is the marker start tracking. Capturing to the canvas subtree
        /// keeps move and release events arriving when the pointer leaves the canvas.
        /// </summary>
        void canvasArea_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(e.Source == this.target)
            {
                _isDown = true;
                _startPoint = e.GetPosition(this.canvasArea);
                _dragTargetOffset = Mouse.GetPosition(this.target);
                Mouse.Capture(this.canvasArea, System.Windows.Input.CaptureMode.SubTree);
            }
        }

        void SelectionMeter_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// IStandaloneApp hook: the control itself serves as the application's UI.
        /// </summary>
        public System.Windows.Controls.UserControl LoadApplication()
        {
            return this;
        }

        public event EventHandler OnClose;

        /// <summary>
        /// Only raises OnClose; removing the control is up to the handler.
        /// </summary>
        public void Close()
        {
            if (OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }
    }
}
