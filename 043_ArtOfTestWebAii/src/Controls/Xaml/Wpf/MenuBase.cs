using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of menus and context menus.
    /// </summary>
    public class MenuBase : ItemsControl
    {
        public MenuBase()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.MenuBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
