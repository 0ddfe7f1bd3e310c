/*
 * Declares the contracts shared by the registry and the broker: every service exposes a product
 * identity and display strings, and state services add an Enabled flag that the broker switches
 * off.
 */
namespace Telerik.VSIntegration {
	// interfaces
	public interface ITelerikService {
		System.Guid ProductId { get; }
		System.Version ProductVersion { get; }
		string DisplayName { get; }
		string VersionString { get; }
	}
	public interface ITelerikServiceProvider : System.IServiceProvider, System.Collections.Generic.IEnumerable<ITelerikService> {
		T GetService<T>() where T : class;
		ITelerikService AddService(ITelerikService telerikService);
		void RemoveService(ITelerikService telerikService);
	}
	public interface ITelerikStateService : ITelerikService {
		bool Enabled { get; set; }
	}
	public interface ITelerikStateServiceBroker: ITelerikService {
		bool EnableService(ITelerikStateService stateService);
	}
}
