using Telerik.TimeoutChecks.Storage;

namespace Telerik.JustMock.VS.Tracking
{
	/// <summary>
	/// The products, versions and target frameworks already reported, kept in the user's isolated
	/// storage.
	/// </summary>
	public class TrackedProducts : ChecksIsolatedStorage<TrackedProducts, PerProductCheck>
	{
		public override string StoragePath
		{
			get { return "JustMockTrackedProducts.xml"; }
		}
	}
}
