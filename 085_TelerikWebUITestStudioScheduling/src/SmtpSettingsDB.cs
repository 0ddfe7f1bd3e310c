/*
 * Defines an entity for SMTP settings (address, port, username, password, subject) keyed by a
 * Guid, and connects it to the Telerik OpenAccess persistence runtime. The public properties do
 * not touch the fields directly; they go through static accessors that check the attached state
 * manager and a flags value, and fall back to the plain field when no manager is attached. The
 * runtime fills and reads the private fields by slot number through ReplaceField and ProvideField.
 * The static constructor registers those same six slots, in the same order, together with a
 * GuidIdentity built from iD. Instances the runtime creates must receive their state manager
 * first, then their flags, then their key.
 */
using System;
using System.ComponentModel;
using Telerik.OpenAccess;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.SPI.dataobjects;


namespace Telerik.WebUITestStudio.Scheduling.Data
{
	/// <summary>
	/// Every persistent field is addressed by a fixed slot number (address 0, iD 1, password 2,
	/// port 3, subject 4, username 5). The accessors, ReplaceField, ProvideField and the registry
	/// array in the static constructor all depend on that same numbering.
	/// </summary>
	public class SmtpSettingsDB : PersistenceCapable
	{
		/// <summary>
		/// The parameterless constructor is needed by both NewInstance overloads and by the
		/// prototype instance that the static constructor passes to RegisterType.
		/// </summary>
		public SmtpSettingsDB()
		{
		}
		/// <summary>
		/// These backing fields are read and written by name through reflection in the static
		/// constructor, so renaming one breaks type registration.
		/// </summary>
		private System.Guid iD;
		private string address;
		private int port;
		private string username;
		private string password;
		private string subject;


		/// <summary>
		/// The getter returns iD directly with no load check. The setter goes through the state
		/// manager on slot 1 whenever one is attached, whatever the flags are.
		/// </summary>
		public virtual System.Guid ID
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetiD(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetiD(this, value); }
		}

