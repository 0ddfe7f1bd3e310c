/*
 * Keeps the older NUnit base class name available. BaseNUnitTest adds nothing to BaseTest, and its
 * Obsolete attribute steers callers to derive from BaseTest directly.
 */
using System;

using ArtOfTest.Common;

using ArtOfTest.WebAii;
using ArtOfTest.Common.UnitTesting;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base class for NUnit tests. 
    /// </summary>
    [Obsolete("Please use BaseTest instead.")]
    public abstract class BaseNUnitTest : BaseTest
    {
        protected BaseNUnitTest()
        {
        }
    }
}
