/*
 * Maps a border size to the width multiplier for double borders: above 4 gives 2.25, above 3 up to
 * 4 gives 2.5, anything else gives 3, with 3 as a minimum size.
 */
namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.DoubleBorder
{
    class DoubleBorderHelper
    {
        internal static float DefaultBorderSize = 3;

        internal static float GetBorderThicknessCoefficient(float size)
        {
            if (size > 4)
            {
                return 2.25f;
            }
            if (size > 3)
            {
                return 2.5f;
            }

            return 3f;
        }
    }
}
