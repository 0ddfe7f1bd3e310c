/*
 * Stores a step result's loop and logic details, plus links to a child and an inner TestResultDB,
 * through Telerik OpenAccess by extending AutomationStepResultDB with seven managed fields. Each
 * public property forwards to a static getter or setter. That accessor either touches the backing
 * field directly or goes through the attached StateManager, which can supply a field not yet
 * loaded and is handed every routed write. Each field has a fixed local slot from 0 to 6, offset
 * by the base class's managed field count. The static constructor registers the fields in that
 * slot order, and ReplaceField and ProvideField use the same numbering when the state manager
 * writes values in or reads them out.
 */
namespace Telerik.WebUITestStudio.Scheduling.Data
{
	using System;
    using System.ComponentModel;
    #pragma warning disable 1591

	public class LogicalStepResultDB : AutomationStepResultDB, Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
		/// <summary>
		/// The backing fields are read and written directly only when no state manager applies;
		/// otherwise the accessors pass their slot number to the state manager and leave the field
		/// alone.
		/// </summary>
		private string logicDetails;
		
		private int loopIteration;
		
		private bool isLoop;
		
		private System.Guid childTestResultID;
		
		private System.Guid innerTestResultID;
		
		private TestResultDB childTestResult;
		
		private TestResultDB innerTestResult;
		
		/// <summary>
		/// Number of managed fields AutomationStepResultDB reports, set once in the static
		/// constructor; local slot i of this class is absolute field index i plus this value.
		/// Example: if the base reports 10, childTestResult is field 10 and loopIteration is field
		/// 16.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount;
		
		/// <summary>
		/// Set to 7 in the static constructor, the number of fields this class adds.
		/// </summary>
		private static readonly int OpenAccessEnhancedSlotCount;
		
		#region Primitive field accessors
		
		/// <summary>
		/// Every property forwards to a static accessor, so reads and writes made through
		/// properties pass the same state-manager checks as any other caller of those accessors.
		/// </summary>
		public virtual string LogicDetails
		{
			get { return OpenAccessEnhancedGetlogicDetails(this); }
			set { OpenAccessEnhancedSetlogicDetails(this, value); }
		}
		
		public virtual int LoopIteration
		{
			get { return OpenAccessEnhancedGetloopIteration(this); }
			set { OpenAccessEnhancedSetloopIteration(this, value); }
		}
		
		public virtual bool IsLoop
		{
			get { return OpenAccessEnhancedGetisLoop(this); }
			set { OpenAccessEnhancedSetisLoop(this, value); }
		}
		
		/// <summary>
		/// Kept apart from the ChildTestResult reference: neither setter touches the other field,
		/// so keeping the Guid and the reference in step is up to the caller.
		/// </summary>
		public virtual System.Guid ChildTestResultID
		{
			get { return OpenAccessEnhancedGetchildTestResultID(this); }
			set { OpenAccessEnhancedSetchildTestResultID(this, value); }
		}
		
		public virtual System.Guid InnerTestResultID
		{
			get { return OpenAccessEnhancedGetinnerTestResultID(this); }
			set { OpenAccessEnhancedSetinnerTestResultID(this, value); }
		}
		#endregion
		
		#region Reference fields accessors
		
		/// <summary>
		/// Reference accessors differ from the primitive ones: their getter and setter consult the
		/// state manager without first checking OpenAccessEnhancedFlags.
		/// </summary>
		public virtual TestResultDB ChildTestResult
		{
			get { return OpenAccessEnhancedGetchildTestResult(this); }
			set { OpenAccessEnhancedSetchildTestResult(this, value); }
		}
		
		public virtual TestResultDB InnerTestResult
		{
			get { return OpenAccessEnhancedGetinnerTestResult(this); }
			set { OpenAccessEnhancedSetinnerTestResult(this, value); }
		}
		#endregion
		
		/// <summary>
		/// Parameterless constructor, used by the static constructor to build the registration
		/// prototype and by both OpenAccessEnhancedNewInstance overloads.
		/// </summary>
		public LogicalStepResultDB()
		{
		}
		
