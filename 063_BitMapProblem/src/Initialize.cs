using System.Runtime;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


#pragma warning disable 1591

namespace BitMapProblem
{
/// <summary>
/// Summary description for Initialization
/// </summary>
public class Initialize
    : ArtOfTest.WebAii.TestTemplates.BaseTest
{
	#region Additional test attributes

	//Use TestCleanup to run code after each test has run
	[TestCleanup()]
	public void MyTestCleanup()
	{
        // Hands cleanup to the base test after every test; the browser that TestMethod1 launches
        // is left to this call.
        base.CleanUp();
	}


    #endregion


    #region Initialize and Cleanup

    /// <summary>
    /// InitializeTests is executed once before the first test and takes care of the 
    /// setup tasks required before initiating the test suite.
    /// </summary>
    [ClassInitialize]
    public static void MyClassInitialize(TestContext testContext)
    {
    }

    /// <summary>
    /// CleanupTests is called after all the tests in this class. Use it to conclude
    /// any tasks and execute cleanup code.
    /// </summary>
    [ClassCleanup]
    public static void MyClassCleanup()
    {

    }

    #endregion

	#region Member Variables

    /// <summary>
    /// Left unassigned in these files; they stay null unless a derived class sets them.
    /// </summary>
    protected string TestImagesPath;
    protected string AuthenticImagesPath;

    private Page _page;

    private TestContext testContextInstance = null;

    #endregion

    #region Properties

    public Page Page
    {
        get
        {
            // Created on first access and bound to whichever Manager is current at that moment;
            // later calls return the same instance even if the current Manager changes.
            if (_page == null)
            {
                _page = new Page(ArtOfTest.WebAii.Core.Manager.Current);
            }
            return _page;
        }
    }

    public TestContext TestContext
    {
        get { return testContextInstance; }
        set { testContextInstance = value; }
    }

    #endregion

    #region Helper Methods

    #endregion
}
}

#pragma warning restore 1591
