/*
 * Wraps a pivot map element so tests can inspect it. AssignReference binds the wrapper through the
 * base class, then records the actual width, height and a type string taken from the XAML tag into
 * fields that the read-only properties return. Child elements are reached in two ways: lists built
 * once on first read and then cached, and properties that search the visual tree again on every
 * access. Reading the cached lists before the map has rendered its panels returns null and leaves
 * the cache empty.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for RadPivotMap
    /// </summary>
    public class RadPivotMap: Control
    {
        /// <summary>
        /// Set only in AssignReference from ActualWidth, so it keeps the size at binding time, does
        /// not follow later resizes, and reads 0 before binding.
        /// </summary>
        private double width;
        /// <summary>
        /// Gets the width.
        /// </summary>
        public double Width
        {
            get { return width; }
        }

        /// <summary>
        /// Follows the same snapshot rule as width: copied once from ActualHeight during
        /// AssignReference.
        /// </summary>
        private double height;
        /// <summary>
        /// Gets the height.
        /// </summary>
        public double Height
        {
            get { return height; }
        }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public RadPivotMap()
        {
            
        }

        /// <summary>
        /// Stays null until a read finds a panel; once filled it is never rebuilt, so children
        /// added to the tree afterwards do not appear in RadTreeMapItemList.
        /// </summary>
        private IList<RadTreeMapItem> cacheRadTreeMapItemList;
        /// <summary>
        /// Gets the collection of RadTreeMapItem
        /// </summary>
        public IList<RadTreeMapItem> RadTreeMapItemList
        {
            get
            {
                if (this.cacheRadTreeMapItemList == null)
                {
                    // Only the first match's children are collected; if the tree holds two panels,
                    // the second panel's children are not included.
                    IList<FrameworkElement> measurementPanels = this.Find.AllByType("TreeMapPanel");
                    if (measurementPanels.Count == 0)
                    {
                        // Returns null without caching anything, so the next read searches again;
                        // callers get null here, not an empty list.
                        return null;
                    }

                    IList<FrameworkElement> children = measurementPanels[0].Children;
                    List<RadTreeMapItem> items = new List<RadTreeMapItem>();
                    foreach (FrameworkElement child in children)
                    {
                        // CastAs wraps each child as a RadTreeMapItem whatever element type it
                        // actually is.
                        items.Add(child.CastAs<RadTreeMapItem>());
                    }

                    this.cacheRadTreeMapItemList = items;
                }

                return this.cacheRadTreeMapItemList;
            }
        }

        /// <summary>
        /// Uses the same lazy, build-once caching as the item list: null until a search succeeds,
        /// then fixed for the wrapper's lifetime.
        /// </summary>
        private IList<RadTreeMapPanel> cacheRadTreeMapPanelList;
        /// <summary>
        /// Gets the collection of RadTreeMapPanel
        /// </summary>
        public IList<RadTreeMapPanel> RadTreeMapPanelList
        {
            get
            {
                if (this.cacheRadTreeMapPanelList == null)
                {
                    IList<FrameworkElement> measurementPanels = this.Find.AllByType("TreeMapItem");
                    if (measurementPanels.Count == 0)
                    {
                        return null;
                    }

                    IList<FrameworkElement> children = measurementPanels[0].Children;
                    List<RadTreeMapPanel> items = new List<RadTreeMapPanel>();
                    foreach (FrameworkElement child in children)
                    {
                        items.Add(child.CastAs<RadTreeMapPanel>());
                    }

                    this.cacheRadTreeMapPanelList = items;
                }

                return this.cacheRadTreeMapPanelList;
            }
        }

        /// <summary>
        /// Gets a collection of RadTreeMapPanels
        /// </summary>
        public IList<FrameworkElement> TreeMapPanels
        {
            // Searches afresh on every read, so unlike the cached lists it reflects the current
            // tree.
            get { return this.Find.AllByType("TreeMapPanel"); }
        }

        /// <summary>
        /// Gets a collection of RadTreeMapItems
        /// </summary>
        public IList<FrameworkElement> TreeMapItems
        {
            get { return this.Find.AllByType("TreeMapItem"); }
        }

        /// <summary>
        /// Gets a single RadTreeMapItem
        /// </summary>
        public RadTreeMapItem RadTreeMapItem
        {
            // Runs a new search each read and returns the first RadTreeMapItem it finds.
            get { return Find.ByType<RadTreeMapItem>(); }
        }

        /// <summary>
        /// Gets a single RadTreeMapPanel
        /// </summary>
        public RadTreeMapPanel RadTreeMapPanel
        {
            get { return Find.ByType<RadTreeMapPanel>(); }
        }

        /// <summary>
        /// Gets the RadTreeMapAndPivotMapTypes
        /// </summary>
        public RadTreeMapAndPivotMapTypes RadTreeMapAndPivotMapTypes
        {
            // Enum.Parse treats the XAML tag string as a member name and throws ArgumentException
            // if no member matches; because AssignReference reads this property, such a failure
            // would also surface there.
            get { return (RadTreeMapAndPivotMapTypes)System.Enum.Parse(typeof(RadTreeMapAndPivotMapTypes), this.XamlTag); }
        }

        /// <summary>
        /// Assigned only in AssignReference, so Type returns null until the wrapper is bound.
        /// </summary>
        private string type;
        /// <summary>
        /// Gets the type
        /// </summary>
        public virtual string Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "radpivotmap"; }
        }

        /// <summary>
        /// Assigns reference to RadPivotMap Automation
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call runs first so that the reads below query the element this reference
            // now identifies.
            base.AssignReference(reference);

            this.width = this.ActualWidth;
            this.height = this.ActualHeight;
            this.type = this.RadTreeMapAndPivotMapTypes.ToString();
        }
    }
}
