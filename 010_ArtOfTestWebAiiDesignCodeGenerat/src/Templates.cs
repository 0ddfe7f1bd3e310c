// Templates is declared in no file of the first commit: written from its caller, TestCode.GetCodeTemplate, which takes
// the code-behind template of a new test by the project's language and the test's type, puts the project's namespace
// for $rootnamespace$ (C# only: a Visual Basic project's root namespace is the project's own) and the test's name for
// $safeitemname$; the code service writes the translators' import statements above it.
namespace ArtOfTest.WebAii.Design.CodeGeneration
{
    /// <summary>
    /// The code-behind file of a new test: one class, named after the test, that extends the WebAii base test class.
    /// </summary>
    internal static class Templates
    {
        internal const string CSharpWebCodeBehindTemplate =
@"using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;

namespace $rootnamespace$
{
    public class $safeitemname$ : BaseWebAiiTest
    {
    }
}
";

        internal const string CSharpWpfCodeBehindTemplate =
@"using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Wpf;

namespace $rootnamespace$
{
    public class $safeitemname$ : BaseWebAiiTest
    {
    }
}
";

        internal const string VBWebCodeBehindTemplate =
@"Imports System
Imports ArtOfTest.WebAii.Core
Imports ArtOfTest.WebAii.Controls.HtmlControls
Imports ArtOfTest.WebAii.Design
Imports ArtOfTest.WebAii.Design.Execution

Public Class $safeitemname$
    Inherits BaseWebAiiTest

End Class
";

        internal const string VBWpfCodeBehindTemplate =
@"Imports System
Imports ArtOfTest.WebAii.Core
Imports ArtOfTest.WebAii.Design
Imports ArtOfTest.WebAii.Design.Execution
Imports ArtOfTest.WebAii.Wpf

Public Class $safeitemname$
    Inherits BaseWebAiiTest

End Class
";
    }
}
