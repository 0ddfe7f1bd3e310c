/*
 * Persists a project record (a Guid key, a location string, a server URI string and a list of
 * RunDB objects) through Telerik OpenAccess by implementing its PersistenceCapable contract. Each
 * public property forwards to a static getter or setter. When a StateManager is attached, that
 * getter or setter goes through it; when none is attached, it reads or writes the backing field
 * directly. The StateManager moves data the other way by calling ReplaceField and ProvideField
 * with absolute slot numbers that map back to the same four fields. The static constructor
 * registers the type, its fields and its Guid identity with PersistentClassesRegistry, and the
 * NewInstance overloads create fresh objects bound to a given state manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


#pragma warning disable 1591

namespace Telerik.WebUITestStudio.Scheduling.Data
{
    public partial class ProjectInfoDB : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
    {
        /// <summary>
        /// Key field, registered first in the static constructor and paired with GuidIdentity;
        /// CopyKeyFieldsFromObjectId writes it straight from an object id.
        /// </summary>
        private System.Guid iD;

        private string projectLocation;

        /// <summary>
        /// Starts as an empty List, so an instance with no state manager returns an empty
        /// collection from RunDBs rather than null.
        /// </summary>
        private IList<WebUITestStudio.Scheduling.Data.RunDB> runDBs = new List<RunDB>();

        private string schedulingServerUri;


        /// <summary>
        /// The key's getter reads the field directly without consulting the state manager. Its
        /// setter goes through setGuidField whenever a state manager is attached, whatever the
        /// flags are.
        /// </summary>
        public virtual System.Guid ID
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

        public virtual string ProjectLocation
        {
            get
            {
                return OpenAccessEnhancedGetprojectLocation(this);
            }
            set
            {
                OpenAccessEnhancedSetprojectLocation(this, value);
            }
        }

        /// <summary>
        /// There is no public setter; the whole list can only be replaced through the static
        /// OpenAccessEnhancedSetrunDBs.
        /// </summary>
        public virtual IList<WebUITestStudio.Scheduling.Data.RunDB> RunDBs
        {
            get
            {
                return OpenAccessEnhancedGetrunDBs(this);
            }
        }

        public virtual string SchedulingServerUri
        {
            get
            {
                return OpenAccessEnhancedGetschedulingServerUri(this);
            }
            set
            {
                OpenAccessEnhancedSetschedulingServerUri(this, value);
            }
        }

        /// <summary>
        /// The static constructor and both NewInstance overloads create instances through this
        /// parameterless constructor.
        /// </summary>
        public ProjectInfoDB()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsPersistent()
        {
            // Each state query in this group follows the same pattern: with no state manager
            // attached, the object counts as transient, so the answer is false (or null for the
            // methods returning references) and nothing is thrown.
            if (OpenAccessEnhancedStateManager == null)
                return false;
            return OpenAccessEnhancedStateManager.isPersistent(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsTransactional()
        {
            if (OpenAccessEnhancedStateManager == null)
                return false;
            return OpenAccessEnhancedStateManager.isTransactional(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsNew()
        {
            if (OpenAccessEnhancedStateManager == null)
                return false;
            return OpenAccessEnhancedStateManager.isNew(this);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDirty(string fieldName)
        {
            if (OpenAccessEnhancedStateManager == null)
                return false;
            return OpenAccessEnhancedStateManager.isDirty(this, fieldName);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OpenAccessEnhancedIsDeleted()
        {
            if (OpenAccessEnhancedStateManager == null)
                return false;
            return OpenAccessEnhancedStateManager.isDeleted(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OpenAccessEnhancedMakeDirty(string fieldName)
        {
            if (OpenAccessEnhancedStateManager == null)
                return;
            OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
        }

        /// <summary>
        /// Marks a field dirty by absolute slot number rather than by name, and takes the target
        /// instance explicitly.
        /// </summary>
        private void OpenAccessEnhancedMakeDirtyField(ProjectInfoDB instance, int slotNumber)
        {
            if (instance.OpenAccessEnhancedStateManager == null)
                return;
            instance.OpenAccessEnhancedStateManager.makeDirtyField(instance, slotNumber);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
        {
            if (OpenAccessEnhancedStateManager == null)
                return null;
            return OpenAccessEnhancedStateManager.GetPersistenceManager(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public Telerik.OpenAccess.IObjectId OpenAccessEnhancedGetObjectId()
        {
            if (OpenAccessEnhancedStateManager == null)
                return null;
            return OpenAccessEnhancedStateManager.getObjectId(this);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static System.Guid OpenAccessEnhancedGetiD(ProjectInfoDB instance)
        {
            return instance.iD;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetiD(ProjectInfoDB instance,System.Guid val)
        {
            // The state manager is read once into a local, so the null check and the call use the
            // same reference.
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                // The state manager receives both the current and the new value and takes over
                // storing it. The field itself is not written on this path; the assignment below
                // runs only for unmanaged instances.
                stateManager.setGuidField(instance, OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.iD, instance.iD, val);
                return;
            }
            instance.iD = val;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetprojectLocation(ProjectInfoDB instance)
        {
			// A flag value of zero, which is the default before ReplaceFlags runs, skips the state
			// manager and returns the field. Only a positive flag, an attached manager and an
			// unloaded slot together trigger getStringField, which receives the current field
			// value.
			if (instance.OpenAccessEnhancedFlags>0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
				if (stateManager != null)
				{
					// Slot numbers are absolute: the inherited field count plus the field's
					// FieldNumbers value. ReplaceField and ProvideField subtract the same count to
					// get back to the local position.
					int slot = OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.projectLocation;
					if (!stateManager.isLoaded(instance, slot))
                    {
						return stateManager.getStringField(instance, slot, instance.projectLocation);
                    }
                }
            }
            return instance.projectLocation;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetprojectLocation(ProjectInfoDB instance,string val)
        {
			// This setter tests for any nonzero flag, whereas the getter above requires a positive
			// one, so a negative flag value routes writes through the state manager but not reads.
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
				if (stateManager != null)
				{
                    stateManager.setStringField(instance, OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.projectLocation, instance.projectLocation, val);
                    return;
                }
            }
            instance.projectLocation = val;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IList<WebUITestStudio.Scheduling.Data.RunDB> OpenAccessEnhancedGetrunDBs(ProjectInfoDB instance)
        {
            // The list getter ignores the flags; it depends only on a state manager being attached
            // and the slot being unloaded.
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                int slot = OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.runDBs;
                if (!stateManager.isLoaded(instance, slot))
                {
                    // getObjectField returns object, so the result is cast back to the list type;
                    // a value of any other type throws InvalidCastException here.
                    return (System.Collections.Generic.IList<Telerik.WebUITestStudio.Scheduling.Data.RunDB>)stateManager.getObjectField(instance, slot, instance.runDBs);
                }
            }
            return instance.runDBs;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetrunDBs(ProjectInfoDB instance,IList<WebUITestStudio.Scheduling.Data.RunDB> val)
        {
            Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
            if (stateManager != null)
            {
                stateManager.setObjectField(instance, OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.runDBs, instance.runDBs, val);
                return;
            }
            instance.runDBs = val;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string OpenAccessEnhancedGetschedulingServerUri(ProjectInfoDB instance)
        {
			// Same rule as the location getter: flags must be positive, a manager attached and the
			// slot unloaded before getStringField is consulted.
			if (instance.OpenAccessEnhancedFlags>0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
				if (stateManager != null)
				{
					int slot = OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.schedulingServerUri;
					if (!stateManager.isLoaded(instance, slot))
                    {
						return stateManager.getStringField(instance, slot, instance.schedulingServerUri);
                    }
                }
            }
            return instance.schedulingServerUri;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void OpenAccessEnhancedSetschedulingServerUri(ProjectInfoDB instance,string val)
        {
			// Same rule as the location setter: any nonzero flag plus an attached manager hands
			// the write to setStringField instead of the field.
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager = instance.OpenAccessEnhancedStateManager;
				if (stateManager != null)
				{
                    stateManager.setStringField(instance, OpenAccessEnhancedInheritedFieldCount + (int)FieldNumbers.schedulingServerUri, instance.schedulingServerUri, val);
                    return;
                }
            }
            instance.schedulingServerUri = val;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
        {
            // If a manager is already attached, its replacingStateManager decides what the new
            // manager becomes; only a detached object adopts sm directly.
            if (OpenAccessEnhancedStateManager != null)
            {
                OpenAccessEnhancedStateManager = OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
            }
            else
            {
                OpenAccessEnhancedStateManager = sm;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceField(int index)
        {
			// Converts the absolute index back to a local field position. For example, with an
			// inherited count of 0, an index equal to FieldNumbers.runDBs selects the list case.
			// Each case pulls the value from the state manager and assigns the backing field
			// directly, bypassing the static setters that would hand the value back to the
			// manager.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
            case (int)FieldNumbers.iD: 
                this.iD = OpenAccessEnhancedStateManager.replacingGuidField(this, index);
                break;
            case (int)FieldNumbers.projectLocation: 
                this.projectLocation = OpenAccessEnhancedStateManager.replacingStringField(this, index);
                break;
            case (int)FieldNumbers.runDBs: 
                this.runDBs = (System.Collections.Generic.IList<Telerik.WebUITestStudio.Scheduling.Data.RunDB>)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
                break;
            case (int)FieldNumbers.schedulingServerUri: 
                this.schedulingServerUri = OpenAccessEnhancedStateManager.replacingStringField(this, index);
                break;
            // Any index outside the four local fields throws MemberAccessException. Both switch
            // methods dereference the state manager without the null check the query methods use.
            default: throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)"); 
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideField(int index)
        {
			// Mirror of ReplaceField: hands each field's current value to the state manager under
			// the same absolute index.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
            case (int)FieldNumbers.iD: 
                OpenAccessEnhancedStateManager.providedGuidField(this, index, this.iD);
                break;
            case (int)FieldNumbers.projectLocation: 
                OpenAccessEnhancedStateManager.providedStringField(this, index, this.projectLocation);
                break;
            case (int)FieldNumbers.runDBs: 
                OpenAccessEnhancedStateManager.providedObjectField(this, index, this.runDBs);
                break;
            case (int)FieldNumbers.schedulingServerUri: 
                OpenAccessEnhancedStateManager.providedStringField(this, index, this.schedulingServerUri);
                break;
            default: throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)"); 
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedPreSerialize()
        {
            // Without a state manager there is nothing to prepare, so the call returns quietly.
            if (OpenAccessEnhancedStateManager == null)
                return;
            OpenAccessEnhancedStateManager.preSerialize(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFlags()
        {
            if (OpenAccessEnhancedStateManager == null)
                return;
            // Refreshes the cached flag word that the string getters and setters test. Until this
            // runs the flags stay 0, and those accessors use the fields directly.
            OpenAccessEnhancedFlags = OpenAccessEnhancedStateManager.replacingFlags(this);
        }

        /// <summary>
        /// Marked NonSerialized, so a deserialized copy starts with flags of 0 and falls back to
        /// direct field access for the string properties.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        protected short OpenAccessEnhancedFlags;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedReplaceFields(int[] fieldNos)
        {
            // Indexes are processed in array order, and an empty array does nothing. The first
            // invalid index throws after earlier fields have already been replaced.
            for (int i = 0;i < fieldNos.Length; ++i)
                OpenAccessEnhancedReplaceField(fieldNos[i]);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OpenAccessEnhancedProvideFields(int[] fieldNos)
        {
            // Same ordering as ReplaceFields: earlier fields are already provided when an invalid
            // index throws.
            for (int i = 0;i < fieldNos.Length; ++i)
                OpenAccessEnhancedProvideField(fieldNos[i]);
        }

        private static readonly int OpenAccessEnhancedSlotCount;

        [EditorBrowsable(EditorBrowsableState.Never)]
        static ProjectInfoDB()
        {
        	// Four managed fields, matching the four registry entries below and the four cases in
        	// ReplaceField and ProvideField.
        	OpenAccessEnhancedSlotCount = 4;

        	// Each entry looks up a private instance field by its name through reflection, so
        	// renaming a backing field without updating these strings makes GetField return null.
        	Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] registryFieldInfo = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[]
        	{
        		new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB).GetField("iD", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), true, false, false, null), 
        		new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB).GetField("projectLocation", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), false, true, false, null), 
        		new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB).GetField("runDBs", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), false, false, false, null), 
        		new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB).GetField("schedulingServerUri", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic), false, true, false, null)
        	};
        	// No persistent base class, consistent with the inherited field count staying 0.
        	System.Type baseClass = null;
        	System.Type identityType = typeof(Telerik.OpenAccess.RT.OID.GuidIdentity);

        	// Passes the type, its GuidIdentity identity type, the field list, the absent base
        	// class and a fresh instance built with the parameterless constructor.
        	Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB), identityType, registryFieldInfo, baseClass, new global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB());
  
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int OpenAccessEnhancedGetManagedFieldCount()
        {
            // For this class the result is 4 + 0 = 4.
            return OpenAccessEnhancedSlotCount + OpenAccessEnhancedInheritedFieldCount;
        }

        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.IObjectId oid)
        {
            // Throws for any argument; only the reverse direction, from object id to key, is
            // implemented.
            throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
        }

        [EditorBrowsable(EditorBrowsableState.Never)] 
        public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.IObjectId oid) 
        {
        	// The cast throws InvalidCastException if oid is not a GuidIdentity. The key is
        	// assigned to iD directly, without going through the state manager.
        	Telerik.OpenAccess.RT.OID.GuidIdentity typedOid = (Telerik.OpenAccess.RT.OID.GuidIdentity)oid; 
        	this.iD = (System.Guid)typedOid.getKey(); 
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
        {
        	// Builds an identity from the key value currently held in iD.
        	return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB), this.iD);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string key)
        {
        	// Builds an identity from a string key; interpreting the string is left to
        	// GuidIdentity.
        	return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB), key);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId oid)
        {
            // Order matters here. The state manager must be attached before ReplaceFlags, which
            // otherwise returns early and leaves the flags at 0. The key is copied last, straight
            // into the field.
            Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB instance = new Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB();
            instance.OpenAccessEnhancedReplaceStateManager(sm);
            instance.OpenAccessEnhancedReplaceFlags();
            instance.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
            return instance;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
        {
            // Same sequence without an object id, so iD keeps its default value.
            Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB instance = new Telerik.WebUITestStudio.Scheduling.Data.ProjectInfoDB();
            instance.OpenAccessEnhancedReplaceStateManager(sm);
            instance.OpenAccessEnhancedReplaceFlags();
            return instance;
        }

        /// <summary>
        /// Marked NonSerialized, so a deserialized copy has no state manager, and every accessor
        /// then works on the fields alone.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;

        /// <summary>
        /// It is neither assigned in the static constructor nor given an initializer, so as a
        /// static readonly int it stays 0 and absolute slot numbers equal the FieldNumbers values.
        /// </summary>
        private static readonly int OpenAccessEnhancedInheritedFieldCount;
     }
}

#pragma warning restore 1591
