namespace Telerik.Windows.Controls
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Defines the class that implements custom logic for selectiong the style of the backstage items container.
    /// </summary>
    [ContentProperty("ContainerStyles")]
    public class BackstageContainerStyleSelector : StyleSelector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BackstageContainerStyleSelector"/> class.
        /// </summary>
        public BackstageContainerStyleSelector()
        {
            this.ContainerStyles = new List<BackstageContainerStyle>();
        }

        /// <summary>
        /// Gets or sets the collection of container styles applicable across different items.
        /// </summary>
        public IList ContainerStyles { get; private set; }

        /// <summary>
        /// Selects a custom style based on the specified item and the particular element in which the item is being displayed.
        /// </summary>
        /// <param name="item">The content.</param>
        /// <param name="container">The element to which the style will be applied.</param>
        /// <returns>
        /// Returns a custom style to apply; otherwise, returns the base style.
        /// </returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style style = null;
            var backstageItem = container as RadRibbonBackstageItem;
            // Only group-separator backstage items get a style; every other container gets null,
            // so the default style applies.
            if (backstageItem != null && backstageItem.IsGroupSeparator)
            {
                // The first entry is taken as the separator style; an empty list throws, and an
                // entry of another type throws a null reference.
                style = (this.ContainerStyles[0] as BackstageContainerStyle).ContainerStyle;
            }

            return style;
        }
    }
}
