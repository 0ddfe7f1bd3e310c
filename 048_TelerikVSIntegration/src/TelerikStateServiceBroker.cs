/*
 * Implements the broker that the provider registers for itself at startup; it reports a fixed
 * product id and version 1.0, and it switches off the other state services held by that provider.
 */
using System;

namespace Telerik.VSIntegration {

	public sealed class TelerikStateServiceBroker : ITelerikStateServiceBroker {

		// Fields
		private readonly ITelerikServiceProvider serviceProvider;
		private readonly Guid productId = new Guid("4EC87311-3DD7-4A45-A18B-52A766992F37");
		private readonly Version productVersion = new Version(1, 0);
		private readonly object syncObj = new object();

		// Constructors
		internal TelerikStateServiceBroker(ITelerikServiceProvider serviceProvider) {
			if(serviceProvider == null)
				throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
		}

		// Methods: ITelerikService
		public Guid ProductId {
			get { return this.productId; }
		}
		public Version ProductVersion {
			get { return this.productVersion; }
		}
		public string DisplayName {
			get { return "Telerik Service Broker"; }
		}
		public string VersionString {
			get { return this.productVersion.ToString(); }
		}

		// Methods: ITelerikStateServiceBroker
		public Boolean EnableService(ITelerikStateService stateService) {
			// Sets Enabled to false on each registered state service that does not Equal
			// stateService, and leaves the given service itself untouched. With A and B
			// registered, EnableService(A) disables B and returns true. A null argument disables
			// all of them.
			Boolean disabled = false;
			lock(this.syncObj) {
				foreach(ITelerikService service in this.serviceProvider) {
					// The broker is only an ITelerikService, not a state service, so this cast
					// skips it.
					ITelerikStateService serviceState = service as ITelerikStateService;
					if(serviceState != null && !serviceState.Equals(stateService)) {
						serviceState.Enabled = false;
						disabled = true;
					}
				}
			}
			return disabled;
		}
	}
}
