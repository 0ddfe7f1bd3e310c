// Stands in for the ORM's enhancement contract (Telerik.OpenAccess.SPI, .RT, IObjectId): the types that the
// enhanced entity classes of part 085 implement, call and register with. This stand-in attaches no state
// manager to an object, so the classes keep their values in their own fields; the registry keeps, for each
// registered class, its persistent fields and its key field, which the model uses to find the key.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess
{
    /// <summary>Identity of a persistent object.</summary>
    public interface IObjectId
    {
    }
}

namespace Telerik.OpenAccess.SPI
{
    /// <summary>The persistence manager that an attached state manager belongs to.</summary>
    public interface IPersistenceManager
    {
    }
}

namespace Telerik.OpenAccess.SPI.dataobjects
{
    /// <summary>Marks a class enhanced for the ORM.</summary>
    public interface PersistenceCapable
    {
        IObjectId OpenAccessEnhancedGetObjectId();
    }

    /// <summary>
    /// The calls an enhanced class makes on its attached state manager. The stand-in attaches none, so nothing
    /// here is implemented; the members are those the entity classes call.
    /// </summary>
    public interface StateManager
    {
        bool isPersistent(PersistenceCapable pc);
        bool isTransactional(PersistenceCapable pc);
        bool isNew(PersistenceCapable pc);
        bool isDirty(PersistenceCapable pc, string fieldName);
        bool isDeleted(PersistenceCapable pc);
        bool isLoaded(PersistenceCapable pc, int field);
        void makeDirty(PersistenceCapable pc, string fieldName);
        void makeDirtyField(PersistenceCapable pc, int field);
        void preSerialize(PersistenceCapable pc);
        IPersistenceManager GetPersistenceManager(PersistenceCapable pc);
        IObjectId getObjectId(PersistenceCapable pc);
        StateManager replacingStateManager(PersistenceCapable pc, StateManager sm);
        short replacingFlags(PersistenceCapable pc);

        bool getBooleanField(PersistenceCapable pc, int field, bool currentValue);
        Guid getGuidField(PersistenceCapable pc, int field, Guid currentValue);
        int getIntField(PersistenceCapable pc, int field, int currentValue);
        short getShortField(PersistenceCapable pc, int field, short currentValue);
        string getStringField(PersistenceCapable pc, int field, string currentValue);
        object getObjectField(PersistenceCapable pc, int field, object currentValue);

        void setBooleanField(PersistenceCapable pc, int field, bool currentValue, bool newValue);
        void setGuidField(PersistenceCapable pc, int field, Guid currentValue, Guid newValue);
        void setIntField(PersistenceCapable pc, int field, int currentValue, int newValue);
        void setShortField(PersistenceCapable pc, int field, short currentValue, short newValue);
        void setStringField(PersistenceCapable pc, int field, string currentValue, string newValue);
        void setObjectField(PersistenceCapable pc, int field, object currentValue, object newValue);

        bool replacingBooleanField(PersistenceCapable pc, int field);
        Guid replacingGuidField(PersistenceCapable pc, int field);
        int replacingIntField(PersistenceCapable pc, int field);
        short replacingShortField(PersistenceCapable pc, int field);
        string replacingStringField(PersistenceCapable pc, int field);
        object replacingObjectField(PersistenceCapable pc, int field);

        void providedBooleanField(PersistenceCapable pc, int field, bool currentValue);
        void providedGuidField(PersistenceCapable pc, int field, Guid currentValue);
        void providedIntField(PersistenceCapable pc, int field, int currentValue);
        void providedShortField(PersistenceCapable pc, int field, short currentValue);
        void providedStringField(PersistenceCapable pc, int field, string currentValue);
        void providedObjectField(PersistenceCapable pc, int field, object currentValue);
    }
}

namespace Telerik.OpenAccess.RT.OID
{
    /// <summary>Identity made of one Guid key.</summary>
    public class GuidIdentity : IObjectId
    {
        private readonly Type type;
        private readonly Guid key;

        public GuidIdentity(Type type, Guid key)
        {
            this.type = type;
            this.key = key;
        }

        public GuidIdentity(Type type, string key)
            : this(type, new Guid(key))
        {
        }

        public Guid getKey()
        {
            return this.key;
        }

        public override bool Equals(object obj)
        {
            GuidIdentity other = obj as GuidIdentity;
            return other != null && other.type == this.type && other.key == this.key;
        }

        public override int GetHashCode()
        {
            return this.key.GetHashCode();
        }
    }
}

namespace Telerik.OpenAccess.RT
{
    /// <summary>Keeps what each enhanced class registers from its static constructor.</summary>
    public static class PersistentClassesRegistry
    {
        /// <summary>One persistent field of a registered class.</summary>
        public class RegistryFieldInfo
        {
            public RegistryFieldInfo(FieldInfo field, bool isPrimaryKey, bool isPlainValue, bool flag, object extra)
            {
                this.Field = field;
                this.IsPrimaryKey = isPrimaryKey;
            }

            public FieldInfo Field { get; private set; }

            public bool IsPrimaryKey { get; private set; }
        }

        private static readonly Dictionary<Type, RegistryFieldInfo[]> fields = new Dictionary<Type, RegistryFieldInfo[]>();

        public static void RegisterType(Type type, Type objectIdType, RegistryFieldInfo[] fieldInfos, Type persistentBaseType, Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable prototype)
        {
            lock (fields)
            {
                fields[type] = fieldInfos;
            }
        }

        /// <summary>The name of the key field the class registered, or null for a class that registered none.</summary>
        internal static string GetKeyFieldName(Type type)
        {
            // Running the class constructor registers the class.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            lock (fields)
            {
                for (Type t = type; t != null; t = t.BaseType)
                {
                    RegistryFieldInfo[] infos;
                    if (fields.TryGetValue(t, out infos))
                    {
                        foreach (RegistryFieldInfo info in infos)
                        {
                            if (info.IsPrimaryKey && info.Field != null)
                            {
                                return info.Field.Name;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
