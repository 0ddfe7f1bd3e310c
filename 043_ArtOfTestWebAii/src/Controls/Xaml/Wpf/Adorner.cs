/*
 * Wraps an adorner element for automation; its only member beyond the constructor is GetRealType,
 * which returns the assembly-qualified WPF type name.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class Adorner : WpfTestElement
    {
        public Adorner()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Documents.Adorner, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
