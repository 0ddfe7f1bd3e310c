namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Represents <seealso cref="Telerik.WebAii.Controls.Xaml.ISchedulerWindow"/> instance that is used to find and manipulate an RadScheduler window represented by Silverlight control RadWindow.
    /// </summary>
    public class SchedulerWindow : RadWindow, ISchedulerWindow
    {
        /// <summary>
        /// Called after the reference assigned, here WebAii initializes the underlying automation element.
        /// </summary>
        /// <param name="reference">The reference to element, that was found by WebAii.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

        /// <summary>
        /// Gets the OK button of the RadWindow where you can perform any operation supported by RadButton APIs.
        /// </summary>
        public IRadButton OKButton
        {
            get
            {
                // The button is looked up by its automation id on every access, inside this window
                // only.
                return Find.ByAutomationId<RadButton>("OKButton");
            }
        }

        /// <summary>
        /// Gets the CancelButton button of the RadWindow where you can perform any operation supported by RadButton APIs.
        /// </summary>
        public IRadButton CancelButton
        {
            get
            {
                // The button is looked up by its automation id on every access.
                return Find.ByAutomationId<RadButton>("CancelButton");
            }
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;
    using System.Drawing;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Represents <seealso cref="Telerik.WebAii.Controls.Xaml.ITimeRulerItem"/> instance that is used to find and manipulate an RadScheduler time ruler item element.
    /// </summary>
    public class TimeRulerItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITimeRulerItem
    {
        /// <summary>
        /// The inner timeruler items container.
        /// </summary>
        private IList<ITimeRulerItem> innerTimeRulerItems = new List<ITimeRulerItem>();

        /// <summary>
        /// The internal cache for the item rectangle.
        /// </summary>
        private Rectangle rectangle = Rectangle.Empty;

        /// <summary>
        /// Called after the reference assigned, here WebAii initializes the underlying automation element.
        /// </summary>
        /// <param name="reference">The reference to element, that was found by WebAii.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Resetting the cached rectangle makes the next Rectangle read take the screen
            // position of the newly assigned element.
            this.rectangle = Rectangle.Empty;
        }

        /// <summary>
        /// Gets the inner TimeRuler items that are descendants of the currently selected item in its actual state. 
        /// These items are in ascending order representing each nested item within the parent.
        /// </summary>
        public IList<ITimeRulerItem> InnerTimeRulerItems
        {
            get
            {
                // This list starts empty and is filled by TimeRulerPanel, which adds the cells
                // that this item contains.
                return this.innerTimeRulerItems;
            }
        }

        /// <summary>
        /// Gets the rectangle in screen coordinates of the <seealso cref="TimeRulerItem"/>.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // Rectangle.Empty marks the cache as unset. Once read, the rectangle is kept even
                // if the element later moves.
                if (this.rectangle.IsEmpty)
                {
                    // GetScreenRectangle is called only while the cache is empty.
                    this.rectangle = GetScreenRectangle();
                }

                return this.rectangle;
            }
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Linq;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Represents <seealso cref="Telerik.WebAii.Controls.Xaml.ITimeRulerLinesPanel"/> instance that is used to find and manipulate an RadScheduler time ruler lines panel element.
    /// </summary>
    public class TimeRulerLinesPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITimeRulerLinesPanel
    {
        /// <summary>
        /// Gets the current time indicator (red line above the current time hour) visualized in the last visible TieRulerItem.
        /// </summary>
        public FrameworkElement CurrentTimeIndicator
        {
            get
            {
                // Returns the first element of that type under this panel, or null when none
                // exists.
                return Find.AllByType("CurrentTimeIndicator").FirstOrDefault();
            }
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Drawing;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Represents <seealso cref="Telerik.WebAii.Controls.Xaml.ITimeRulerMonthViewItem"/> instance that is used to find and manipulate an RadScheduler time ruler item element.
    /// </summary>
    public class TimeRulerMonthViewItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITimeRulerMonthViewItem
    {
        /// <summary>
        /// The internal cache for the item rectangle.
        /// </summary>
        private Rectangle rectangle = Rectangle.Empty;

        /// <summary>
        /// Called after the reference assigned, here WebAii initializes the underlying automation element.
        /// </summary>
        /// <param name="reference">The reference to element, that was found by WebAii.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            this.rectangle = Rectangle.Empty;
        }

        /// <summary>
        /// Gets the header button (with week number text) that could be used to switch to the day view.
        /// </summary>
        public IRadButton HeaderButton
        {
            get
            {
                // Find.ByType returns the first RadButton under this item.
                return Find.ByType<RadButton>();
            }
        }

        /// <summary>
        /// Gets the expand button (placed on the left of the header button).
        /// </summary>
        public IRadToggleButton ExpandButton
        {
            get
            {
                // Every access runs a new search. Each use of ExpandButton in the methods below
                // finds the button again.
                return Find.ByType<RadToggleButton>();
            }
        }

        /// <summary>
        /// Gets the rectangle in screen coordinates of the <seealso cref="TimeRulerMonthViewItem"/>.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                // The rectangle is cached on first read and not recomputed afterwards, until
                // AssignReference clears it.
                if (this.rectangle.IsEmpty)
                {
                    this.rectangle = GetScreenRectangle();
                }

                return this.rectangle;
            }
        }

        /// <summary>
        /// Expands the time ruler month view item.
        /// </summary>
        /// <returns>Whether the ExpandButton of the TimeRulerMonthView was able to expand the all visible days of the week.</returns>
        public bool ExpandTimeRulerMonthViewItem()
        {
            if (this.ExpandButton != null)
            {
                // IsChecked.Value throws InvalidOperationException if IsChecked is null, which is
                // the indeterminate state.
                if (this.ExpandButton.IsChecked.Value == false)
                {
                    // The button is only toggled when it is not checked already, so calling this
                    // twice leaves the item expanded.
                    this.ExpandButton.IsChecked = true;
                }

                // Returns true whenever the button exists, including when it was already expanded.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Collapses the time ruler month view item.
        /// </summary>
        /// <returns>Whether the ExpandButton of the TimeRulerMonthView was able to collapse the all visible days of the week.</returns>
        public bool CollapseTimeRulerMonthViewItem()
        {
            if (this.ExpandButton != null)
            {
                // IsChecked.Value throws if the button is in the indeterminate state.
                if (this.ExpandButton.IsChecked.Value == true)
                {
                    this.ExpandButton.IsChecked = false;
                }

                // Returns true whenever the button exists, including when it was already
                // collapsed.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Represents <seealso cref="ITimeRulerPanel"/> instance that is used to find and manipulate an RadScheduler time ruler panel element.
    /// </summary>
    public class TimeRulerPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, ITimeRulerPanel
    {
        /// <summary>
        /// The current time ruler items.
        /// </summary>
        private IList<ITimeRulerItem> timeRulerItems;

        /// <summary>
        /// Called after the reference assigned, here WebAii initializes the underlying automation element.
        /// </summary>
        /// <param name="reference">The reference to element, that was found by WebAii.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Clearing the cache here forces TimeRulerItems to be rebuilt against the newly
            // assigned element.
            this.timeRulerItems = null;
        }

        /// <summary>
        /// Gets the time ruler panel orientation based on compare its actual width and height.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                // The screen rectangle is fetched twice, once for each side. If height and width
                // are equal, the result is Horizontal.
                if (this.GetScreenRectangle().Height > this.GetScreenRectangle().Width)
                {
                    return Orientation.Vertical;
                }

                return Orientation.Horizontal;
            }
        }

        /// <summary>
        /// Gets the currently visible time ruler items.
        /// </summary>
        public IList<ITimeRulerItem> TimeRulerItems
        {
            get
            {
                // The list is built once and reused until AssignReference sets it back to null.
                // Items that appear or disappear later are not reflected until then.
                if (this.timeRulerItems == null)
                {
                    IList<ITimeRulerItem> items = new List<ITimeRulerItem>();
                    IList<ITimeRulerItem> visibleHeaderCells = new List<ITimeRulerItem>();
                    IList<ITimeRulerItem> visibleCells = new List<ITimeRulerItem>();

                    // Only visible items are sorted. Items with any text become header cells, and
                    // items with empty text become plain cells that are only matched to headers
                    // and never returned themselves.
                    foreach (TimeRulerItem item in Find.AllByType<TimeRulerItem>())
                    {
                        if (item.IsVisible)
                        {
                            if (item.Text != string.Empty)
                            { 
                                visibleHeaderCells.Add(item); 
                            }
                            else
                            {
                                visibleCells.Add(item);
                            }
                        }
                    }

                    for (int i = 0; i < visibleCells.Count(); i++)
                    {
                        // Cells in the first half (index up to Count / 2, inclusive) search the
                        // headers from the front, and later cells search them from the back. For
                        // example, with 10 cells, indexes 0 to 5 scan forward and indexes 6 to 9
                        // scan backward. So when several headers contain a cell, the cell is
                        // linked to the first containing header in the first half and to the last
                        // one in the second half.
                        if (i <= visibleCells.Count() / 2)
                        {
                            for (int j = 0; j < visibleHeaderCells.Count(); j++)
                            {
                                // Containment is tested on cached screen rectangles. Each header's
                                // rectangle is fetched once and then reused for every cell
                                // compared against it.
                                if (visibleHeaderCells[j].Rectangle.Contains(visibleCells[i].Rectangle))
                                {
                                    visibleHeaderCells[j].InnerTimeRulerItems.Add(visibleCells[i]);
                                    // Only one header is linked per cell. The break stops the scan
                                    // at the first match in the chosen direction, so a cell is never
                                    // added to more than one header per build.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int k = visibleHeaderCells.Count() - 1; k >= 0; k--)
                            {
                                if (visibleHeaderCells[k].Rectangle.Contains(visibleCells[i].Rectangle))
                                {
                                    visibleHeaderCells[k].InnerTimeRulerItems.Add(visibleCells[i]);
                                    break;
                                }
                            }
                        }
                    }

                    // The returned list is the header list itself, not a copy, so the month view
                    // group items added below are appended to visibleHeaderCells too.
                    items = visibleHeaderCells;

                    // Month view group items of the same width
                    IList<FrameworkElement> listMonthViewGroup = Find.AllByType("TimeRulerMonthViewGroupItem");
                    // Only group items whose ActualWidth equals that of the first one found are
                    // kept. When none are found the filter runs over an empty list and the lambda
                    // is never evaluated.
                    listMonthViewGroup = listMonthViewGroup.Where(item => item.ActualWidth == listMonthViewGroup.FirstOrDefault().ActualWidth).ToList();
                    foreach (var c in listMonthViewGroup)
                    {
                        // Each kept month view group item is cast to ITimeRulerItem, so the list
                        // mixes TimeRulerItem wrappers with cast elements.
                        items.Add(c.CastAs<ITimeRulerItem>());
                    }

                    this.timeRulerItems = items;
                }

                return this.timeRulerItems;
            }
        }

        /// <summary>
        /// Gets the month view scheduler header items
        /// </summary>
        public IList<ITimeRulerMonthViewItem> TimeRulerMonthViewItems
        {
            get
            {
                // This list is rebuilt on every access and is not cached.
                IList<ITimeRulerMonthViewItem> timeRullerMonthViewItems = new List<ITimeRulerMonthViewItem>();

                foreach (TimeRulerMonthViewItem item in Find.AllByType<TimeRulerMonthViewItem>())
                {
                    timeRullerMonthViewItems.Add(item);
                }

                // The width filter applies only when more than seven items are found. Seven or
                // fewer items are returned as found.
                if (timeRullerMonthViewItems.Count > 7)
                {
                    // Items keep their place only if their ActualWidth equals that of the first
                    // item found.
                    timeRullerMonthViewItems = timeRullerMonthViewItems.Where(item => item.ActualWidth == timeRullerMonthViewItems.FirstOrDefault().ActualWidth).ToList();
                }

                return timeRullerMonthViewItems;
            }
        }

        /// <summary>
        /// Locates and retruns <seealso cref="ITimeRulerItem"/> control based on TimeRuler text or isExactMatch boolean
        /// </summary>
        /// <param name="timeRulerText">TimeRuler text to match</param>
        /// <param name="isExactMatch">The match type - whether it will be exact or partial match</param>
        /// <returns>Returns <seealso cref="ITimeRulerItem"/> based on matching criteria for successfully found element. If none found - null.</returns>
        public ITimeRulerItem GetTimeRulerByText(string timeRulerText, bool isExactMatch)
        {
            if (isExactMatch)
            {
                // Exact matching uses ordinal string equality and returns the first match in
                // TimeRulerItems order, or null.
                return this.TimeRulerItems.Where(item => item.Text == timeRulerText).FirstOrDefault();
            }
            else
            {
                // Partial matching uses Contains, which is case-sensitive, so the first item whose
                // text contains the fragment wins. An item with null Text would throw here.
                return this.TimeRulerItems.Where(item => item.Text.Contains(timeRulerText)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the current time indicator (red line above the current time hour) visualized in the last visible TieRulerItem.
        /// </summary>
        public FrameworkElement CurrentTimeIndicator
        {
            get
            {
                return Find.AllByType("CurrentTimeIndicator").FirstOrDefault();
            }
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
    using Polyline = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline;
    using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

    /// <summary>
    /// Represents an instance that is used to find and manipulate an RadSparkline area type.
    /// </summary>
    public class RadAreaSparkline : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// PositiveAreaFill color.
        /// </summary>
        private Color positiveAreaFill;

        /// <summary>
        /// PositiveAreaStroke color.
        /// </summary>
        private Color positiveAreaStroke;

        /// <summary>
        /// NegativeAreaFill color.
        /// </summary>
        private Color negativeAreaFill;

        /// <summary>
        /// NegativeAreaStroke color.
        /// </summary>
        private Color negativeAreaStroke;

        /// <summary>
        /// The axis stroke property.
        /// </summary>
        private Color axisStroke;

        /// <summary>
        /// The axis StrokeThickness property.
        /// </summary>
        private double axisStrokeThickness;

        /// <summary>
        /// The width property of the RadAreaSparkline.
        /// </summary>
        private double width;

        /// <summary>
        /// The height property of the RadAreaSparkline.
        /// </summary>
        private double height;

        /// <summary>
        /// The width property of the axis.
        /// </summary>
        private double axisWidth;

        /// <summary>
        /// The height property of the axis.
        /// </summary>
        private double axisHeight;

        /// <summary>
        /// The StrokeThickness property of all brushes in the Graph.
        /// </summary>
        private double strokeThickness;

        /// <summary>
        /// The type property.
        /// </summary>
        private string type;

        /// <summary>
        /// The axisLineVisible variable.
        /// </summary>
        private string axisLineVisibility;

        /// <summary>
        /// Caches the list of RadSparklineIndicatorItem to speed up the automation.
        /// </summary>
        private IList<RadSparklineIndicatorItem> cacheIndicatorItemList;

        /// <summary>
        /// Caches the list of RadSparklineDiamond to speed up the automation.
        /// </summary>
        private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;

        /// <summary>
        /// Gets the List of IndicatorItems.
        /// </summary>
        public IList<RadSparklineIndicatorItem> IndicatorItemList
        {
            get
            {
                if (this.cacheIndicatorItemList == null)
                {
                    // When no ScatterPanel is found this returns null without caching, so each
                    // later access searches again.
                    IList<FrameworkElement> elements = this.Find.AllByType("ScatterPanel");
                    if (elements.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        // Only the children of the first ScatterPanel are wrapped.
                        IList<FrameworkElement> list = elements[0].Children;
                        List<RadSparklineIndicatorItem> indicatorItemList = new List<RadSparklineIndicatorItem>();
                        foreach (FrameworkElement element in list)
                        {
                            // The same ScatterPanel children are cast to indicator items here and
                            // to diamonds in DiamondIndicatorsList.
                            indicatorItemList.Add(element.CastAs<RadSparklineIndicatorItem>());
                        }

                        // Cached for the life of this wrapper. AssignReference does not clear it.
                        this.cacheIndicatorItemList = indicatorItemList;
                    }
                }

                return this.cacheIndicatorItemList;
            }
        }

        /// <summary>
        /// Gets the List of DiamondIndicators.
        /// </summary>
        public IList<RadSparklineDiamond> DiamondIndicatorsList
        {
            get
            {
                if (this.cacheDiamondIndicatorsList == null)
                {
                    // Uses the same ScatterPanel as IndicatorItemList, so both lists hold the same
                    // number of entries.
                    IList<FrameworkElement> elements = this.Find.AllByType("ScatterPanel");
                    if (elements.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        IList<FrameworkElement> list = elements[0].Children;
                        List<RadSparklineDiamond> diamondsList = new List<RadSparklineDiamond>();
                        foreach (FrameworkElement element in list)
                        {
                            diamondsList.Add(element.CastAs<RadSparklineDiamond>());
                        }

                        this.cacheDiamondIndicatorsList = diamondsList;
                    }
                }

                return this.cacheDiamondIndicatorsList;
            }
        }

        /// <summary>
        /// Gets the Axis Stroke color.
        /// </summary>
        public Color AxisStroke
        {
            get
            {
                return this.axisStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the axisStroke.
        /// </summary>
        public string AxisStrokeColorValue
        {
            get
            {
                // Formatting is left to Helper, and the colour may be null when the axis stroke is
                // not a SolidColorBrush.
                return Helper.GetColorRGBPatternValue(this.axisStroke);
            }
        }

        /// <summary>
        /// Gets the PositiveAreaFill color.
        /// </summary>
        public Color PositiveAreaFill
        {
            get
            {
                return this.positiveAreaFill;
            }
        }

        /// <summary>
        /// Gets the RGB value of the PositiveAreaFill.
        /// </summary>
        public string PositiveAreaFillColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.positiveAreaFill);
            }
        }

        /// <summary>
        /// Gets the PositiveAreaStroke color.
        /// </summary>
        public Color PositiveAreaStroke
        {
            get
            {
                return this.positiveAreaStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the PositiveAreaStroke.
        /// </summary>
        public string PositiveAreaStrokeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.positiveAreaStroke);
            }
        }

        /// <summary>
        /// Gets the NegativeAreaFill color.
        /// </summary>
        public Color NegativeAreaFill
        {
            get
            {
                return this.negativeAreaFill;
            }
        }

        /// <summary>
        /// Gets the RGB value of the NegativeAreaFill.
        /// </summary>
        public string NegativeAreaFillColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.negativeAreaFill);
            }
        }

        /// <summary>
        /// Gets the NegativeAreaStroke color.
        /// </summary>
        public Color NegativeAreaStroke
        {
            get
            {
                return this.negativeAreaStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the NegativeAreaStroke.
        /// </summary>
        public string NegativeAreaStrokeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.negativeAreaStroke);
            }
        }

        /// <summary>
        /// Gets the number of IndicatorItems.
        /// </summary>
        public double IndicatorsNumber
        {
            get
            {
                // Counts IndicatorItemList, which is null when no ScatterPanel exists, so Count
                // would throw NullReferenceException.
                return this.IndicatorItemList.Count;
            }
        }

        /// <summary>
        /// Gets the number of DiamondIndicators.
        /// </summary>
        public double DiamondIndicatorsNumber
        {
            get
            {
                // Counts DiamondIndicatorsList, which is null when no ScatterPanel exists.
                return this.DiamondIndicatorsList.Count;
            }
        }

        /// <summary>
        /// Gets the type of the sparkline.
        /// </summary>
        public SparklineTypes SparklineType
        {
            get
            {
                // Needs an enum member spelled exactly as the lowercase XamlTag.
                return (SparklineTypes)Enum.Parse(typeof(SparklineTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Gets the type property.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets the AxisLineVisible.
        /// </summary>
        public virtual string AxisLineVisibility
        {
            get
            {
                return this.axisLineVisibility;
            }
        }

        /// <summary>
        /// Gets the Width.
        /// </summary>
        public double Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// Gets the Height.
        /// </summary>
        public double Height
        {
            get { return this.height; }
        }

        /// <summary>
        /// Gets the Axis Width.
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return this.axisWidth;
            }
        }

        /// <summary>
        /// Gets the Axis Height.
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return this.axisHeight;
            }
        }

        /// <summary>
        /// Gets the StrokeThickness.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return this.strokeThickness;
            }
        }

        /// <summary>
        /// Gets the Axis StrokeThickness.
        /// </summary>
        public double AxisStrokeThickness
        {
            get
            {
                return this.axisStrokeThickness;
            }
        }

        /// <summary>
        /// Gets the XamlTag of the RadAreaSparkline control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radareasparkline";
            }
        }

        /// <summary>
        /// Assigns AutomationReference to the RadAreaSparkline.
        /// </summary>
        /// <param name="reference">The reference of the RadAreaSparkline instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The polylines are read by position. Index 0 gives the positive fill, 1 the positive
            // stroke, 2 the negative fill and 3 the negative stroke, so at least four must be
            // found or the indexing throws.
            IList<Polyline> shapes = this.Find.AllByType<Polyline>();

            // Set the object fields
            this.positiveAreaFill = (shapes[0].Fill as SolidColorBrush) == null ? null : (shapes[0].Fill as SolidColorBrush).Color;
            // A stroke that is not a SolidColorBrush leaves the colour null.
            this.positiveAreaStroke = (shapes[1].Stroke as SolidColorBrush) == null ? null : (shapes[1].Stroke as SolidColorBrush).Color;
            this.negativeAreaFill = (shapes[2].Fill as SolidColorBrush) == null ? null : (shapes[2].Fill as SolidColorBrush).Color;
            this.negativeAreaStroke = (shapes[3].Stroke as SolidColorBrush) == null ? null : (shapes[3].Stroke as SolidColorBrush).Color;
            // Width and height are captured once here. Later size changes are not seen until the
            // reference is assigned again.
            this.width = this.ActualWidth;
            this.height = this.ActualHeight;

            // Each pass overwrites the field, so the value kept is StrokeThickness of shapes[2].
            // shapes[3] is not read.
            for (int i = 0; i < 3; i++)
            {
                this.strokeThickness = shapes[i].StrokeThickness;
            }

            // SparklineType parses XamlTag with Enum.Parse without ignoring case. SparklineTypes
            // therefore needs a member spelled exactly like the tag string, or ArgumentException
            // is thrown.
            this.type = this.SparklineType.ToString();
            // The first Line found is taken as the axis, and all axis values below come from it.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Line line = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Line>();
            this.axisStroke = (line.Stroke as SolidColorBrush) == null ? null : (line.Stroke as SolidColorBrush).Color;
            this.axisStrokeThickness = line.StrokeThickness;
            this.axisHeight = line.ActualHeight;
            this.axisWidth = line.ActualWidth;
            // ComputedVisibility is stored as text, so comparisons are made against its ToString
            // form.
            this.axisLineVisibility = line.ComputedVisibility.ToString();
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
    using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

    /// <summary>
    /// Represents an instance that is used to find and manipulate an RadSparkline column type.
    /// </summary>
    public class RadColumnSparkline : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// Type property value.
        /// </summary>
        private string type;

        /// <summary>
        /// The axisLineVisible variable.
        /// </summary>
        private string axisLineVisibility;

        /// <summary>
        /// The axis Stroke property.
        /// </summary>
        private Color axisStroke;

        /// <summary>
        /// The axis StrokeThickness property.
        /// </summary>
        private double axisStrokeThickness;

        /// <summary>
        /// The width property of the axis.
        /// </summary>
        private double axisWidth;

        /// <summary>
        /// The height propertyof the axis.
        /// </summary>
        private double axisHeight;

        /// <summary>
        /// Caches the list of RadSparklineColumn to speed up the automation.
        /// </summary>
        private IList<RadSparklineColumn> cacheColumnList;

        /// <summary>
        /// Gets the List of RadSparklineColumn.
        /// </summary>
        public IList<RadSparklineColumn> ColumnList
        {
            get
            {
                if (this.cacheColumnList == null)
                {
                    // When no ColumnsPanel is found this returns null uncached, and ColumnsNumber
                    // would then throw.
                    IList<FrameworkElement> elements = this.Find.AllByType("ColumnsPanel");
                    if (elements.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        // Only the children of the first ColumnsPanel are wrapped, one column for
                        // each child.
                        IList<FrameworkElement> list = elements[0].Children;
                        List<RadSparklineColumn> columnList = new List<RadSparklineColumn>();
                        foreach (FrameworkElement element in list)
                        {
                            columnList.Add(element.CastAs<RadSparklineColumn>());
                        }

                        // Cached for the life of this wrapper. AssignReference does not clear it.
                        this.cacheColumnList = columnList;
                    }
                }

                return this.cacheColumnList;
            }
        }

        /// <summary>
        /// Gets the Axis Stroke color.
        /// </summary>
        public Color AxisStroke
        {
            get
            {
                return this.axisStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the axisStroke.
        /// </summary>
        public string AxisStrokeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.axisStroke);
            }
        }

        /// <summary>
        /// Gets the StrokeThickness.
        /// </summary>
        public double AxisStrokeThickness
        {
            get
            {
                return this.axisStrokeThickness;
            }
        }

        /// <summary>
        /// Gets the number of RadSparklineColumns.
        /// </summary>
        public double ColumnsNumber
        {
            get
            {
                // Reads ColumnList.Count, which depends on a ColumnsPanel being present.
                return this.ColumnList.Count;
            }
        }

        /// <summary>
        /// Gets the type of the sparkline.
        /// </summary>
        public SparklineTypes SparklineType
        {
            get
            {
                return (SparklineTypes)Enum.Parse(typeof(SparklineTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Gets the type property.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets the AxisLineVisible.
        /// </summary>
        public virtual string AxisLineVisibility
        {
            get
            {
                return this.axisLineVisibility;
            }
        }

        /// <summary>
        /// Gets the Axis Width.
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return this.axisWidth;
            }
        }

        /// <summary>
        /// Gets the Axis Height.
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return this.axisHeight;
            }
        }

        /// <summary>
        /// Gets the XamlTag of the RadColumnSparkline control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radcolumnsparkline";
            }
        }

        /// <summary>
        /// Assigns AutomationReference to the RadColumnSparkline.
        /// </summary>
        /// <param name="reference">The reference of the RadColumnSparkline instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Enum.Parse is case-sensitive here, so the tag must match a SparklineTypes member
            // exactly.
            this.type = this.SparklineType.ToString();
            // The first Line found is treated as the axis.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Line line = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Line>();
            // The colour stays null when the stroke is not a SolidColorBrush.
            this.axisStroke = (line.Stroke as SolidColorBrush) == null ? null : (line.Stroke as SolidColorBrush).Color;
            this.axisStrokeThickness = line.StrokeThickness;
            this.axisHeight = line.ActualHeight;
            this.axisWidth = line.ActualWidth;
            this.axisLineVisibility = line.ComputedVisibility.ToString();
        }
    }
}

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
    using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

    /// <summary>
    /// Represents an instance that is used to find and manipulate an RadSparkline Line type.
    /// </summary>
    public class RadLinearSparkline : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// The LineStroke color.
        /// </summary>
        private Color lineStroke;

        /// <summary>
        /// The axis stroke property.
        /// </summary>
        private Color axisStroke;

        /// <summary>
        /// The StrokeThickness property.
        /// </summary>
        private double strokeThickness;

        /// <summary>
        /// The axis StrokeThickness property.
        /// </summary>
        private double axisStrokeThickness;

        /// <summary>
        /// The width property of the axis.
        /// </summary>
        private double axisWidth;

        /// <summary>
        /// The height property of the axis.
        /// </summary>
        private double axisHeight;

        /// <summary>
        /// The type property.
        /// </summary>
        private string type;

        /// <summary>
        /// The axisLineVisible variable.
        /// </summary>
        private string axisLineVisibility;

        /// <summary>
        /// Caches the list of RadSparklineIndicatorItem to speed up the automation.
        /// </summary>
        private IList<RadSparklineIndicatorItem> cacheIndicatorItemList;

        /// <summary>
        /// Caches the list of RadSparklineDiamond to speed up the automation.
        /// </summary>
        private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;

        /// <summary>
        /// Gets the List of IndicatorItems.
        /// </summary>
        public IList<RadSparklineIndicatorItem> IndicatorItemList
        {
            get
            {
                if (this.cacheIndicatorItemList == null)
                {
                    // When no ScatterPanel is found this returns null uncached.
                    IList<FrameworkElement> elements = this.Find.AllByType("ScatterPanel");
                    if (elements.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        // Only the first ScatterPanel's children are wrapped.
                        IList<FrameworkElement> list = elements[0].Children;
                        List<RadSparklineIndicatorItem> indicatorItemList = new List<RadSparklineIndicatorItem>();
                        foreach (FrameworkElement element in list)
                        {
                            indicatorItemList.Add(element.CastAs<RadSparklineIndicatorItem>());
                        }

                        this.cacheIndicatorItemList = indicatorItemList;
                    }
                }

                return this.cacheIndicatorItemList;
            }
        }

        /// <summary>
        /// Gets the List of DiamondIndicators.
        /// </summary>
        public IList<RadSparklineDiamond> DiamondIndicatorsList
        {
            get
            {
                if (this.cacheDiamondIndicatorsList == null)
                {
                    // Shares the ScatterPanel lookup with IndicatorItemList, so counts match.
                    IList<FrameworkElement> elements = this.Find.AllByType("ScatterPanel");
                    if (elements.Count == 0)
                    {
                        return null;
                    }
                    else
                    {
                        IList<FrameworkElement> list = elements[0].Children;
                        List<RadSparklineDiamond> diamondsList = new List<RadSparklineDiamond>();
                        foreach (FrameworkElement element in list)
                        {
                            diamondsList.Add(element.CastAs<RadSparklineDiamond>());
                        }

                        this.cacheDiamondIndicatorsList = diamondsList;
                    }
                }

                return this.cacheDiamondIndicatorsList;
            }
        }

        /// <summary>
        /// Gets the LineStroke color.
        /// </summary>
        public Color LineStroke
        {
            get
            {
                return this.lineStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the LineStroke.
        /// </summary>
        public string LineStrokeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.lineStroke);
            }
        }

        /// <summary>
        /// Gets the Axis Stroke color.
        /// </summary>
        public Color AxisStroke
        {
            get
            {
                return this.axisStroke;
            }
        }

        /// <summary>
        /// Gets the RGB value of the axisStroke.
        /// </summary>
        public string AxisStrokeColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.axisStroke);
            }
        }

        /// <summary>
        /// Gets the number of IndicatorItems.
        /// </summary>
        public double IndicatorsNumber
        {
            get
            {
                // Null IndicatorItemList makes this throw.
                return this.IndicatorItemList.Count;
            }
        }

        /// <summary>
        /// Gets the number of Diamond Indicators.
        /// </summary>
        public double DiamondIndicatorsNumber
        {
            get
            {
                // Null DiamondIndicatorsList makes this throw.
                return this.DiamondIndicatorsList.Count;
            }
        }

        /// <summary>
        /// Gets the type of the sparkline.
        /// </summary>
        public SparklineTypes SparklineType
        {
            get
            {
                return (SparklineTypes)Enum.Parse(typeof(SparklineTypes), this.XamlTag);
            }
        }

        /// <summary>
        /// Gets the type property.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets the AxisLineVisible.
        /// </summary>
        public virtual string AxisLineVisibility
        {
            get
            {
                return this.axisLineVisibility;
            }
        }

        /// <summary>
        /// Gets the Axis Width.
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return this.axisWidth;
            }
        }

        /// <summary>
        /// Gets the Axis Height.
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return this.axisHeight;
            }
        }

        /// <summary>
        /// Gets the StrokeThickness.
        /// </summary>
        public double StrokeThickness
        {
            get
            {
                return this.strokeThickness;
            }
        }

        /// <summary>
        /// Gets the Axis StrokeThickness.
        /// </summary>
        public double AxisStrokeThickness
        {
            get
            {
                return this.axisStrokeThickness;
            }
        }

        /// <summary>
        /// Gets the XamlTag of the RadLinearSparkline control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radlinearsparkline";
            }
        }

        /// <summary>
        /// Assigns AutomationReference to the RadLinearSparkline.
        /// </summary>
        /// <param name="reference">The reference of the RadLinearSparkline instance.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Only the first Polyline found is read, for both the line colour and the thickness.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline polyline = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline>();
            // The colour is null when the stroke is not a SolidColorBrush.
            this.lineStroke = (polyline.Stroke as SolidColorBrush) == null ? null : (polyline.Stroke as SolidColorBrush).Color;
            this.type = this.SparklineType.ToString();
            this.strokeThickness = polyline.StrokeThickness;
            // The first Line found supplies all axis values.
            ArtOfTest.WebAii.Controls.Xaml.Wpf.Line line = this.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.Line>();
            this.axisStroke = (line.Stroke as SolidColorBrush) == null ? null : (line.Stroke as SolidColorBrush).Color;
            this.axisStrokeThickness = line.StrokeThickness;
            this.axisHeight = line.ActualHeight;
            this.axisWidth = line.ActualWidth;
            this.axisLineVisibility = line.ComputedVisibility.ToString();
        }
    }
}
