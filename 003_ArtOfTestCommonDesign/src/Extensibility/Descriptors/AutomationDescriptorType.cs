using System;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Specifies the types of automation descriptors.
    /// </summary>
    [Flags]
    public enum AutomationDescriptorType
    {
        /// <summary>
        /// Flags values are distinct powers of two, so a descriptor can combine several types; None
        /// is the empty set.
        /// </summary>
        None = 0,
        Wait = 1,
        Verification = 2,
        Action = 4,
        Logical = 8,
        Extraction = 16,
    }
}
