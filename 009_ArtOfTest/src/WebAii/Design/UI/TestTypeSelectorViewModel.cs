/*
 * Backs the choice of test type and name for a new test. On first use it builds one PackageModel
 * per registered package, ordered by Order, and marks each as allowed or not by the active SKU. It
 * selects the first allowed package and proposes a default name not yet taken under ProbePath.
 * IDataErrorInfo checks TestName for a valid file name and an existing .tstest file. The
 * constructor subscribes to SKU changes and Dispose unsubscribes; on each change the package list
 * is rebuilt.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Telerik.Licensing;
using Telerik.TestStudio.BaseUI.Base;

namespace ArtOfTest.WebAii.Design.UI
{

  public class TestTypeSelectorViewModel : SkuDependantViewModel, IDataErrorInfo, IDisposable
  {
    private string testName;

    private List<PackageModel> packages;

    private int selectedIndex;

    public TestTypeSelectorViewModel()
    {
     // Paired with UnRegisterForSkuChanged in Dispose.
     RegisterForSkuChanged();
    }


    public int SelectedIndex
    {
      get
      {
        return this.selectedIndex;
      }
      set
      {
        if (this.selectedIndex != value)
        {
          this.selectedIndex = value;

          this.OnPropertyChanged(() => this.SelectedIndex);

          // A new selection replaces any typed name with the new package's default name.
          this.SetDefaultTestName();
        }
      }
    }

    public string SkuDisabledDescription
    {
      get
      {
        // Explains the unavailable test type for the two single-type SKUs; any other SKU gets
        // null.
        switch (Telerik.Licensing.LicenseManager.SkuManager.ActiveSku)
        {
          case Telerik.Licensing.SupportedSKUs.Functional:
            return "To use Load Testing please either purchase a license or upgrade to Test Studio Ultimate.";
          case Telerik.Licensing.SupportedSKUs.Load:
            return "To use Functional Testing please either purchase a license or upgrade to Test Studio Ultimate.";
          default:
            return null;
        }
      }
    }

    internal ITestStudioPkg SelectedPackage
    {
      get
      {
        // Reads through Packages, so the list is built on first use.
        return this.Packages[this.SelectedIndex].Package;
      }
    }

    public List<PackageModel> Packages
    {
      get
      {
        if (this.packages == null)
        {
          // Built lazily; OnSkuChanged rebuilds it later.
          this.GetPackages();
        }

        return this.packages;
      }
    }

    public string TestName
    {
      get
      {
        return this.testName;
      }
      set
      {
        this.testName = value;

        this.OnPropertyChanged(() => this.TestName);
      }
    }

    public string ProbePath { get; set; }


    private void GetPackages()
    {
      this.packages = new List<PackageModel>();

      var orderedPkgs = Orchestrator.Current.Packages.Values.OrderBy(pkg => pkg.Order);

      // The field is set directly to skip the setter, so no notification and no name reset happen
      // mid-build; -1 means no allowed package has been found yet.
      this.selectedIndex = -1;
      int i = 0;

      foreach (ITestStudioPkg pkg in orderedPkgs)
      {
        var model = new PackageModel(pkg);

        model.IsAllowedBySku = Telerik.Licensing.LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(pkg.TestType.ToString());

        // For example, with packages ordered A (not allowed), B (allowed) and C (allowed), index 1
        // is selected.
        if (model.IsAllowedBySku && this.selectedIndex == -1)
        {
          this.selectedIndex = i;
        }

        this.packages.Add(model);
        i++;
      }

      // No available packages. We must not allow this, because a project needs at least 1 test to open
      if (this.selectedIndex == -1)
      {
        // Falls back to the first package when none is allowed, so an index is always set.
        this.selectedIndex = 0;
      }
      // packages is already assigned here, so the Packages getter does not call GetPackages again.
      this.SetDefaultTestName();
    }



    public string Error { get; private set; }

    public string this[string name]
    {
      get
      {
        string error = null;
        // Reset on every query, so Error reflects only the latest check.
        this.Error = string.Empty;

        if (name == "TestName")
        {
          // The file-name check runs first, and its own message is returned.
          if (!FileHelper.IsValidFileName(this.TestName, out error))
          {
            this.Error = error;
            return this.Error;
          }

          // The empty argument makes CheckIfTestExists use the current TestName.
          if (this.CheckIfTestExists(""))
          {
            this.Error = "Test with that name already exists!";
            return this.Error;
          }
        }

        // null means no error, both for a valid name and for any other property name.
        return error;
      }
    }

    private bool CheckIfTestExists(string testName="")
    {
      // A blank argument falls back to the current TestName.
      if(string.IsNullOrWhiteSpace(testName))
        testName=this.TestName;

      string newTestPath = Path.Combine(this.ProbePath, testName);

      // The extension check ignores case; e.g. "Login" is probed as ProbePath\Login.tstest, and
      // "Login.TSTEST" is used as given.
      if (Path.GetExtension(newTestPath).ToLower() != ".tstest")
      {
        newTestPath += ".tstest";
      }

      return File.Exists(newTestPath);
    }

    internal void SetDefaultTestName(ITestStudioPkg pkg = null)
    {
      PackageModel model;

      if (pkg == null)
      {
        model = this.Packages[this.SelectedIndex];
      }
      else
      {
        // First throws if pkg is not in Packages; setting SelectedIndex to a new value also runs
        // this method once more with no package.
        model = this.Packages.First(p => p.Package == pkg);
        this.SelectedIndex = this.Packages.IndexOf(model);
      }

      string testName = model.DefaultTestName;
      string defaultTestNameWithoutCounter = testName;
      int testNameCounter = 0;

      // For example, if "WebTest" and "WebTest(1)" exist, the loop ends at "WebTest(2)".
      while (CheckIfTestExists(testName))
      {
        testNameCounter++;
        testName = string.Format("{0}({1})", defaultTestNameWithoutCounter, testNameCounter);
      }

      this.TestName = testName;
    }

    protected override void OnSkuChanged()
    {
      // Rebuilding also resets the selection to the first allowed package and proposes a new
      // default name.
      GetPackages();
      OnPropertyChanged(() => Packages);
    }

    public void Dispose()
    {
      UnRegisterForSkuChanged();
    }
  }
}
