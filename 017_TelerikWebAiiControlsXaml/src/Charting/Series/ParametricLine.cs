using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Charting.Series
{
    /// <summary>
    /// Class ParametricLine.
    /// </summary>
    public class ParametricLine : ContentControl
    {
        #region Fields (4)

        /// <summary>
        /// The end point maps to the line's X2 and Y2 properties and the start point to X1 and Y1.
        /// </summary>
        private static AutomationProperty endPointXProperty = new AutomationProperty(
            "X2",
            typeof(double));

        private static AutomationProperty endPointYProperty = new AutomationProperty(
            "Y2",
            typeof(double));

        private static AutomationProperty startPointXProperty = new AutomationProperty(
            "X1",
            typeof(double));

        private static AutomationProperty startPointYProperty = new AutomationProperty(
            "Y1",
            typeof(double));


        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Default Constructor. Creates an uninitialized ParametricLine class.
        /// </summary>
        public ParametricLine()
            : base()
        {
            // Empty constructor creates an uninitialized
            // ParametricLine
        }

        #endregion

        #region Properties (6)

        /// <summary>
        /// Gets or sets the X1.
        /// </summary>
        /// <value>The X1.</value>
        public double X1
        {
            get
            {
                // The unboxing cast throws if the property value is null or not a double.
                return (double)GetProperty(startPointXProperty);
            }
            set
            {
                SetProperty(startPointXProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Y1.
        /// </summary>
        /// <value>The Y1.</value>
        public double Y1
        {
            get
            {
                return (double)GetProperty(startPointYProperty);
            }
            set
            {
                SetProperty(startPointYProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the X2.
        /// </summary>
        /// <value>The X2.</value>
        public double X2
        {
            get
            {
                return (double)GetProperty(endPointXProperty);
            }
            set
            {
                SetProperty(endPointXProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the Y2.
        /// </summary>
        /// <value>The Y2.</value>
        public double Y2
        {
            get
            {
                return (double)GetProperty(endPointYProperty);
            }
            set
            {
                SetProperty(endPointYProperty, value);
            }
        }

        /// <summary>
        /// Gets the fill.
        /// </summary>
        /// <value>The fill.</value>
        public SolidColorBrush Fill
        {
            // Returns null when the inner line's fill is not a solid brush.
            get { return Line.Fill as SolidColorBrush; }
        }

        public Line Line
        {
            // Takes the first Line found under this control, so an extra Line inside would change
            // which one is read.
            get { return Find.ByType<Line>(); }
        }

        #endregion Properties

        #region Methods (2)

        #region Public Methods (1)

        /// <summary>
        /// Assigns the reference.
        /// </summary>
        /// <param name="reference">The reference.</param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

        }

        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Gets the Xaml tag.
        /// </summary>
        /// <value>The Xaml tag.</value>
        public override string XamlTag
        {
            get { return "parametricline"; }
        }

        #endregion Protected Methods

        #endregion Methods
    }
}
