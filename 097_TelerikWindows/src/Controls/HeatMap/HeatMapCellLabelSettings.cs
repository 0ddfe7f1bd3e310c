namespace Telerik.Windows.Controls.HeatMap
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Represents cell label settings of <see cref="RadHeatMap"/>
    /// </summary>
    public class HeatMapCellLabelSettings : InheritanceContextPropagator
    {
        /// <summary>
        /// Identifies the <see cref="StringFormat" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(HeatMapCellLabelSettings), new PropertyMetadata(null, DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Foreground" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(HeatMapCellLabelSettings), new PropertyMetadata(DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FontFamily" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(HeatMapCellLabelSettings), new PropertyMetadata(DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FontSize" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(HeatMapCellLabelSettings), new PropertyMetadata(0.0, DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FontStyle" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStyleProperty =
            DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(HeatMapCellLabelSettings), new PropertyMetadata(DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="FontWeight" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty =
            DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(HeatMapCellLabelSettings), new PropertyMetadata(DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="LabelTemplate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelTemplateProperty =
            DependencyProperty.Register("LabelTemplate", typeof(DataTemplate), typeof(HeatMapCellLabelSettings), new PropertyMetadata(null, DependencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="UseLayoutRounding" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseLayoutRoundingProperty =
            DependencyProperty.Register("UseLayoutRounding", typeof(bool), typeof(HeatMapCellLabelSettings), new PropertyMetadata(false, DependencyPropertyChanged));

        /// <summary>
        /// Weak references, so a settings object shared between grids does not keep them alive.
        /// Dead entries are pruned on the next notify.
        /// </summary>
        WeakReferenceList<HeatMapLabelsGrid> listeners;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeatMapCellLabelSettings" /> class.
        /// </summary>
        public HeatMapCellLabelSettings()
        {
            this.listeners = new WeakReferenceList<HeatMapLabelsGrid>();
        }

        /// <summary>
        /// Gets or sets the string format that will be applied to the cell label text when the format is not overriden.
        /// </summary>
        public string StringFormat
        {
            get
            {
                return (string)this.GetValue(HeatMapCellLabelSettings.StringFormatProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.StringFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the foreground brush of the cell labels.
        /// </summary>
        public Brush Foreground
        {
            get
            {
                return (Brush)this.GetValue(HeatMapCellLabelSettings.ForegroundProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.ForegroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font family of the cell labels.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return (FontFamily)this.GetValue(HeatMapCellLabelSettings.FontFamilyProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.FontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font size of the cell labels.
        /// </summary>
        public double FontSize
        {
            get
            {
                return (double)this.GetValue(HeatMapCellLabelSettings.FontSizeProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.FontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font style of the cell labels.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                return (FontStyle)this.GetValue(HeatMapCellLabelSettings.FontStyleProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.FontStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font weight of the cell labels.
        /// </summary>
        public FontWeight FontWeight
        {
            get
            {
                return (FontWeight)this.GetValue(HeatMapCellLabelSettings.FontWeightProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.FontWeightProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data template that will be used to visualize the cell label.
        /// </summary>        
        public DataTemplate LabelTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(HeatMapCellLabelSettings.LabelTemplateProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.LabelTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a Boolean that indicates whether this layout should round size and position values to whole numbers when layout rounding is applied by a parent container.
        /// </summary>
        public bool UseLayoutRounding
        {
            get
            {
                return (bool)this.GetValue(HeatMapCellLabelSettings.UseLayoutRoundingProperty);
            }
            set
            {
                this.SetValue(HeatMapCellLabelSettings.UseLayoutRoundingProperty, value);
            }
        }


        internal void AddWeakListener(HeatMapLabelsGrid grid)
        {
            this.listeners.Add(grid);
        }

        internal void RemoveWeakListener(HeatMapLabelsGrid grid)
        {
            this.listeners.Remove(grid);
        }

        /// <summary>
        /// One shared callback for every property: any change notifies all listeners alike, without
        /// saying which property changed.
        /// </summary>
        private static void DependencyPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            HeatMapCellLabelSettings settings = (HeatMapCellLabelSettings)target;
            settings.NotifyListeners();
        }

        private void NotifyListeners()
        {
            // Iterates backwards so RemoveAt on a dead entry does not shift the indices still to
            // be visited.
            for (int index = this.listeners.Count - 1; index >= 0; index--)
            {
                var listener = this.listeners[index];

                // A null entry means the grid was collected. It is removed here instead of being
                // notified.
                if(listener != null)
                {
                    listener.OnCellLabelSettingsPropertyChanged();
                }
                else
                {
                    this.listeners.RemoveAt(index);
                }
            }
        }
    }
}
