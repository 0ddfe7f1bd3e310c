/*
 * Describes a named, typed property and registers it in a process-wide table keyed by name and
 * owner type. The Register and RegisterAttached overloads all go through ValidateAndRegister. It
 * checks the arguments and supplies default metadata when none is given, so every instance has
 * non-null DefaultMetadata. It then adds the property under a lock and rejects a second
 * registration for the same key.
 */
namespace Telerik.Windows.Base
{
    using System;
    using System.Collections.Generic;

    public sealed class RadDependencyProperty
    {
        /// <summary>
        /// Sentinel passed as OldValue on a property's first SetValue, telling it apart from a
        /// stored null.
        /// </summary>
        public static readonly object UnsetValue = new object();

        /// <summary>
        /// Shared across all owner types and keyed by GetHashCode, which combines Name and
        /// OwnerType.
        /// </summary>
        private static IDictionary<int, RadDependencyProperty> dependencyProperties = new Dictionary<int, RadDependencyProperty>();

        public RadPropertyMetadata DefaultMetadata { get; private set; }

        public bool IsAttached { get; private set; }

        public string Name { get; private set; }

        public Type OwnerType { get; private set; }

        public Type PropertyType { get; private set; }

        private RadDependencyProperty(string name, Type propertyType, Type ownerType, RadPropertyMetadata defaultMetadata, bool isAttached)
        {
            this.Name = name;
            this.PropertyType = propertyType;
            this.OwnerType = ownerType;
            this.IsAttached = isAttached;
            this.DefaultMetadata = defaultMetadata;
        }

        public static RadDependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return ValidateAndRegister(name, propertyType, ownerType, null, false);
        }

        public static RadDependencyProperty Register(string name, Type propertyType, Type ownerType, RadPropertyMetadata defaultMetadata)
        {
            return ValidateAndRegister(name, propertyType, ownerType, defaultMetadata, false);
        }

        public static RadDependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType)
        {
            return ValidateAndRegister(name, propertyType, ownerType, null, true);
        }

        public static RadDependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, RadPropertyMetadata defaultMetadata)
        {
            return ValidateAndRegister(name, propertyType, ownerType, defaultMetadata, true);
        }

        private static RadDependencyProperty ValidateAndRegister(string name, Type propertyType, Type ownerType, RadPropertyMetadata defaultMetadata, bool isAttached)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The argument 'name' is null or empty.");
            }

            if (propertyType == null)
            {
                throw new ArgumentNullException("propertyType");
            }

            if (ownerType == null)
            {
                throw new ArgumentNullException("ownerType");
            }

            RadPropertyMetadata metadata = null;

            // Without metadata, the default value is propertyType's default: a new instance of a
            // value type, null for a reference type. Any failure becomes InvalidOperationException.
            if (defaultMetadata == null)
            {
                try
                {
                    metadata = new RadPropertyMetadata(propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null);
                }
                catch
                {
                    throw new InvalidOperationException(string.Format("Cannot create default value of metadata from type {0}.", propertyType.FullName));
                }
            }
            else
            {
                metadata = defaultMetadata;
            }

            var property = new RadDependencyProperty(name, propertyType, ownerType, metadata, isAttached);

            bool lockTaken = false;
            try
            {
                // Locking the table's SyncRoot keeps concurrent static registrations from racing
                // on the duplicate check and the Add.
                System.Threading.Monitor.Enter(((System.Collections.ICollection)dependencyProperties).SyncRoot, ref lockTaken);

                // A second registration with the same name and owner throws. For example,
                // registering "Width" on the same type twice fails, whether the property is
                // attached or not.
                if (dependencyProperties.ContainsKey(property.GetHashCode()))
                {
                    throw new InvalidOperationException(
                        string.Format(
                        "DependencyProperty '{0}' could not be registered.  A property with the same name already exists for type '{1}'",
                        name,
                        ownerType.FullName));
                }
                dependencyProperties.Add(property.GetHashCode(), property);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(((System.Collections.ICollection)dependencyProperties).SyncRoot);
                }
            }

            return property;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override int GetHashCode()
        {
            // The XOR of the name and owner hashes is both the registry key and the dictionary
            // hash used in RadDependencyObject.
            return this.Name.GetHashCode() ^ this.OwnerType.GetHashCode();
        }
    }
}
