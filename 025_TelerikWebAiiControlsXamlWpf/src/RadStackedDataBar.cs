using System;
using System.Collections.Generic;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF RadStackedDataBar control object.
    /// </summary>
    public class RadStackedDataBar : Control
    {
        private double axisWidth;
        private double axisHeight;
        private Color axisColor;
        private string type;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadStackedDataBar"/> class.
        /// </summary>
        public RadStackedDataBar()
        {
        }

        /// <summary>
        /// Gets a list of all DataBarShape elements found in the control.
        /// </summary>
        public IList<DataBarShape> DataBarShape
        {
            get
            {
                // Searches the visual tree on every read, so each call returns a fresh snapshot of
                // the shapes.
                return this.Find.AllByType<DataBarShape>();
            }
        }

        /// <summary>
        /// Gets the number of DataBarShape elements in the control.
        /// </summary>
        public int StackedDataBarsCount
        {
            get
            {
                // Runs a full search through DataBarShape each time it is read.
                return DataBarShape.Count;
            }
        }

        /// <summary>
        /// Gets the color of the axis as a <see cref="ArtOfTest.WebAii.Controls.Xaml.Wpf.Color"/> object.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color AxisColor
        {
            get
            {
                return axisColor;
            }
        }

        /// <summary>
        /// Gets the width of the axis.
        /// </summary>
        public double AxisWidth
        {
            get
            {
                return axisWidth;
            }
        }
        
        /// <summary>
        /// Gets the height of the axis.
        /// </summary>
        public double AxisHeight
        {
            get
            {
                return axisHeight;
            }
        }

        /// <summary>
        /// Gets the type of the DataBar.
        /// </summary>
        public DataBarTypes DataBarType
        {
            get
            {
                // Parses the XamlTag string against the DataBarTypes names, so the result depends
                // on XamlTag, which subclasses can override.
                return (DataBarTypes)Enum.Parse(typeof(DataBarTypes), XamlTag);
            }
        }

        /// <summary>
        /// Gets the type of the DataBar.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return type;
            }
        }

        #region Override

        /// <summary>
        /// Gets the tag name corresponding to the RadStackedDataBar control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radstackeddatabar";
            }
        }

        /// <summary>
        /// Assigns the reference representing a RadStackedDataBar control.
        /// </summary>
        /// <param name="reference">Should be an AutomationReference objects that was found through one of the 
        /// find AutomationReference methods.</param>
        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
            // Axis values are read once, when the reference is assigned, so AxisColor, AxisWidth
            // and AxisHeight reflect the first Rectangle found at that moment and do not follow
            // later layout changes.
            Rectangle axis = Find.ByType<Rectangle>();
            SolidColorBrush brush = axis.Fill as SolidColorBrush;
            // Only a solid brush yields a color; any other kind of fill leaves AxisColor null.
            axisColor = brush == null ? null : brush.Color;
            axisWidth = axis.ActualWidth;
            axisHeight = axis.ActualHeight;
            // Type caches the string form of DataBarType at assignment time, while DataBarType
            // itself parses the tag again on every read.
            type = DataBarType.ToString();
        }
        #endregion
    }
}