		public virtual string Address
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetaddress(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetaddress(this, value); }
		}

		/// <summary>
		/// Port is stored in slot 3 and resolved through the int-typed state manager calls rather
		/// than the string ones.
		/// </summary>
		public virtual int Port
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetport(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetport(this, value); }
		}

		public virtual string Username
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetusername(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetusername(this, value); }
		}

		public virtual string Password
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetpassword(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetpassword(this, value); }
		}

		public virtual string Subject
		{
			get { return SmtpSettingsDB.OpenAccessEnhancedGetsubject(this); }
			set { SmtpSettingsDB.OpenAccessEnhancedSetsubject(this, value); }
		}

		#region IPersistenceCapable implementation

		/// <summary>
		/// Set to zero because the class derives from no other persistent class. Each slot number
		/// is its local index plus this value, so port's slot is 3 + 0 = 3.
		/// </summary>
		private static readonly int OpenAccessEnhancedInheritedFieldCount = 0;

		/// <summary>
		/// This and the state queries that follow return false when the object is detached (it has
		/// no state manager), rather than throwing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsPersistent() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return false;
			}
			return stateManager.isPersistent(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsTransactional() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return false;
			}
			return stateManager.isTransactional(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsNew() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return false;
			}
			return stateManager.isNew(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDirty(string fieldName) {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return false;
			}
			return stateManager.isDirty(this, fieldName);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDeleted() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return false;
			}
			return stateManager.isDeleted(this);
		}

		/// <summary>
		/// Does nothing when detached, so marking a field dirty on a transient object has no
		/// effect.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OpenAccessEnhancedMakeDirty(string fieldName) {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return;
			}
			stateManager.makeDirty(this, fieldName);
		}

		/// <summary>
		/// Returns null for a detached object. Callers must handle that before using the result.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IPersistenceManager OpenAccessEnhancedGetPersistenceManager() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return null;
			}
			return stateManager.GetPersistenceManager(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IObjectId OpenAccessEnhancedGetObjectId() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return null;
			}
			return stateManager.getObjectId(this);
		}


		#region Field Management

		/// <summary>
		/// The field is read directly unless three things hold: the flags are positive, a state
		/// manager is attached, and slot 0 is not yet loaded. In that case the state manager
		/// supplies the value and receives the current field contents along with it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetaddress(SmtpSettingsDB instance) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags > 0) {
				if (stateManager != null) {
					int slot = (0 + OpenAccessEnhancedInheritedFieldCount);
					if (!stateManager.isLoaded(instance, slot)) {
						// The field is not loaded. Resolve it via the state manager.
						return stateManager.getStringField(instance, slot, instance.address);
					}
				}
			}
			return instance.address;
		}

		/// <summary>
		/// When the flags are non-zero and a manager is attached, the old and new values go to the
		/// state manager and the method returns without assigning address itself. Otherwise the
		/// field is written directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetaddress(SmtpSettingsDB instance, string value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags != 0) {
				if (stateManager != null) {
					// The object is in transaction. Issue field notifications.
					stateManager.setStringField(instance, 0 + OpenAccessEnhancedInheritedFieldCount, instance.address, value);
					return;
				}
			}
			instance.address = value;
		}

		/// <summary>
		/// Unlike the other getters, this one never consults the flags or the state manager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Guid OpenAccessEnhancedGetiD(SmtpSettingsDB instance) {
			return instance.iD;
		}

		/// <summary>
		/// This setter checks only for an attached state manager, not the flags. Once the object is
		/// managed, every ID change is reported on slot 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static  void OpenAccessEnhancedSetiD(SmtpSettingsDB instance, Guid value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (stateManager != null) {
				// The object is persistent. Issue checks and field notifications.
				stateManager.setGuidField(instance, 1 + OpenAccessEnhancedInheritedFieldCount, instance.iD, value);
				return;
			}
			instance.iD = value;
		}

		/// <summary>
		/// Follows the same pattern as the address getter, using slot 2 + 0 = 2.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetpassword(SmtpSettingsDB instance) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags > 0) {
				if (stateManager != null) {
					int slot = (2 + OpenAccessEnhancedInheritedFieldCount);
					if (!stateManager.isLoaded(instance, slot)) {
						// The field is not loaded. Resolve it via the state manager.
						return stateManager.getStringField(instance, slot, instance.password);
					}
				}
			}
			return instance.password;
		}

		/// <summary>
		/// Follows the same pattern as the address setter, using slot 2. Note the setter branches
		/// on flags != 0, whereas the getter branches on flags &gt; 0.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetpassword(SmtpSettingsDB instance, string value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags != 0) {
				if (stateManager != null) {
					// The object is in transaction. Issue field notifications.
					stateManager.setStringField(instance, 2 + OpenAccessEnhancedInheritedFieldCount, instance.password, value);
					return;
				}
			}
			instance.password = value;
		}

		/// <summary>
		/// Uses slot 3. A port that is not loaded is resolved through getIntField, with the current
		/// int value passed along.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetport(SmtpSettingsDB instance) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags > 0) {
				if (stateManager != null) {
					int slot = (3 + OpenAccessEnhancedInheritedFieldCount);
					if (!stateManager.isLoaded(instance, slot)) {
						// The field is not loaded. Resolve it via the state manager.
						return stateManager.getIntField(instance, slot, instance.port);
					}
				}
			}
			return instance.port;
		}

		/// <summary>
		/// Reports changes on slot 3 through setIntField while the object is in a transaction;
		/// otherwise it assigns port directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetport(SmtpSettingsDB instance, int value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags != 0) {
				if (stateManager != null) {
					// The object is in transaction. Issue field notifications.
					stateManager.setIntField(instance, 3 + OpenAccessEnhancedInheritedFieldCount, instance.port, value);
					return;
				}
			}
			instance.port = value;
		}

		/// <summary>
		/// Uses slot 4 for subject, with the same load check as the other string getters.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetsubject(SmtpSettingsDB instance) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags > 0) {
				if (stateManager != null) {
					int slot = (4 + OpenAccessEnhancedInheritedFieldCount);
					if (!stateManager.isLoaded(instance, slot)) {
						// The field is not loaded. Resolve it via the state manager.
						return stateManager.getStringField(instance, slot, instance.subject);
					}
				}
			}
			return instance.subject;
		}

		/// <summary>
		/// Reports changes on slot 4 while the object is in a transaction; otherwise it assigns
		/// subject directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetsubject(SmtpSettingsDB instance, string value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags != 0) {
				if (stateManager != null) {
					// The object is in transaction. Issue field notifications.
					stateManager.setStringField(instance, 4 + OpenAccessEnhancedInheritedFieldCount, instance.subject, value);
					return;
				}
			}
			instance.subject = value;
		}

		/// <summary>
		/// Uses slot 5 for username, the last slot, which matches the managed field count of 6.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGetusername(SmtpSettingsDB instance) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags > 0) {
				if (stateManager != null) {
					int slot = (5 + OpenAccessEnhancedInheritedFieldCount);
					if (!stateManager.isLoaded(instance, slot)) {
						// The field is not loaded. Resolve it via the state manager.
						return stateManager.getStringField(instance, slot, instance.username);
					}
				}
			}
			return instance.username;
		}

		/// <summary>
		/// Reports changes on slot 5 while the object is in a transaction; otherwise it assigns
		/// username directly.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSetusername(SmtpSettingsDB instance, string value) {
			var stateManager = instance.OpenAccessEnhancedStateManager;
			if (instance.OpenAccessEnhancedFlags != 0) {
				if (stateManager != null) {
					// The object is in transaction. Issue field notifications.
					stateManager.setStringField(instance, 5 + OpenAccessEnhancedInheritedFieldCount, instance.username, value);
					return;
				}
			}
			instance.username = value;
		}


		#endregion Field Management

		/// <summary>
		/// If a manager is already attached, the new one is not simply assigned. The current
		/// manager's replacingStateManager receives the new manager, and whatever it returns
		/// becomes the attached manager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceStateManager(StateManager sm) {
			if (this.OpenAccessEnhancedStateManager != null) {
				// There already is a state manager set. Chances are that the persistent instance
				// has referenced an instance not yet persisted and is now being persisted. So, we
				// need to replace the state managers and keep the flags.
				this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.replacingStateManager(this, sm);
				return;
			}

			this.OpenAccessEnhancedStateManager = sm;
		}

		/// <summary>
		/// Takes a slot number, subtracts the inherited count, pulls the value for that slot from
		/// the state manager, and writes it straight into the backing field, bypassing the property
		/// setters. For example, index 3 assigns port from replacingIntField. Any index outside 0
		/// to 5 throws MemberAccessException.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceField(int index) {
			switch (index - OpenAccessEnhancedInheritedFieldCount) {
				case 0:
					this.address = (string)this.OpenAccessEnhancedStateManager.replacingStringField((PersistenceCapable)this, index);
					break;
				case 1:
					this.iD = (System.Guid)this.OpenAccessEnhancedStateManager.replacingGuidField((PersistenceCapable)this, index);
					break;
				case 2:
					this.password = (string)this.OpenAccessEnhancedStateManager.replacingStringField((PersistenceCapable)this, index);
					break;
				case 3:
					this.port = (int)this.OpenAccessEnhancedStateManager.replacingIntField((PersistenceCapable)this, index);
					break;
				case 4:
					this.subject = (string)this.OpenAccessEnhancedStateManager.replacingStringField((PersistenceCapable)this, index);
					break;
				case 5:
					this.username = (string)this.OpenAccessEnhancedStateManager.replacingStringField((PersistenceCapable)this, index);
					break;
				default:
					throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
			}
		}

		/// <summary>
		/// The mirror of ReplaceField: for the given slot, it hands the current backing field value
		/// to the state manager. It uses the same slot-to-field mapping, so the two switches must
		/// be kept in step.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideField(int index) {
			switch (index - OpenAccessEnhancedInheritedFieldCount) {
				case 0:
					this.OpenAccessEnhancedStateManager.providedStringField((PersistenceCapable)this, index, this.address);
					break;
				case 1:
					this.OpenAccessEnhancedStateManager.providedGuidField((PersistenceCapable)this, index, this.iD);
					break;
				case 2:
					this.OpenAccessEnhancedStateManager.providedStringField((PersistenceCapable)this, index, this.password);
					break;
				case 3:
					this.OpenAccessEnhancedStateManager.providedIntField((PersistenceCapable)this, index, this.port);
					break;
				case 4:
					this.OpenAccessEnhancedStateManager.providedStringField((PersistenceCapable)this, index, this.subject);
					break;
				case 5:
					this.OpenAccessEnhancedStateManager.providedStringField((PersistenceCapable)this, index, this.username);
					break;
				default:
					throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
			}
		}

		/// <summary>
		/// Does nothing when detached. Otherwise it gives the state manager a chance to act before
		/// serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedPreSerialize() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return;
			}
			stateManager.preSerialize(this);
		}

		/// <summary>
		/// Leaves the flags unchanged when no state manager is attached. This is why NewInstance
		/// must attach the manager before calling this method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFlags() {
			var stateManager = this.OpenAccessEnhancedStateManager;
			if (stateManager == null) {
				return;
			}
			this.OpenAccessEnhancedFlags = stateManager.replacingFlags(this);
		}

		/// <summary>
		/// Applies the slots in array order. If an index is invalid, the slots before it have
		/// already been replaced when the exception is thrown.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFields(int[] indices) {
			for (int i = 0; i < indices.Length; i++) {
				this.OpenAccessEnhancedReplaceField(indices[i]);
			}
		}

		/// <summary>
		/// Provides the slots in array order. It stops at the first invalid index after the earlier
		/// ones have already been handed over.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideFields(int[] indices) {
			for (int i = 0; i < indices.Length; i++) {
				this.OpenAccessEnhancedProvideField(indices[i]);
			}
		}

		/// <summary>
		/// Marked NonSerialized, so a deserialized copy starts detached and every accessor falls
		/// back to its plain field.
		/// </summary>
		[NonSerialized]
		protected StateManager OpenAccessEnhancedStateManager;

