using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    #region ENUMS
    /// <summary>
    /// Every enum in this file carries DataContract and each member EnumMember, so the serializer
    /// writes members by name. Renaming a member breaks data written by the other side, and a new
    /// member without EnumMember cannot be serialized.
    /// </summary>
    [DataContract]
    public enum AccordionSelectionMode
    {
        /// <summary>
        /// One is the zero default; only the Zero modes also allow nothing selected.
        /// </summary>
        [EnumMember]
        One,
        [EnumMember]
        OneOrMore,
        [EnumMember]
        ZeroOrOne,
        [EnumMember]
        ZeroOrMore
    }

    /// <summary>
    /// Describes the left, center, or right alignment of the icon or collapse graphical of an accordion control.
    /// </summary>
    [DataContract]
    public enum AlignmentX
    {
        [EnumMember]
        Left,
        [EnumMember]
        Center,
        [EnumMember]
        Right
    }

    /// <summary>
    /// Specifies values for top, center, or bottom alignment
    /// </summary>
    [DataContract]
    public enum AlignmentY
    {
        [EnumMember]
        Top,
        [EnumMember]
        Center,
        [EnumMember]
        Bottom
    }

    /// <summary>
    /// Values are implicit and follow declaration order from zero, so inserting a member shifts
    /// every later numeric value.
    /// </summary>
    [DataContract]
    public enum AutoCompleteFilterMode
    {
        /// <summary>
        /// None is 0, so a default filter mode applies no filtering.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Each match kind comes in four variants: plain, case-sensitive, ordinal and ordinal
        /// case-sensitive.
        /// </summary>
        [EnumMember]
        StartsWith,
        [EnumMember]
        StartsWithCaseSensitive,
        [EnumMember]
        StartsWithOrdinal,
        [EnumMember]
        StartsWithOrdinalCaseSensitive,
        [EnumMember]
        Contains,
        [EnumMember]
        ContainsCaseSensitive,
        [EnumMember]
        ContainsOrdinal,
        [EnumMember]
        ContainsOrdinalCaseSensitive,
        [EnumMember]
        Equals,
        [EnumMember]
        EqualsCaseSensitive,
        [EnumMember]
        EqualsOrdinal,
        [EnumMember]
        EqualsOrdinalCaseSensitive,
        /// <summary>
        /// Custom takes the last slot, so its numeric value is 13.
        /// </summary>
        [EnumMember]
        Custom
    }

    /// <summary>
    /// None is the zero default, so no tooltip placement applies unless set.
    /// </summary>
    [DataContract]
    public enum AutoToolTipPlacement
    {
        [EnumMember]
        None,
        [EnumMember]
        TopLeft,
        [EnumMember]
        BottomRight
    }

    /// <summary>
    /// Specifies values for when and how an application should cache or reuse bitmaps.
    /// </summary>
    [DataContract]
    public enum BitmapCacheOption
    {
        /// <summary>
        /// For BitmapImage, decodes the pixels of a bitmap when the
        /// System.Windows.Media.Imaging.BitmapImage.UriSource is set.
        /// For BitmapFrame, decodes
        /// the pixels of a bitmap when the BitmapDecoder instance has been loaded by
        /// the runtime.
        /// </summary>
        [EnumMember]
        Default,

        /// <summary>
        /// Decodes the pixels of a bitmap when they are first accessed.
        /// </summary>
        [EnumMember]
        OnDemand,

        /// <summary>
        /// Decodes the pixels of a bitmap to store in memory when the BitmapSource
        /// is being loaded.
        /// </summary>
        [EnumMember]
        OnLoad,

        /// <summary>
        /// Do not cache the bitmap pixels. Decode them as requested.
        /// </summary>
        [EnumMember]
        None
    }


    /// <summary>
    /// Describes caching options for the bitmap code.
    /// </summary>
    [DataContract]
    public enum BitmapCreateOptions
    {
        /// <summary>
        /// No special options.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Keep the original color data during the decoding.
        /// </summary>
        [EnumMember]
        PreservePixelFormat,

        /// <summary>
        /// Delay image creation until it is requested.
        /// </summary>
        [EnumMember]
        DelayCreation,

        /// <summary>
        /// If an ICC color profile is not found, then default to the application's ICC
        /// color profile.
        /// </summary>
        [EnumMember]
        IgnoreColorProfile,

        /// <summary>
        /// Indicates whether to ignore image cache when creating the BitmapDecoder. This
        /// value has a default value of true.
        /// </summary>
        [EnumMember]
        IgnoreImageCache
    }

    /// <summary>
    /// Absolute is 0, so a default BrushMappingMode uses device-independent pixels.
    /// </summary>
    [DataContract]
    public enum BrushMappingMode
    {
        /// <summary>
        /// Use this mode to specify the coordinates of properties, such as Brush.RelativeTransform
        /// and LinearGradientBrush.StartPoint, in device-independent pixels.
        /// </summary>
        [EnumMember]
        Absolute,

        /// <summary>
        /// Use this mode to specify the coordinates in values ranging from 0 to 1.
        /// </summary>
        [EnumMember]
        RelativeToBoundingBox,
    }

    /// <summary>
    /// Ordered from finest to coarsest view: Month is 0, Year 1, Decade 2.
    /// </summary>
    [DataContract]
    public enum CalendarMode
    {
        [EnumMember]
        Month,
        [EnumMember]
        Year,
        [EnumMember]
        Decade,
    }

    /// <summary>
    /// None is last here, with value 3, so the zero default is SingleDate, not None.
    /// </summary>
    [DataContract]
    public enum CalendarSelectionMode
    {
        [EnumMember]
        SingleDate,
        [EnumMember]
        SingleRange,
        [EnumMember]
        MultipleRange,
        [EnumMember]
        None,
    }

    /// <summary>
    /// Normal is 0, so the default leaves casing unchanged.
    /// </summary>
    [DataContract]
    public enum CharacterCasing
    {
        [EnumMember]
        Normal,
        [EnumMember]
        Lower,
        [EnumMember]
        Upper,
    }

    /// <summary>
    /// Specifies whether a ButtonBase fires a System.Windows.Controls.Primitives.ButtonBase.Click
    /// event on mouse down, mouse up, or when the mouse pointer is over the control.
    /// </summary>
    [DataContract]
    public enum ClickMode
    {
        /// <summary>
        /// Specifies that a System.Windows.Controls.Primitives.ButtonBase.Click event
        /// should be raised when the left mouse button is released.
        /// </summary>
        [EnumMember]
        Release,

        /// <summary>
        /// Specifies that a System.Windows.Controls.Primitives.ButtonBase.Click event
        /// should be raised when the left mouse button is pressed.
        /// </summary>
        [EnumMember]
        Press,

        /// <summary>
        /// Specifies that a System.Windows.Controls.Primitives.ButtonBase.Click event
        /// should be raised when the mouse pointer moves over the button.
        /// </summary>
        [EnumMember]
        Hover
    }

    /// <summary>
    /// ScRgbLinearInterpolation is declared first, so it is the zero default.
    /// </summary>
    [DataContract]
    public enum ColorInterpolationMode
    {
        /// <summary>
        /// Colors are interpolated in a linear color space, but with more bits of precision.
        /// </summary>
        [EnumMember]
        ScRgbLinearInterpolation,

        /// <summary>
        /// Colors are interpolated in a 8-bit-per-ARGB-component color space supporting
        /// transparency.
        /// </summary>
        [EnumMember]
        SRgbLinearInterpolation,
    }

    /// <summary>
    /// None is 0, so a default value forbids copying to the clipboard.
    /// </summary>
    [DataContract]
    public enum DataGridClipboardCopyMode
    {
        /// <summary>
        /// The <see cref="DataGrid"/> does not allow copy of its content to the clipboard.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// The <see cref="DataGrid"/> allows copy of its content to the clipboard,
        /// but it does not include the column headers in the copied content.
        /// </summary>
        [EnumMember]
        ExcludeHeader,
        /// <summary>
        /// The <see cref="DataGrid"/> allows copy of its content to the clipboard,
        /// including the column headers in the copied content.
        /// </summary>
        [EnumMember]
        IncludeHeader,
    }

    /// <summary>
    /// Specifies constants that define which gridlines are drawn in a System.Windows.Controls.DataGrid.
    /// </summary>
    [DataContract]
    public enum DataGridGridLinesVisibility
    {
        /// <summary>
        /// Vertical and horizontal gridlines are drawn.
        /// </summary>
        [EnumMember]
        All,
        /// <summary>
        /// Only horizontal gridlines are drawn.
        /// </summary>
        [EnumMember]
        Horizontal,
        /// <summary>
        /// No gridlines are drawn.
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Only vertical gridlines are drawn.
        /// </summary>
        [EnumMember]
        Vertical,
    }

    /// <summary>
    /// Specifies constants that define the row and column headers of a System.Windows.Controls.DataGrid
    /// </summary>
    [DataContract]
    public enum DataGridHeadersVisibility
    {
        /// <summary>
        /// Neither column nor row headers
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// Column headers
        /// </summary>
        [EnumMember]
        Column,
        /// <summary>
        /// Row headers
        /// </summary>
        [EnumMember]
        Row,
        /// <summary>
        /// Column and row headers
        /// </summary>
        [EnumMember]
        All,
    }

    #endregion
}
