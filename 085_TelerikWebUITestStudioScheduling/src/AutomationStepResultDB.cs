/*
 * Persists one step result of a test run through the OpenAccess runtime. Nine private fields are
 * exposed as virtual properties that route through static slot accessors. Each accessor checks the
 * instance's state manager and flags: when a manager is attached, it reads unloaded slots and
 * writes values through that manager; otherwise it uses the private field directly. The state
 * manager calls back into ReplaceField and ProvideField with absolute slot numbers to push values
 * into, or pull values out of, the fields. The static constructor registers the nine fields with
 * PersistentClassesRegistry in slot order with a Guid identity, and the NewInstance methods build
 * attached instances by setting the manager, then the flags, then the key.
 */
using System;

namespace Telerik.WebUITestStudio.Scheduling.Data
{
	/// <summary>
	/// Serializable lets .NET serialization copy the object, but the state manager and flags are
	/// NonSerialized, so a deserialized copy starts with no manager and flags 0, and every accessor
	/// then uses the plain fields. Each persisted field has a fixed slot number from 0 to 8. That
	/// number must agree across the field's accessor pair, both switch statements and its index in
	/// the static constructor's fieldList.
	/// </summary>
	[global::System.Serializable()]
	public class AutomationStepResultDB : global::Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
		#region DataMember

		/// The ID.
		private System.Guid iD;
		
		/// The StepDescription.
		private string stepDescription;
		
		/// The TestStepNumber.
		private int testStepNumber;
		
		/// The LogMessageOnError.
		private string logMessageOnError;
		
		/// The Order.
		private int order;
		
		/// The ResultType.
		private short resultType;
		
		/// The ExecutionExceptionXML.
		private string executionExceptionXML;
		
		/// The ExecutionExceptionType.
		private string executionExceptionType;
		
		/// The TestResultDB.
		private TestResultDB testResultDB;
		#endregion
		#region DataAccessors


		#region ID

		/// Gets ID.
		public virtual System.Guid ID
		{
			// The getter reads iD directly and never consults the state manager. The setter hands
			// the value to the manager whenever one is attached, whatever the flags.
			get { return OpenAccessEnhancedGetiD(this); }
			set { OpenAccessEnhancedSetiD(this, value); }
		}

		#endregion

		#region StepDescription

		/// Gets StepDescription.
		public virtual string StepDescription
		{
			// Like the other string, int and short properties, this goes through a static
			// accessor, so the state manager sees each read of an unloaded slot and each write,
			// including reads made through the property from inside the class.
			get { return OpenAccessEnhancedGetstepDescription(this); }
			set { OpenAccessEnhancedSetstepDescription(this, value); }
		}

		#endregion

		#region TestStepNumber

		/// Gets TestStepNumber.
		public virtual int TestStepNumber
		{
			get { return OpenAccessEnhancedGettestStepNumber(this); }
			set { OpenAccessEnhancedSettestStepNumber(this, value); }
		}

		#endregion

		#region LogMessageOnError

		/// Gets LogMessageOnError.
		public virtual string LogMessageOnError
		{
			get { return OpenAccessEnhancedGetlogMessageOnError(this); }
			set { OpenAccessEnhancedSetlogMessageOnError(this, value); }
		}

		#endregion

		#region Order

		/// Gets Order.
		public virtual int Order
		{
			get { return OpenAccessEnhancedGetorder(this); }
			set { OpenAccessEnhancedSetorder(this, value); }
		}

		#endregion

		#region ResultType

		/// Gets ResultType.
		public virtual short ResultType
		{
			// ResultType is kept as a short and passed through getShortField and setShortField.
			// The property adds no range check, so any short value is passed on as given.
			get { return OpenAccessEnhancedGetresultType(this); }
			set { OpenAccessEnhancedSetresultType(this, value); }
		}

		#endregion

		#region ExecutionExceptionXML

		/// Gets ExecutionExceptionXML.
		public virtual string ExecutionExceptionXML
		{
			get { return OpenAccessEnhancedGetexecutionExceptionXML(this); }
			set { OpenAccessEnhancedSetexecutionExceptionXML(this, value); }
		}

		#endregion

		#region ExecutionExceptionType

		/// Gets ExecutionExceptionType.
		public virtual string ExecutionExceptionType
		{
			get { return OpenAccessEnhancedGetexecutionExceptionType(this); }
			set { OpenAccessEnhancedSetexecutionExceptionType(this, value); }
		}

		#endregion

		#region TestResultDB

