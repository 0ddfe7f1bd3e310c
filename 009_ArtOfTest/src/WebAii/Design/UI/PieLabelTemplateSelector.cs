/*
 * Holds two data templates for pie labels, a normal one and an empty one, assigned through
 * properties such as from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class PieLabelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate
        {
            get;
            set;
        }

        public DataTemplate EmptyTemplate
        {
            get;
            set;
        }
    }
}
