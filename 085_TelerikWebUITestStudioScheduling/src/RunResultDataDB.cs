/*
 * Maps a key/value string pair tied to a RunResultDB onto a persistence runtime through the
 * Telerik OpenAccess PersistenceCapable contract. Each public property forwards to a static
 * accessor. Once a StateManager is attached, the accessor routes reads and writes through it by
 * field number (iD 0, key 1, runResultDB 2, value 3) so the manager can load values and track
 * changes. Without a manager the private fields are used directly. The static constructor
 * registers those four fields in that same order, with GuidIdentity as the identity type. The
 * runtime builds instances through NewInstance and moves data through ReplaceField and
 * ProvideField.
 */
namespace Telerik.WebUITestStudio.Scheduling.Data
{
    using System;

    public class RunResultDataDB : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
    {
        /// <summary>
        /// Persistent reads and writes reach these backing fields through the static accessors
        /// below, and the runtime fills them through OpenAccessEnhancedReplaceField.
        /// </summary>
        private Guid iD;
        private string key;
        private string value;

        /// <summary>
        /// Reads go straight to the field with no load step; writes are reported to the state
        /// manager as field 0 when one is attached.
        /// </summary>
        public virtual Guid ID
        {
            get
            {
                return RunResultDataDB.OpenAccessEnhancedGetiD(this);
            }

            set
            {
                RunResultDataDB.OpenAccessEnhancedSetiD(this, value);
            }
        }

        /// <summary>
        /// Both directions go through the accessors for field 1, so an unloaded value can be
        /// fetched on read and a change passed to the manager on write.
        /// </summary>
        public virtual string Key
        {
            get
            {
                return RunResultDataDB.OpenAccessEnhancedGetkey(this);
            }

            set
            {
                RunResultDataDB.OpenAccessEnhancedSetkey(this, value);
            }
        }

        /// <summary>
        /// Reference to the owning run result, field number 2; the static constructor registers it
        /// and the state manager handles it as an object field.
        /// </summary>
        private RunResultDB runResultDB;

        /// <summary>
        /// Unlike Key and Value, the getter asks the manager for an unloaded value whenever one is
        /// attached, whatever the flags are.
        /// </summary>
        public virtual RunResultDB RunResultDB
        {
            get
            {
                return RunResultDataDB.OpenAccessEnhancedGetrunResultDB(this);
            }

            set
            {
                RunResultDataDB.OpenAccessEnhancedSetrunResultDB(this, value);
            }
        }

        /// <summary>
        /// Field 3, with the same flag-gated read and write rules as Key.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return RunResultDataDB.OpenAccessEnhancedGetvalue(this);
            }

