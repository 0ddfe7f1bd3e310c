/*
 * Holds the tile view grip bar's element name as a const string.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class TileViewElementNames
    {
        public const string GripBarElementName = "GripBarElement";
    }
}
