namespace Telerik.Windows.Controls.LayoutControl.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Xml.Linq;

    /// <summary>
    /// A layout element that saves its own state into a <see cref="SerializationInfo"/> and restores it.
    /// </summary>
    public interface ISerializable
    {
        SerializationInfo Serialize();

        void Deserialize(SerializationInfo info);
    }

    /// <summary>
    /// The saved state of one layout element: named values, and the saved children under the property
    /// they belong to (Items, Header, Content). Values read back from xml are strings.
    /// </summary>
    public class SerializationInfo
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SerializationInfo(Type type)
            : this(type != null ? type.Name : "Element")
        {
        }

        internal SerializationInfo(string elementName)
        {
            this.ElementName = elementName;
            this.Children = new List<SerializationInfo>();
        }

        /// <summary>
        /// The property of the parent the element was saved from (Items, Header or Content).
        /// </summary>
        public string ParentChildRelationType { get; set; }

        public IList<SerializationInfo> Children { get; private set; }

        internal string ElementName { get; private set; }

        /// <summary>
        /// The value saved under the key; null when there is none.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                return this.values.TryGetValue(key, out value) ? value : null;
            }

            set
            {
                this.values[key] = value;
            }
        }

        /// <summary>
        /// The element as xml: an element named after its type with a value attribute per key, and its
        /// children inside an element per relation (Items, Header, Content), in the order they were added.
        /// </summary>
        public string GetXmlString()
        {
            return this.ToXElement().ToString(SaveOptions.DisableFormatting);
        }

        internal IEnumerable<string> Keys
        {
            get { return this.values.Keys; }
        }

        private XElement ToXElement()
        {
            var element = new XElement(XmlConvert(this.ElementName));
            foreach (KeyValuePair<string, object> pair in this.values.Where(p => p.Value != null))
            {
                element.SetAttributeValue(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }

            foreach (var group in this.Children.GroupBy(c => c.ParentChildRelationType ?? "Items"))
            {
                element.Add(new XElement(group.Key, group.Select(c => c.ToXElement())));
            }

            return element;
        }

        private static string XmlConvert(string name)
        {
            return System.Xml.XmlConvert.EncodeLocalName(name);
        }
    }

    /// <summary>
    /// The values every layout element saves (its serialization id and its size settings) and reading
    /// an element's saved values back from xml.
    /// </summary>
    internal static class SerializationUtilities
    {
        private static readonly DependencyProperty[] BaseProperties =
        {
            FrameworkElement.WidthProperty,
            FrameworkElement.HeightProperty,
            FrameworkElement.MinWidthProperty,
            FrameworkElement.MinHeightProperty,
            FrameworkElement.MaxWidthProperty,
            FrameworkElement.MaxHeightProperty,
            FrameworkElement.HorizontalAlignmentProperty,
            FrameworkElement.VerticalAlignmentProperty,
        };

        internal static void PrepareBaseSerializationInfo(FrameworkElement element, SerializationInfo info, string id)
        {
            info["SerializationId"] = id;
            foreach (DependencyProperty property in BaseProperties)
            {
                if (element.ReadLocalValue(property) != DependencyProperty.UnsetValue)
                {
                    info[property.Name] = element.GetValue(property);
                }
            }
        }

        /// <summary>
        /// Sets the saved size settings back on the element; a value that does not read as its property's
        /// type is left out.
        /// </summary>
        internal static void RestorePropertiesFromInfo(FrameworkElement element, SerializationInfo info)
        {
            foreach (DependencyProperty property in BaseProperties)
            {
                object value = info[property.Name];
                if (value == null)
                {
                    continue;
                }

                if (!property.PropertyType.IsInstanceOfType(value))
                {
                    try
                    {
                        value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value.ToString());
                    }
                    catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException)
                    {
                        continue;
                    }
                }

                element.SetValue(property, value);
            }
        }

        /// <summary>
        /// The info of an xml element written by <see cref="SerializationInfo.GetXmlString"/>: its
        /// attributes as string values (its children are read by the caller).
        /// </summary>
        internal static SerializationInfo CreateInfoFromXElement(XElement element)
        {
            var info = new SerializationInfo(System.Xml.XmlConvert.DecodeName(element.Name.LocalName));
            foreach (XAttribute attribute in element.Attributes())
            {
                info[attribute.Name.LocalName] = attribute.Value;
            }

            return info;
        }
    }

    /// <summary>
    /// Data of the ElementSaving event: a handler may cancel saving the element (and what it holds).
    /// </summary>
    public class LayoutElementSavingEventArgs : CancelEventArgs
    {
        public LayoutElementSavingEventArgs(FrameworkElement element, SerializationInfo info)
        {
            this.Element = element;
            this.Info = info;
        }

        public FrameworkElement Element { get; private set; }

        public SerializationInfo Info { get; private set; }
    }

    /// <summary>
    /// Data of the ElementLoading event: a handler may cancel loading the element (and what it holds),
    /// or give the element to load the saved state into.
    /// </summary>
    public class LayoutElementLoadingEventArgs : CancelEventArgs
    {
        public LayoutElementLoadingEventArgs(FrameworkElement element, SerializationInfo info)
        {
            this.Element = element;
            this.Info = info;
        }

        public FrameworkElement Element { get; set; }

        public SerializationInfo Info { get; private set; }
    }

    /// <summary>
    /// Data of the ElementSaved and ElementLoaded events.
    /// </summary>
    public class LayoutElementSerializationEventArgs : EventArgs
    {
        public LayoutElementSerializationEventArgs(FrameworkElement element, SerializationInfo info)
        {
            this.Element = element;
            this.Info = info;
        }

        public FrameworkElement Element { get; private set; }

        public SerializationInfo Info { get; private set; }
    }
}
