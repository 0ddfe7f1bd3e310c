/*
 * Maps an e-mail record to the OpenAccess persistence runtime: a Guid key, an address string and a
 * reference to a NotificationSettingsDB. The public properties call static accessors that, while a
 * state manager is attached, route reads and writes through it by field number (0 address, 1 key,
 * 2 settings), so the runtime can load values on demand and track changes. With no state manager
 * attached, the accessors read and write the private fields directly. The static constructor
 * registers the type, its three field slots and a GuidIdentity key type with the runtime. The
 * runtime later creates instances through NewInstance, attaches a state manager, and moves values
 * in and out with the Replace and Provide methods.
 */
using System;
using Telerik.OpenAccess;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
public class EmailDB : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
{
    /// <summary>
    /// Key value. It is read directly by its getter and copied in from an object id by
    /// OpenAccessEnhancedCopyKeyFieldsFromObjectId.
    /// </summary>
    private Guid iD;
    private String emailAddress;
    private NotificationSettingsDB notificationSettingsDB;
    /// <summary>
    /// Added to every local field number. It is static readonly and never assigned here, so it
    /// stays 0 and the slots are exactly 0, 1 and 2.
    /// </summary>
    private static readonly int OpenAccessEnhancedInheritedFieldCount;
    /// <summary>
    /// NonSerialized, so a serialized copy carries neither the state manager nor the flags and
    /// reads its fields directly.
    /// </summary>
    [System.NonSerialized]
    protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;
    [System.NonSerialized]
    protected short OpenAccessEnhancedFlags;
    /// <summary>
    /// Assigned 3 in the static constructor and used there to size the field-info array.
    /// </summary>
    private static readonly int OpenAccessEnhancedSlotCount;

    /// <summary>
    /// Reads bypass the state manager entirely. Writes go through it when one is attached, so the
    /// change is recorded for commit.
    /// </summary>
    public virtual Guid ID
    {
      get
      {
        return OpenAccessEnhancedGetiD(this);
      }
      set
      {
        OpenAccessEnhancedSetiD(this, value);
      }
    }

    public virtual String EmailAddress
    {
      get
      {
        return OpenAccessEnhancedGetemailAddress(this);
      }
      set
      {
        OpenAccessEnhancedSetemailAddress(this, value);
      }
    }

    /// <summary>
    /// Unlike the address, this reference is routed through the state manager whenever one is
    /// attached, regardless of the flags value.
    /// </summary>
    public virtual NotificationSettingsDB NotificationSettingsDB
    {
      get
      {
        return OpenAccessEnhancedGetnotificationSettingsDB(this);
      }
      set
      {
        OpenAccessEnhancedSetnotificationSettingsDB(this, value);
      }
    }

    public EmailDB()
    {
    }

    /// <summary>
    /// Determines whether this instance is persistent (the instance is managed by the current PersistenceManager).
    /// </summary>
    /// <returns>True if the instance is persistent. False otherwise.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public bool OpenAccessEnhancedIsPersistent()
    {
      // Each status query below returns false, or null for the two lookups, while no state manager
      // is attached. A new, unattached object therefore reports not persistent, not new and not
      // dirty.
      if (OpenAccessEnhancedStateManager == null)
        return false;
      return OpenAccessEnhancedStateManager.isPersistent(this);
    }

    /// <summary>
    /// Determines whether this instance is transactional (the instance is managed by the current transaction).
    /// </summary>
    /// <returns>True if the instance is transactional. False otherwise.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public bool OpenAccessEnhancedIsTransactional()
    {
      if (OpenAccessEnhancedStateManager == null)
        return false;
      return OpenAccessEnhancedStateManager.isTransactional(this);
    }

    /// <summary>
    /// Determines whether this instance is new (the instance is not yet stored).
    /// </summary>
    /// <returns>True if the instance is new. False otherwise.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public bool OpenAccessEnhancedIsNew()
    {
      if (OpenAccessEnhancedStateManager == null)
        return false;
      return OpenAccessEnhancedStateManager.isNew(this);
    }

    /// <summary>
    /// Determines whether a field is modified and needs to be stored during commit.
    /// </summary>
    /// <param name="fieldName">The field name.</param>
    /// <returns>True if the field is modified. False otherwise.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public bool OpenAccessEnhancedIsDirty(System.String fieldName)
    {
      if (OpenAccessEnhancedStateManager == null)
        return false;
      return OpenAccessEnhancedStateManager.isDirty(this, fieldName);
    }

    /// <summary>
    /// Determines whether this instance is deleted (it has been (made) persistent and deleted, but the transaction is not committed yet).
    /// </summary>
    /// <returns>True if the instance is deleted. False otherwise.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public bool OpenAccessEnhancedIsDeleted()
    {
      if (OpenAccessEnhancedStateManager == null)
        return false;
      return OpenAccessEnhancedStateManager.isDeleted(this);
    }

