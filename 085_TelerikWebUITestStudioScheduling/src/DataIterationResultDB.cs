/*
 * Defines a persistent entity for Telerik OpenAccess. It holds a GUID key, an iteration string, a
 * child-result GUID and two references to TestResultDB. Each public property passes through a
 * static get/set pair that defers to the attached StateManager when one is present, and otherwise
 * reads or writes the private field directly. Fields are addressed by slot number plus
 * OpenAccessEnhancedInheritedFieldCount, in the order childTestResultDB 0, iD 1, iteration 2,
 * testResultDB 3, testResultDB1 4. That same order is shared by the accessors, the
 * ReplaceField/ProvideField switches and the registry array built in the static constructor. The
 * runtime creates instances through NewInstance, which attaches the state manager, then loads the
 * flags, then optionally copies the key.
 */
using System.ComponentModel;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.SPI.dataobjects;
using Telerik.OpenAccess;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
	public class DataIterationResultDB : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
		/// <summary>
		/// Slot 1; the only field copied to and from the GuidIdentity object id, and read without
		/// any state manager check.
		/// </summary>
		private System.Guid iD;
		private string iteration;
		private System.Guid childTestResultDB;
		/// <summary>
		/// Slots 3 and 4 hold two separate references of the same type; the accessors for both
		/// consult the state manager whenever one is attached, with no flags check.
		/// </summary>
		private TestResultDB testResultDB;
		private TestResultDB testResultDB1;

		/// <summary>
		/// Marked NonSerialized, so a binary-serialized copy arrives with no state manager, and
		/// every accessor on it falls back to plain field access.
		/// </summary>
		[System.NonSerialized]
		protected StateManager OpenAccessEnhancedStateManager;

		/// <summary>
		/// Loaded by OpenAccessEnhancedReplaceFlags. The childTestResultDB and iteration getters
		/// consult the manager only when this is above zero, while their setters do so for any
		/// non-zero value; a negative value therefore routes writes but not reads through the
		/// manager.
		/// </summary>
		[System.NonSerialized]
		protected short OpenAccessEnhancedFlags;

		/// <summary>
		/// The getter returns the raw field directly, but the setter goes through the state manager
		/// whenever one is attached.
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
		
		public virtual string Iteration
		{
			get
			{
				return OpenAccessEnhancedGetiteration(this);
			}
			set
			{
				OpenAccessEnhancedSetiteration(this, value);
			}
		}
		
		public virtual System.Guid ChildTestResultDB
		{
			get
			{
				return OpenAccessEnhancedGetchildTestResultDB(this);
			}
			set
			{
				OpenAccessEnhancedSetchildTestResultDB(this, value);
			}
		}
		
		public virtual TestResultDB TestResultDB
		{
			get
			{
				return OpenAccessEnhancedGettestResultDB(this);
			}
			set
			{
				OpenAccessEnhancedSettestResultDB(this, value);
			}
		}
		
		public virtual TestResultDB TestResultDB1
		{
			get
			{
				return OpenAccessEnhancedGettestResultDB1(this);
			}
			set
			{
				OpenAccessEnhancedSettestResultDB1(this, value);
			}
		}
	
		#region OpenAccess Enhanced API
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsPersistent()
		{
			// With no state manager the object counts as not persistent; the same null-means-false
			// rule holds for the other state queries below.
			return (this.OpenAccessEnhancedStateManager == null ? false : this.OpenAccessEnhancedStateManager.isPersistent(this));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsTransactional()
		{
			return (this.OpenAccessEnhancedStateManager == null ? false : this.OpenAccessEnhancedStateManager.isTransactional(this));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsNew()
		{
			return (this.OpenAccessEnhancedStateManager == null ? false : this.OpenAccessEnhancedStateManager.isNew(this));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDirty(System.String fieldName)
		{
			// fieldName is handed to the manager unchanged; no check here that it names one of the
			// five fields.
			return (this.OpenAccessEnhancedStateManager == null ? false : this.OpenAccessEnhancedStateManager.isDirty(this, fieldName));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDeleted()
		{
			return (this.OpenAccessEnhancedStateManager == null ? false : this.OpenAccessEnhancedStateManager.isDeleted(this));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OpenAccessEnhancedMakeDirty(System.String fieldName)
		{
			// Without a state manager there is nothing to record, so marking a field dirty is
			// silently skipped.
			if (this.OpenAccessEnhancedStateManager == null)
				return;
			this.OpenAccessEnhancedStateManager.makeDirty(this, fieldName);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
		{
			// Returns null for an object with no state manager rather than throwing.
			return (this.OpenAccessEnhancedStateManager == null ? null : this.OpenAccessEnhancedStateManager.GetPersistenceManager(this));
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IObjectId OpenAccessEnhancedGetObjectId()
		{
			return (this.OpenAccessEnhancedStateManager == null ? null : this.OpenAccessEnhancedStateManager.getObjectId(this));
		}
		
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGetchildTestResultDB(DataIterationResultDB _this)
		{
			// Flags of zero or below skip the manager and return the cached field.
			if (_this.OpenAccessEnhancedFlags > 0)
			{
				StateManager sm = _this.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// OpenAccessEnhancedInheritedFieldCount is never assigned and so stays 0,
					// making this slot 0 + 0 = 0.
					int index = 0 + OpenAccessEnhancedInheritedFieldCount;
					// Only an unloaded slot is fetched through the manager, which also receives
					// the current field value; a loaded slot falls through to the cached field.
					if (!sm.isLoaded(_this, index))
						return sm.getGuidField(_this, index, _this.childTestResultDB);
				}
			}
			return _this.childTestResultDB;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetchildTestResultDB(DataIterationResultDB _this, System.Guid val)
		{
			if (_this.OpenAccessEnhancedFlags != 0)
			{
				StateManager sm = _this.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// The manager gets both the old and the new value, and the method returns
					// without writing the field, leaving any update of it to the manager.
					sm.setGuidField(_this, 0 + OpenAccessEnhancedInheritedFieldCount, _this.childTestResultDB, val);
					return;
				}
			}
			_this.childTestResultDB = val;
		}
	
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGetiD(DataIterationResultDB _this)
		{
			// No lazy-load path: the key is read straight from the field even when a state manager
			// is attached.
			return _this.iD;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetiD(DataIterationResultDB _this, System.Guid val)
		{
			// Unlike the childTestResultDB and iteration setters, this one ignores the flags and
			// uses the manager whenever it exists.
			StateManager sm = _this.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				sm.setGuidField(_this, 1 + OpenAccessEnhancedInheritedFieldCount, _this.iD, val);
				return;
			}
			_this.iD = val;
		}
	
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetiteration(DataIterationResultDB _this)
		{
			if (_this.OpenAccessEnhancedFlags > 0)
			{
				StateManager sm = _this.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int index = 2 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(_this, index))
						return sm.getStringField(_this, index, _this.iteration);
				}
			}
			return _this.iteration;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetiteration(DataIterationResultDB _this, string val)
		{
			if (_this.OpenAccessEnhancedFlags != 0)
			{
				StateManager sm = _this.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setStringField(_this, 2 + OpenAccessEnhancedInheritedFieldCount, _this.iteration, val);
					return;
				}
			}
			_this.iteration = val;
		}
	
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGettestResultDB(DataIterationResultDB _this)
		{
			StateManager sm = _this.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				int index = 3 + OpenAccessEnhancedInheritedFieldCount;
				// The manager's result comes back as object and is cast to TestResultDB.
				if (!sm.isLoaded(_this, index))
					return (TestResultDB) sm.getObjectField(_this, index, _this.testResultDB);
			}
			return _this.testResultDB;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestResultDB(DataIterationResultDB _this, TestResultDB val)
		{
			StateManager sm = _this.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				sm.setObjectField(_this, 3 + OpenAccessEnhancedInheritedFieldCount, _this.testResultDB, val);
				return;
			}
			_this.testResultDB = val;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGettestResultDB1(DataIterationResultDB _this)
		{
			StateManager sm = _this.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				int index = 4 + OpenAccessEnhancedInheritedFieldCount;
				if (!sm.isLoaded(_this, index))
					return (TestResultDB) sm.getObjectField(_this, index, _this.testResultDB1);
			}
			return _this.testResultDB1;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestResultDB1(DataIterationResultDB _this, TestResultDB val)
		{
			StateManager sm = _this.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				sm.setObjectField(_this, 4 + OpenAccessEnhancedInheritedFieldCount, _this.testResultDB1, val);
				return;
			}
			_this.testResultDB1 = val;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceStateManager(StateManager sm)
		{
			// When a manager is already attached, it decides the replacement through
			// replacingStateManager; on first attach the new one is stored directly.
			if (this.OpenAccessEnhancedStateManager != null)
				this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
			else 
				this.OpenAccessEnhancedStateManager = sm;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceField(int index)
		{
			// The incoming absolute slot number is shifted back by the inherited count, so with a
			// count of 0 slot 3 maps to case 3 (testResultDB). Any number outside 0–4 throws
			// MemberAccessException.
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				// Values pulled from the manager are written to the raw fields rather than through
				// the setters, which would pass them back to the manager.
				case 0: this.childTestResultDB = this.OpenAccessEnhancedStateManager.replacingGuidField(this, index); break;
				case 1: this.iD = this.OpenAccessEnhancedStateManager.replacingGuidField(this, index); break;
				case 2: this.iteration = this.OpenAccessEnhancedStateManager.replacingStringField(this, index); break;
				case 3: this.testResultDB = (global::Telerik.WebUITestStudio.Scheduling.Data.TestResultDB) this.OpenAccessEnhancedStateManager.replacingObjectField(this, index); break;
				case 4: this.testResultDB1 = (global::Telerik.WebUITestStudio.Scheduling.Data.TestResultDB) this.OpenAccessEnhancedStateManager.replacingObjectField(this, index); break;
				default: throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
			}
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideField(int index)
		{
			// The reverse of OpenAccessEnhancedReplaceField: the current raw field value for the
			// slot is pushed to the manager, using the same case numbering.
			switch(index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0: this.OpenAccessEnhancedStateManager.providedGuidField(this, index, this.childTestResultDB); break;
				case 1: this.OpenAccessEnhancedStateManager.providedGuidField(this, index, this.iD); break;
				case 2: this.OpenAccessEnhancedStateManager.providedStringField(this, index, this.iteration); break;
				case 3: this.OpenAccessEnhancedStateManager.providedObjectField(this, index, this.testResultDB); break;
				case 4: this.OpenAccessEnhancedStateManager.providedObjectField(this, index, this.testResultDB1); break;
				default: throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
			}
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedPreSerialize()
		{
			// With no manager there is no state to prepare before serialization.
			if (this.OpenAccessEnhancedStateManager == null)
				return;
			this.OpenAccessEnhancedStateManager.preSerialize(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFlags()
		{
			if (this.OpenAccessEnhancedStateManager == null)
				return;
			// Without a manager the flags keep their current value.
			this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.replacingFlags(this);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFields(int[] index)
		{
			// Slots are replaced in array order; a null array throws before any field is touched.
			for (int i = 0; i < index.Length; i++)
				this.OpenAccessEnhancedReplaceField(index[i]);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideFields(int[] index)
		{
			for (int i = 0; i < index.Length; i++)
				this.OpenAccessEnhancedProvideField(index[i]);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static readonly int OpenAccessEnhancedInheritedFieldCount;

		[EditorBrowsable(EditorBrowsableState.Never)]
		static DataIterationResultDB()
		{
			// Matches the five persistent fields and the five switch cases.
			OpenAccessEnhancedSlotCount = 5;
			// Array positions must match the slot numbers in the switches: position 0 is
			// childTestResultDB, position 1 is iD, and so on.
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] fldInfo = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[5];
			fldInfo[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(DataIterationResultDB).GetField("childTestResultDB", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), false, true, false, null);
			fldInfo[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(DataIterationResultDB).GetField("iD", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), true, false, false, null);
			fldInfo[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(DataIterationResultDB).GetField("iteration", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), false, true, false, null);
			fldInfo[3] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(DataIterationResultDB).GetField("testResultDB", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), false, false, false, null);
			fldInfo[4] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(DataIterationResultDB).GetField("testResultDB1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), false, false, false, null);
			// No persistent base type is registered, so no slots come before this class's own
			// five.
			System.Type T_baseType = null;
			// Objects of this type are identified by a single GUID key, matching the iD handling
			// below.
			System.Type T_oidType = typeof(Telerik.OpenAccess.RT.OID.GuidIdentity);
			// Registers the type, its id class, its field table and a fresh instance the runtime
			// can use to create further objects.
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(DataIterationResultDB), T_oidType, fldInfo, T_baseType, new DataIterationResultDB());
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static readonly int OpenAccessEnhancedSlotCount;
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static System.Int32 OpenAccessEnhancedGetManagedFieldCount() { return 5 + OpenAccessEnhancedInheritedFieldCount; }
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.IObjectId oid)
		{
			// Always throws; key values are only ever read from an object id, never written into
			// one.
			throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.IObjectId oid)
		{
			// Any IObjectId other than GuidIdentity fails this cast with InvalidCastException.
			Telerik.OpenAccess.RT.OID.GuidIdentity oidT = (Telerik.OpenAccess.RT.OID.GuidIdentity)oid;
			// Writes the raw field, so setting the key does not go through the state manager.
			this.iD = oidT.getKey();
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
		{
			// Builds the id from the current iD value, which is Guid.Empty on an object whose key
			// was never set.
			return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB),  this.iD);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string key)
		{
			// Builds the id from a string form of the key; parsing the string is left to
			// GuidIdentity.
			return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(global::Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB),  key);
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId oid)
		{
			Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB result = new Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB();
			// The manager must be attached first, because OpenAccessEnhancedReplaceFlags returns
			// early without one and the flags would stay 0.
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			// The key is copied last, directly into iD, once the manager and flags are in place.
			result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
			return result;
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
		{
			// Same sequence without a key; iD stays Guid.Empty until set later.
			Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB result = new Telerik.WebUITestStudio.Scheduling.Data.DataIterationResultDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			return result;
		}
		#endregion
	}
}
