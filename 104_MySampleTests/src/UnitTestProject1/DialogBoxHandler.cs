/*
 * Declares an internal class whose only member is a public parameterless constructor with an empty
 * body, so an instance holds no state.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.ObjectModel;

namespace UnitTestProject1
{
    class DialogBoxHandler
    {
        public DialogBoxHandler()
        {

        }
    }
}
