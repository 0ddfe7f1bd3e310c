using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of an item of a WPF list box.
    /// </summary>
    public class ListBoxItem : ContentControl, IListBoxItem
    {
        public ListBoxItem()
            : base()
        {
        }

        public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

        public bool IsSelected
        {
            get { return (bool)GetProperty(IsSelectedProperty); }
            set { SetProperty(IsSelectedProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.ListBoxItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