		/// Gets TestResultDB.
		public virtual TestResultDB TestResultDB
		{
			// The reference is read and written through the object-field calls whenever a manager
			// is attached, without the flags test that the scalar properties use. With no manager
			// it is a plain reference.
			get { return OpenAccessEnhancedGettestResultDB(this); }
			set { OpenAccessEnhancedSettestResultDB(this, value); }
		}

		#endregion
		#endregion

		/// <summary>
		/// Both NewInstance methods and the static constructor create instances with this
		/// constructor. It leaves every field at its default value and sets no TestResultDB.
		/// </summary>
		public AutomationStepResultDB()
		{
		}

		#region class OpenAccessPersistenceCapable_metadata

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsPersistent()
		{
			// With no state manager attached, this and the other state queries below return false,
			// or null for the two lookups, instead of throwing.
			if (this.OpenAccessEnhancedStateManager == null) return false;
			return this.OpenAccessEnhancedStateManager.isPersistent(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsTransactional()
		{
			if (this.OpenAccessEnhancedStateManager == null) return false;
			return this.OpenAccessEnhancedStateManager.isTransactional(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsNew()
		{
			if (this.OpenAccessEnhancedStateManager == null) return false;
			return this.OpenAccessEnhancedStateManager.isNew(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDirty(string fieldname)
		{
			// fieldname is passed to the manager unchanged, with no check here that it names one
			// of the nine fields.
			if (this.OpenAccessEnhancedStateManager == null) return false;
			return this.OpenAccessEnhancedStateManager.isDirty(this, fieldname);
		}
        
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDeleted()
		{
			if (this.OpenAccessEnhancedStateManager == null) return false;
			return this.OpenAccessEnhancedStateManager.isDeleted(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OpenAccessEnhancedMakeDirty(string fieldname)
		{
			// On an object with no manager, this is a silent no-op.
			if (this.OpenAccessEnhancedStateManager == null) return;
			this.OpenAccessEnhancedStateManager.makeDirty(this, fieldname);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public global::Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
		{
			if (this.OpenAccessEnhancedStateManager == null) return null;
			return this.OpenAccessEnhancedStateManager.GetPersistenceManager(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public global::Telerik.OpenAccess.IObjectId OpenAccessEnhancedGetObjectId()
		{
			// Returns null when no manager is attached; otherwise the manager supplies the
			// identity for this instance.
			if (this.OpenAccessEnhancedStateManager == null) return null;
			return this.OpenAccessEnhancedStateManager.getObjectId(this);
		}
		#endregion

		#region class OpenAccessPersistenceCapable_accessors

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetexecutionExceptionType(AutomationStepResultDB instance)
		{
			// Reads go through the manager only when all three hold: flags are positive, a manager
			// is attached, and the slot isn't loaded. In that case the manager's value is
			// returned, with the current field value passed along. In every other case the private
			// field is returned as is.
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// OpenAccessEnhancedInheritedFieldCount is never assigned, so it stays 0 and
					// this slot number is 0 + 0 = 0. For Order the same sum gives 4 + 0 = 4.
					int slotNumber = 0 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getStringField(instance, slotNumber, instance.executionExceptionType);
				}
			}
			return instance.executionExceptionType;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetexecutionExceptionType(AutomationStepResultDB instance, string value)
		{
			// Writes use the manager when flags hold any nonzero value and a manager is attached.
			// The old and new values go to setStringField, and the method returns without touching
			// the backing field. Only an object with no manager, or with flags 0, gets the field
			// assigned here.
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setStringField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.executionExceptionType, value);
					return;
				}
			}
			instance.executionExceptionType = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetexecutionExceptionXML(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// Slot numbers follow the alphabetical order of the field names:
					// executionExceptionType is 0, executionExceptionXML is 1, iD is 2, and so on
					// up to testStepNumber at 8. fieldList and both switch statements use this
					// same order.
					int slotNumber = 1 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getStringField(instance, slotNumber, instance.executionExceptionXML);
				}
			}
			return instance.executionExceptionXML;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetexecutionExceptionXML(AutomationStepResultDB instance, string value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setStringField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.executionExceptionXML, value);
					return;
				}
			}
			instance.executionExceptionXML = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGetiD(AutomationStepResultDB instance)
		{
			// No loaded-state check is made, so the result is whatever was last written to iD,
			// whether by the setter, ReplaceField or CopyKeyFieldsFromObjectId.
			return instance.iD;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetiD(AutomationStepResultDB instance, System.Guid value)
		{
			global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				// There is no flags test here: any attached manager receives the old and new Guid
				// for slot 2.
				sm.setGuidField(instance, 2 + OpenAccessEnhancedInheritedFieldCount, instance.iD, value);
				return;
			}
			instance.iD = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetlogMessageOnError(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int slotNumber = 3 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getStringField(instance, slotNumber, instance.logMessageOnError);
				}
			}
			return instance.logMessageOnError;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetlogMessageOnError(AutomationStepResultDB instance, string value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setStringField(instance, 3 + OpenAccessEnhancedInheritedFieldCount, instance.logMessageOnError, value);
					return;
				}
			}
			instance.logMessageOnError = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetorder(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int slotNumber = 4 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getIntField(instance, slotNumber, instance.order);
				}
			}
			return instance.order;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetorder(AutomationStepResultDB instance, int value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// For example, setting Order to 3 on an attached object with flags 1 calls
					// setIntField(this, 4, current order, 3) and leaves the order field unchanged
					// in this method.
					sm.setIntField(instance, 4 + OpenAccessEnhancedInheritedFieldCount, instance.order, value);
					return;
				}
			}
			instance.order = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static short OpenAccessEnhancedGetresultType(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					// resultType is slot 5, the short-typed one, so the short variants of the
					// manager calls are used for it.
					int slotNumber = 5 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getShortField(instance, slotNumber, instance.resultType);
				}
			}
			return instance.resultType;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetresultType(AutomationStepResultDB instance, short value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setShortField(instance, 5 + OpenAccessEnhancedInheritedFieldCount, instance.resultType, value);
					return;
				}
			}
			instance.resultType = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetstepDescription(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int slotNumber = 6 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getStringField(instance, slotNumber, instance.stepDescription);
				}
			}
			return instance.stepDescription;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetstepDescription(AutomationStepResultDB instance, string value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setStringField(instance, 6 + OpenAccessEnhancedInheritedFieldCount, instance.stepDescription, value);
					return;
				}
			}
			instance.stepDescription = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGettestResultDB(AutomationStepResultDB instance)
		{
			// There is no flags test: whenever a manager is attached and slot 7 isn't loaded, the
			// manager's object is cast to TestResultDB. A value of another type would make that
			// cast throw InvalidCastException.
			global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				int slotNumber = 7 + OpenAccessEnhancedInheritedFieldCount;
				if (!sm.isLoaded(instance, slotNumber))
					return (TestResultDB)sm.getObjectField(instance, slotNumber, instance.testResultDB);
			}
			return instance.testResultDB;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestResultDB(AutomationStepResultDB instance, TestResultDB value)
		{
			global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
			{
				// Slot 7 uses setObjectField with the old and new references. As with the scalar
				// setters, the backing field is assigned here only when no manager is attached.
				sm.setObjectField(instance, 7 + OpenAccessEnhancedInheritedFieldCount, instance.testResultDB, value);
				return;
			}
			instance.testResultDB = value;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGettestStepNumber(AutomationStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int slotNumber = 8 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, slotNumber))
						return sm.getIntField(instance, slotNumber, instance.testStepNumber);
				}
			}
			return instance.testStepNumber;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestStepNumber(AutomationStepResultDB instance, int value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					sm.setIntField(instance, 8 + OpenAccessEnhancedInheritedFieldCount, instance.testStepNumber, value);
					return;
				}
			}
			instance.testStepNumber = value;
		}
		#endregion
        

		#region OpenAccess Instance Access
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceStateManager(global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
		{
			// When a manager is already attached, it decides the replacement:
			// replacingStateManager receives this object and the proposed manager, and its return
			// value is stored. Only an object with no manager takes sm directly.
			if (this.OpenAccessEnhancedStateManager != null)
				this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
			else
				this.OpenAccessEnhancedStateManager = sm;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceField(int fieldNo)
		{
			// fieldNo is an absolute slot number, and subtracting the inherited count (0 here)
			// gives the local case. Each case pulls its slot's value from the state manager and
			// writes the private field directly, bypassing the accessors, so no call goes back to
			// the manager. A manager must be attached, because it is dereferenced without a null
			// check.
			switch (fieldNo - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:{
					this.executionExceptionType = (string)this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldNo);
					break;
				}
				case 1:{
					this.executionExceptionXML = (string)this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldNo);
					break;
				}
				case 2:{
					this.iD = (System.Guid)this.OpenAccessEnhancedStateManager.replacingGuidField(this, fieldNo);
					break;
				}
				case 3:{
					this.logMessageOnError = (string)this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldNo);
					break;
				}
				case 4:{
					this.order = (int)this.OpenAccessEnhancedStateManager.replacingIntField(this, fieldNo);
					break;
				}
				case 5:{
					this.resultType = (short)this.OpenAccessEnhancedStateManager.replacingShortField(this, fieldNo);
					break;
				}
				case 6:{
					this.stepDescription = (string)this.OpenAccessEnhancedStateManager.replacingStringField(this, fieldNo);
					break;
				}
				case 7:{
					this.testResultDB = (TestResultDB)this.OpenAccessEnhancedStateManager.replacingObjectField(this, fieldNo);
					break;
				}
				case 8:{
					this.testStepNumber = (int)this.OpenAccessEnhancedStateManager.replacingIntField(this, fieldNo);
					break;
				}
				// Any slot outside 0 to 8 throws MemberAccessException. For example, fieldNo 9
				// gives case 9 and lands here.
				default: throw new global::System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideField(int fieldNo)
		{
			// This is the reverse of ReplaceField: each case hands the current private field value
			// for its slot to the manager's matching provided call. The case numbers must match
			// ReplaceField, the accessors and fieldList, or the manager would receive another
			// field's value.
			switch (fieldNo - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:{
					this.OpenAccessEnhancedStateManager.providedStringField(this, fieldNo, this.executionExceptionType);
					break;
				}
				case 1:{
					this.OpenAccessEnhancedStateManager.providedStringField(this, fieldNo, this.executionExceptionXML);
					break;
				}
				case 2:{
					this.OpenAccessEnhancedStateManager.providedGuidField(this, fieldNo, this.iD);
					break;
				}
				case 3:{
					this.OpenAccessEnhancedStateManager.providedStringField(this, fieldNo, this.logMessageOnError);
					break;
				}
				case 4:{
					this.OpenAccessEnhancedStateManager.providedIntField(this, fieldNo, this.order);
					break;
				}
				case 5:{
					this.OpenAccessEnhancedStateManager.providedShortField(this, fieldNo, this.resultType);
					break;
				}
				case 6:{
					this.OpenAccessEnhancedStateManager.providedStringField(this, fieldNo, this.stepDescription);
					break;
				}
				case 7:{
					this.OpenAccessEnhancedStateManager.providedObjectField(this, fieldNo, this.testResultDB);
					break;
				}
				case 8:{
					this.OpenAccessEnhancedStateManager.providedIntField(this, fieldNo, this.testStepNumber);
					break;
				}
				default: throw new global::System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedPreSerialize()
		{
#pragma warning disable 252, 253
			// With no manager attached, there is nothing to pass to preSerialize, so the call
			// returns first.
			if (this.OpenAccessEnhancedStateManager == null) return;
#pragma warning restore 252, 253
			this.OpenAccessEnhancedStateManager.preSerialize(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFlags()
		{
#pragma warning disable 252, 253
			// If no manager is attached, the flags keep their old value, which is 0 on a fresh
			// instance.
			if (this.OpenAccessEnhancedStateManager == null) return;
#pragma warning restore 252, 253
			this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.replacingFlags(this);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFields(int[] fieldNumbers)
		{
			// Field numbers are applied in array order. A null array throws
			// NullReferenceException. An invalid number throws from ReplaceField after the earlier
			// entries have already been written into the fields.
			for (int i = 0; i < fieldNumbers.Length; ++i)
			{	
				this.OpenAccessEnhancedReplaceField(fieldNumbers[i]);
			} // for
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideFields(int[] fieldNumbers)
		{
			// As with ReplaceFields, entries before an invalid number have already been handed to
			// the manager when the exception is raised.
			for (int i = 0; i < fieldNumbers.Length; ++i)
			{	
				this.OpenAccessEnhancedProvideField(fieldNumbers[i]);
			} // for
		}
		#endregion

		#region metadata

		/// <summary>
		/// This is the attached state manager; it is null when none is attached. Every accessor and
		/// state query checks for null before using it, though ReplaceField and ProvideField do
		/// not.
		/// </summary>
		[global::System.NonSerialized]
		protected global::Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager = null;
        
		/// <summary>
		/// Holds the value returned by the manager's replacingFlags. Getters consult the manager
		/// only when this is positive; the scalar setters do so whenever it is nonzero. The default
		/// 0 means plain field access.
		/// </summary>
		[global::System.NonSerialized]
		protected short OpenAccessEnhancedFlags;
		/// <summary>
		/// Never assigned, so it is 0. Because the registration passes a null base type, every slot
		/// number equals its local index.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount;
		/// <summary>
		/// Counts the persisted fields declared here; it sizes fieldList and feeds
		/// GetManagedFieldCount. Adding a field means raising it and extending every slot switch
		/// and fieldList.
		/// </summary>
		private static readonly int OpenAccessEnhancedSlotCount = 9;
        
		// Explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		static AutomationStepResultDB()
		{
			// Static field initializers run before this body, so OpenAccessEnhancedSlotCount is
			// already 9 when fieldList is sized.
			global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] fieldList = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[OpenAccessEnhancedSlotCount];
			// Each entry looks up a private instance field by name with reflection, and GetField
			// returns null for a name that doesn't match. An entry's index is that field's slot
			// number. The boolean arguments for iD and testResultDB differ from those of the other
			// seven fields.
			fieldList[0] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("executionExceptionType", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[1] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("executionExceptionXML", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[2] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("iD", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), true, false, false, null);
			fieldList[3] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("logMessageOnError", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[4] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("order", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[5] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("resultType", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[6] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("stepDescription", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
			fieldList[7] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("testResultDB", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, false, false, null);
			fieldList[8] = new global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(AutomationStepResultDB).GetField("testStepNumber", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance), false, true, false, null);
            
			// No persistent base type is registered. The identity type is GuidIdentity, matching
			// the Guid key in iD.
			global::System.Type baseType = null;
			global::System.Type oidType = typeof(global::Telerik.OpenAccess.RT.OID.GuidIdentity);
			// The last argument is a fresh instance made with the public constructor while this
			// static constructor is still running. That constructor is empty, so nothing it does
			// depends on the registration being complete.
			global::Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(
				typeof(AutomationStepResultDB),
				oidType,
				fieldList,
				baseType,
				new global::Telerik.WebUITestStudio.Scheduling.Data.AutomationStepResultDB());
		} 

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetManagedFieldCount()
		{
			// 9 own slots plus 0 inherited slots gives 9.
			return OpenAccessEnhancedSlotCount + OpenAccessEnhancedInheritedFieldCount;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(global::Telerik.OpenAccess.IObjectId oid)
		{
			// Throws on every call. OpenAccessEnhancedNewObjectIdInstance builds an identity from
			// iD.
			throw new global::System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(global::Telerik.OpenAccess.IObjectId oid)
		{
			// The cast requires a GuidIdentity, and any other IObjectId throws
			// InvalidCastException. The key is written straight into iD, bypassing the setter, so
			// the state manager is not called.
			global::Telerik.OpenAccess.RT.OID.GuidIdentity oidInstance = (global::Telerik.OpenAccess.RT.OID.GuidIdentity)oid;
			iD = (System.Guid)oidInstance.getKey();
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
		{
			// Builds an identity from the current iD field, read directly rather than through the
			// ID property.
			return new global::Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(AutomationStepResultDB), iD);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string keyValue)
		{
			// The key is passed on as a string; converting it to a Guid is left to GuidIdentity.
			return new global::Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(AutomationStepResultDB), keyValue);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm, global::Telerik.OpenAccess.IObjectId oid) 
		{
			// The order of steps matters. The manager must be attached before ReplaceFlags, which
			// returns early on a null manager. The key is copied last, so iD matches oid. If the
			// cast in CopyKeyFieldsFromObjectId fails, the exception propagates and the new
			// instance is never returned.
			global::Telerik.WebUITestStudio.Scheduling.Data.AutomationStepResultDB result = new global::Telerik.WebUITestStudio.Scheduling.Data.AutomationStepResultDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);
			return result;
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public virtual global::Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(global::Telerik.OpenAccess.SPI.dataobjects.StateManager sm) 
		{
			// Same as the overload above but with no key, so iD keeps its default value until
			// something writes it.
			global::Telerik.WebUITestStudio.Scheduling.Data.AutomationStepResultDB result = new global::Telerik.WebUITestStudio.Scheduling.Data.AutomationStepResultDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			return result;
		}

		/// <summary>
		/// MemberwiseClone makes a shallow copy that includes the state manager reference and the
		/// flags, so the copy starts out pointing at the same manager as this object.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected virtual object OpenAccessEnhancedMemberwiseClone()
		{
			// Derived classes take this copy and cast it to their own type.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
