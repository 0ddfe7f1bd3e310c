/*
 * Wraps a quantitative scale container for UI tests. On first request it builds a list of label
 * ticks from the children of the first PositioningScalePanel beneath it. The horizontal and
 * vertical lists are built the same way from the same children, each child cast to its own wrapper
 * type, and each list is kept in its own cache field. Once a list is built, every later read
 * returns it without searching again.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with QuantitativeScaleContainer.</summary>
	public class QuantitativeScaleContainer : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields
		#endregion
        /// <summary>
        /// Null until the first successful build, and stays null for as long as no scale panel is
        /// found.
        /// </summary>
        System.Collections.Generic.IList<HorizontalLabelTick> cacheHorizontalLabelTickList;
        System.Collections.Generic.IList<VerticalLabelTick> cacheVerticalLabelTickList;

		#region Public Properties

        /// <summary>
        /// Gets value representing horizontal list with HorizontalLabelTick
        /// </summary>
        public System.Collections.Generic.IList<HorizontalLabelTick> HorizontalLabelTickList
        {
            get
            {
                if (cacheHorizontalLabelTickList == null)
                {
                    // If no panel is found, the getter returns null without caching, so the next
                    // read searches again.
                    IList<FrameworkElement> gridList = Find.AllByType("PositioningScalePanel");
                    //No scale.
                    if (gridList.Count == 0)
                        return null;

                    // Only the first panel's direct children are used; a panel with five children
                    // yields a list of five ticks, in child order.
                    IList<FrameworkElement> labelTickList = gridList[0].Children;
                    List<HorizontalLabelTick> areaList = new List<HorizontalLabelTick>();
                    foreach (FrameworkElement element in labelTickList)
                    {
                        areaList.Add(element.CastAs<HorizontalLabelTick>());
                    }
                    cacheHorizontalLabelTickList = areaList;
                }
                return cacheHorizontalLabelTickList;
            }
        }

        /// <summary>
        /// Gets value representing list with VerticalLabelTick
        /// </summary>
        public System.Collections.Generic.IList<VerticalLabelTick> VerticalLabelTickList
        {
            get
            {
                if (cacheVerticalLabelTickList == null)
                {
                    // Same steps as the horizontal list, but each child is cast to
                    // VerticalLabelTick and cached separately.
                    IList<FrameworkElement> gridList = Find.AllByType("PositioningScalePanel");
                    //No scale.
                    if (gridList.Count == 0)
                        return null;

                    IList<FrameworkElement> labelTickList = gridList[0].Children;
                    List<VerticalLabelTick> areaList = new List<VerticalLabelTick>();
                    foreach (FrameworkElement element in labelTickList)
                    {
                        areaList.Add(element.CastAs<VerticalLabelTick>());
                    }
                    cacheVerticalLabelTickList = areaList;
                }
                return cacheVerticalLabelTickList;
            }
        }

        public override string XamlTag
		{
			get
			{
				return "quantitativescalecontainer";
			}
		}
		#endregion
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
