/*
 * Internal choice of how a XAML element is located: by name, by type or by text.
 */
namespace ArtOfTest.WebAii.Controls.Xaml
{
    internal enum FindMethod
    {
        ByName,
        ByType,
        ByText
    }
}
