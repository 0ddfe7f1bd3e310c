using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents an entry in the <see cref="ChartAnnotationsProvider.AnnotationDescriptors"/>. The descriptor determines
    /// how a <see cref="ChartAnnotation"/> is created given a <see cref="ChartAnnotationsProvider.Source"/> context item.
    /// </summary>
    public class ChartAnnotationDescriptor : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="Style"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(ChartAnnotationDescriptor), new PropertyMetadata(OnStyleChanged));
        /// <summary>
        /// The Style getter reads this cache, kept in sync by OnStyleChanged.
        /// </summary>
        private Style styleCache;
        internal event EventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the <see cref="Style"/> of the <see cref="ChartAnnotation"/> that will be created.
        /// </summary>
        public Style Style
        {
            get
            {
                return this.styleCache;
            }
            set
            {
                this.SetValue(ChartAnnotationDescriptor.StyleProperty, value);
            }
        }

        internal ChartAnnotation CreateAnnotation(object context)
        {
            return this.CreateAnnotationCore(context);
        }

        /// <summary>
        /// Creates a new <see cref="ChartAnnotation"/> instance from the specified <paramref name="context"/>.
        /// </summary>
        /// <param name="context">The context used to create the annotation. Retrieved from the chart's <see cref="ChartAnnotationsProvider.Source"/>.</param>
        /// <returns>A new instance of a <see cref="ChartAnnotation"/>.</returns>
        protected virtual ChartAnnotation CreateAnnotationCore(object context)
        {
            Type annotationType = this.GetAnnotationType();
            if (annotationType == null)
            {
                return null;
            }

            // Requires a public parameterless constructor on the style's TargetType; the cast
            // fails if that type is not a ChartAnnotation.
            ChartAnnotation annotation = (ChartAnnotation)Activator.CreateInstance(annotationType);
            if (this.Style != null)
            {
                annotation.Style = this.Style;
            }
            // A null context leaves DataContext alone so the annotation keeps inheriting it from
            // the chart.
            if (context != null)
            {
                annotation.DataContext = context;
            }
            return annotation;
        }

        private static void OnStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ChartAnnotationDescriptor instance = (ChartAnnotationDescriptor)target;
            instance.styleCache = (Style)args.NewValue;
            // Notifies the owning collection, which makes the provider rebuild with the new style.
            instance.RaisePropertyChanged();
        }

        private Type GetAnnotationType()
        {
            Type type = null;
            if (this.Style != null)
            {
                // The style's target type decides which annotation class is created, so a style
                // without a usable TargetType yields no annotation.
                type = this.Style.TargetType;
            }
            return type;
        }

        private void RaisePropertyChanged()
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
