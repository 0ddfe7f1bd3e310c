namespace Telerik.WebAii.Controls.Xaml
{
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Interface that represents the tick bar of a RadSlider.
    /// </summary>
    public interface IRadTickBar : IControl, IFrameworkElement, ITargetElement
    {
    }

    /// <summary>
    /// The tick bar of a RadSlider: one content presenter a tick in its TickBarPanel.
    /// </summary>
    public class RadTickBar : Control, IRadTickBar
    {
        private IList<ContentPresenter> ticks;

        public RadTickBar()
        {
        }

        /// <summary>
        /// Gets the ticks, in the order of the panel's children. The list is built on first
        /// read and kept.
        /// </summary>
        public IList<ContentPresenter> Ticks
        {
            get
            {
                if (this.ticks == null)
                {
                    this.ticks = new List<ContentPresenter>();
                    ArtOfTest.WebAii.Silverlight.FrameworkElement tickBarPanel = this.Find.ByType("TickBarPanel");
                    if (tickBarPanel != null)
                    {
                        foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement item in tickBarPanel.Children)
                        {
                            this.ticks.Add(item.As<ContentPresenter>());
                        }
                    }
                }
                return this.ticks;
            }
        }
    }
}
