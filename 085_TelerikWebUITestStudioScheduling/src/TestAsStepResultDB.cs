/*
 * Stores a step result that refers to another TestResultDB, kept both as a reference and as a
 * Guid, through Telerik OpenAccess by adding two managed fields to AutomationStepResultDB. Public
 * properties forward to static accessors. Those accessors use the attached StateManager when a
 * field may need loading or a write must be routed, and otherwise touch the backing field
 * directly. The reference is local slot 0 and the Guid is slot 1, both offset by the base class's
 * managed field count. The static constructor registration, ReplaceField and ProvideField all use
 * that same numbering.
 */
namespace Telerik.WebUITestStudio.Scheduling.Data
{
	using System;
    using System.ComponentModel;
    #pragma warning disable 1591

	public class TestAsStepResultDB : AutomationStepResultDB, Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
		/// <summary>
		/// Slot 1; the setters of this Guid and of testAsStepResult do not update each other, so
		/// the two can differ.
		/// </summary>
		private System.Guid testResultID;
		
		private TestResultDB testAsStepResult;
		
		/// <summary>
		/// Managed field count reported by AutomationStepResultDB, set in the static constructor.
		/// Example: if it is 10, testAsStepResult is absolute field 10 and testResultID is field
		/// 11.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount;
		
		/// <summary>
		/// Set to 2 in the static constructor, the number of fields this class adds.
		/// </summary>
		private static readonly int OpenAccessEnhancedSlotCount;
		
		#region Primitive field accessors
		
		public virtual System.Guid TestResultID
		{
			get { return OpenAccessEnhancedGettestResultID(this); }
			set { OpenAccessEnhancedSettestResultID(this, value); }
		}
		#endregion
		
		#region Reference fields accessors
		
		public virtual TestResultDB TestAsStepResult
		{
			get { return OpenAccessEnhancedGettestAsStepResult(this); }
			set { OpenAccessEnhancedSettestAsStepResult(this, value); }
		}
		#endregion
		
		/// <summary>
		/// Parameterless constructor, used for the registration prototype and by both
		/// OpenAccessEnhancedNewInstance overloads.
		/// </summary>
		public TestAsStepResultDB()
		{
		}
		
		/// <summary>
		/// Slot 0. With a state manager attached and the slot not loaded, the result of
		/// getObjectField is returned; otherwise the raw field is returned. No flags check is made
		/// for this reference.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static TestResultDB OpenAccessEnhancedGettestAsStepResult(TestAsStepResultDB instance)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				{
					int f = 0 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return (TestResultDB)sm.getObjectField(instance, f, instance.testAsStepResult);
				}
			return instance.testAsStepResult;
		}
		
		/// <summary>
		/// With a state manager attached, the old and new values go to setObjectField and the field
		/// is not assigned here; with none, the field is assigned directly.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestAsStepResult(TestAsStepResultDB instance, TestResultDB value)
		{
			Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
			if (sm != null)
				sm.setObjectField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.testAsStepResult, value);
			else
				instance.testAsStepResult = value;
		}
		
		/// <summary>
		/// Slot 1. The state manager is consulted only when the flags are greater than zero; at
		/// zero or below, the raw Guid is returned even if it was never loaded.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static System.Guid OpenAccessEnhancedGettestResultID(TestAsStepResultDB instance)
		{
			if (instance.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
				{
					int f = 1 + OpenAccessEnhancedInheritedFieldCount;
					if (!sm.isLoaded(instance, f))
						return sm.getGuidField(instance, f, instance.testResultID);
				}
			}
			return instance.testResultID;
		}
		
		/// <summary>
		/// Writes go through the state manager whenever the flags are nonzero, including negative
		/// values that the getter treats as a direct read; with flags at zero, or no state manager,
		/// the field is assigned.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSettestResultID(TestAsStepResultDB instance, System.Guid value)
		{
			if (instance.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm = instance.OpenAccessEnhancedStateManager;
				if (sm != null)
					sm.setGuidField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.testResultID, value);
				else
					instance.testResultID = value;
			}
			else
				instance.testResultID = value;
		}
		
		/// <summary>
		/// The absolute index minus the inherited count selects the slot; the supplied value is
		/// written straight into the field, bypassing the setters. Negative slots and slots above 1
		/// go to the base. Example: with an inherited count of 10, index 11 refreshes testResultID.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedReplaceField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
					testAsStepResult = (TestResultDB)OpenAccessEnhancedStateManager.replacingObjectField(this, index);
					break;
				case 1:
					testResultID = OpenAccessEnhancedStateManager.replacingGuidField(this, index);
					break;
				default:
					base.OpenAccessEnhancedReplaceField(index);
					break;
			}
		}
		
		/// <summary>
		/// Hands the raw value of the selected slot's field to the state manager; other indices go
		/// to the base.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void OpenAccessEnhancedProvideField(int index)
		{
			switch (index - OpenAccessEnhancedInheritedFieldCount)
			{
				case 0:
					OpenAccessEnhancedStateManager.providedObjectField(this, index, testAsStepResult);
					break;
				case 1:
					OpenAccessEnhancedStateManager.providedGuidField(this, index, testResultID);
					break;
				default:
					base.OpenAccessEnhancedProvideField(index);
					break;
			}
		}
		
		/// <summary>
		/// Runs before first use, so the inherited count is set before any accessor computes a
		/// slot. The array order must match the slot numbers in the accessors and both switches.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		static TestAsStepResultDB()
		{
			OpenAccessEnhancedSlotCount = 2;
			OpenAccessEnhancedInheritedFieldCount = AutomationStepResultDB.OpenAccessEnhancedGetManagedFieldCount();
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] registryFields = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[2];
			// The field is looked up by name, so renaming it without changing this string leaves
			// GetField returning null. The reference passes false as the second flag, where the
			// Guid passes true.
			registryFields[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(TestAsStepResultDB).GetField("testAsStepResult", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, false, false, null);
			registryFields[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(TestAsStepResultDB).GetField("testResultID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			Type managedBaseType = typeof(AutomationStepResultDB);
			Type baseClassSecond = null;
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(TestAsStepResultDB), baseClassSecond, registryFields, managedBaseType, new TestAsStepResultDB());
		}
		
		/// <summary>
		/// Returns the class's own two fields plus the inherited count.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static new int OpenAccessEnhancedGetManagedFieldCount()
		{
			return 2 + OpenAccessEnhancedInheritedFieldCount;
		}
		
		/// <summary>
		/// Builds an empty instance, attaches the state manager, then refreshes its flags.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager sm, Telerik.OpenAccess.IObjectId oid)
		{
			TestAsStepResultDB result = new TestAsStepResultDB();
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
			TestAsStepResultDB result = new TestAsStepResultDB();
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
			return (TestAsStepResultDB)base.OpenAccessEnhancedMemberwiseClone();
		}
	}

    #pragma warning restore 1591
}
