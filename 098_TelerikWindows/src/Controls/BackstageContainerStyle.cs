namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Markup;

    /// <summary>
    /// Defines the class that represents a container style for the <see cref="RadRibbonBackstage"/> items.
    /// </summary>
    [ContentProperty("ContainerStyle")]
    public class BackstageContainerStyle
    {
        /// <summary>
        /// The name of the item type to which this container should be applied.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// The container style.
        /// </summary>
        public Style ContainerStyle { get; set; }
    }
}