		/// <summary>
		/// Slot 0. If a state manager is attached and reports the slot as not loaded, the result of
		/// getObjectField is returned, with the current field value passed in; otherwise, including
		/// when no state manager is attached, the raw field is returned.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGetchildTestResult(LogicalStepResultDB instance)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				{
					int f = 0 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return (TestResultDB)sm.getObjectField(instance, f, instance.childTestResult);
				}
			return instance.childTestResult;
		}
		
		/// <summary>
		/// With a state manager attached, the write goes to setObjectField with both the old and
		/// the new value, and the field is not assigned here; with none, the field is assigned
		/// directly.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetchildTestResult(LogicalStepResultDB instance, TestResultDB value)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				sm.setObjectField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.childTestResult, value);
			else
				instance.childTestResult = value;
		}
		
		/// <summary>
		/// Slot 1. Primitive getters first require OpenAccessEnhancedFlags to be greater than zero;
		/// with flags at zero or below they skip the state manager and return the field even if it
		/// was never loaded.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGetchildTestResultID(LogicalStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 1 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getGuidField(instance, f, instance.childTestResultID);
				}
			}
			return instance.childTestResultID;
		}
		
		/// <summary>
		/// Primitive setters go through the state manager whenever the flags are nonzero, so a
		/// negative flag value routes writes to the manager while the matching getter reads the
		/// field directly. With flags at zero, or no state manager, the field is assigned.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetchildTestResultID(LogicalStepResultDB instance, System.Guid value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setGuidField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.childTestResultID, value);
				else
					instance.childTestResultID = value;
			}
			else
				instance.childTestResultID = value;
		}
		
		/// <summary>
		/// Slot 2, following the same load-on-read pattern as the child reference.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGetinnerTestResult(LogicalStepResultDB instance)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				{
					int f = 2 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return (TestResultDB)sm.getObjectField(instance, f, instance.innerTestResult);
				}
			return instance.innerTestResult;
		}
		
		/// <summary>
		/// Slot 2 write; the state manager receives the old and the new inner result.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetinnerTestResult(LogicalStepResultDB instance, TestResultDB value)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				sm.setObjectField(instance, 2 + OpenAccessEnhancedInheritedFieldCount, instance.innerTestResult, value);
			else
				instance.innerTestResult = value;
		}
		
		/// <summary>
		/// Slot 3, the Guid kept alongside InnerTestResult; it follows the same flags check as slot
		/// 1.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGetinnerTestResultID(LogicalStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 3 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getGuidField(instance, f, instance.innerTestResultID);
				}
			}
			return instance.innerTestResultID;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetinnerTestResultID(LogicalStepResultDB instance, System.Guid value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setGuidField(instance, 3 + OpenAccessEnhancedInheritedFieldCount, instance.innerTestResultID, value);
				else
					instance.innerTestResultID = value;
			}
			else
				instance.innerTestResultID = value;
		}
		
		/// <summary>
		/// Slot 4; getBooleanField receives the current isLoop value as its argument when the slot
		/// is not loaded.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static bool OpenAccessEnhancedGetisLoop(LogicalStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 4 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getBooleanField(instance, f, instance.isLoop);
				}
			}
			return instance.isLoop;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetisLoop(LogicalStepResultDB instance, bool value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setBooleanField(instance, 4 + OpenAccessEnhancedInheritedFieldCount, instance.isLoop, value);
				else
					instance.isLoop = value;
			}
			else
				instance.isLoop = value;
		}
		
		/// <summary>
		/// Slot 5; a null logicDetails is passed through unchanged on the direct path.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetlogicDetails(LogicalStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 5 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getStringField(instance, f, instance.logicDetails);
				}
			}
			return instance.logicDetails;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetlogicDetails(LogicalStepResultDB instance, string value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setStringField(instance, 5 + OpenAccessEnhancedInheritedFieldCount, instance.logicDetails, value);
				else
					instance.logicDetails = value;
			}
			else
				instance.logicDetails = value;
		}
		
		/// <summary>
		/// Slot 6, the highest local slot, matching the seven fields counted in
		/// OpenAccessEnhancedGetManagedFieldCount.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetloopIteration(LogicalStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 6 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getIntField(instance, f, instance.loopIteration);
				}
			}
			return instance.loopIteration;
		}
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetloopIteration(LogicalStepResultDB instance, int value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setIntField(instance, 6 + OpenAccessEnhancedInheritedFieldCount, instance.loopIteration, value);
				else
					instance.loopIteration = value;
			}
			else
				instance.loopIteration = value;
		}
		
		/// <summary>
		/// Receives an absolute field index; subtracting the inherited count gives the local slot,
		/// and each case writes the value the state manager supplies straight into the backing
		/// field, bypassing the setters. Indices below the inherited count give negative slots and,
		/// like any slot above 6, go to the base class. Example: with an inherited count of 10,
		/// index 14 is slot 4 and refreshes isLoop.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedReplaceField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
					childTestResult = (TestResultDB)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
					break;
				case 1:
					childTestResultID = OpenAccessEnhancedStateManager.replacingGuidField(this, index);
					break;
				case 2:
					innerTestResult = (TestResultDB)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
					break;
				case 3:
					innerTestResultID = OpenAccessEnhancedStateManager.replacingGuidField(this, index);
					break;
				case 4:
					isLoop = OpenAccessEnhancedStateManager.replacingBooleanField(this, index);
					break;
				case 5:
					logicDetails = OpenAccessEnhancedStateManager.replacingStringField(this, index);
					break;
				case 6:
					loopIteration = OpenAccessEnhancedStateManager.replacingIntField(this, index);
					break;
				default:
					base.OpenAccessEnhancedReplaceField(index);
					break;
			}
		}
		
		/// <summary>
		/// The reverse of ReplaceField: it hands the raw current value of the slot's field to the
		/// state manager, using the same slot numbering, and sends other indices to the base.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedProvideField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
					OpenAccessEnhancedStateManager.providedObjectField(this, index, childTestResult);
					break;
				case 1:
					OpenAccessEnhancedStateManager.providedGuidField(this, index, childTestResultID);
					break;
				case 2:
					OpenAccessEnhancedStateManager.providedObjectField(this, index, innerTestResult);
					break;
				case 3:
					OpenAccessEnhancedStateManager.providedGuidField(this, index, innerTestResultID);
					break;
				case 4:
					OpenAccessEnhancedStateManager.providedBooleanField(this, index, isLoop);
					break;
				case 5:
					OpenAccessEnhancedStateManager.providedStringField(this, index, logicDetails);
					break;
				case 6:
					OpenAccessEnhancedStateManager.providedIntField(this, index, loopIteration);
					break;
				default:
					base.OpenAccessEnhancedProvideField(index);
					break;
			}
		}
		
		/// <summary>
		/// Runs before any member of the class is used, so the inherited count is known before an
		/// accessor computes a slot. Array positions must match the slot numbers in the accessors
		/// and in both switch statements; changing one without the others would put values into the
		/// wrong fields.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		static LogicalStepResultDB()
		{
			OpenAccessEnhancedSlotCount = 7;
			OpenAccessEnhancedInheritedFieldCount = AutomationStepResultDB.OpenAccessEnhancedGetManagedFieldCount();
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] registryFields = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[7];
			// Fields are looked up by name through reflection, so renaming a backing field without
			// changing its string leaves GetField returning null for that entry. The two reference
			// fields pass false as the second flag, where the five primitive fields pass true.
			registryFields[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("childTestResult", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, false, false, null);
			registryFields[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("childTestResultID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			registryFields[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("innerTestResult", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, false, false, null);
			registryFields[3] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("innerTestResultID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			registryFields[4] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("isLoop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			registryFields[5] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("logicDetails", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			registryFields[6] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(LogicalStepResultDB).GetField("loopIteration", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			// The type is registered with AutomationStepResultDB as its managed base, no second
			// base class, and a new instance as prototype.
			Type managedBaseType = typeof(AutomationStepResultDB);
			Type baseClassSecond = null;
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(LogicalStepResultDB), baseClassSecond, registryFields, managedBaseType, new LogicalStepResultDB());
		}
		
		/// <summary>
		/// Total managed fields up to this class: its own seven plus the inherited count, read the
		/// same way this class reads AutomationStepResultDB's count; new hides the base's static
		/// method of the same name.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static new int OpenAccessEnhancedGetManagedFieldCount()
		{
			return 7 + OpenAccessEnhancedInheritedFieldCount;
		}
		
		/// <summary>
		/// Builds an empty instance, attaches the given state manager, then refreshes its flags, in
		/// that order.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId oid)
		{
			LogicalStepResultDB result = new LogicalStepResultDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			return result;
		}
		
		/// <summary>
		/// Same steps as the overload above, without an object id.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm)
		{
			LogicalStepResultDB result = new LogicalStepResultDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			return result;
		}
		
		/// <summary>
		/// Leaves the copy to the base class and narrows the result to this type.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected override object OpenAccessEnhancedMemberwiseClone()
		{
			return (LogicalStepResultDB)base.OpenAccessEnhancedMemberwiseClone();
		}
	}

    #pragma warning restore 1591
}
