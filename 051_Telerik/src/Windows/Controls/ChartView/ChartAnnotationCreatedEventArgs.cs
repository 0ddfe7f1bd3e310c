using System;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Contains data about the instant the <see cref="ChartAnnotationsProvider"/> creates a <see cref="ChartAnnotation"/> instance.
    /// </summary>
    public class ChartAnnotationCreatedEventArgs : EventArgs
    {
        internal ChartAnnotationCreatedEventArgs(object context, ChartAnnotation annotation)
        {
            this.Context = context;
            // Annotation has a public setter so AnnotationCreated handlers can substitute or
            // suppress the created annotation.
            this.Annotation = annotation;
        }

        /// <summary>
        /// The context item of the <see cref="ChartAnnotationsProvider"/> which was used to create the annotation.
        /// </summary>
        public object Context { get; private set; }

        /// <summary>
        /// The <see cref="ChartAnnotation"/> instance which the provider creates for the specified context.
        /// </summary>
        public ChartAnnotation Annotation { get; set; }
    }
}