    /// <summary>
    /// Marks a field of this persistent instance dirty.
    /// </summary>
    /// <param name="fieldName">The field name.</param>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public void OpenAccessEnhancedMakeDirty(System.String fieldName)
    {
      // Without a state manager this does nothing, so marking a field of an unattached object has
      // no effect.
      if (OpenAccessEnhancedStateManager == null)
        return;
      OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
    }

    #region persistence manager interception

    /// <summary>
    /// Gets the PersistenceManager for this persistent instance.
    /// </summary>
    /// <returns>The PersistenceManager for this persistent instance.</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
    {
      if (OpenAccessEnhancedStateManager == null)
        return null;
      return OpenAccessEnhancedStateManager.GetPersistenceManager(this);
    }

    /// <summary>
    /// Gets the unique object id of this instance, it uniquely identifies an object inside a database.
    /// </summary>
    /// <returns>the unique object id of this instance</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public Telerik.OpenAccess.IObjectId OpenAccessEnhancedGetObjectId()
    {
      if (OpenAccessEnhancedStateManager == null)
        return null;
      return OpenAccessEnhancedStateManager.getObjectId(this);
    }
    #endregion

    #region field interception methods
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static String OpenAccessEnhancedGetemailAddress(EmailDB instance)
    {
      // A positive flags value means the field may not be loaded yet. Zero or a negative value
      // skips the state manager and returns the cached field.
      if (instance.OpenAccessEnhancedFlags > 0)
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
        if (sm != null)
        {
          int fieldNo = 0 + OpenAccessEnhancedInheritedFieldCount;
          // When field 0 is not yet loaded, the value comes from the state manager, which receives
          // the current cached value as a fallback argument. Once loaded, later reads return the
          // private field directly.
          if (!sm.isLoaded(instance, fieldNo))
            return sm.getStringField(instance, fieldNo, instance.emailAddress);
        }
      }
      return instance.emailAddress;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static void OpenAccessEnhancedSetemailAddress(EmailDB instance, String value)
    {
      // This test is != 0, whereas the getter tests > 0. With a negative flags value, writes still
      // go through the state manager while reads use the field.
      if (instance.OpenAccessEnhancedFlags != 0)
      {
        Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
        if (sm != null)
        {
          // The manager receives both the old and new value and is expected to store the new one
          // itself; the early return keeps this method from also writing the field.
          sm.setStringField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.emailAddress, value);
          return;
        }
      }
      instance.emailAddress = value;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static Guid OpenAccessEnhancedGetiD(EmailDB instance)
    {
        return instance.iD;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static void OpenAccessEnhancedSetiD(EmailDB instance, Guid value)
    {
      // No flags check here. Any attached state manager gets the key write as field 1 along with
      // the previous key.
      Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
      if (sm != null)
      {
        sm.setGuidField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.iD, value);
        return;
      }
      else
      {
        instance.iD = value;
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static NotificationSettingsDB OpenAccessEnhancedGetnotificationSettingsDB(EmailDB instance)
    {
      Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
      if (sm != null)
      {
        int fieldNo = 2 + OpenAccessEnhancedInheritedFieldCount;
        // Loads the reference through the state manager the first time it is read. The result is
        // cast, so the manager must supply a NotificationSettingsDB or null.
        if (!sm.isLoaded(instance, fieldNo))
          return ((NotificationSettingsDB)(sm.getObjectField(instance, fieldNo, instance.notificationSettingsDB)));
      }
      return instance.notificationSettingsDB;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static void OpenAccessEnhancedSetnotificationSettingsDB(EmailDB instance, NotificationSettingsDB value)
    {
      Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
      if (sm != null)
      {
        sm.setObjectField(instance, 2 + OpenAccessEnhancedInheritedFieldCount, instance.notificationSettingsDB, value);
        return;
      }
      else
      {
        instance.notificationSettingsDB = value;
      }
    }
    #endregion

    #region replacing methods

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
    {
      // When a manager is already attached, the current manager decides the replacement and its
      // return value is stored. Only an unattached object adopts sm directly.
      if (OpenAccessEnhancedStateManager != null)
        OpenAccessEnhancedStateManager = OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
      else
        OpenAccessEnhancedStateManager = sm;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedReplaceField(int index)
    {
      // Turns an absolute field number into a local slot. For example, with the inherited count at
      // 0, index 2 maps to case 2 and loads notificationSettingsDB from the state manager.
      switch (index - OpenAccessEnhancedInheritedFieldCount)
      {
        case 0: this.emailAddress = (String)OpenAccessEnhancedStateManager.replacingStringField(this, index); break;
        case 1: this.iD = (Guid)OpenAccessEnhancedStateManager.replacingGuidField(this, index); break;
        case 2: this.notificationSettingsDB = (NotificationSettingsDB)OpenAccessEnhancedStateManager.replacingObjectField(this, index); break;
        // Any index outside 0 to 2 after the subtraction throws, including negative numbers.
        default: throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
      }
    }
    #endregion

    #region provide methods

    /// <summary>
    /// Pushes the current private value of one field to the state manager. It dereferences the
    /// manager unconditionally, so a manager must be attached before it is called.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedProvideField(int index)
    {
      switch (index - OpenAccessEnhancedInheritedFieldCount)
      {
        case 0: OpenAccessEnhancedStateManager.providedStringField(this, index, this.emailAddress);break;
        case 1: OpenAccessEnhancedStateManager.providedGuidField(this, index, this.iD);break;
        case 2: OpenAccessEnhancedStateManager.providedObjectField(this, index, this.notificationSettingsDB);break;
        default: throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
      }
    }
    #endregion

    /// <summary>
    /// Does nothing when unattached, so serializing a detached object needs no runtime.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedPreSerialize()
    {
      if (OpenAccessEnhancedStateManager == null)
        return;
      OpenAccessEnhancedStateManager.preSerialize(this);
    }


    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedReplaceFlags()
    {
      if (OpenAccessEnhancedStateManager == null)
        return;
      // The flags come only from the state manager. This call must follow
      // OpenAccessEnhancedReplaceStateManager, since with no manager it returns early and leaves
      // the flags at 0.
      OpenAccessEnhancedFlags = OpenAccessEnhancedStateManager.replacingFlags(this);
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedReplaceFields(int[] fieldNumbers)
    {
      // Processes the numbers in array order, one slot each. An empty array does nothing, and a
      // null array throws NullReferenceException.
      for (int i = 0; i < fieldNumbers.Length; i++)
      {
        OpenAccessEnhancedReplaceField(fieldNumbers[i]);
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedProvideFields(int[] fieldNumbers)
    {
      for (int i = 0; i < fieldNumbers.Length; i++)
      {
        OpenAccessEnhancedProvideField(fieldNumbers[i]);
      }
    }
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] static EmailDB()
    {
      {
        // The slot order in fieldInfos must match the accessor numbering: 0 emailAddress, 1 iD, 2
        // notificationSettingsDB. The private fields are found by their exact names through
        // reflection, so renaming one leaves GetField returning null.
        OpenAccessEnhancedSlotCount = 3;
        Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] fieldInfos = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[OpenAccessEnhancedSlotCount];
        fieldInfos[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(EmailDB).GetField("emailAddress", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), false, true, false, null);
        fieldInfos[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(EmailDB).GetField("iD", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), true, false, false, null);
        fieldInfos[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(EmailDB).GetField("notificationSettingsDB", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), false, false, false, null);
        // A null base class and a GuidIdentity id type register EmailDB as a root type keyed by
        // one Guid. The new EmailDB() passed last is created while the type is being initialized.
        global::System.Type dcBaseClass = null;
        global::System.Type oidType = typeof(Telerik.OpenAccess.RT.OID.GuidIdentity);
        Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(EmailDB), oidType, fieldInfos, dcBaseClass, new EmailDB());
      }
    }
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public static int OpenAccessEnhancedGetManagedFieldCount()
    {
     // With the inherited count at 0 this returns 3, one per registered slot.
     return 3 + OpenAccessEnhancedInheritedFieldCount;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.IObjectId opencoid)
    {
      // Always throws. Object ids holding this key are built by
      // OpenAccessEnhancedNewObjectIdInstance instead.
      throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.IObjectId opencoid)
    {
      // The cast throws InvalidCastException for any other IObjectId type, and a null id throws
      // NullReferenceException on getKey.
      Telerik.OpenAccess.RT.OID.GuidIdentity oid = (Telerik.OpenAccess.RT.OID.GuidIdentity)opencoid;
      // Writes the field directly rather than through OpenAccessEnhancedSetiD, so restoring the
      // key is not routed to the state manager as a change.
      iD = oid.getKey();
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
    {
      // Builds the id from the current key. On an object whose key was never set, that is
      // Guid.Empty.
      return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(EmailDB), this.iD);
    }

    /// <summary>
    /// Passes the string straight to GuidIdentity; any parsing or validation happens there.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string id)
    {
      return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(EmailDB), id);
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId opencoid)
    {
      // Order matters here: attach the manager, then pull flags from it, then restore the key.
      // Reversing the first two would leave the flags at 0.
      EmailDB result = new EmailDB();
      result.OpenAccessEnhancedReplaceStateManager(sm);
      result.OpenAccessEnhancedReplaceFlags();
      result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(opencoid);
      return result;
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
    {
      // Same as the overload above but with no key copied, so iD stays Guid.Empty until it is set
      // or loaded.
      EmailDB result = new EmailDB();
      result.OpenAccessEnhancedReplaceStateManager(sm);
      result.OpenAccessEnhancedReplaceFlags();
      return result;
    }

}
}
