using System;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
    /// <summary>
    /// Where a style value is read: the element's own style attribute (Inline) or the value the
    /// browser computed for it (Computed).
    /// </summary>
    public enum HtmlStyleType
    {
        Inline,
        Computed
    }

    /// <summary>
    /// The style categories of a style check; each names one of the style enums below.
    /// </summary>
    public enum HtmlStyleCategory
    {
        All,
        Font,
        ColorAndBackground,
        Text,
        Display,
        Box,
        List
    }

    /// <summary>
    /// Font styles; each field names its CSS property through CssStyle.
    /// </summary>
    public enum HtmlStyleFont
    {
        All,
        [CssStyle("font-family")]
        FontFamily,
        [CssStyle("font-size")]
        FontSize,
        [CssStyle("font-style")]
        FontStyle,
        [CssStyle("font-variant")]
        FontVariant,
        [CssStyle("font-weight")]
        FontWeight
    }

    /// <summary>
    /// Color and background styles.
    /// </summary>
    public enum HtmlStyleColorAndBackground
    {
        All,
        [CssStyle("color", IsColor = true)]
        Color,
        [CssStyle("background-color", IsColor = true)]
        BackgroundColor,
        [CssStyle("background-image")]
        BackgroundImage,
        [CssStyle("background-repeat")]
        BackgroundRepeat,
        [CssStyle("background-attachment")]
        BackgroundAttachment,
        [CssStyle("background-position")]
        BackgroundPosition
    }

    /// <summary>
    /// Text styles.
    /// </summary>
    public enum HtmlStyleText
    {
        All,
        [CssStyle("letter-spacing")]
        LetterSpacing,
        [CssStyle("word-spacing")]
        WordSpacing,
        [CssStyle("text-decoration")]
        TextDecoration,
        [CssStyle("vertical-align")]
        VerticalAlign,
        [CssStyle("text-transform")]
        TextTransform,
        [CssStyle("text-align")]
        TextAlign,
        [CssStyle("text-indent")]
        TextIndent,
        [CssStyle("line-height")]
        LineHeight,
        [CssStyle("white-space")]
        WhiteSpace
    }

    /// <summary>
    /// Display and positioning styles.
    /// </summary>
    public enum HtmlStyleDisplay
    {
        All,
        [CssStyle("display")]
        Display,
        [CssStyle("visibility")]
        Visibility,
        [CssStyle("position")]
        Position,
        [CssStyle("top")]
        Top,
        [CssStyle("left")]
        Left,
        [CssStyle("right")]
        Right,
        [CssStyle("bottom")]
        Bottom,
        [CssStyle("z-index")]
        ZIndex,
        [CssStyle("overflow")]
        Overflow,
        [CssStyle("clip")]
        Clip,
        [CssStyle("cursor")]
        Cursor
    }

    /// <summary>
    /// Box styles: size, margins, padding, borders and floating.
    /// </summary>
    public enum HtmlStyleBox
    {
        All,
        [CssStyle("width")]
        Width,
        [CssStyle("height")]
        Height,
        [CssStyle("margin-top")]
        MarginTop,
        [CssStyle("margin-right")]
        MarginRight,
        [CssStyle("margin-bottom")]
        MarginBottom,
        [CssStyle("margin-left")]
        MarginLeft,
        [CssStyle("padding-top")]
        PaddingTop,
        [CssStyle("padding-right")]
        PaddingRight,
        [CssStyle("padding-bottom")]
        PaddingBottom,
        [CssStyle("padding-left")]
        PaddingLeft,
        [CssStyle("border-top-width")]
        BorderTopWidth,
        [CssStyle("border-right-width")]
        BorderRightWidth,
        [CssStyle("border-bottom-width")]
        BorderBottomWidth,
        [CssStyle("border-left-width")]
        BorderLeftWidth,
        [CssStyle("border-top-color", IsColor = true)]
        BorderTopColor,
        [CssStyle("border-right-color", IsColor = true)]
        BorderRightColor,
        [CssStyle("border-bottom-color", IsColor = true)]
        BorderBottomColor,
        [CssStyle("border-left-color", IsColor = true)]
        BorderLeftColor,
        [CssStyle("border-top-style")]
        BorderTopStyle,
        [CssStyle("border-right-style")]
        BorderRightStyle,
        [CssStyle("border-bottom-style")]
        BorderBottomStyle,
        [CssStyle("border-left-style")]
        BorderLeftStyle,
        [CssStyle("float")]
        Float,
        [CssStyle("clear")]
        Clear
    }

    /// <summary>
    /// List styles.
    /// </summary>
    public enum HtmlStyleList
    {
        All,
        [CssStyle("list-style-type")]
        ListStyleType,
        [CssStyle("list-style-image")]
        ListStyleImage,
        [CssStyle("list-style-position")]
        ListStylePosition
    }
}
