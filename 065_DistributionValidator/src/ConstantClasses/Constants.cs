/*
 * Holds shared constant values: two marker strings, a creation year, and lower and upper Q version
 * bounds.
 */
namespace DistributionValidator.ConstantClasses
{
	public static class Constants
	{
		public const string TrialString = "Trial Version";
		public const string NoXamlString = "(No XAML)";
        public const int TelerikCreationYear = 2002;
        public const int MinimalQVersion = 1;
        public const int MaximumQVersion = 3;
	}
}
