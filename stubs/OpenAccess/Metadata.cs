// Stands in for the ORM's model (Telerik.OpenAccess.Metadata): the persistent types, their members and
// associations, and the source a context takes its model from. The model file that part 085 names is not in
// the first commit, so XmlMetadataSource builds the model from the classes themselves: each class that a
// context's IQueryable<T> property names is persistent; its key is the field that the class registered as key,
// else its property "ID", else a hidden "row_id" column the stand-in fills; value properties become columns,
// properties of a persistent type become key columns, list properties become join tables. A class derived from
// another persistent class shares its base class's table, told apart by the "class_name" column.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.OpenAccess.Metadata
{
    /// <summary>The model: every persistent type of a context.</summary>
    public class MetadataContainer
    {
        private readonly List<MetaPersistentType> persistentTypes = new List<MetaPersistentType>();

        public IList<MetaPersistentType> PersistentTypes
        {
            get { return this.persistentTypes; }
        }

        internal MetaPersistentType Find(Type type)
        {
            return this.persistentTypes.FirstOrDefault(t => t.ClrType == type);
        }
    }

    /// <summary>One persistent class and the table it is kept in.</summary>
    public class MetaPersistentType
    {
        private readonly List<MetaMember> members = new List<MetaMember>();

        internal MetaPersistentType(Type type)
        {
            this.ClrType = type;
            this.Name = type.Name;
        }

        public string Name { get; private set; }

        /// <summary>When set, the schema update creates the table and adds the columns it lacks.</summary>
        public bool ShouldUpdateSchema { get; set; }

        public IList<MetaMember> Members
        {
            get { return this.members; }
        }

        internal Type ClrType { get; private set; }

        /// <summary>The type whose table this type shares: the topmost persistent base class, or itself.</summary>
        internal MetaPersistentType Root { get; set; }

        internal string TableName
        {
            get { return this.Root.Name; }
        }

        /// <summary>The key property, or null where the hidden row_id column holds the key.</summary>
        internal PropertyInfo KeyProperty { get; set; }

        internal string KeyColumn
        {
            get { return this.KeyProperty != null ? this.KeyProperty.Name : MetadataBuilder.HiddenKeyColumn; }
        }
    }

    /// <summary>One mapped property.</summary>
    public abstract class MetaMember
    {
        internal MetaMember(PropertyInfo property)
        {
            this.Property = property;
            this.Name = property.Name;
        }

        public string Name { get; private set; }

        internal PropertyInfo Property { get; private set; }
    }

    /// <summary>A property kept in a column of its own type.</summary>
    internal class MetaValueMember : MetaMember
    {
        internal MetaValueMember(PropertyInfo property, string sqlType)
            : base(property)
        {
            this.SqlType = sqlType;
        }

        internal string SqlType { get; private set; }
    }

    /// <summary>A property that refers to other persistent objects.</summary>
    public class MetaNavigationMember : MetaMember
    {
        internal MetaNavigationMember(PropertyInfo property, Type target, MetaAssociation association)
            : base(property)
        {
            this.Target = target;
            this.Association = association;
        }

        public MetaAssociation Association { get; private set; }

        internal Type Target { get; private set; }

        internal bool IsCollection
        {
            get { return this.Association is MetaJoinTableAssociation; }
        }
    }

    public abstract class MetaAssociation
    {
    }

    /// <summary>A reference kept as the key of the other object in a column of the owner's table.</summary>
    internal class MetaReferenceAssociation : MetaAssociation
    {
    }

    /// <summary>A list kept in a table of its own: owner key, item key and position.</summary>
    public class MetaJoinTableAssociation : MetaAssociation
    {
        internal MetaJoinTableAssociation(string tableName)
        {
            this.TableName = tableName;
        }

        /// <summary>When set, the schema update creates the join table.</summary>
        public bool ShouldUpdateSchema { get; set; }

        internal string TableName { get; private set; }
    }

    /// <summary>Where a context takes its model from.</summary>
    public abstract class MetadataSource
    {
        internal abstract MetadataContainer GetModel(Type contextType);
    }

    /// <summary>The model named by a model file in an assembly's resources.</summary>
    public class XmlMetadataSource : MetadataSource
    {
        private readonly string resourceName;

        private XmlMetadataSource(string resourceName)
        {
            this.resourceName = resourceName;
        }

        public static XmlMetadataSource FromAssemblyResource(string resourceName)
        {
            return new XmlMetadataSource(resourceName);
        }

        internal override MetadataContainer GetModel(Type contextType)
        {
            // The model file is not at hand: the model is built from the classes the context serves.
            return MetadataBuilder.Build(contextType);
        }
    }

    /// <summary>Builds a model by reflection over the classes a context's IQueryable&lt;T&gt; properties name.</summary>
    internal static class MetadataBuilder
    {
        internal const string HiddenKeyColumn = "row_id";
        internal const string ClassColumn = "class_name";

        private static readonly Dictionary<Type, string> sqlTypes = new Dictionary<Type, string>
        {
            { typeof(Guid), "uuid" },
            { typeof(string), "text" },
            { typeof(int), "integer" },
            { typeof(short), "smallint" },
            { typeof(long), "bigint" },
            { typeof(bool), "boolean" },
            { typeof(DateTime), "timestamp" },
            { typeof(double), "double precision" },
            { typeof(decimal), "numeric" },
        };

        internal static MetadataContainer Build(Type contextType)
        {
            MetadataContainer model = new MetadataContainer();
            foreach (PropertyInfo p in contextType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = p.PropertyType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IQueryable<>))
                {
                    model.PersistentTypes.Add(new MetaPersistentType(t.GetGenericArguments()[0]));
                }
            }

            HashSet<Type> persistent = new HashSet<Type>(model.PersistentTypes.Select(m => m.ClrType));
            foreach (MetaPersistentType meta in model.PersistentTypes)
            {
                Type root = meta.ClrType;
                while (root.BaseType != null && persistent.Contains(root.BaseType))
                {
                    root = root.BaseType;
                }
                meta.Root = model.Find(root);
            }

            foreach (MetaPersistentType meta in model.PersistentTypes)
            {
                PropertyInfo rootKey = FindKey(meta.Root.ClrType);
                meta.KeyProperty = rootKey == null ? null : meta.ClrType.GetProperty(rootKey.Name);
                foreach (PropertyInfo p in meta.ClrType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    Type t = p.PropertyType;
                    Type item = ListItemType(t);
                    if (item != null && persistent.Contains(item))
                    {
                        meta.Members.Add(new MetaNavigationMember(p, item,
                            new MetaJoinTableAssociation(p.DeclaringType.Name + "_" + p.Name)));
                    }
                    else if (persistent.Contains(t) && p.CanWrite)
                    {
                        meta.Members.Add(new MetaNavigationMember(p, t, new MetaReferenceAssociation()));
                    }
                    else if (p.CanWrite && SqlTypeOf(t) != null)
                    {
                        meta.Members.Add(new MetaValueMember(p, SqlTypeOf(t)));
                    }
                }
            }
            return model;
        }

        /// <summary>The SQL type of a column for a property type, or null for a type kept in no column.</summary>
        internal static string SqlTypeOf(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t.IsEnum)
            {
                t = Enum.GetUnderlyingType(t);
            }
            string sql;
            return sqlTypes.TryGetValue(t, out sql) ? sql : null;
        }

        private static Type ListItemType(Type t)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
            {
                return t.GetGenericArguments()[0];
            }
            return null;
        }

        private static PropertyInfo FindKey(Type type)
        {
            string keyField = Telerik.OpenAccess.RT.PersistentClassesRegistry.GetKeyFieldName(type);
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            if (keyField != null)
            {
                PropertyInfo byField = properties.FirstOrDefault(p => string.Equals(p.Name, keyField, StringComparison.OrdinalIgnoreCase));
                if (byField != null)
                {
                    return byField;
                }
            }
            return properties.FirstOrDefault(p => p.Name == "ID" && p.PropertyType == typeof(Guid) && p.CanWrite);
        }
    }
}
