/*
 * Holds the lowest MongoDB server version the storage code supports, as a string.
 */
namespace Telerik.TestStudio.Shared.Storage.Constants
{
    public class CloudConstants
    {
        public const string MinimumSupportedMongoDBVersionString = "3.6.0";
    }
}
