/*
 * Checks repository specialised to PerProductCheck records under TrackedProducts.
 */
using Telerik.TimeoutChecks;

namespace Telerik.JustMock.VS.Tracking
{
	public class ProductChecksRepository : ChecksRepository<TrackedProducts, PerProductCheck>
	{
		public ProductChecksRepository()
		{
		}
	}
}
