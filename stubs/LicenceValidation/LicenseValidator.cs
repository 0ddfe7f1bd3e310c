// Stands in for the maker's licence validation service, which can't be had here.
// Like every licence-server stand-in of this repository it refuses: no key is valid.
namespace Telerik.Licensing
{
	public static class LicenseValidator
	{
		/// <summary>
		/// Always false: without the real service no licence can be confirmed, so the trial rules
		/// decide.
		/// </summary>
		public static bool IsValid(string licenseKey)
		{
			return false;
		}
	}
}
