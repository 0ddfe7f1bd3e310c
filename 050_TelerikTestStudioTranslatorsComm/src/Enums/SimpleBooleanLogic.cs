/*
 * Two-way choice that sets whether a verification passes on a match or a mismatch.
 */
namespace Telerik.TestStudio.Translators.Common.Enums
{
    public enum SimpleBooleanLogic
    {
        Is,
        IsNot
    }
}
