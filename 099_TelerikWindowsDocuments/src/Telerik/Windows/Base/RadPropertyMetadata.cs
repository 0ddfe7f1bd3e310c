/*
 * Holds a property's default value, which GetValue returns while the property is unset, and an
 * optional callback run after each SetValue. The callback-only constructor leaves the default
 * null, even for value types.
 */
namespace Telerik.Windows.Base
{
    public class RadPropertyMetadata
    {
        public object DefaultValue { get; private set; }

        internal RadPropertyChangedCallback PropertyChangedCallback { get; private set; }

        public RadPropertyMetadata(object defaultValue)
            : this(defaultValue, propertyChangedCallback: null)
        {
        }

        public RadPropertyMetadata(RadPropertyChangedCallback propertyChangedCallback)
            : this(null, propertyChangedCallback)
        {
        }

        public RadPropertyMetadata(object defaultValue, RadPropertyChangedCallback propertyChangedCallback)
        {
            this.DefaultValue = defaultValue;
            this.PropertyChangedCallback = propertyChangedCallback;
        }
    }
}