#pragma warning disable 0169, 0414
		/// <summary>
		/// The getters consult the state manager only when this is positive and the setters
		/// whenever it is non-zero. A value of zero means plain field access.
		/// </summary>
		[NonSerialized]
		protected short OpenAccessEnhancedFlags;
#pragma warning restore 0169, 0414

		/// <summary>
		/// Builds one RegistryFieldInfo per slot, with the array index equal to the slot number. It
		/// then registers the type, its GuidIdentity id type, the field table and a prototype
		/// instance. The iD entry is built with different boolean arguments from the other five.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		static SmtpSettingsDB()
		{
			var fieldInfo = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[6];
			fieldInfo[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("address",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			fieldInfo[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("iD",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), true, false, false, null);
			fieldInfo[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("password",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			fieldInfo[3] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("port",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			fieldInfo[4] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("subject",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			fieldInfo[5] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(SmtpSettingsDB).GetField("username",
					System.Reflection.BindingFlags.Instance
					| System.Reflection.BindingFlags.NonPublic), false, true, false, null);
			Type identityType = null;
	#pragma warning disable 618
			Type currentClassIdType = typeof(Telerik.OpenAccess.RT.OID.GuidIdentity);
	#pragma warning restore 618

			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(SmtpSettingsDB), currentClassIdType, fieldInfo, identityType, new SmtpSettingsDB());
		}

		/// <summary>
		/// Returns 6 + 0 = 6, one for each slot that ReplaceField and ProvideField accept.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetManagedFieldCount() {
			return 6 + OpenAccessEnhancedInheritedFieldCount;
		}

		#region Identity Accessors

		/// <summary>
		/// Always throws: with a single Guid key there are no key fields to copy out in this
		/// direction.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(IObjectId oid) {
			throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
		}

		/// <summary>
		/// Casts the id to GuidIdentity, so any other id type throws InvalidCastException. The key
		/// is then assigned straight to iD, bypassing the setter and its state manager
		/// notification.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(IObjectId oid) {
	#pragma warning disable 618
			Telerik.OpenAccess.RT.OID.GuidIdentity tempOid = (Telerik.OpenAccess.RT.OID.GuidIdentity)oid;
	#pragma warning restore 618
			this.iD = tempOid.getKey();
		}

		/// <summary>
		/// Builds an identity from the current iD value, so the key must be set before the identity
		/// is taken.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IObjectId OpenAccessEnhancedNewObjectIdInstance() {
	#pragma warning disable 618
			return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(Telerik.WebUITestStudio.Scheduling.Data.SmtpSettingsDB), this.iD);
	#pragma warning restore 618
		}

		/// <summary>
		/// Builds an identity from a key given as a string, rather than from this instance's iD.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IObjectId OpenAccessEnhancedNewObjectIdInstance(string key) {
	#pragma warning disable 618
			return new Telerik.OpenAccess.RT.OID.GuidIdentity(typeof(Telerik.WebUITestStudio.Scheduling.Data.SmtpSettingsDB), key);
	#pragma warning restore 618
		}

		#endregion

		/// <summary>
		/// The order matters. The manager is attached first because ReplaceFlags reads it, and
		/// would leave the flags at zero without it. The key is copied from the object id
		/// afterwards.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm, IObjectId oid) {
			SmtpSettingsDB result = new SmtpSettingsDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();
			result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(oid);

			return result;
		}

		/// <summary>
		/// Creates a managed instance without assigning a key, so iD stays at its default Guid
		/// until it is set or replaced.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual PersistenceCapable OpenAccessEnhancedNewInstance(StateManager sm) {
			SmtpSettingsDB result = new SmtpSettingsDB();
			result.OpenAccessEnhancedReplaceStateManager(sm);
			result.OpenAccessEnhancedReplaceFlags();

			return result;
		}

		/// <summary>
		/// Holds 6, matching the size of the registry field array and the managed field count.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static readonly int OpenAccessEnhancedSlotCount = 6;

		#endregion
	}
}
