using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadColorPaletteView

    // left out: repeat of IRadColorPaletteView.cs, the interface that the WPF wrapper (part 025) implements as well;
    // this copy adds members of Silverlight types, which the WPF wrapper cannot give
#if false
    /// <summary>
    /// Represents a palette with standard and header colors.
    /// </summary>
    public interface IRadColorPaletteView : ISelector
    {
        /// <summary>
        /// Gets the number of columns in which the palette items are distributed (Relevant when palette Orientation is Horizontal).
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the orientation of palette items. The default is Horizontal.
        /// </summary>
        Orientation Orientation { get; }

        /// <summary>
        /// Gets the palette items in the palette.
        /// </summary>
        IList<IRadColorPaletteViewItem> ItemElements { get; }

        /// <summary>
        /// Gets the palette items in the palette. [Obsolete] use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use ItemElements instead.")]
        IList<RadColorPaletteViewItem> Items { get; }

        /// <summary>
        /// Selects a color from the palette with the specified itemIndex.
        /// </summary>
        /// <param name="itemIndex"></param>
        void SelectItem(int itemIndex);
    }
#endif
    #endregion

    /// <summary>
    /// Represents a palette with standard and header colors.
    /// </summary>
    public class RadColorPaletteView : Selector, IRadColorPaletteView
    {
        #region Fields

        /// <summary>
        /// Cache behind the obsolete Items property. It is kept separately from itemElements and
        /// reset with it.
        /// </summary>
        private IList<RadColorPaletteViewItem> items;

        private static AutomationProperty columnCountProperty = new AutomationProperty(
         "PaletteColumnsCount",
         typeof(System.Int32));

        private static AutomationProperty orientationProperty = new AutomationProperty(
         "PaletteOrientation",
         typeof(Orientation));

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// Gets the number of columns in which the palette items are distributed (Relevant when palette Orientation is Horizontal).
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // Read by the automation name "PaletteColumnsCount", which differs from the
                // property name.
                return (System.Int32)GetProperty(columnCountProperty);
            }
        }

        /// <summary>
        /// Gets the orientation of palette items. The default is Horizontal.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                // Read by the automation name "PaletteOrientation".
                return (Orientation)GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// Lazily filled from the uniform grid's children on first read. It stays cached until
        /// AssignReference clears it.
        /// </summary>
        private IList<IRadColorPaletteViewItem> itemElements;
        /// <summary>
        /// Gets the palette items in the palette.
        /// </summary>
        public IList<IRadColorPaletteViewItem> ItemElements
        {
            get
            {
                if (this.itemElements == null)
                {
                    itemElements = new List<IRadColorPaletteViewItem>();

                    var uniformGrid = this.UniformGrid;
                    // With no uniform grid the cached list stays empty and is not rebuilt on later
                    // reads.
                    if (uniformGrid != null)
                    {
                        foreach (FrameworkElement item in uniformGrid.Children)
                        {
                            // Items are kept in grid child order, which is the index SelectItem
                            // uses.
                            itemElements.Add(item.CastAs<IRadColorPaletteViewItem>());
                        }
                    }
                }

                return this.itemElements;
            }
        }

        /// <summary>
        /// [Obsolete] Use .ItemElements instead.
        /// </summary>
        [Obsolete("The property is deprecated. Please use ItemElements instead.")]
        public IList<RadColorPaletteViewItem> Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new List<RadColorPaletteViewItem>();

                    var uniformGrid = this.UniformGrid;
                    if (uniformGrid != null)
                    {
                        foreach (FrameworkElement item in uniformGrid.Children)
                        {
                            items.Add(item.CastAs<RadColorPaletteViewItem>());
                        }
                    }
                }

                return this.items;
            }
        }

        #endregion

        #region Properties

        private RadUniformGrid UniformGrid
        {
            get
            {
                return this.Find.ByType<RadUniformGrid>();
            }
        }

        #endregion

        #region Public Methods and Operators

		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
            // Both caches are cleared so that items are rebuilt from the newly assigned element.
            this.itemElements = null;
			this.items = null;
		}

        /// <summary>
        /// Selects a color from the palette with the specified itemIndex.
        /// </summary>
        /// <param name="itemIndex"></param>
        public void SelectItem(int itemIndex)
        {
            // Clicks the item with a real user action. An index outside the cached list throws.
            this.ItemElements[itemIndex].User.Click();
        }

		#endregion
	}
}
