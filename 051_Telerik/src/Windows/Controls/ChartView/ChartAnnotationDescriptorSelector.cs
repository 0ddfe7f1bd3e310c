using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Selects a descriptor from a <see cref="ChartAnnotationDescriptorCollection"/> given a context item.
    /// </summary>
    public class ChartAnnotationDescriptorSelector : DependencyObject
    {
        /// <summary>
        /// Returns a <see cref="ChartAnnotationDescriptor"/> instance for the specified <paramref name="context"/>.
        /// Override this method to provide logic for chosing a certain descriptor.
        /// </summary>
        /// <param name="provider">The provider that requests a descriptor.</param>
        /// <param name="context">The context for which the descriptor is chosed.</param>
        public virtual ChartAnnotationDescriptor SelectDescriptor(ChartAnnotationsProvider provider, object context)
        {
            // The base selector never chooses, so the provider always falls back to its first
            // descriptor.
            return null;
        }
    }
}
