/*
 * Holds the map key and class name, both set to RadMap.
 */
namespace Telerik.WebAii.Controls.Html
{
    public static class MapConstants
    {
        public const string MapKey = "RadMap";
        public const string CssRadMap = "RadMap";
    }
}
