using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// The label steps that a <see cref="ChartSeriesLabelStrategy"/> takes over from the series.
    /// </summary>
    [Flags]
    public enum LabelStrategyOptions
    {
        None = 0,
        DefaultVisual = 1,
        Measure = 2,
        Arrange = 4,
        Content = 8
    }

    /// <summary>
    /// Creates, fills, measures or places the labels of a series in its own way: the series asks it for each step
    /// that its <see cref="Options"/> name.
    /// </summary>
    public abstract class ChartSeriesLabelStrategy
    {
        public abstract LabelStrategyOptions Options { get; }

        /// <summary>
        /// The visual of the label of the point for the definition at the index.
        /// </summary>
        public virtual FrameworkElement CreateDefaultVisual(DataPoint point, int labelIndex)
        {
            return new TextBlock();
        }

        /// <summary>
        /// The content of the label: the point's label.
        /// </summary>
        public virtual object GetLabelContent(DataPoint point, int labelIndex)
        {
            return point.Label;
        }

        /// <summary>
        /// Puts the content of the label into a visual that <see cref="CreateDefaultVisual"/> made.
        /// </summary>
        public virtual void SetLabelContent(DataPoint point, FrameworkElement visual, int labelIndex)
        {
            object content = this.GetLabelContent(point, labelIndex);

            TextBlock textBlock = visual as TextBlock;
            if (textBlock != null)
            {
                textBlock.Text = content == null ? string.Empty : content.ToString();
                return;
            }

            ContentControl contentControl = visual as ContentControl;
            if (contentControl != null)
            {
                contentControl.Content = content;
                return;
            }

            ContentPresenter contentPresenter = visual as ContentPresenter;
            if (contentPresenter != null)
            {
                contentPresenter.Content = content;
            }
        }

        /// <summary>
        /// The size of the label: the size its visual asks for.
        /// </summary>
        public virtual RadSize GetLabelDesiredSize(DataPoint point, FrameworkElement visual, int labelIndex)
        {
            return PresenterBase.MeasureVisual(visual);
        }

        /// <summary>
        /// The slot of the label: centred on the point's slot.
        /// </summary>
        public virtual RadRect GetLabelLayoutSlot(DataPoint point, FrameworkElement visual, int labelIndex)
        {
            RadSize size = this.GetLabelDesiredSize(point, visual, labelIndex);
            RadRect pointSlot = point.layoutSlot;
            return new RadRect(pointSlot.X + (pointSlot.Width - size.Width) / 2, pointSlot.Y + (pointSlot.Height - size.Height) / 2, size.Width, size.Height);
        }
    }

    /// <summary>
    /// Describes a label that a series shows for each of its points: where it stands against the point, what it
    /// shows (the point's label, a value of the bound item, formatted) and how (a template or a style of the default
    /// text block), or a strategy that takes over.
    /// </summary>
    public class ChartSeriesLabelDefinition
    {
        public ChartSeriesLabelDefinition()
        {
            this.HorizontalAlignment = HorizontalAlignment.Center;
            this.VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Reads the content from the point's data item; valid only for a data-bound series.
        /// </summary>
        public DataPointBinding Binding { get; set; }

        /// <summary>
        /// The composite format (as of string.Format) of the content.
        /// </summary>
        public string Format { get; set; }

        public DataTemplate Template { get; set; }

        public DataTemplateSelector TemplateSelector { get; set; }

        /// <summary>
        /// The style of the text block that shows the label when there is no template.
        /// </summary>
        public Style DefaultVisualStyle { get; set; }

        public Thickness Margin { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public ChartSeriesLabelStrategy Strategy { get; set; }
    }

    /// <summary>
    /// A label of a point: the point, the index of its definition, its template or the visual its strategy made, and
    /// its measured size (<see cref="RadSize.Invalid"/> until measured).
    /// </summary>
    internal class ChartSeriesLabelInfo
    {
        public ChartSeriesLabelInfo(DataPoint dataPoint, int definitionIndex, DataTemplate template, FrameworkElement userDefinedDefaultVisual)
        {
            this.DataPoint = dataPoint;
            this.DefinitionIndex = definitionIndex;
            this.Template = template;
            this.UserDefinedDefaultVisual = userDefinedDefaultVisual;
            this.DesiredSize = RadSize.Invalid;
        }

        public DataPoint DataPoint { get; private set; }

        public int DefinitionIndex { get; private set; }

        public DataTemplate Template { get; private set; }

        public FrameworkElement UserDefinedDefaultVisual { get; private set; }

        public RadSize DesiredSize { get; set; }
    }

    /// <summary>
    /// The labels of a series in one layout pass: the definitions in use, the plot direction, and how many pooled
    /// text blocks and content presenters (by template) the pass has taken so far.
    /// </summary>
    internal class ChartSeriesLabelUpdateContext
    {
        public ChartSeriesLabelUpdateContext()
        {
            this.ContentPresenterIndexDict = new Dictionary<DataTemplate, int>();
        }

        public IList<ChartSeriesLabelDefinition> Definitions { get; set; }

        public AxisPlotDirection PlotDirection { get; set; }

        public bool IsPlotInverse { get; set; }

        public int TextBlockIndex { get; set; }

        public Dictionary<DataTemplate, int> ContentPresenterIndexDict { get; private set; }
    }

    /// <summary>
    /// The lines that join the labels of a series to their points: their style, the length under which they are
    /// left out, and their opacity while another series is hovered. The series that use the settings hear of their
    /// changes.
    /// </summary>
    public class ChartSeriesLabelConnectorsSettings : InheritanceContextPropagator
    {
        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.Register("Style", typeof(Style), typeof(ChartSeriesLabelConnectorsSettings), new PropertyMetadata(null, OnPropertyChanged));

        public static readonly DependencyProperty MinLengthThresholdProperty =
            DependencyProperty.Register("MinLengthThreshold", typeof(double), typeof(ChartSeriesLabelConnectorsSettings), new PropertyMetadata(0d, OnPropertyChanged));

        public static readonly DependencyProperty FadeOpacityProperty =
            DependencyProperty.Register("FadeOpacity", typeof(double), typeof(ChartSeriesLabelConnectorsSettings), new PropertyMetadata(0.15d, OnPropertyChanged));

        private readonly WeakReferenceList<ChartSeries> series = new WeakReferenceList<ChartSeries>();

        public Style Style
        {
            get { return (Style)this.GetValue(StyleProperty); }
            set { this.SetValue(StyleProperty, value); }
        }

        public double MinLengthThreshold
        {
            get { return (double)this.GetValue(MinLengthThresholdProperty); }
            set { this.SetValue(MinLengthThresholdProperty, value); }
        }

        public double FadeOpacity
        {
            get { return (double)this.GetValue(FadeOpacityProperty); }
            set { this.SetValue(FadeOpacityProperty, value); }
        }

        internal void AddListener(ChartSeries listener)
        {
            this.series.CleanUp();
            this.series.Add(listener);
        }

        internal void RemoveListener(ChartSeries listener)
        {
            this.series.Remove(listener);
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartSeriesLabelConnectorsSettings settings = (ChartSeriesLabelConnectorsSettings)d;
            foreach (ChartSeries listener in settings.series)
            {
                listener.OnLabelConnectorsSettingsChanged();
            }
        }
    }
}
