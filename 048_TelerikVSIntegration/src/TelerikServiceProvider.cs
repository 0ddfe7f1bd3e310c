/*
 * Keeps one process-wide registry of services, each stored under its concrete runtime type, and
 * hands it out through GetInstance. The static constructor builds the instance and registers a
 * TelerikStateServiceBroker that points back to it, so the broker is already present when any
 * caller first reaches the registry. Every read and write of the dictionary is done under syncObj,
 * and enumeration works on a copy taken under that lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.VSIntegration {

	public sealed class TelerikServiceProvider : ITelerikServiceProvider {

		// Fields
		private static readonly TelerikServiceProvider instance;
		/// <summary>
		/// Keyed by GetType() of the registered object, so lookups need the exact class:
		/// typeof(TelerikStateServiceBroker) finds the broker, while
		/// typeof(ITelerikStateServiceBroker) returns null.
		/// </summary>
		private readonly Dictionary<Type, ITelerikService> services;
		private readonly object syncObj;

		// Static constructor
		static TelerikServiceProvider() {
			lock(typeof(TelerikServiceProvider)) {
				if(TelerikServiceProvider.instance == null) {
					TelerikServiceProvider.instance = new TelerikServiceProvider();
					TelerikStateServiceBroker serviceBroker = new TelerikStateServiceBroker(TelerikServiceProvider.instance);
					TelerikServiceProvider.instance.AddService(serviceBroker);
				}
			}
		}

		// Private constructor
		private TelerikServiceProvider() {
			this.syncObj = new Object();
			this.services = new Dictionary<Type, ITelerikService>();
		}

		// Methods: System.IServiceProvider
		public object GetService(Type serviceType) {
			if(serviceType == null)
				throw new ArgumentNullException("serviceType");
			ITelerikService service;
			lock(this.syncObj) {
				this.services.TryGetValue(serviceType, out service);
			}
			return service;
		}

		// Methods: ITelerikServiceProvider
		public ITelerikService AddService(ITelerikService telerikService) {
			ITelerikService service = null;
			if(telerikService == null)
				throw new ArgumentNullException("telerikService");
			lock(this.syncObj) {
				// Holds at most one service per concrete type. A second instance of an already
				// registered class is not stored and the first one is returned instead, so callers
				// should use the return value.
				if(!this.services.TryGetValue(telerikService.GetType(), out service)) {
					this.services.Add(telerikService.GetType(), telerikService);
					service = telerikService;
				}
			}
			return service;
		}
		public void RemoveService(ITelerikService telerikService) {
			if(telerikService == null)
				throw new ArgumentNullException("telerikService");
			lock(this.syncObj) {
				// Removes by type, not by instance, so any object of a registered class removes
				// whatever instance is held for that class; an unregistered type does nothing.
				this.services.Remove(telerikService.GetType());
			}
		}

		// Methods: ITelerikServiceProvider<T>
		public T GetService<T>() where T : class {
			return this.GetService(typeof(T)) as T;
		}
		public IEnumerator<ITelerikService> GetEnumerator() {
			List<ITelerikService> telerikServices;
			lock(this.syncObj) {
				// Copying lets the lock be released before yielding, so services can be added or
				// removed during iteration without an exception; the loop sees the set as it was
				// at the first request for an item.
				telerikServices = new List<ITelerikService>(this.services.Values);
			}
			foreach(ITelerikService telerikService in telerikServices)
				yield return telerikService;
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		// Methods: Static
		public static TelerikServiceProvider GetInstance() {
			return TelerikServiceProvider.instance;
		}

		// Nested types
		private class TelerikServiceEqualityComparer : IEqualityComparer<ITelerikService> {

			// Methods: IEqualityComparer<ITelerikService>
			public bool Equals(ITelerikService x, ITelerikService y) {
				bool eq = ReferenceEquals(x, y);
				if(!eq)
					eq = x.ProductId.Equals(y.ProductId) && x.ProductVersion.Equals(y.ProductVersion);
				return eq;
			}
			public int GetHashCode(ITelerikService obj) {
				return obj.ProductId.GetHashCode() ^ obj.ProductVersion.GetHashCode();
			}
		}
	}
}
