/*
 * Declares four ribbon item image URL variants, ImageUrl through DisabledImageUrlLarge, valued 0
 * to 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    public enum ItemImageUrlVariants
    {
        ImageUrl,
        ImageUrlLarge,
        DisabledImageUrl,
        DisabledImageUrlLarge
    }
}
