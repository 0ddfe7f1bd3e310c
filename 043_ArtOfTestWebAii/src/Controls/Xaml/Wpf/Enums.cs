/*
 * Declares named value sets as data contract enums so that property values can be serialized by
 * name with DataContractSerializer. Every member carries [EnumMember] with no Value, so its
 * contract name is its own identifier. No member has an explicit number, so each member's integer
 * is its position from 0, and the first member is the default. Renaming a member changes what is
 * serialized, while reordering or inserting members changes the integers seen by casts. A member
 * added without [EnumMember] falls outside the contract and can't be serialized.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  using System.Runtime.Serialization;

  /// <summary>
  /// Auto is 0 and so is the default; Star, the last member, is 4.
  /// </summary>
  [DataContract]
  public enum DataGridLengthUnitType
  {
    /// <summary>
    /// With no Value argument the serialized name is exactly the member name, here Auto; the same
    /// holds for every member in this file.
    /// </summary>
    [EnumMember]
    Auto,
    [EnumMember]
    Pixel,
    [EnumMember]
    SizeToCells,
    [EnumMember]
    SizeToHeader,
    [EnumMember]
    Star,
  }

  [DataContract]
  public enum DataGridRowDetailsVisibilityMode
  {
    [EnumMember]
    Collapsed,
    [EnumMember]
    Visible,
    [EnumMember]
    VisibleWhenSelected,
  }

  /// <summary>
  /// This is a separate type from SelectionMode below: Extended is 1 here but 2 there, so
  /// converting between the two by integer cast picks the wrong member.
  /// </summary>
  [DataContract]
  public enum DataGridSelectionMode
  {
    [EnumMember]
    Single,
    [EnumMember]
    Extended,
  }

  [DataContract]
  public enum DataGridSelectionUnit
  {
    [EnumMember]
    Cell,
    [EnumMember]
    FullRow,
    [EnumMember]
    CellOrRowHeader,
  }

  [DataContract]
  public enum DatePickerFormat
  {
    [EnumMember]
    Long,
    [EnumMember]
    Short,
  }

  /// <summary>
  /// Sunday is 0 through Saturday 6. The name matches System.DayOfWeek, so a file importing both
  /// namespaces must qualify it or the reference is ambiguous.
  /// </summary>
  [DataContract]
  public enum DayOfWeek
  {
    [EnumMember]
    Sunday,
    [EnumMember] 
    Monday,
    [EnumMember] 
    Tuesday,
    [EnumMember] 
    Wednesday,
    [EnumMember] 
    Thursday,
    [EnumMember] 
    Friday,
    [EnumMember] 
    Saturday,
  }

  /// <summary>
  /// Left is 0, Top 1, Right 2 and Bottom 3, so an unset Dock value reads as Left.
  /// </summary>
  [DataContract]
  public enum Dock
  {
    [EnumMember]
    Left,
    [EnumMember]
    Top,
    [EnumMember]
    Right,
    [EnumMember]
    Bottom,
  }

  [DataContract]
  public enum ExpandDirection
  {
    [EnumMember]
    Down,
    [EnumMember]
    Up,
    [EnumMember]
    Left,
    [EnumMember]
    Right,
  }

  /// <summary>
  /// EvenOdd is 0, so a default FillRule is EvenOdd rather than Nonzero.
  /// </summary>
  [DataContract]
  public enum FillRule
  {
    [EnumMember]
    EvenOdd,
    [EnumMember]
    Nonzero,
  }

  [DataContract]
  public enum FlowDirection
  {
    [EnumMember]
    LeftToRight,
    [EnumMember]
    RightToLeft,
  }

  [DataContract]
  public enum FlowDocumentReaderViewingMode
  {
    [EnumMember]
    Page,
    [EnumMember]
    TwoPage,
    [EnumMember]
    Scroll,
  }

  [DataContract]
  public enum GeometryCombineMode
  {
    [EnumMember]
    Union,
    [EnumMember]
    Intersect,
    [EnumMember]
    Xor,
    [EnumMember]
    Exclude,
  }

  [DataContract]
  public enum GradientSpreadMethod
  {
    [EnumMember]
    Pad,
    [EnumMember]
    Reflect,
    [EnumMember]
    Repeat,
  }

  [DataContract]
  public enum GridResizeBehavior
  {
    [EnumMember]
    BasedOnAlignment,
    [EnumMember]
    CurrentAndNext,
    [EnumMember]
    PreviousAndCurrent,
    [EnumMember]
    PreviousAndNext,
  }

  [DataContract]
  public enum GridResizeDirection
  {
    [EnumMember]
    Auto,
    [EnumMember]
    Columns,
    [EnumMember]
    Rows,
  }

  [DataContract]
  public enum GridViewColumnHeaderRole
  {
    [EnumMember]
    Normal,
    [EnumMember]
    Floating,
    [EnumMember]
    Padding,
  }

  [DataContract]
  public enum HorizontalAlignment
  {
    [EnumMember]
    Left,
    [EnumMember]
    Center,
    [EnumMember]
    Right,
    [EnumMember]
    Stretch,
  }

  [DataContract]
  public enum JournalOwnership
  {
    [EnumMember]
    Automatic,
    [EnumMember]
    OwnsJournal,
    [EnumMember]
    UsesParentJournal,
  }

  [DataContract]
  public enum LineStackingStrategy
  {
    [EnumMember]
    BlockLineHeight,
    [EnumMember]
    MaxHeight,
  }

  /// <summary>
  /// Manual is 0, so an unset field reads as Manual; Stop, the last member, is 4.
  /// </summary>
  [DataContract]
  public enum MediaState
  {
    [EnumMember]
    Manual,
    [EnumMember]
    Play,
    [EnumMember]
    Close,
    [EnumMember]
    Pause,
    [EnumMember]
    Stop,
  }

  [DataContract]
  public enum MenuItemRole
  {
    [EnumMember]
    TopLevelItem,
    [EnumMember]
    TopLevelHeader,
    [EnumMember]
    SubmenuItem,
    [EnumMember]
    SubmenuHeader,
  }

  [DataContract]
  public enum NavigationUIVisibility
  {
    [EnumMember]
    Automatic,
    [EnumMember]
    Visible,
    [EnumMember]
    Hidden,
  }

  [DataContract]
  public enum Orientation
  {
    [EnumMember]
    Horizontal,
    [EnumMember]
    Vertical,
  }

  [DataContract]
  public enum PenLineCap
  {
    [EnumMember]
    Flat,
    [EnumMember]
    Square,
    [EnumMember]
    Round,
    [EnumMember]
    Triangle,
  }

  [DataContract]
  public enum PenLineJoin
  {
    [EnumMember]
    Miter,
    [EnumMember]
    Bevel,
    [EnumMember]
    Round,
  }

  /// <summary>
  /// Twelve members are numbered 0 to 11 in order, for example Mouse is 7 and Custom is 11;
  /// inserting a member earlier in the list shifts every later number.
  /// </summary>
  [DataContract]
  public enum PlacementMode
  {
    [EnumMember]
    Absolute,
    [EnumMember]
    Relative,
    [EnumMember]
    Bottom,
    [EnumMember]
    Center,
    [EnumMember]
    Right,
    [EnumMember]
    AbsolutePoint,
    [EnumMember]
    RelativePoint,
    [EnumMember]
    Mouse,
    [EnumMember]
    MousePoint,
    [EnumMember]
    Left,
    [EnumMember]
    Top,
    [EnumMember]
    Custom,
  }

  [DataContract]
  public enum PopupAnimation
  {
    [EnumMember]
    None,
    [EnumMember]
    Fade,
    [EnumMember]
    Slide,
    [EnumMember]
    Scroll,
  }

  [DataContract]
  public enum RatingSelectionMode
  {
    [EnumMember]
    Continuous,
    [EnumMember]
    Individual,
  }

  [DataContract]
  public enum ResizeMode
  {
    [EnumMember]
    NoResize,
    [EnumMember]
    CanMinimize,
    [EnumMember]
    CanResize,
    [EnumMember]
    CanResizeWithGrip,
  }

  /// <summary>
  /// The integers are positions, not angles: Rotate180 is 2 and Rotate270 is 3, so a degree value
  /// has to come from the position times 90.
  /// </summary>
  [DataContract]
  public enum Rotation
  {
    [EnumMember]
    Rotate0,
    [EnumMember]
    Rotate90,
    [EnumMember]
    Rotate180,
    [EnumMember]
    Rotate270,
  }

  [DataContract]
  public enum ScrollBarVisibility
  {
    [EnumMember]
    Disabled,
    [EnumMember]
    Auto,
    [EnumMember]
    Hidden,
    [EnumMember]
    Visible,
  }

  [DataContract]
  public enum SelectionMode
  {
    [EnumMember]
    Single,
    [EnumMember]
    Multiple,
    [EnumMember]
    Extended,
  }

  [DataContract]
  public enum SelectionSequence
  {
    [EnumMember]
    CollapseBeforeExpand,
    [EnumMember]
    Simultaneous,
  }

  [DataContract]
  public enum SizeToContent
  {
    [EnumMember]
    Manual,
    [EnumMember]
    Width,
    [EnumMember]
    Height,
    [EnumMember]
    WidthAndHeight,
  }

  [DataContract]
  public enum StickyNoteType
  {
    [EnumMember]
    Text,
    [EnumMember]
    Ink,
  }

  [DataContract]
  public enum Stretch
  {
    [EnumMember]
    None,
    [EnumMember]
    Fill,
    [EnumMember]
    Uniform,
    [EnumMember]
    UniformToFill,
  }

  [DataContract]
  public enum StretchDirection
  {
    [EnumMember]
    UpOnly,
    [EnumMember]
    DownOnly,
    [EnumMember]
    Both,
  }

  /// <summary>
  /// This is not a [Flags] enum: BoldItalicSimulation is its own member with value 3, which equals
  /// BoldSimulation | ItalicSimulation (1 | 2) only because of its position.
  /// </summary>
  [DataContract]
  public enum StyleSimulations
  {
    [EnumMember]
    None,
    [EnumMember]
    BoldSimulation,
    [EnumMember]
    ItalicSimulation,
    [EnumMember]
    BoldItalicSimulation,
  }

  [DataContract]
  public enum TextAlignment
  {
    [EnumMember]
    Left,
    [EnumMember]
    Right,
    [EnumMember]
    Center,
    [EnumMember]
    Justify,
  }

  [DataContract]
  public enum TextTrimming
  {
    [EnumMember]
    None,
    [EnumMember]
    CharacterEllipsis,
    [EnumMember]
    WordEllipsis,
  }

  /// <summary>
  /// WrapWithOverflow, not NoWrap, is 0 and therefore the default; NoWrap is 1 and Wrap is 2.
  /// </summary>
  [DataContract]
  public enum TextWrapping
  {
    [EnumMember]
    WrapWithOverflow,
    [EnumMember]
    NoWrap,
    [EnumMember]
    Wrap,
  }

  [DataContract]
  public enum TickBarPlacement
  {
    [EnumMember]
    Left,
    [EnumMember]
    Top,
    [EnumMember]
    Right,
    [EnumMember]
    Bottom,
  }

  [DataContract]
  public enum TickPlacement
  {
    [EnumMember]
    None,
    [EnumMember]
    TopLeft,
    [EnumMember]
    BottomRight,
    [EnumMember]
    Both,
  }

  /// <summary>
  /// FlipXY is a member of its own at 3, not a combination of FlipX (1) and FlipY (2), since there
  /// is no [Flags]; Tile is 4.
  /// </summary>
  [DataContract]
  public enum TileMode
  {
    [EnumMember]
    None,
    [EnumMember]
    FlipX,
    [EnumMember]
    FlipY,
    [EnumMember]
    FlipXY,
    [EnumMember]
    Tile,
  }

  [DataContract]
  public enum VerticalAlignment
  {
    [EnumMember]
    Top,
    [EnumMember]
    Center,
    [EnumMember]
    Bottom,
    [EnumMember]
    Stretch,
  }

  /// <summary>
  /// Visible is 0, so a default Visibility is Visible; Collapsed is 2.
  /// </summary>
  [DataContract]
  public enum Visibility
  {
    [EnumMember]
    Visible,
    [EnumMember]
    Hidden,
    [EnumMember]
    Collapsed,
  }

  /// <summary>
  /// Closed is 3, after Normal 0, Minimized 1 and Maximized 2.
  /// </summary>
  [DataContract]
  public enum WindowState
  {
    [EnumMember]
    Normal,
    [EnumMember]
    Minimized,
    [EnumMember]
    Maximized,
    [EnumMember]
    Closed,
  }

  [DataContract]
  public enum WindowStyle
  {
    [EnumMember]
    None,
    [EnumMember]
    SingleBorderWindow,
    [EnumMember]
    ThreeDBorderWindow,
    [EnumMember]
    ToolWindow,
  }
}
