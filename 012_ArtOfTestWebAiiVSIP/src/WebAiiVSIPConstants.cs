/*
 * Collects the package's string constants: project-type GUIDs, the WebAii base class and filter
 * names, test-template names with WPF variants, language names, code-file suffixes and a help-link
 * prefix.
 */
namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Defines constants.
    /// </summary>
    internal sealed class WebAiiVSIPConstants
    {
        #region Constants
        /// <summary>
        /// The test-type GUID is written without braces, unlike the project GUIDs below, so the two
        /// forms cannot be compared as plain strings without normalizing.
        /// </summary>
        internal const string WEBAIITESTYPEGUID = "c4241296-3c6e-46b1-bf92-e0bd3e0eb017";
        internal const string TESTPROJECTGUID = "{3AC096D0-A1C2-E12C-1390-A8335801FDAB}";
        internal const string CSHARPPROJECTGUID = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        internal const string VBGUID = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        internal const string ASPNETPROJECTGUID = "{349c5851-65df-11da-9384-00065b846f21}";
        internal const string WEBAIIBASECLASSNAME = "BaseWebAiiTest";
        internal const string WEBAIIFILTERNAME = "WebAii Testcase";
        /// <summary>
        /// Each unit-test framework has a template name plus a WPF variant formed by appending
        /// _WPF.
        /// </summary>
        internal const string VSUNITTESTTEMPLATENAME = "VsUnit";
        internal const string NUNITTESTTEMPLATENAME = "NUnit";
        internal const string MBUNITTESTTEMPLATENAME = "MbUnit";
        internal const string XUNITTESTTEMPLATENAME = "xUnit";
        internal const string VsUnitTestTemplate_WPF = "VsUnit_WPF";
        internal const string NUnitTestTemplate_WPF = "NUnit_WPF";
        internal const string MbUnitTestTemplate_WPF = "MbUnit_WPF";
        internal const string XUnitTestTemplate_WPF = "xUnit_WPF";
        internal const string UNITTESTFILENAME = "UnitTest";
        internal const string CSHARP = "CSharp";
        internal const string VB = "VisualBasic";
        internal const string MSTESTPROJECTNAME = "MSTest";
        /// <summary>
        /// These are static readonly, not const, because string.Format runs at run time; they yield
        /// .tstest.cs and .tstest.vb, matching a .tstest path plus GetCodeFileExtension.
        /// </summary>
        internal readonly static string CSHARPWEBAIICODEFILEEXTENSION = string.Format("{0}.cs", ".tstest");
        internal readonly static string VBWEBAIICODEFILEXTENSION = string.Format("{0}.vb", ".tstest");
        /// <summary>
        /// Prefix used by MessageBoxes help links
        /// </summary>
        internal const string BASEHELPURL = "http://help.testvendor.example/Topic.aspx?id=";
        #endregion
    }
}