            set
            {
                RunResultDataDB.OpenAccessEnhancedSetvalue(this, value);
            }
        }

        #region OpenAccessEnhanced code

        /// <summary>
        /// Never assigned in this class, so it stays 0 and each field number below equals its local
        /// slot, e.g. value is 3 + 0 = 3; every slot calculation adds it so all offsets stay
        /// consistent.
        /// </summary>
        private static readonly int OpenAccessEnhancedInheritedFieldCount;

        /// <summary>
        /// NonSerialized: a serialized and restored copy comes back with a null manager, so all
        /// accessors fall back to the plain fields and the status queries return false or null.
        /// </summary>
        [System.NonSerialized]
        protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;

        /// <summary>
        /// Set from the manager by OpenAccessEnhancedReplaceFlags; it stays 0 until then, which
        /// keeps the key and value accessors on the plain fields even with a manager attached.
        /// </summary>
        [System.NonSerialized]
        protected short OpenAccessEnhancedFlags;

        /// <summary>
        /// Set to 4 in the static constructor, matching the four registered fields.
        /// </summary>
        private static readonly int OpenAccessEnhancedSlotCount;

        #region Persistence Aware Property Wrappers ---

        /// <summary>
        /// Used by both NewInstance overloads and by the static constructor's registration; the new
        /// object is detached, with no manager and flags 0.
        /// </summary>
        public RunResultDataDB()
            : base()
        {
        }

        /// <summary>
        /// The status queries share one pattern: a detached object answers false, otherwise the
        /// attached StateManager decides for this instance.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsPersistent()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return false;
            }

            return this.OpenAccessEnhancedStateManager.isPersistent(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsTransactional()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return false;
            }

            return this.OpenAccessEnhancedStateManager.isTransactional(this);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsNew()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return false;
            }

            return this.OpenAccessEnhancedStateManager.isNew(this);
        }

        /// <summary>
        /// The name is passed to the manager unchanged; with no manager the answer is false for any
        /// name.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDirty(string name)
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return false;
            }

            return this.OpenAccessEnhancedStateManager.isDirty(this, name);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDeleted()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return false;
            }

            return this.OpenAccessEnhancedStateManager.isDeleted(this);
        }

        /// <summary>
        /// Has no effect on a detached object, so marking a change before a manager is attached is
        /// not recorded anywhere.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OpenAccessEnhancedMakeDirty(string name)
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return;
            }

            this.OpenAccessEnhancedStateManager.makeDirty(this, name);
        }

        /// <summary>
        /// Returns null for a detached object, so callers must check the result before using it.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return null;
            }

            return this.OpenAccessEnhancedStateManager.GetPersistenceManager(this);
        }

        /// <summary>
        /// Returns null for a detached object; otherwise the identity comes from the manager, not
        /// from OpenAccessEnhancedNewObjectIdInstance.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public Telerik.OpenAccess.IObjectId OpenAccessEnhancedGetObjectId()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return null;
            }

            return this.OpenAccessEnhancedStateManager.getObjectId(this);
        }

        /// <summary>
        /// Returns the field directly even when a manager is attached, unlike the key, value and
        /// runResultDB getters.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static System.Guid OpenAccessEnhancedGetiD(RunResultDataDB thisInstance)
        {
            return thisInstance.iD;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetiD(RunResultDataDB thisInstance, System.Guid newValue)
        {
            // The manager receives field number 0 with the old and the new Guid; with a manager
            // attached this method leaves the field itself unchanged and the manager decides the
            // stored value.
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                stateManager.setGuidField(thisInstance, 0 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount, thisInstance.iD, newValue);
            }
            else
            {
                thisInstance.iD = newValue;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetkey(RunResultDataDB thisInstance)
        {
            // The manager is consulted only when flags are positive, a manager exists and field 1
            // is not loaded; it gets the current local value and its answer is returned. Example:
            // a detached object whose key is "a" returns "a" straight from the field.
            if (thisInstance.OpenAccessEnhancedFlags > 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    int fieldNo = 1 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount;
                    if (!stateManager.isLoaded(thisInstance, fieldNo))
                    {
                        return stateManager.getStringField(thisInstance, fieldNo, thisInstance.key);
                    }
                }
            }

            return thisInstance.key;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetkey(RunResultDataDB thisInstance, string newValue)
        {
            // With nonzero flags and a manager, the change goes to the manager as field 1 with old
            // and new value; with flags 0 or no manager the field is written directly.
            if (thisInstance.OpenAccessEnhancedFlags != 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    stateManager.setStringField(thisInstance, 1 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount, thisInstance.key, newValue);
                }
                else
                {
                    thisInstance.key = newValue;
                }
            }
            else
            {
                thisInstance.key = newValue;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static RunResultDB OpenAccessEnhancedGetrunResultDB(RunResultDataDB thisInstance)
        {
            // Needs only an attached manager and an unloaded field 2; flags are not checked here.
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                int fieldNo = 2 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount;
                if (!stateManager.isLoaded(thisInstance, fieldNo))
                {
                    // The manager's object is cast to RunResultDB, so any other type throws
                    // InvalidCastException.
                    return (RunResultDB)stateManager.getObjectField(thisInstance, fieldNo, thisInstance.runResultDB);
                }
            }

            return thisInstance.runResultDB;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetrunResultDB(RunResultDataDB thisInstance, RunResultDB newValue)
        {
            // The manager receives field 2 with the old and new reference; when detached the
            // reference is stored directly.
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                stateManager.setObjectField(thisInstance, 2 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount, thisInstance.runResultDB, newValue);
            }
            else
            {
                thisInstance.runResultDB = newValue;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetvalue(RunResultDataDB thisInstance)
        {
            // Same rule as the key getter, for field 3: positive flags, a manager, and an unloaded
            // field before the manager is asked.
            if (thisInstance.OpenAccessEnhancedFlags > 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    int fieldNo = 3 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount;
                    if (!stateManager.isLoaded(thisInstance, fieldNo))
                    {
                        return stateManager.getStringField(thisInstance, fieldNo, thisInstance.value);
                    }
                }
            }

            return thisInstance.value;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetvalue(RunResultDataDB thisInstance, string newValue)
        {
            // Same rule as the key setter, for field 3: nonzero flags with a manager route the
            // change to the manager, otherwise the field is written.
            if (thisInstance.OpenAccessEnhancedFlags != 0)
            {
                Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = thisInstance.OpenAccessEnhancedStateManager;
                if (stateManager != null)
                {
                    stateManager.setStringField(thisInstance, 3 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount, thisInstance.value, newValue);
                }
                else
                {
                    thisInstance.value = newValue;
                }
            }
            else
            {
                thisInstance.value = newValue;
            }
        }

        #endregion

        #region PersistenceCapable implementation

        /// <summary>
        /// If a manager is already attached, that manager decides through replacingStateManager
        /// which manager is kept; only a detached object takes sm as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
        {
            if (this.OpenAccessEnhancedStateManager != null)
            {
                this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
            }
            else
            {
                this.OpenAccessEnhancedStateManager = sm;
            }
        }

        /// <summary>
        /// The manager calls this to push a value into a backing field; the index minus the
        /// inherited count picks the slot, e.g. index 2 stores the manager's object cast to
        /// RunResultDB. Indices outside 0 to 3 throw MemberAccessException, and a detached object
        /// throws NullReferenceException.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceField(int fieldIndex)
        {
            switch (fieldIndex - RunResultDataDB.OpenAccessEnhancedInheritedFieldCount)
            {
                case 0:
                    this.iD = this.OpenAccessEnhancedStateManager.replacingGuidField(this, fieldIndex);
                    break;
                case 1:
                    this.key = this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldIndex);
                    break;
                case 2:
                    this.runResultDB = (RunResultDB)this.OpenAccessEnhancedStateManager.replacingObjectField(this, fieldIndex);
                    break;
                case 3:
                    this.value = this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldIndex);
                    break;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
            }
        }

        /// <summary>
        /// Reverse of ReplaceField: hands the current value of the chosen slot to the manager,
        /// using the same slot mapping and the same exception for unknown indices.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideField(int fieldIndex)
        {
            switch (fieldIndex - RunResultDataDB.OpenAccessEnhancedInheritedFieldCount)
            {
                case 0:
                    this.OpenAccessEnhancedStateManager.providedGuidField(this, fieldIndex, this.iD);
                    break;
                case 1:
                    this.OpenAccessEnhancedStateManager.providedStringField(this, fieldIndex, this.key);
                    break;
                case 2:
                    this.OpenAccessEnhancedStateManager.providedObjectField(this, fieldIndex, this.runResultDB);
                    break;
                case 3:
                    this.OpenAccessEnhancedStateManager.providedStringField(this, fieldIndex, this.value);
                    break;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
            }
        }

        /// <summary>
        /// No-op when detached; otherwise the manager gets a chance to act before the object is
        /// serialized.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedPreSerialize()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return;
            }

            this.OpenAccessEnhancedStateManager.preSerialize(this);
        }

        /// <summary>
        /// Detached objects keep their current flags; otherwise the manager's value replaces them,
        /// which switches the key and value accessors between direct and managed access.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFlags()
        {
            if (this.OpenAccessEnhancedStateManager == null)
            {
                return;
            }

            this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.replacingFlags(this);
        }

        /// <summary>
        /// Applies indices in array order; an invalid index throws after earlier ones were already
        /// replaced, and a null array throws NullReferenceException.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFields(int[] fieldIndices)
        {
            for (int i = 0; i < fieldIndices.Length; i++)
            {
                this.OpenAccessEnhancedReplaceField(fieldIndices[i]);
            }
        }

        /// <summary>
        /// Same order and failure behaviour as OpenAccessEnhancedReplaceFields, in the provide
        /// direction.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideFields(int[] fieldIndices)
        {
            for (int i = 0; i < fieldIndices.Length; i++)
            {
                this.OpenAccessEnhancedProvideField(fieldIndices[i]);
            }
        }

        #endregion

        #region static constructor

        /// <summary>
        /// Runs once before the type is first used. Array positions must match the field numbers
        /// used by the accessors and both switches (0 iD, 1 key, 2 runResultDB, 3 value);
        /// reordering one without the others would route values to the wrong field.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        static RunResultDataDB()
        {
            OpenAccessEnhancedSlotCount = 4;
            Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] registryFieldInfo = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[4];
            // Each entry looks up a private instance field by name through reflection, so renaming
            // a backing field without updating its string makes GetField return null. The boolean
            // arguments differ only for iD (first true) and the two string fields (second true).
            registryFieldInfo[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(RunResultDataDB).GetField("iD", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), true, false, false, null);
            registryFieldInfo[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(RunResultDataDB).GetField("key", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
            registryFieldInfo[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(RunResultDataDB).GetField("runResultDB", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, false, false, null);
            registryFieldInfo[3] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(RunResultDataDB).GetField("value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
            // Registers the type with GuidIdentity as its identity class, the field table above,
            // and a fresh detached instance.
            Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(RunResultDataDB), typeof(Telerik.OpenAccess.RT.OID.GuidIdentity), registryFieldInfo, null, new RunResultDataDB());
        }

        #endregion

        #region implement IPersistenceCapableDataObject

        /// <summary>
        /// Yields 4 here, since the inherited count stays 0.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static int OpenAccessEnhancedGetManagedFieldCount()
        {
            return 4 + RunResultDataDB.OpenAccessEnhancedInheritedFieldCount;
        }

        /// <summary>
        /// Always throws; only the opposite direction, copying the key from a GuidIdentity, is
        /// implemented.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.IObjectId oid)
        {
            throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.IObjectId oid)
        {
            // Casts to GuidIdentity, so any other IObjectId type throws InvalidCastException; the
            // key is written straight to the field without notifying a manager.
            Telerik.OpenAccess.RT.OID.GuidIdentity oid_guidIdentity = (Telerik.OpenAccess.RT.OID.GuidIdentity)oid;
            this.iD = oid_guidIdentity.getKey();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
        {
            // Builds the identity from the current iD value, read directly from the field.
            return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(RunResultDataDB), this.iD);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string keyAsString)
        {
            // Parsing of keyAsString is left entirely to the GuidIdentity constructor.
            return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(RunResultDataDB), keyAsString);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId oid)
        {
            // Order matters: the manager is attached before ReplaceFlags, which returns early when
            // detached, and the key is copied last so the new object carries the Guid from oid.
            RunResultDataDB pc = new RunResultDataDB();
            pc.OpenAccessEnhancedReplaceStateManager(sm);
            pc.OpenAccessEnhancedReplaceFlags();
            pc.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
            return pc;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
        {
            // Same as the overload above but without copying a key, so iD keeps its default until
            // it is set.
            RunResultDataDB pc = new RunResultDataDB();
            pc.OpenAccessEnhancedReplaceStateManager(sm);
            pc.OpenAccessEnhancedReplaceFlags();
            return pc;
        }

        #endregion

        #endregion
    }
}
