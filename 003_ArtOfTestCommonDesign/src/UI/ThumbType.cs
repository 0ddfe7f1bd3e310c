/*
 * Values 0 to 7 name the element resize thumbs clockwise from west. TitleThumb is 8 and NONE is
 * -1.
 */
namespace ArtOfTest.Common.Design.UI
{
    public enum ThumbType
    {
        NONE = -1,
        ElementWestThumb = 0,
        ElementNorthWestThumb,
        ElementNorthThumb,
        ElementNorthEastThumb,
        ElementEastThumb,
        ElementSouthEastThumb,
        ElementSouthThumb,
        ElementSouthWestThumb,
        TitleThumb,
    }
}
