/*
 * Describes the running application for analytics: which IDE shell is in use, whether the order is
 * a trial or a purchase, the product edition, and the application's name and version.
 */
namespace Telerik.TestStudio.Analytics.ApplicationData
{
	public interface IApplicationDataProvider
	{
		IdeType IdeType { get; }
		OrderType OrderType { get; }
		Sku Sku { get; }
		string AppName { get; }
		string AppVersion { get; }
	}

	public enum IdeType
	{
		WelcomeScreen,
		TestStudio,
		Mobile,
		TestStudioForApis,
		VisualStudio
	}

	public enum OrderType
	{
		Trial,
		Purchase
	}

	public enum Sku
	{
		Functional,
		Load,
		Ultimate,
		DevEdition
	}
}
