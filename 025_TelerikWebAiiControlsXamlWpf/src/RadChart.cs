/*
 * Wraps the parts of a data bar chart for UI automation: axes, axis ticks, bars and the labels
 * drawn on them. The label classes wrap a TextBlock that a parent wrapper found, and read its
 * text, foreground colour and Canvas position on each access. The axis, tick and bar wrappers take
 * the colour and size of their first Rectangle once, in AssignReference, and later return those
 * stored values. The bar wrappers turn their XamlTag into a DataBarTypes value and keep its name
 * as Type. Collection properties search the visual tree again on every read, so each call returns
 * a new list.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Silverlight;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;

    /// <summary>
    /// Built by RadDataAxis.Labels around a found TextBlock; every property reads that TextBlock,
    /// not this control.
    /// </summary>
    public class DataAxisLabel : Control
    {
        public DataAxisLabel(TextBlock label)
            : base()
        {
            this.Label = label;
        }

        public TextBlock Label { get; private set; }

        public string LabelText
        {
            get
            {
                // Reads Label.Text of the wrapped TextBlock, whole, unlike DataBarLabel.
                return this.Label.Text;
            }
        }

        public Color LabelColor
        {
            get
            {
                // Only a SolidColorBrush gives a colour; a gradient brush, another brush type or
                // no brush gives null.
                SolidColorBrush Color = Label.Foreground as SolidColorBrush;

                if (Color != null)
                {
                    return Color.Color;
                }

                return null;
            }
        }

        public double CanvasLeft 
        {
            get 
            {
                // Reads the Canvas.Left attached value from the TextBlock, naming the owner type
                // by its full WPF type name.
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); 
            } 
        }

        public double CanvasTop
        {
            get
            {
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

    }

    /// <summary>
    /// Same as DataAxisLabel, except that the text is cut at the first period;
    /// RadDataBar.DataBarLabels builds these.
    /// </summary>
    public class DataBarLabel : Control
    {
        public DataBarLabel(TextBlock label)
            : base()
        {
            this.Label = label;
        }

        public TextBlock Label { get; private set; }

        public string LabelText
        {
            get 
            {
                StringBuilder labelString = new StringBuilder();
                string text = Label.Text;

                // Copies characters up to the first '.', without including it: "42.75" gives "42",
                // "abc" has no period and stays "abc", and ".5" gives an empty string.
                for (int i = 0; i < text.Length; i++)
                {
                    char character = text[i];

                    if (character == '.')
                    {
                        break;
                    }

                    labelString.Append(character);
                }

                return labelString.ToString();
            }
        }

        public Color LabelColor
        {
            get
            {
                SolidColorBrush Color = Label.Foreground as SolidColorBrush;

                if (Color != null)
                {
                    return Color.Color;
                }

                return null;
            }
        }

        public double CanvasLeft
        {
            get
            {
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return Label.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

    }

    /// <summary>
    /// Path wrapper for one bar; each geometry value is read live from the bounding box of the
    /// path's Data geometry.
    /// </summary>
    public class DataBarShape : Path
    {
        public DataBarShape()
        {  
        }

        public double XValue
        {
            get
            {
                // Left edge of Data.Bounds, in the geometry's own coordinates: a bar drawn from
                // (10,20) to (40,120) gives XValue 10, YValue 20, Width 30 and Height 100.
                return Data.Bounds.X;
            }
        }

        public double YValue
        {
            get
            {
                return Data.Bounds.Y;
            }
        }

        public double Height
        {
            get
            {
                return Data.Bounds.Height;
            }
        }

        public double Width
        {
            get
            {
                return Data.Bounds.Width;
            }
        }

        public Color FillColor
        {
            get
            {
                // Null unless Fill is a SolidColorBrush, as with the label colours.
                SolidColorBrush Color = this.Fill as SolidColorBrush;

                if (Color != null)
                {
                    return Color.Color;
                }

                return null;
            }
        }

        public string SliceColorValue
        {
            get
            {
                // Passes FillColor to Helper.GetColorRGBPatternValue; FillColor is null for a fill
                // that is not solid.
                return Helper.GetColorRGBPatternValue(this.FillColor);
            }
        }

        public Color StrokeColor
        {
            get
            {
                SolidColorBrush Color = this.Stroke as SolidColorBrush;

                if (Color != null)
                {
                    return Color.Color;
                }

                return null;
            }
        }

        public string SliceStrokeValue
        {
            get
            {
                // Same conversion as SliceColorValue, applied to the stroke colour.
                return Helper.GetColorRGBPatternValue(this.StrokeColor);
            }
        }

        public override string XamlTag
        {
            get
            {
                return "databarshape";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }


    /// <summary>
    /// Tick wrapper whose colour and size are snapshots taken in AssignReference; until that call
    /// they keep their defaults, a null colour and zero size.
    /// </summary>
    public class HorizontalDataAxisTick : Control
    {
        public HorizontalDataAxisTick() : base()
        {
        }

        private double tickWidth;
        public Color TickColor
        {
            get
            {
                return this.tickColor;
            }
        }

        private double tickHeight;
        public double TickWidth
        {
            get
            {
                return this.tickWidth;
            }
        }

        private Color tickColor;
        public double TickHeight
        {
            get
            {
                return this.tickHeight;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "horizontaldataaxistick";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
          
            // Uses the first Rectangle under the tick. Its Width and Height are the declared
            // sizes, whereas RadDataAxis and RadDataBar read the rendered ActualWidth and
            // ActualHeight.
            Rectangle label = Find.ByType<Rectangle>();

            SolidColorBrush Color = label.Fill as SolidColorBrush;

            // A fill that is not a SolidColorBrush is stored as a null colour.
            this.tickColor = Color == null ? null : Color.Color;
            this.tickWidth = label.Width;
            this.tickHeight = label.Height;
            
        }
    }

    /// <summary>
    /// Takes the same snapshot as HorizontalDataAxisTick, but reports its own XamlTag.
    /// </summary>
    public class VerticalDataAxisTick : Control
    {
        public VerticalDataAxisTick()
            : base()
        {
        }

        private double tickWidth;
        public Color TickColor
        {
            get
            {
                return this.tickColor;
            }
        }

        private double tickHeight;
        public double TickWidth
        {
            get
            {
                return this.tickWidth;
            }
        }

        private Color tickColor;
        public double TickHeight
        {
            get
            {
                return this.tickHeight;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "verticaldataaxistick";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle label = Find.ByType<Rectangle>();

            SolidColorBrush Color = label.Fill as SolidColorBrush;

            this.tickColor = Color == null ? null : Color.Color;
            this.tickWidth = label.Width;
            this.tickHeight = label.Height;

        }
    }
 
    
    
    /// <summary>
    /// Axis wrapper whose colour and size come from its first Rectangle, captured once in
    /// AssignReference. Labels and HorizontalTicks search the subtree each time they are read.
    /// </summary>
    public class RadDataAxis : Control
    {   
        public RadDataAxis()
            : base()
        {
        }

        private double axisWidth;
        public Color AxisColor
        {
            get
            {
                return this.axisColor;
            }
        }

        private double axisHeight;
        public double AxisWidth
        {
            get
            {
                return this.axisWidth;
            }
        }

        private Color axisColor;
        public double AxisHeight
        {
            get
            {
                return this.axisHeight;
            }
        }

        public IList<DataAxisLabel> Labels
        {
            get
            {
                // Wraps every TextBlock under the axis in a new DataAxisLabel. Each call builds a
                // new list, so a list obtained earlier is not updated.
                return this.Find.AllByType<TextBlock>().Select<TextBlock, DataAxisLabel>(label => new DataAxisLabel(label)).ToList<DataAxisLabel>();
            }
        }

        public IList<HorizontalDataAxisTick> HorizontalTicks
        {
            get
            {
                // Tick wrappers are found by type within this axis's subtree.
                return this.Find.AllByType<HorizontalDataAxisTick>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radhorizontaldataaxis";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle label = Find.ByType<Rectangle>();

            SolidColorBrush Color = label.Fill as SolidColorBrush;

            this.axisColor = Color == null ? null : Color.Color;
            // The rendered sizes reflect layout at the moment of capture and do not change when
            // the axis is resized later.
            this.axisWidth = label.ActualWidth;
            this.axisHeight = label.ActualHeight;
        }
    }

    /// <summary>
    /// Bar wrapper that stores the colour and rendered size of its first Rectangle, plus its type
    /// name, in AssignReference. The shape and the labels are searched for again on each read.
    /// </summary>
    public class RadDataBar : Control
    {
        private double axisWidth;
        private double axisHeight;
        private Color axisColor;
        private string type;
        public RadDataBar()
            : base()
        {
        }

        public DataBarShape DataBarShape
        {
            get 
            {
                // The first DataBarShape below this bar, looked up on each read.
                return Find.ByType<DataBarShape>();
            }
        }

        public Color AxisColor
        {
            get
            {
                return this.axisColor;
            }
        }

        public double AxisWidth
        {
            get
            {
                return this.axisWidth;
            }
        }

        public double AxisHeight
        {
            get
            {
                return this.axisHeight;
            }
        }


        public DataBarTypes DataBarType
        {
            get
            {
                // Enum.Parse maps the XamlTag string to a DataBarTypes member by its exact,
                // case-sensitive name, and throws ArgumentException when no member matches.
                return (DataBarTypes)Enum.Parse(typeof(DataBarTypes), this.XamlTag);
            }
        }

        public IList<DataBarLabel> DataBarLabels
        {
            get
            {
                // Every TextBlock under the bar becomes a DataBarLabel, so each LabelText is cut
                // at its first period.
                return this.Find.AllByType<TextBlock>().Select<TextBlock, DataBarLabel>(label => new DataBarLabel(label)).ToList<DataBarLabel>();
            }
        }

        /// <summary>
        /// Holds the enum name stored by AssignReference and stays null before that call.
        /// </summary>
        public virtual string Type
        {
            get { return this.type; }
        }

        public override string XamlTag
        {
            get
            {
                return "raddatabar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            Rectangle axis = Find.ByType<Rectangle>();

            SolidColorBrush Color = axis.Fill as SolidColorBrush;

            this.axisColor = Color == null ? null : Color.Color;
            this.axisWidth = axis.ActualWidth;
            this.axisHeight = axis.ActualHeight;

            // Runs after the axis fields are set. If the parse throws, the colour and size are
            // already stored but Type stays null.
            type = DataBarType.ToString();
        }
    }
    
    /// <summary>
    /// Stacked bar wrapper that counts and exposes its DataBarShape children and, like RadDataBar,
    /// stores its parsed type name in AssignReference.
    /// </summary>
    public class RadStacked100DataBar : Control
    {
        private string type;
        public RadStacked100DataBar()
            : base()
        {
        }

        public IList<DataBarShape> DataBarShapes
        {
            get
            {
                return Find.AllByType<DataBarShape>();
            }
        }

        public int Stacked100DataBarsCount
        {
            get
            {
                // Each read repeats the search, so the count reflects the shapes present at that
                // moment.
                return this.DataBarShapes.Count;
            }
        }

        public DataBarTypes DataBarType
        {
            get
            {
                return (DataBarTypes)Enum.Parse(typeof(DataBarTypes), this.XamlTag);
            }
        }

        public virtual string Type
        {
            get
            {
                return this.type;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radstacked100databar";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Only Type is captured here; the shapes are searched for on demand.
            type = DataBarType.ToString();
        }
    }
        
}
