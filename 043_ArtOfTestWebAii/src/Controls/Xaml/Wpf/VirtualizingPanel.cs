using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Base wrapper of the panels that create their children only when shown.
    /// </summary>
    public class VirtualizingPanel : Panel
    {
        public VirtualizingPanel()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.VirtualizingPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
