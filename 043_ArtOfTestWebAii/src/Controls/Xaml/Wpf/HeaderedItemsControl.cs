using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// An items control with a header (menu item, tree item, tool bar).
    /// </summary>
    public class HeaderedItemsControl : ItemsControl
    {
        public HeaderedItemsControl()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.HeaderedItemsControl, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
