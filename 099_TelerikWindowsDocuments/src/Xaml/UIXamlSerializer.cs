using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Xaml
{
    /// <summary>
    /// Writes a UI container (inline or floating) as XAML and reads it back: the XAML is a content control of the
    /// container's size holding its UI element, so only the element and the size travel.
    /// </summary>
    public static class UIXamlSerializer
    {
        public static string SerializeInlineUIContainer(InlineUIContainer container)
        {
            return Serialize(container.UiElement, container.Width, container.Height);
        }

        public static string SerializeFloatingUIContainer(FloatingUIContainer container)
        {
            return Serialize(container.UiElement, container.Width, container.Height);
        }

        /// <summary>
        /// A container of the given kind (InlineUIContainer or FloatingUIContainer) from XAML written by this class.
        /// </summary>
        public static T Deserialize<T>(string xaml)
        {
            // Only what Serialize writes is read: the holder, its element and their dependency objects (children,
            // brushes, transforms), styles, setters and templates, strings, primitive values and null; any other type,
            // or a factory method, is refused before anything is made.
            using (System.Xaml.XamlXmlReader reader = new System.Xaml.XamlXmlReader(new StringReader(xaml), XamlReader.GetWpfSchemaContext()))
            {
                while (reader.Read())
                {
                    if ((reader.NodeType == System.Xaml.XamlNodeType.StartObject && reader.Type != System.Xaml.XamlLanguage.Null && !IsWrittenType(reader.Type.UnderlyingType))
                        || (reader.NodeType == System.Xaml.XamlNodeType.StartMember && (reader.Member == System.Xaml.XamlLanguage.FactoryMethod || reader.Member == System.Xaml.XamlLanguage.Arguments)))
                    {
                        throw new NotSupportedException("Only the types a UI container is written with are read from XAML: " + (reader.Type != null ? reader.Type.Name : reader.Member.Name));
                    }
                }
            }

            ContentControl holder = (ContentControl)XamlReader.Parse(xaml);
            UIElement element = holder.Content as UIElement;
            holder.Content = null;
            Size size = new Size(holder.Width, holder.Height);

            if (typeof(T) == typeof(InlineUIContainer))
            {
                return (T)(object)new InlineUIContainer(element, size);
            }

            if (typeof(T) == typeof(FloatingUIContainer))
            {
                return (T)(object)new FloatingUIContainer(element, size);
            }

            throw new NotSupportedException("Only UI containers are read from XAML: " + typeof(T).Name);
        }

        private static bool IsWrittenType(Type type)
        {
            return type != null && (typeof(DependencyObject).IsAssignableFrom(type) || typeof(Style).IsAssignableFrom(type) || typeof(SetterBase).IsAssignableFrom(type)
                || typeof(FrameworkTemplate).IsAssignableFrom(type) || type == typeof(string) || type.IsPrimitive);
        }

        private static string Serialize(UIElement element, double width, double height)
        {
            ContentControl holder = new ContentControl { Width = width, Height = height, Content = element };
            try
            {
                return XamlWriter.Save(holder);
            }
            finally
            {
                holder.Content = null;
            }
        }
    }
}
