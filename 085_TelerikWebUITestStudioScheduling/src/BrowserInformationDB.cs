/*
 * Holds one browser record (a GUID key, a version string, a short browser type code and a
 * reference to a MachineDB) as an object the OpenAccess runtime can persist. The public properties
 * route every read and write through static accessor pairs, which hand the value to an attached
 * StateManager when one is present and otherwise use the private field directly. Each persisted
 * field has a fixed slot number: browserType 0, iD 1, machineDB 2 and version 3. The accessors,
 * the ReplaceField/ProvideField switches and the static constructor's registration array must all
 * agree on these slots. The runtime attaches a manager and flags through NewInstance or
 * ReplaceStateManager/ReplaceFlags, then moves values in and out by slot.
 */
namespace Telerik.WebUITestStudio.Scheduling.Data {
    using System;
    using System.ComponentModel;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.SPI;
    using Telerik.OpenAccess.SPI.dataobjects;
    using Telerik.OpenAccess.RT;
    
    
    /// <summary>
    /// With no state manager attached, an instance acts as a plain transient holder of its four
    /// fields, and every status query reports it as not persistent.
    /// </summary>
    public class BrowserInformationDB : PersistenceCapable {
        
        /// <summary>
        /// Identity key, slot 1. Its getter reads it without any lazy loading, and
        /// CopyKeyFieldsFromObjectId fills it from a GuidIdentity.
        /// </summary>
        private System.Guid iD;
        private string version;
        private short browserType;
        /// <summary>
        /// Related machine, slot 2. It is fetched through the manager's getObjectField while the
        /// slot is not yet loaded.
        /// </summary>
        private MachineDB machineDB;
        /// <summary>
        /// Set to 4 in the static constructor, matching the number of persisted fields declared
        /// here.
        /// </summary>
        private static readonly int OpenAccessEnhancedSlotCount;
        
        /// <summary>
        /// Never assigned in this class, so it stays 0 and each absolute slot index equals the
        /// local slot number, which fits the null parent type given at registration.
        /// </summary>
        private static readonly int OpenAccessEnhancedInheritedFieldCount;
        
        /// <summary>
        /// Null while the object is transient. Every status query and accessor checks for that and
        /// falls back to the plain fields.
        /// </summary>
        [System.NonSerializedAttribute()]
        protected StateManager OpenAccessEnhancedStateManager;
        
        /// <summary>
        /// Copied from the manager by ReplaceFlags. The browserType and version getters consult the
        /// manager only when this is positive, while their setters do so whenever it is non-zero,
        /// so a negative value sends writes but not reads through the manager.
        /// </summary>
        [System.NonSerializedAttribute()]
        protected short OpenAccessEnhancedFlags;
        
        /// <summary>
        /// Each property only forwards to its static accessor, so all persistence handling for a
        /// field lives in that accessor pair.
        /// </summary>
        public virtual System.Guid ID {
            get {
                return OpenAccessEnhancedGetiD(this);
            }
            set {
                OpenAccessEnhancedSetiD(this, value);
            }
        }
        
        public virtual string Version {
            get {
                return OpenAccessEnhancedGetversion(this);
            }
            set {
                OpenAccessEnhancedSetversion(this, value);
            }
        }
        
        public virtual short BrowserType {
            get {
                return OpenAccessEnhancedGetbrowserType(this);
            }
            set {
                OpenAccessEnhancedSetbrowserType(this, value);
            }
        }
        
        public virtual MachineDB MachineDB {
            get {
                return OpenAccessEnhancedGetmachineDB(this);
            }
            set {
                OpenAccessEnhancedSetmachineDB(this, value);
            }
        }
        
