/*
 * Lists project languages C# and VB, plus a NotSupported value.
 */
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal enum ProjectLanguage
    {
        CSharp = 0,
        VB = 1,
        NotSupported = 2
    }
}
