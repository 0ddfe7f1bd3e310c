/*
 * Builds lists of label ticks from the children of the first element of type PositioningScalePanel
 * inside this container. Both lists come from the same children: one casts each child to
 * HorizontalLabelTick, the other to VerticalLabelTick. Each list is cached in its own field after
 * its first successful build, so later reads return the same list even if the scale changes.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class QuantitativeScaleContainer : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Null until a first read finds a PositioningScalePanel. Once set, this class never clears
        /// it.
        /// </summary>
        private IList<HorizontalLabelTick> cacheHorizontalLabelTickList;
        private IList<VerticalLabelTick> cacheVerticalLabelTickList;

        public QuantitativeScaleContainer()
        {
        }

        public IList<HorizontalLabelTick> HorizontalLabelTickList
        {
            get
            {
                if (this.cacheHorizontalLabelTickList == null)
                {
                    // Searches by a type name string rather than a wrapper type. With no match,
                    // the getter returns null and leaves the cache empty, so the next read
                    // searches again.
                    IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> panels = base.Find.AllByType("PositioningScalePanel");
                    if (panels.Count == 0)
                    {
                        return null;
                    }
                    IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> children = panels[0].Children;
                    List<HorizontalLabelTick> ticks = new List<HorizontalLabelTick>();
                    // Every child is cast, whatever its kind, so a panel with four children gives
                    // a list of four ticks in child order.
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement child in children)
                    {
                        ticks.Add(child.CastAs<HorizontalLabelTick>());
                    }
                    this.cacheHorizontalLabelTickList = ticks;
                }
                return this.cacheHorizontalLabelTickList;
            }
        }

        public IList<VerticalLabelTick> VerticalLabelTickList
        {
            get
            {
                if (this.cacheVerticalLabelTickList == null)
                {
                    IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> panels = base.Find.AllByType("PositioningScalePanel");
                    if (panels.Count == 0)
                    {
                        return null;
                    }
                    IList<ArtOfTest.WebAii.Silverlight.FrameworkElement> children = panels[0].Children;
                    List<VerticalLabelTick> ticks = new List<VerticalLabelTick>();
                    foreach (ArtOfTest.WebAii.Silverlight.FrameworkElement child in children)
                    {
                        ticks.Add(child.CastAs<VerticalLabelTick>());
                    }
                    this.cacheVerticalLabelTickList = ticks;
                }
                return this.cacheVerticalLabelTickList;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "quantitativescalecontainer";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
