namespace Telerik.Windows.Documents.UI.TextBlocks.PropertyCache
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Telerik.Windows.Documents.Model;

    /// <summary>
    /// Represents a part of the flow <see cref="T:System.Windows.Documents.TextElement" />
    /// </summary>
    internal class RunProperties : IRadRun
    {
        /// <summary>
        /// The run that will be InitializedViaTextProperties to obtain all other visual information.
        /// </summary>
        private readonly Run run;

        /// <summary>
        /// These fields cache the values pushed to the run so unchanged assignments are skipped.
        /// </summary>
        private string text;
        private double fontSize;
        private FontFamily fontFamily;
        private FontWeight fontWeight;
        private FontStyle fontStyle;
        private FlowDirection flowDirection;
        private Color foregroundColor;

        /// <summary>
        /// Gets or sets the Text of this span run.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                // Text is written to the run only when it differs from the cached value.
                if (!Equals(this.text, value))
                {
                    this.text = value;

                    this.run.Text = value;
                }
            }
        }

        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }

            set
            {
                // The comparison reads through the property, which returns the cached field, so it
                // matches the other setters.
                if (!Equals(this.FlowDirection, value))
                {
                    this.flowDirection = value;
                    this.run.FlowDirection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font size of the text.
        /// </summary>
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }

            set
            {
                if (!Equals(this.fontSize, value))
                {
                    this.fontSize = value;
                    this.run.FontSize = value;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the font for the text displayed by the run
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return this.fontFamily;
            }

            set
            {
                if (!Equals(this.fontFamily, value))
                {
                    this.fontFamily = value;
                    this.run.FontFamily = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the weight or thickness of the specified font displayed by the run.
        /// </summary>
        /// <returns>
        /// The weight or thickness of the specified font.
        /// </returns>
        public FontWeight FontWeight
        {
            get
            {
                return this.fontWeight;
            }

            set
            {
                if (!Equals(this.fontWeight, value))
                {
                    this.fontWeight = value;
                    this.run.FontWeight = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style of the font displayed by the text box control.
        /// </summary>
        /// <returns>
        /// A value of the enumeration. The default is Normal.
        /// </returns>
        public FontStyle FontStyle
        {
            get
            {
                return this.fontStyle;
            }

            set
            {
                if (!Equals(this.fontStyle, value))
                {
                    this.fontStyle = value;
                    this.run.FontStyle = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the text in the control.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }

            set
            {
                if (!Equals(this.foregroundColor, value))
                {
                    this.foregroundColor = value;
                    // A new brush is created on each real colour change.
                    this.run.Foreground = new SolidColorBrush(value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RunProperties"/> class.
        /// </summary>
        public RunProperties()
        {
            this.run = new Run();
            // The back link is set first so the run can be mapped back to this object as soon as
            // it exists.
            SetProperties(this.run, this);

            this.text = string.Empty;
            // Size and family go through the setters to reach the run; text, weight, style and
            // colour are set on fields only and rely on the run's own defaults.
            this.FontSize = 16.0;
            this.FontFamily = new FontFamily("Verdana");
            this.fontWeight = FontWeights.Normal;
            this.fontStyle = FontStyles.Normal;
            this.foregroundColor = Colors.Black;
        }

        /// <summary>
        /// Gets the <see cref="System.Windows.Documents.Run"/> on which those <see cref="RunProperties"/> are based on.
        /// </summary>
        internal Run GetRun()
        {
            return this.run;
        }


        /// <summary>
        /// Associates the <see cref="RunProperties"/> with the <see cref="Run"/>, so it can be obtained when only the <see cref="Run"/> is available.
        /// </summary>
        internal static void SetProperties(Run run, RunProperties runProperties)
        {
            RunProperties attachedTextRunProperties = RadTextBlock.GetRunProperties(run);
            // An existing association is kept, so a run stays linked to the first RunProperties
            // attached to it.
            if (attachedTextRunProperties == null)
            {
                RadTextBlock.SetRunProperties(run, runProperties);
            }
        }
    }
}
