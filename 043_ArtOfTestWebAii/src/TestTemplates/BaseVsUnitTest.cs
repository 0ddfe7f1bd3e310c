using System; 

using ArtOfTest.Common;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base class for Visual Studio tests. Please use BaseTest with Visual Studio tests.
    /// </summary>
    [Obsolete("Please use BaseTest instead")]
    public abstract class BaseVsUnitTest : BaseTest
    {
        /// <summary>
        /// Adds nothing to BaseTest; kept so that Visual Studio suites deriving from it still
        /// build, with an obsolete warning.
        /// </summary>
        protected BaseVsUnitTest()
        {
        }
    }
}
