/*
 * Names eight compass-point element thumbs and a title thumb; NONE is -1, so ElementWestThumb
 * starts at 0.
 */
namespace ArtOfTest.Common.Design.UI
{
    public enum ThumbType
    {
        NONE = -1,
        ElementWestThumb,
        ElementNorthWestThumb,
        ElementNorthThumb,
        ElementNorthEastThumb,
        ElementEastThumb,
        ElementSouthEastThumb,
        ElementSouthThumb,
        ElementSouthWestThumb,
        TitleThumb
    }
}
