/*
 * Plain data holder for one context-menu entry: text, command, separator flag and visibility
 * (default Visible).
 */
using System.Windows;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    public class MenuItemViewModel
    {
        public MenuItemViewModel()
        {
        }

        public string Header { get; set; }

        public ICommand Command { get; set; }

        public bool IsSeparator { get; set; }

        public Visibility Visibility { get; set; }
    }
}
