/*
 * Technology groups for translators, from HTML and Silverlight to Blazor.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum TranslatorGroupType
    {
        Html,
        Silverlight,
        Wpf,
        Kendo,
        KendoAngular,
        Blazor,
        Base,
        Rad
    }
}