        /// <summary>
        /// This and the status queries below return false, or null for the manager and id, when no
        /// manager is attached; otherwise the attached manager answers for this instance.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsPersistent() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return false;
            }
            return this.OpenAccessEnhancedStateManager.isPersistent(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsTransactional() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return false;
            }
            return this.OpenAccessEnhancedStateManager.isTransactional(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsNew() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return false;
            }
            return this.OpenAccessEnhancedStateManager.isNew(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDirty(string fieldName) {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return false;
            }
            return this.OpenAccessEnhancedStateManager.isDirty(this, fieldName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDeleted() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return false;
            }
            return this.OpenAccessEnhancedStateManager.isDeleted(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void OpenAccessEnhancedMakeDirty(string fieldName) {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return;
            }
            this.OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public IPersistenceManager OpenAccessEnhancedGetPersistenceManager() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return null;
            }
            return this.OpenAccessEnhancedStateManager.GetPersistenceManager(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public IObjectId OpenAccessEnhancedGetObjectId() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return null;
            }
            return this.OpenAccessEnhancedStateManager.getObjectId(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static short OpenAccessEnhancedGetbrowserType(BrowserInformationDB instance) {
            if ((instance.OpenAccessEnhancedFlags > 0)) {
                StateManager sm = instance.OpenAccessEnhancedStateManager;
                if ((sm != null)) {
                    int slotIndex = (((int)(0)) 
                                + OpenAccessEnhancedInheritedFieldCount);
                    if ((sm.isLoaded(instance, slotIndex) == false)) {
                        return sm.getShortField(instance, slotIndex, instance.browserType);
                    }
                }
            }
            return instance.browserType;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetbrowserType(BrowserInformationDB instance, short val) {
            if ((instance.OpenAccessEnhancedFlags != 0)) {
                StateManager sm = instance.OpenAccessEnhancedStateManager;
                if ((sm != null)) {
                    sm.setShortField(instance, ((int)(0) 
                                    + OpenAccessEnhancedInheritedFieldCount), instance.browserType, val);
                    return;
                }
            }
            instance.browserType = val;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static System.Guid OpenAccessEnhancedGetiD(BrowserInformationDB instance) {
            return instance.iD;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetiD(BrowserInformationDB instance, System.Guid val) {
            StateManager sm = instance.OpenAccessEnhancedStateManager;
            if ((sm != null)) {
                sm.setGuidField(instance, ((int)(1) 
                                + OpenAccessEnhancedInheritedFieldCount), instance.iD, val);
                return;
            }
            instance.iD = val;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static MachineDB OpenAccessEnhancedGetmachineDB(BrowserInformationDB instance) {
            StateManager sm = instance.OpenAccessEnhancedStateManager;
            if ((sm != null)) {
                int slotIndex = (((int)(2)) 
                            + OpenAccessEnhancedInheritedFieldCount);
                if ((sm.isLoaded(instance, slotIndex) == false)) {
                    return ((MachineDB)(sm.getObjectField(instance, slotIndex, instance.machineDB)));
                }
            }
            return instance.machineDB;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetmachineDB(BrowserInformationDB instance, MachineDB val) {
            StateManager sm = instance.OpenAccessEnhancedStateManager;
            if ((sm != null)) {
                sm.setObjectField(instance, ((int)(2) 
                                + OpenAccessEnhancedInheritedFieldCount), instance.machineDB, val);
                return;
            }
            instance.machineDB = val;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetversion(BrowserInformationDB instance) {
            if ((instance.OpenAccessEnhancedFlags > 0)) {
                StateManager sm = instance.OpenAccessEnhancedStateManager;
                if ((sm != null)) {
                    int slotIndex = (((int)(3)) 
                                + OpenAccessEnhancedInheritedFieldCount);
                    if ((sm.isLoaded(instance, slotIndex) == false)) {
                        return sm.getStringField(instance, slotIndex, instance.version);
                    }
                }
            }
            return instance.version;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetversion(BrowserInformationDB instance, string val) {
            if ((instance.OpenAccessEnhancedFlags != 0)) {
                StateManager sm = instance.OpenAccessEnhancedStateManager;
                if ((sm != null)) {
                    sm.setStringField(instance, ((int)(3) 
                                    + OpenAccessEnhancedInheritedFieldCount), instance.version, val);
                    return;
                }
            }
            instance.version = val;
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceStateManager(StateManager sm) {
            if ((this.OpenAccessEnhancedStateManager != null)) {
                this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
            }
            else {
                this.OpenAccessEnhancedStateManager = sm;
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceField(int index) {
            switch (index - OpenAccessEnhancedInheritedFieldCount) {
                case ((int)(0)):
                    this.browserType = this.OpenAccessEnhancedStateManager.replacingShortField(this, index);
                    return;
                case ((int)(1)):
                    this.iD = this.OpenAccessEnhancedStateManager.replacingGuidField(this, index);
                    return;
                case ((int)(2)):
                    this.machineDB = ((MachineDB)(this.OpenAccessEnhancedStateManager.replacingObjectField(this, index)));
                    return;
                case ((int)(3)):
                    this.version = this.OpenAccessEnhancedStateManager.replacingStringField(this, index);
                    return;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=" +
                            "-1)");
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideField(int index) {
            switch (index - OpenAccessEnhancedInheritedFieldCount) {
                case ((int)(0)):
                    this.OpenAccessEnhancedStateManager.providedShortField(this, index, this.browserType);
                    return;
                case ((int)(1)):
                    this.OpenAccessEnhancedStateManager.providedGuidField(this, index, this.iD);
                    return;
                case ((int)(2)):
                    this.OpenAccessEnhancedStateManager.providedObjectField(this, index, this.machineDB);
                    return;
                case ((int)(3)):
                    this.OpenAccessEnhancedStateManager.providedStringField(this, index, this.version);
                    return;
                default:
                    throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=" +
                            "-1)");
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedPreSerialize() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return;
            }
            this.OpenAccessEnhancedStateManager.preSerialize(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFlags() {
            if ((this.OpenAccessEnhancedStateManager == null)) {
                return;
            }
            this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.replacingFlags(this);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFields(int[] fields) {
            for (int i = 0; (i < fields.Length); i = (i + 1)) {
                this.OpenAccessEnhancedReplaceField(fields[i]);
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideFields(int[] fields) {
            for (int i = 0; (i < fields.Length); i = (i + 1)) {
                this.OpenAccessEnhancedProvideField(fields[i]);
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        static BrowserInformationDB() {
            OpenAccessEnhancedSlotCount = 4;
            PersistentClassesRegistry.RegistryFieldInfo[] fieldInfos = new PersistentClassesRegistry.RegistryFieldInfo[4];
            fieldInfos[0] = new PersistentClassesRegistry.RegistryFieldInfo(typeof(BrowserInformationDB).GetField("browserType", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)), false, true, false, null);
            fieldInfos[1] = new PersistentClassesRegistry.RegistryFieldInfo(typeof(BrowserInformationDB).GetField("iD", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)), true, false, false, null);
            fieldInfos[2] = new PersistentClassesRegistry.RegistryFieldInfo(typeof(BrowserInformationDB).GetField("machineDB", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)), false, false, false, null);
            fieldInfos[3] = new PersistentClassesRegistry.RegistryFieldInfo(typeof(BrowserInformationDB).GetField("version", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)), false, true, false, null);
            Type parent = null;
            Type idType = typeof(Telerik.OpenAccess.RT.OID.GuidIdentity);
            PersistentClassesRegistry.RegisterType(typeof(BrowserInformationDB), idType, fieldInfos, parent, new BrowserInformationDB());
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public static int OpenAccessEnhancedGetManagedFieldCount() {
            return (4 + OpenAccessEnhancedInheritedFieldCount);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(IObjectId objoid) {
            throw new MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(IObjectId objoid) {
            Telerik.OpenAccess.RT.OID.GuidIdentity oid = ((Telerik.OpenAccess.RT.OID.GuidIdentity)(objoid));
            this.iD = oid.getKey();
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual IObjectId OpenAccessEnhancedNewObjectIdInstance() {
            return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(BrowserInformationDB), this.iD);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual IObjectId OpenAccessEnhancedNewObjectIdInstance(string key) {
            return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(BrowserInformationDB), key);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm, IObjectId oid) {
            BrowserInformationDB result = new BrowserInformationDB();
            result.OpenAccessEnhancedReplaceStateManager(sm);
            result.OpenAccessEnhancedReplaceFlags();
            result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
            return result;
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm) {
            BrowserInformationDB result = new BrowserInformationDB();
            result.OpenAccessEnhancedReplaceStateManager(sm);
            result.OpenAccessEnhancedReplaceFlags();
            return result;
        }
    }
}
