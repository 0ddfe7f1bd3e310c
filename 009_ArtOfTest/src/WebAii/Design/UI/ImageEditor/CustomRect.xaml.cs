/*
 * Implements an editable rectangle drawn from four line shapes, two corner points and a text
 * editor laid over the rectangle's area. A caller first calls SetStart to collapse every line onto
 * one point, then calls Strech as the pointer moves to pull out a corner, and calls Move to shift
 * the whole shape by an offset. Selecting the control dashes the lines and adds a green ellipse
 * marker at each corner; pressing a marker records which corner Strech should drag. After each
 * change to the geometry, SetEditorSize recomputes the editor's bounds from the corners and raises
 * PropertyChanged for its size.
 */
namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public partial class CustomRect : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler Selected;

        /// <summary>
        /// Names given to the two corner markers; circle_MouseDown compares the pressed marker's
        /// Name with start_marker_name to decide which corner a resize drags.
        /// </summary>
        const string start_marker_name = "startMarker";
        const string end_marker_name = "endMarker";

        Brush lineColor = Brushes.Red;
        double lineThickness = 5;

        /// <summary>
        /// The two opposite corners: SetStart and InvertStrech set startPoint, NormalStrech sets
        /// endPoint, and Move shifts both. Either one may be the upper-left corner.
        /// </summary>
        Point startPoint;
        Point endPoint;

        bool isResizing;
        bool isMoving;
        bool isSelected;
        double editorHeight;
        double editorWidth;
        bool useEditor;
        bool isPopupOpen;
        /// <summary>
        /// True when the pressed marker was the start marker, which makes Strech move startPoint
        /// instead of endPoint.
        /// </summary>
        bool isStartPointResize;

        public bool IsPopupOpen
        {
            get { return isPopupOpen; }
            set 
            { 
                isPopupOpen = value;
                OnPropertyChanged("IsPopupOpen");
            }
        }

        /// <summary>
        /// Shows or hides the text editor; unlike the other properties this one raises no
        /// PropertyChanged. Hidden keeps the editor's layout space.
        /// </summary>
        public bool UseEditor 
        { 
            get {return useEditor;}
            set 
            {
                useEditor = value;
                if (value)
                {
                    textEditor.Visibility = Visibility.Visible;
                }
                else
                {
                    textEditor.Visibility = Visibility.Hidden;
                }
            } 
        }

        public Brush LineColor
        {
            get { return lineColor; }
            set 
            {
                lineColor = value;
                OnPropertyChanged("LineColor");
            }
        }
        public double LineThickness
        {
            get { return lineThickness; }
            set
            {
                lineThickness = value;
                OnPropertyChanged("LineThickness");
            }
        }

        public double EditorHeight
        {
            get { return editorHeight; }
            set
            {
                editorHeight = value;
                OnPropertyChanged("EditorHeight");
            }
        }
        public double EditorWidth
        {
            get { return editorWidth; }
            set
            {
                editorWidth = value;
                OnPropertyChanged("EditorWidth");
            }
        }

        /// <summary>
        /// Setting true adds markers and raises Selected, and setting false closes the popup and
        /// removes the markers. Both run even when the value is unchanged, so setting true twice
        /// adds a second pair of markers.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                if (value)
                {
                    OnSelected();
                }
                else
                {
                    OnUnselected();
                }
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Only setting false through this property rebuilds the markers at the current corners;
        /// line_MouseDown and circle_MouseUp write the field directly and skip that step.
        /// </summary>
        public bool IsMoving
        {
            get { return isMoving; }
            set
            {
                isMoving = value;
                if (!value)
                {
                    ResetMarkers();
                }
            }
        }

        /// <summary>
        /// Closes the popup on every set, before the flag changes; setting false rebuilds the
        /// markers as IsMoving does.
        /// </summary>
        public bool IsResizing
        {
            get { return isResizing; }
            set
            {
                IsPopupOpen = false;
                isResizing = value;
                if (!value)
                {
                    ResetMarkers();
                }
            }
        }

        public CustomRect()
        {
            InitializeComponent();
            // Entering the editor's document opens the popup; IsResizing and OnUnselected close it
            // again.
            textEditor.Document.MouseEnter += delegate(object x, MouseEventArgs y)
            {
                IsPopupOpen = true;
            };
        }

        /// <summary>
        /// Collapses all four lines to a zero-length point at the given position and records it as
        /// startPoint. endPoint is left unchanged, so Strech should follow before the markers or
        /// the editor use it.
        /// </summary>
        public void SetStart(Point point)
        {
            upHor.X1 = point.X;
            upHor.X2 = point.X;

            downHor.X1 = point.X;
            downHor.X2 = point.X;

            upHor.Y1 = point.Y;
            upHor.Y2 = point.Y;

            downHor.Y1 = point.Y;
            downHor.Y2 = point.Y;

            leftVert.X1 = point.X;
            leftVert.X2 = point.X;

            rightVert.X1 = point.X;
            rightVert.X2 = point.X;

            leftVert.Y1 = point.Y;
            leftVert.Y2 = point.Y;

            rightVert.Y1 = point.Y;
            rightVert.Y2 = point.Y;

            startPoint = point;
        }

        /// <summary>
        /// isStartPointResize, set when a marker is pressed, chooses which corner follows the
        /// pointer.
        /// </summary>
        public void Strech(Point point)
        {
            if (!isStartPointResize)
            {
                NormalStrech(point);
            }
            else
            {
                InvertStrech(point);
            }
        }
        /// <summary>
        /// The arguments are offsets: width is added to both X values and height to both Y values,
        /// so Move(10, -5) takes a start of (20,30) to (15,40). Every line is then rebuilt from the
        /// two corners.
        /// </summary>
        public void Move(double height, double width)
        {
            startPoint.X += width;
            startPoint.Y += height;
            endPoint.X += width;
            endPoint.Y += height;

            upHor.X1 = startPoint.X;
            upHor.Y1 = startPoint.Y;

            upHor.X2 = endPoint.X;
            upHor.Y2 = startPoint.Y;

            downHor.X1 = startPoint.X;
            downHor.Y1 = endPoint.Y;

            downHor.X2 = endPoint.X;
            downHor.Y2 = endPoint.Y;

            rightVert.X1 = endPoint.X;
            rightVert.Y1 = startPoint.Y;

            rightVert.X2 = endPoint.X;
            rightVert.Y2 = endPoint.Y;

            leftVert.X1 = startPoint.X;
            leftVert.Y1 = startPoint.Y;

            leftVert.X2 = startPoint.X;
            leftVert.Y2 = endPoint.Y;

            SetEditorSize();
        }

        protected void OnSelected()
        {
            // Markers are placed at the corners as they stand now.
            CreateMarkers(startPoint, start_marker_name);
            CreateMarkers(endPoint, end_marker_name);
            // A 2,2 dash pattern marks the selected state, and the SizeAll cursor on the lines
            // shows that they can be dragged to move the shape.
            SetStrokeStyle(new DoubleCollection { 2, 2 }, Cursors.SizeAll);

            if (Selected != null)
            {
                Selected(this, new EventArgs());
            }
        }

        protected void OnUnselected()
        {
            IsPopupOpen = false;
            ClearMarkers();
            // Dash 1 with gap 0 draws a solid line again.
            SetStrokeStyle(new DoubleCollection{ 1, 0 }, Cursors.Arrow); 
        }

        private void ResetMarkers()
        {
            ClearMarkers();
            CreateMarkers(startPoint, start_marker_name);
            CreateMarkers(endPoint, end_marker_name);
        }

        private void ClearMarkers()
        {
            // ToList copies the matches first, so removing from Children does not change the
            // collection being enumerated. Every Ellipse child of container is removed, not only
            // the two markers.
            foreach (Ellipse ell in container.Children.OfType<Ellipse>().ToList())
            {
                container.Children.Remove(ell);
            }
        }

        private void line_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press on a selected rectangle starts a move; a press on an unselected one only
            // selects it and marks the event handled.
            if (IsSelected)
            {
                isMoving = true;
            }
            else
            {
                e.Handled = true;
                IsSelected = true;
            }
        }

        private void SetStrokeStyle(DoubleCollection dc, Cursor cursor)
        {
            upHor.StrokeDashArray = dc;
            upHor.Cursor = cursor;

            downHor.StrokeDashArray = dc;
            downHor.Cursor = cursor;

            leftVert.StrokeDashArray = dc;
            leftVert.Cursor = cursor;

            rightVert.StrokeDashArray = dc;
            rightVert.Cursor = cursor;
        }

        private void CreateMarkers(Point point, string name)
        {
            Ellipse elips = new Ellipse { Name = name };
            elips.Width = 10;
            elips.Height = 10;
            elips.Fill = Brushes.Green;
            // The cursor follows the diagonal: NWSE when one corner is above and left of the
            // other, and NESW otherwise, including when the corners share an X or Y value.
            if (startPoint.X < endPoint.X && startPoint.Y < endPoint.Y)
            {
                elips.Cursor = Cursors.SizeNWSE;
            }
            else if (endPoint.X < startPoint.X && endPoint.Y < startPoint.Y)
            {
                elips.Cursor = Cursors.SizeNWSE;
            }
            else
            {
                elips.Cursor = Cursors.SizeNESW;
            }
            // Preview handlers let circle_MouseDown record the corner before the press reaches
            // other handlers.
            elips.PreviewMouseDown += new MouseButtonEventHandler(circle_MouseDown);
            elips.PreviewMouseUp += new MouseButtonEventHandler(circle_MouseUp);

            // Offsetting by half the 10-unit size centres the marker on the corner.
            elips.SetValue(Canvas.TopProperty, point.Y - 5);
            elips.SetValue(Canvas.LeftProperty, point.X - 5);
            container.Children.Add(elips);

        }

        private void circle_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Writes the fields directly, so the marker rebuild in the IsMoving and IsResizing
            // setters does not run here.
            isResizing = false;
            isMoving = false;
        }

        private void circle_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (((Ellipse)sender).Name == start_marker_name)
            {
                isStartPointResize = true;
            }
            else
            {
                isStartPointResize = false;
            }
            isResizing = true;
        }

        private void SetEditorSize()
        {
            // Size is the absolute span and position is the smaller coordinate on each axis, so
            // the editor covers the rectangle whichever way it was drawn: start (50,80) and end
            // (20,100) give width 30, height 20, left 20 and top 80.
            EditorHeight = Math.Abs(endPoint.Y - startPoint.Y);
            EditorWidth = Math.Abs(endPoint.X - startPoint.X);
            
            if (startPoint.X < endPoint.X)
            {
                
                textEditor.SetValue(Canvas.LeftProperty, startPoint.X);
            }
            else
            {
                textEditor.SetValue(Canvas.LeftProperty, endPoint.X);
            }
            if (startPoint.Y < endPoint.Y)
            {
                textEditor.SetValue(Canvas.TopProperty, startPoint.Y);
            }
            else
            {
                textEditor.SetValue(Canvas.TopProperty, endPoint.Y);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Raises the event only when a handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void fontFamilies_Loaded(object sender, RoutedEventArgs e)
        {
            // Only fills an empty selection; if no system font has that Source, FirstOrDefault
            // returns null and the selection stays empty.
            if (fontFamilies.SelectedValue == null)
            {

                fontFamilies.SelectedValue = Fonts.SystemFontFamilies.Where(x => x.Source == "Segoe UI").FirstOrDefault();
            }
        }

        /// <summary>
        /// Moves the end corner: the lines that touch it change their end-side coordinates, while
        /// the start-side ends stay fixed.
        /// </summary>
        private void NormalStrech(Point point)
        {
            upHor.X2 = point.X;

            downHor.X2 = point.X;

            downHor.Y1 = point.Y;
            downHor.Y2 = point.Y;

            rightVert.X1 = point.X;
            rightVert.X2 = point.X;

            leftVert.Y2 = point.Y;
            rightVert.Y2 = point.Y;

            endPoint = point;

            SetEditorSize();
        }

        /// <summary>
        /// Mirror of NormalStrech for the start corner: upHor and leftVert move their first ends,
        /// and the start-side coordinates of downHor and rightVert follow.
        /// </summary>
        private void InvertStrech(Point point)
        {
            upHor.X1 = point.X;

            upHor.Y1 = point.Y;
            upHor.Y2 = point.Y;

            downHor.X1 = point.X;


            leftVert.X1 = point.X;

            leftVert.Y1 = point.Y;
            leftVert.X2 = point.X;


            rightVert.Y1 = point.Y;

            startPoint = point;

            SetEditorSize();
        }
    }
}
