/*
 * Enums classifying entries as directory or file, differences as added or removed, and validation
 * error kinds.
 */
namespace DistributionValidator
{
    public enum ItemType
    {
        Directory,
        File
    }

    public enum DiffType
    {
        None,
        Added,
        Removed
    }


    public enum ErrorType
    {
        None,
        VersionError,
        LicenseError,
        CompanyNameError,
        CopyrightError,
        NoXamlError
    }
}
