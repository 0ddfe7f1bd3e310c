using System;
using System.Linq;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Controls the horizontal alignment of the anchored child element.
    /// </summary>
    [DataContract]
	public enum AlignmentX
	{
		/// <summary>
		/// Specifies that the anchored child element should be left-aligned with the index point.
		/// </summary>
		[EnumMember]
		Left,
		/// <summary>
		/// Specifies that the anchored child element should be horizontally centered on the index point.
		/// </summary>
		[EnumMember]
		Center,
		/// <summary>
		/// Specifies that the anchored child element should be right-aligned with the index point.
		/// </summary>
		[EnumMember]
		Right,
	}
    /// <summary>
    /// Controls the vertical alignment of the anchored child element.
    /// </summary>
    [DataContract]
	public enum AlignmentY
	{
		/// <summary>
		/// Specifies that the anchored child element should be top-aligned with the index point.
		/// </summary>
		[EnumMember]
		Top,
		/// <summary>
		/// Specifies that the anchored child element should be vertically centered on the index point.
		/// </summary>
		[EnumMember]
		Center,
		/// <summary>
		/// Specifies that the anchored child element should be bottom-aligned with the index point.
		/// </summary>
		[EnumMember]
		Bottom
	}
    /// <summary>
    /// BitmapCreateOptions
    /// </summary>
    [DataContract]
	public enum BitmapCreateOptions
	{
        /// <summary>
        /// The default BitmapCreateOptions, equivalent to CacheOnLoad==true
        /// and DelayCreation==false.
        /// </summary>
		[EnumMember]
		None,
        /// <summary>
        /// Have BitmapImage delay the creation of its underlying internal image
        /// until its UriSource changes or until Image.OnPropertyChanged()
        /// requires the image to be despooled, either of which will cause 
        /// the format conversion to be applied (which in turn may cause a download),
        /// as well as any DecodePixel* settings.
        /// </summary>
		[EnumMember]
		DelayCreation,
        /// <summary>
        /// Have the image cache explicitly ignore this image, 
        /// causing Silverlight to create its internal image
        /// without consulting the image cache.  This applies to
        /// both read (GetImage) and write (AddImage) operations.
        /// </summary>
		[EnumMember]
		IgnoreImageCache
	}
    /// <summary>
    /// Controls how content of a brush is mapped to a bounding box.
    /// </summary>
    [DataContract]
	public enum BrushMappingMode
	{
		/// <summary>
		/// Absolute mapping will use the local size.
		/// </summary>
		[EnumMember]
		Absolute,
		/// <summary>
		/// RelativeToBoundingBox mapping will use a 0 to 1 coordinate system relative to the bounding box.
		/// </summary>
		[EnumMember]
		RelativeToBoundingBox
	}
    /// <summary>
    /// Specifies which range of dates a Calendar control is able to select.
    /// </summary>
    [DataContract]
	public enum CalendarSelectionMode
	{
		/// <summary>
		/// A Calendar control allows clicking dates and blackout dates, and the SelectedDates collection always contains zero or one date.  SelectedDates is cleared when DisplayDate is set to a date entry that is not equal to selected date.
		/// </summary>
		[EnumMember]
		SingleDate,
		/// <summary>
		/// A Calendar control allows clicking dates and blackout dates, and the SelectedDates collection always contains one date range.  SelectedDates is cleared when DisplayDate is set to a date entry that is out of the current date range.
		/// </summary>
		[EnumMember]
		SingleRange,
		/// <summary>
		/// A Calendar control allows clicking dates and blackout dates, and the SelectedDates collection may contain more than one date range.
		/// </summary>
		[EnumMember]
		MultipleRange,
		/// <summary>
		/// A Calendar control does not allow clicking dates and blackout dates, and the SelectedDates collection is always empty.
		/// </summary>
		[EnumMember]
		None
	}
    /// <summary>
    /// Specifies the different values for the DisplayMode property.
    /// </summary>
    [DataContract]
	public enum CalendarMode
	{
		/// <summary>
		/// A Calendar displays a MonthView which shows all the days of a month.
		/// </summary>
		[EnumMember]
		Month,
		/// <summary>
		/// A Calendar displays a YearView which shows all the months in a year.
		/// </summary>
		[EnumMember]
		Year,
		/// <summary>
		/// A Calendar displays a DecadeView which shows all the years in a decade.
		/// </summary>
		[EnumMember]
		Decade
	}
    /// <summary>
    /// Describes the type of click event that occurs when clicking a button.
    /// </summary>
    [DataContract]
	public enum ClickMode
	{
		/// <summary>
		/// A Click event occurs when the mouse is clicked on a button, and released again on the same button.
		/// </summary>
		[EnumMember]
		Release,
		/// <summary>
		/// A Click event occurs immediately when the mouse button is pressed.
		/// </summary>
		[EnumMember]
		Press,
		/// <summary>
		/// A Click event occurs when the mouse is hovered over the surface of the button.
		/// </summary>
		[EnumMember]
		Hover
	}

    /// <summary>
    /// Describes how two gradient stops should interpolate from one to the other. 
    /// These differ in how they treat the alpha channel when interpolating black.
    /// </summary>
    [DataContract]
	public enum ColorInterpolationMode
	{
		/// <summary>
		/// Interpolates between two gradient stops based on the scRGB color space and will result in a normal black to white scale when going from black to black with a 0 alpha in between.
		/// </summary>
		[EnumMember]
		ScRgbLinearInterpolation,
		/// <summary>
		/// Basic gamma interpolation.  This will keep the hue constant but interpolate the saturation.  Black to black with 0 alpha will result in a blank gradient that is completely transparent.
		/// </summary>
		[EnumMember]
		SRgbLinearInterpolation
	}
    /// <summary>
    /// Gets or sets a value that indicates what is included when copying DataGrid content.
    /// </summary>
    [DataContract]
	public enum DataGridClipboardCopyMode
	{
		/// <summary>
		/// Do not allow users to copy content to the clipboard.
		/// </summary>
		[EnumMember]
		None,
		/// <summary>
		/// Copy the selected cells to the clipboard without the headers.
		/// </summary>
		[EnumMember]
		ExcludeHeader,
		/// <summary>
		/// Copy the selected cells to the clipboard with the headers.
		/// </summary>
		[EnumMember]
		IncludeHeader
	}
    /// <summary>
    /// Gets or sets a value that indicates what gridlines are visible.
    /// </summary>
    [DataContract]
	public enum DataGridGridLinesVisibility
	{
		/// <summary>
		/// No gridlines are visible.
		/// </summary>
		[EnumMember]
		None,
		/// <summary>
		/// Only the gridlines between rows are visible.
		/// </summary>
		[EnumMember]
		Horizontal,
		/// <summary>
		/// Only the gridlines between columns are visible.
		/// </summary>
		[EnumMember]
		Vertical,
		/// <summary>
		/// All gridlines are visible.
		/// </summary>
		[EnumMember]
		All
	}
    /// <summary>
    /// Gets or sets a value that indicates which headers are visible.
    /// </summary>
    [DataContract]
	public enum DataGridHeadersVisibility
	{
		/// <summary>
		/// None of the column headers or row headers are shown. 
		/// </summary>
		[EnumMember]
		None,
		/// <summary>
		/// Only the column headers are visible.
		/// </summary>
		[EnumMember]
		Column,
		/// <summary>
		/// Only the row headers are visible.
		/// </summary>
		[EnumMember]
		Row,
		/// <summary>
		/// Both row row and column headers are visible.
		/// </summary>
		[EnumMember]
		All
	}
    /// <summary>
    /// Gets or sets the type of unit that a DataGridLength represents.
    /// </summary>
    [DataContract]
	public enum DataGridLengthUnitType
	{
		/// <summary>
		/// Automatically determines the unit type that represents a row height or column width.
		/// </summary>
		[EnumMember]
		Auto,
		/// <summary>
		/// Indicates that a row height or column width is set to a value in pixels.
		/// </summary>
		[EnumMember]
		Pixel,
		/// <summary>
		/// Indicates that a row height or column width value automatically adjusts to the size of the content.
		/// </summary>
		[EnumMember]
		SizeToCells,
		/// <summary>
		/// Indicates that a row height or column width automatically adjusts based on the content of its 
		/// header (the first row). Performance can be affected when a row height or column width is set to 
		/// Star. For optimal performance, headers should be plain text. If a header contains a nontrivial
		/// element (such as a panel or a header that contains two or more elements), the DataGrid might 
		/// not align rows correctly when scrolled into view.
		/// </summary>
		[EnumMember]
		SizeToHeader,
		/// <summary>
		/// Indicates that a the value of a row height or column width is the sum of the minimum size required 
		/// to display data and a weighted proportion of the remaining space from the DataGrid.
		/// </summary>
		[EnumMember]
		Star
	}
    /// <summary>
    /// Gets or sets a value that controls whether row-details sections are shown for
    /// rows in a DataGrid.
    /// </summary>
    [DataContract]
	public enum DataGridRowDetailsVisibilityMode
	{
		/// <summary>
		/// All row details are visible only for selected rows. When a selection changes, 
		/// the new row details are made visible (if necessary) and the old row details are 
		/// made invisible (if necessary).
		/// </summary>
		[EnumMember]
		VisibleWhenSelected,
		/// <summary>
		/// All row details are visible for both selected and unselected rows. 
		/// </summary>
		[EnumMember]
		Visible,
		/// <summary>
		/// All row details collapsed for both selected and unselected rows. 
		/// </summary>
		[EnumMember]
		Collapsed
	}
    /// <summary>
    /// Gets or sets a value that indicates whether a user can select multiple cells or multiple rows.
    /// </summary>
    [DataContract]
	public enum DataGridSelectionMode
	{
		/// <summary>
		/// A user can select multiple cells across rows.
		/// </summary>
		[EnumMember]
		Extended,
		/// <summary>
		/// A user can only select one cell or one row.
		/// </summary>
		[EnumMember]
		Single
	}
    /// <summary>
    /// Gets or sets a value that indicates the format used to display dates in the DatePicker.
    /// </summary>
    [DataContract]
	public enum DatePickerFormat
	{
		/// <summary>
		/// Use a long date format.
		/// </summary>
		[EnumMember]
		Long,
		/// <summary>
		/// Use a short date format.
		/// </summary>
		[EnumMember]
		Short
	}
    /// <summary>
    /// Specifies the value of the System.Windows.Controls.Calendar.FirstDayOfWeek property.
    /// </summary>
    [DataContract]
	public enum DayOfWeek
	{
		/// <summary>
		/// Sunday is the first day of the week.
		/// </summary>
		[EnumMember]
		Sunday,
		/// <summary>
		/// Monday is the first day of the week.
		/// </summary>
		[EnumMember]
		Monday,
        /// <summary>
        /// Tuesday is the first day of the week.
        /// </summary>
        [EnumMember]
		Tuesday,
		/// <summary>
		/// Wednesday is the first day of the week.
		/// </summary>
		[EnumMember]
		Wednesday,
		/// <summary>
		/// Thursday is the first day of the week.
		/// </summary>
		[EnumMember]
		Thursday,
		/// <summary>
		/// Friday is the first day of the week.
		/// </summary>
		[EnumMember]
		Friday,
		/// <summary>
		/// Saturday is the first day of the week.
		/// </summary>
		[EnumMember]
		Saturday
	}
    /// <summary>
    /// Describes where to position borders with respect to the edge of a layout 
    /// rectangle.
    /// </summary>
    [DataContract]
	public enum Dock
	{
		/// <summary>
		/// Positions the control's corresponding edge at the left edge of the 
		/// containing rectangle.
		/// </summary>
		[EnumMember]
		Left,
		/// <summary>
		/// Positions the control's corresponding edge at the top edge of the 
		/// containing rectangle.
		/// </summary>
		[EnumMember]
		Top,
		/// <summary>
		/// Positions the control's corresponding edge at the right edge of the 
		/// containing rectangle.
		/// </summary>
		[EnumMember]
		Right,
		/// <summary>
		/// Positions the control's corresponding edge at the bottom edge of the 
		/// containing rectangle.
		/// </summary>
		[EnumMember]
		Bottom
	}
    /// <summary>
    /// Specifies how to fill the interior of geometrical shapes.
    /// </summary>
    [DataContract]
	public enum FillRule
	{
		/// <summary>
		/// A FillRule in which a point is considered inside if an infinite coordinate 
		/// outside the clip area intersects the shape an odd number of times.
		/// </summary>
		[EnumMember]
		EvenOdd,
		/// <summary>
		/// A FillRule in which a point is considered inside if an infinite coordinate 
		/// outside the clip area intersects the shape a non-zero number of times.
		/// </summary>
		[EnumMember]
		Nonzero
	}
    /// <summary>
    /// Describes the method a brush should use to display outside of its glyph oriented bounds.
    /// </summary>
    [DataContract]
    public enum GradientSpreadMethod
    {
        /// <summary>
        /// Padded.
        /// </summary>
        [EnumMember]
        Pad,
        /// <summary>
        /// Reflected.
        /// </summary>
        [EnumMember]
        Reflect,
        /// <summary>
        /// Repeated.
        /// </summary>
        [EnumMember]
        Repeat
    }
    /// <summary>
    /// Describes how a child element is horizontally positioned within a 
    /// parent's layout slot.
    /// </summary>
    [DataContract]
	public enum HorizontalAlignment
	{
		/// <summary>
		/// A child element is aligned to the left of a parent's layout slot.
		/// </summary>
		[EnumMember]
		Left,
		/// <summary>
		/// A child element is aligned in the center of a parent's layout slot.
		/// </summary>
		[EnumMember]
		Center,
		/// <summary>
		/// A child element is aligned to the right of a parent's layout slot.
		/// </summary>
		[EnumMember]
		Right,
		/// <summary>
		/// A child element stretches to fill the parent's layout slot.
		/// </summary>
		[EnumMember]
		Stretch
	}
    /// <summary>
    /// Describes whether a frame uses its own navigation journal or the one of its parent.
    /// </summary>
	public enum JournalOwnership
	{
		/// <summary>
		/// The journal ownership is determined automatically.
		/// </summary>
		Automatic,
		/// <summary>
		/// The frame keeps its own journal.
		/// </summary>
		OwnsJournal,
		/// <summary>
		/// The frame uses the journal of its parent.
		/// </summary>
		UsesParentJournal
	}

    /// <summary>
    /// Describes how the focus moves within an element and whether Tab leaves the element.
    /// </summary>
    [DataContract]
	public enum KeyboardNavigationMode
	{
		/// <summary>
		/// Tab moves between controls, charachters move between elements.
		/// </summary>
		[EnumMember]
		Local,
		/// <summary>
		/// Tabbing cycles within the element, which is otherwise like Local.
		/// </summary>
		[EnumMember]
		Cycle,
		/// <summary>
		/// Keyboard navigation occurs only once within the element.
		/// </summary>
		[EnumMember]
		Once
	}
    /// <summary>
    /// Specifies how lines of inline content are placed within a System.Windows.Controls.TextBlock.
    /// </summary>
    [DataContract]
	public enum LineStackingStrategy
	{
		/// <summary>
		/// Place each line independently. The layout height of each line is determined by its tallest element.
		/// </summary>
		[EnumMember]
		MaxHeight,
		/// <summary>
		/// Place lines based on the height of the block.
		/// </summary>
		[EnumMember]
		BlockLineHeight
	}
    /// <summary>
    /// Specifies the states that can be reported by an audio or video stream.
    /// </summary>
    [DataContract]
	public enum MediaElementState
	{
		/// <summary>
		/// The MediaElement is close.
		/// </summary>
		[EnumMember]
		Closed,
        /// <summary>
        /// The MediaElement is opening.
        /// </summary>
        [EnumMember]
		Opening,
        /// <summary>
        /// The MediaElement is buffering.
        /// </summary>
        [EnumMember]
		Buffering,
        /// <summary>
        /// The MediaElement is playing.
        /// </summary>
        [EnumMember]
		Playing,
		/// <summary>
		/// The MediaElement is paused.
		/// </summary>
		[EnumMember]
		Paused,
        /// <summary>
        /// The MediaElement is stopped.
        /// </summary>
        [EnumMember]
		Stopped,
        /// <summary>
        /// The MediaElement is Individualizing.
        /// </summary>
        [EnumMember]
		Individualizing,
        /// <summary>
        /// The MediaElement is acquiring the license.
        /// </summary>
        [EnumMember]
		AcquiringLicense
	}
    /// <summary>
    /// Specifies the horizontal or vertical dimension of a SplitterPanel.
    /// </summary>
    [DataContract]
	public enum Orientation
	{
		/// <summary>
		/// The vertical dimension.
		/// </summary>
		[EnumMember]
		Vertical,
		/// <summary>
		/// The horizontal dimension.
		/// </summary>
		[EnumMember]
		Horizontal
	}
    /// <summary>
    /// Describes the shape at the end of a Pen.
    /// </summary>
    [DataContract]
	public enum PenLineCap
	{
		/// <summary>
		/// The cap defines a flat line end.
		/// </summary>
		[EnumMember]
		Flat,
        /// <summary>
        /// The cap defines a square line end.
        /// </summary>
        [EnumMember]
		Square,
        /// <summary>
        /// The cap defines a circle line end.
        /// </summary>
        [EnumMember]
		Round,
		/// <summary>
		/// The cap defines a wedge line end (which is the same as Square but cut in half diagonally).
		/// </summary>
		[EnumMember]
		Triangle
	}
    /// <summary>
    /// Describes the shape to be used at the corners of lines.
    /// </summary>
    [DataContract]
	public enum PenLineJoin
	{
		/// <summary>
		/// The join describes a sharp mitered join.
		/// </summary>
		[EnumMember]
		Miter,
        /// <summary>
        /// The join describes a beveled corner join.
        /// </summary>
        [EnumMember]
		Bevel,
        /// <summary>
        /// The join describes a rounded join.
        /// </summary>
        [EnumMember]
		Round
	}
    /// <summary>
    /// Gets or sets a value that indicates how the System.Windows.Controls.ToolTip is
    /// placed.
    /// </summary>
    [DataContract]
	public enum PlacementMode
	{
		/// <summary>
		/// The System.Windows.Controls.ToolTip is placed below the placement target.
		/// </summary>
		[EnumMember]
		Bottom,
        /// <summary>
        /// The System.Windows.Controls.ToolTip is placed on the right side of the 
        /// placement target.
        /// </summary>
        [EnumMember]
		Right,
        /// <summary>
        /// The System.Windows.Controls.ToolTip is placed below and to the right 
        /// of the mouse cursor.
        /// </summary>
        [EnumMember]
		Mouse,
        /// <summary>
        /// The System.Windows.Controls.ToolTip is placed on the left side of the 
        /// placement target.
        /// </summary>
        [EnumMember]
		Left,
		/// <summary>
		/// The System.Windows.Controls.ToolTip is placed above the placement target.
		/// </summary>
		[EnumMember]
		Top
	}
    /// <summary>
    /// Describes options for bringing non-visible scroll bars into view when 
    /// content exceeds the boundaries of the element.
    /// </summary>
    [DataContract]
	public enum ScrollBarVisibility
	{
		/// <summary>
		/// Scroll bars are not created, regardless of size and whether the scroll bars are needed.
		/// To see text that is clipped, the program must use other mechanisms to reach the text, such
		/// as having commands that rearrange arrangement of the text or permitting parts of the text
		/// to be edited. Such an approach is appropriate in situations where the programmer wants total
		/// control over how a scrollable element is used.
		/// </summary>
		[EnumMember]
		Disabled,
        /// <summary>
        /// Scroll bar presence is automatic. If no part of the text is clipped,
        /// no scroll bars will appear. If part of the text is clipped, the horizontal
        /// and vertical scroll bars both appear. In this situation, the scroll bar
        /// can appear and dissapear dynamically.
        /// </summary>
        [EnumMember]
		Auto,
        /// <summary>
        /// No scroll bars are displayed. Nevertheless, an AutoControl.ScrollViewer
        /// may be present in the style sheet for user interface (UI), so that reassigning
        /// the AutoControl.ScrollBarVisibility property to Visible creates scroll bars,
        /// without disturbing the layout of the UI.
        /// </summary>
        [EnumMember]
		Hidden,
		/// <summary>
		/// The horizontal and vertical scroll bars are always present. Scroll bars
		/// are normally displayed along the right and bottom edges of the text editing
		/// area. When, for instance, the text is in a right-to-left flow direction,
		/// the scroll bars will still appear along the right and bottom edges. This
		/// is also true of other languages and cultures with special text flows (like
		/// Mongolian, for example). If you have another visual component that you do
		/// not want scroll bars to collide with, you will need to modify the margin
		/// or alignment properties, or parent in a Grid control with special handling
		/// of ColumnDefinitions or RowDefinitions, respectively.
		/// </summary>
		[EnumMember]
		Visible
	}
    /// <summary>
    /// Describes how multiple items are selected in a control, such as a ListBox.
    /// </summary>
    [DataContract]
	public enum SelectionMode
	{
		/// <summary>
		/// Only one item can be selected at a time.
		/// </summary>
		[EnumMember]
		Single,
        /// <summary>
        /// Multiple items can be selected at a time.
        /// </summary>
        [EnumMember]
		Multiple,
		/// <summary>
		/// Modifier keys (SHIFT and CTRL) are used to select multiple items at a time.
		/// </summary>
		[EnumMember]
		Extended
	}
    /// <summary>
    /// Describes how content is resized to fill its allocated space.
    /// </summary>
    [DataContract]
	public enum Stretch
	{
		/// <summary>
		/// Preserves the original size.
		/// </summary>
		[EnumMember]
		None,
		/// <summary>
		/// Resizes content to fill the destination dimensions. The aspect ratio is not preserved.
		/// </summary>
		[EnumMember]
		Fill,
		/// <summary>
		/// Resizes content to fit in the destination dimensions while it preserves its native 
		/// aspect ratio.
		/// </summary>
		[EnumMember]
		Uniform,
		/// <summary>
		/// Resizes content to fill the destination dimensions while it preserves its native 
		/// aspect ratio. If the aspect ratio of the destination rectangle differs from the source,
		/// the source content will be clipped to fit in the destination dimensions.
		/// </summary>
		[EnumMember]
		UniformToFill
	}
    /// <summary>
    /// Specifies whether a Viewbox can be scaled up, scaled down, or both when applying a Stretch.
    /// </summary>
    [DataContract]
	public enum StretchDirection
	{
		/// <summary>
		/// The content can be scaled up.
		/// </summary>
		[EnumMember]
		UpOnly,
        /// <summary>
        /// The content can be scaled down.
        /// </summary>
        [EnumMember]
		DownOnly,
        /// <summary>
        /// The content can be scaled up or down.
        /// </summary>
        [EnumMember]
		Both
	}
    /// <summary>
    /// Identifies simulations for various font style characteristics.
    /// </summary>
	[DataContract]
	public enum StyleSimulations
	{
		/// <summary>
		/// No style simulations are applied.
		/// </summary>
		[EnumMember]
		None,
        /// <summary>
        /// Bold simulation is applied.
        /// </summary>
        [EnumMember]
		BoldSimulation,
        /// <summary>
        /// Italic simulation is applied.
        /// </summary>
        [EnumMember]
		ItalicSimulation,
        /// <summary>
        /// Bold and italic simulations are applied.
        /// </summary>
        [EnumMember]
		BoldItalicSimulation
	}
    /// <summary>
    /// Specifies the direction that an ArcSegment is drawn.
    /// </summary>
    [DataContract]
	public enum SweepDirection
	{
		/// <summary>
		/// The sweep direction occurs in a counterclockwise (negative-angle) direction.
		/// </summary>
		[EnumMember]
		Counterclockwise,
        /// <summary>
        /// The sweep direction occurs in a clockwise (positive-angle) direction.
        /// </summary>
        [EnumMember]
		Clockwise
	}
    /// <summary>
    /// Specifies values used to control how the edges of the text in a line are aligned when 
    /// the text reaches the edge of the AutoControl.TextBlock containing it.
    /// </summary>
    [DataContract]
	public enum TextAlignment
	{
		/// <summary>
		/// Aligns text to the center; justification is turned OFF.
		/// </summary>
		[EnumMember]
		Center,
        /// <summary>
        /// Aligns text to the left edge, except that justification is turned ON. (If justification
        /// is turned OFF, text is aligned to the edge of the character lines as they are.)
        /// </summary>
        [EnumMember]
		Left,
		/// <summary>
		/// Aligns text to the right edge, except that justification is turned ON. (If justification
		/// is turned OFF, text is aligned to the edge of the character lines as they are.)
		/// </summary>
		[EnumMember]
		Right,
		/// <summary>
		/// Aligns text on both sides of elements within a line; justification is turned OFF. Elements
		/// are rearranged within a line so that both edges of their character lines are set flush
		/// on the margin of a line.
		/// </summary>
		[EnumMember]
		Justify
	}

    /// <summary>
    /// Specifies values used to control how text trimming occurs.
    /// </summary>
    [DataContract]
	public enum TextTrimming
	{
		/// <summary>
		/// No text trimming.
		/// </summary>
		[EnumMember]
		None,
		/// <summary>
		/// Lines that overflow are trimmed to the nearest allowable word which will fit on a line.
		/// 
		/// A horizontal ellipsis character "…" is added in the resulting list of TextRuns.
		/// </summary>
		[EnumMember]
		WordEllipsis
	}
    /// <summary>
    /// Specifies how the text wraps when the AutoControl.TextBlock exceeds the layout width.
    /// </summary>
    [DataContract]
	public enum TextWrapping
	{
		/// <summary>
		/// No wrapping occurs. The line will expand to accomadate content, and may extend
		/// past the control's boundary.
		/// </summary>
		[EnumMember]
		NoWrap,
		/// <summary>
		/// Wrapping occurs. Lines are broken at the AutoControl.TextBlock boundary. Lines that
		/// are still too long are broken to keep the text within the boundary.
		/// </summary>
		[EnumMember]
		Wrap
	}

    /// <summary>
    /// Specifies values describing the types of validation messages a System.Windows.Controls.ValidationSummary
    /// filters.
    /// </summary>
    [DataContract]
	public enum ValidationSummaryFilters
	{
		/// <summary>
		/// No filter BindingValidationError objects: All System.Windows.Controls.ValidationErrors
		/// regardless of type will be shown.
		/// </summary>
		[EnumMember]
		None,
        /// <summary>
        /// Restrict System.Windows.Controls.ValidationErrors to object-level validation
        /// failures. This corresponds to messages that are generated through exceptions
        /// or IDataErrorInfo.
        /// </summary>
        [EnumMember]
		ObjectErrors,
        /// <summary>
        /// Restrict System.Windows.Controls.ValidationErrors to property-level validation
        /// failures. This corresponds to BindingValidationError.
        /// </summary>
        [EnumMember]
		PropertyErrors,
		/// <summary>
		/// Combine both object-level and property-level validation errors into the System.Windows.Controls.ValidationSummary.
		/// </summary>
		[EnumMember]
		All
	}

    /// <summary>
    /// Describes how a child element should be positioned or stretched vertically within 
    /// a layout slot.
    /// </summary>
    [DataContract]
	public enum VerticalAlignment
	{
		/// <summary>
		/// A child element is aligned to the top of a parent's layout slot.
		/// </summary>
		[EnumMember]
		Top,
        /// <summary>
        /// A child element is aligned to the middle of a parent's layout slot.
        /// </summary>
        [EnumMember]
		Center,
        /// <summary>
        /// A child element is aligned to the bottom of a parent's layout slot.
        /// </summary>
        [EnumMember]
		Bottom,
		/// <summary>
		/// A child element stretches to fill the parent's layout slot.
		/// </summary>
		[EnumMember]
		Stretch
	}

    /// <summary>
    /// Specifies the value of the System.Windows.UIElement.Visibility property.
    /// </summary>
    [DataContract]
	public enum Visibility
	{
		/// <summary>
		/// Displays the System.Windows.UIElement.
		/// </summary>
		[EnumMember]
		Visible,
        /// <summary>
        /// Does not display the System.Windows.UIElement. 
        /// </summary>
        [EnumMember]
		Collapsed
	}
}
