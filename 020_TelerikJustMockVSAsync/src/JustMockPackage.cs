using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.JustMock.VS.Async.Settings;
using Telerik.JustMock.VS.Helpers;
using Telerik.JustMock.VS.Tracking;
using Telerik.Telemetry;

namespace Telerik.JustMock.VS.Async
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef
    /// creation utility what data to put into .pkgdef file.
    ///
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [InstalledProductRegistration("#110", "#112", "2022.3.912.3", IconResourceID = 400)] // Info on this package for Help/About
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}", PackageAutoLoadFlags.BackgroundLoad)]

    [Guid("0a72e70c-4c0c-4ef0-8212-59acf681f885")]
    [ProvideProjectFactory(typeof(TelerikProjectFactory), null, null, null, null, null, LanguageVsTemplate = "Telerik", SortPriority = 1)]
    [ProvideToolWindow(typeof(MockDebugWindow))]
    [ProvideKeyBindingTable("1464bd7b-0a78-4199-951d-f78768b21fda", 115)]
    [ProvideOptionPage(typeof(JustMockSettingsPage), "Telerik", "JustMock", 0, 0, true)]
    public sealed class JustMockPackage : AsyncPackage, IVsPersistSolutionOpts
    {
        private DTE2 applicationObject;
        private IJustMockPackageImplementation packageImplementation;
        public IJustMockPackageImplementation PackageImplementation { get { return this.packageImplementation; } }

        protected override async System.Threading.Tasks.Task InitializeAsync(System.Threading.CancellationToken cancellationToken, System.IProgress<Microsoft.VisualStudio.Shell.ServiceProgressData> progress)
        {
            try
            {
                await base.InitializeAsync(cancellationToken, progress);

                await MockDebugWindowCommand.InitializeAsync(this);

                // Registered before services are fetched so add-in libraries from the install
                // folder can be resolved while the rest of initialization runs.
                AppDomain.CurrentDomain.AssemblyResolve += this.CurrentDomain_AssemblyResolve;
                // Switches to the UI thread in order to consume some services used in command initialization.

                await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
                // Telemetry is started on the UI thread before the package implementation and the
                // options tracker that take the session.
                Session.Instance.Start();

                this.applicationObject = await GetServiceAsync(typeof(DTE)) as DTE2;
                packageImplementation = new JustMockPackageImplementation(this.applicationObject, Session.Instance, this);
                var shellService = await GetServiceAsync(typeof(SVsShell)) as IVsShell;
                var menuCommandService = await GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
                JustMockSettingsModel.OptionsTracker = new OptionsTracker(new OptionsPayloadFactory(this.applicationObject, Session.Instance), TrackingTransportService.Instance);
                packageImplementation.Initialize(shellService, menuCommandService);
            }
            catch (Exception)
            {
                throw;
            }

        }

        protected override void Dispose(bool disposing)
        {
            // This assumes initialization reached the point where the package implementation was
            // created; otherwise it is still null here.
            this.packageImplementation.Dispose();
            base.Dispose(disposing);
        }
        
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // Returning null for satellite resource and serializer assemblies lets the runtime
                // fall back to its own probing.
                if (args.Name.Contains(".resources") || args.Name.Contains("XmlSerializers"))
                {
                    return null;
                }
                // An assembly that is already loaded with the same full name is reused instead of
                // being loaded a second time.
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.FullName == args.Name)
                    {
                        return assembly;
                    }
                }
                AssemblyName requiredAssembly = new AssemblyName(args.Name);
                // Probes the install folder first, then its DebugWindow subfolder; in each one the
                // .dll is tried before the .exe.
                foreach (string folder in new[] { InstallPathHelper.JustMockInstallPath.Value, Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "DebugWindow") })
                {
                    //This will remove everything from comma but NOT dll or exe extension, so we need add it manually
                    var fileName = args.Name.Split(',')[0];
                    string assemblyPath = Path.Combine(folder, fileName + ".dll");
                    string assemblyPathExe = Path.Combine(folder, fileName + ".exe");
                    if (File.Exists(assemblyPath))
                    {
                        // A .dll whose identity does not match moves on to the next folder without
                        // trying the .exe in this one.
                        if (!MatchAssemblyNames(AssemblyName.GetAssemblyName(assemblyPath), requiredAssembly))
                        {
                            continue;
                        }
                        return Assembly.LoadFrom(assemblyPath);
                    }
                    else if (File.Exists(assemblyPathExe) && MatchAssemblyNames(AssemblyName.GetAssemblyName(assemblyPathExe), requiredAssembly))//If we don't find the .dll we continue with the .exe
                    {
                        return Assembly.LoadFrom(assemblyPathExe);
                    }
                }

                // As a last resort, resolution is handed to the package implementation.
                if (this.packageImplementation != null)
                {
                    return this.packageImplementation.ResolveAssembly(requiredAssembly);
                }
            }
            catch (Exception)
            {
                /// Best effort at resolving assembly. Failing is not a reason to crash!
                return null;
            }

            return null;
        }

        /// <summary>
        /// Names are compared without regard to case. Version, culture and public key token are
        /// compared only when both sides supply them.
        /// </summary>
        private static bool MatchAssemblyNames(AssemblyName first, AssemblyName second)
        {
            if (string.Compare(first.Name, second.Name, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            if (first.Version != null && second.Version != null)
            {
                if (!first.Version.Equals(second.Version))
                {
                    return false;
                }
            }
            if (first.CultureInfo != null && second.CultureInfo != null)
            {
                if (first.CultureInfo.EnglishName != second.CultureInfo.EnglishName)
                {
                    return false;
                }
            }
            var fp = first.GetPublicKeyToken();
            var sp = second.GetPublicKeyToken();
            if (fp != null && sp != null)
            {
                // Walks the first token's length, so it relies on both tokens being the same
                // length.
                for (int i = 0; i < fp.Length; i++)
                {
                    if (fp[i] != sp[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "<Pending>")]
        private void MenuItemCallback(object sender, EventArgs e)
        {
            // Show a Message Box to prove we were here
            IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "Telerik.JustMock.VS.Async",
                       string.Format(CultureInfo.CurrentCulture, "Inside {0}.MenuItemCallback()", this.ToString()),
                       string.Empty,
                       0,
                       OLEMSGBUTTON.OLEMSGBUTTON_OK,
                       OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                       OLEMSGICON.OLEMSGICON_INFO,
                       0,        // false
                       out result));
        }

        /// <summary>
        /// Solution user options are passed straight through to the package implementation.
        /// </summary>
        int IVsPersistSolutionOpts.LoadUserOptions(IVsSolutionPersistence pPersistence, uint grfLoadOpts)
        {
            return this.packageImplementation.LoadUserOptions(pPersistence, grfLoadOpts);
        }

        int IVsPersistSolutionOpts.ReadUserOptions(IStream pOptionsStream, string pszKey)
        {
            return this.packageImplementation.ReadUserOptions(pOptionsStream, pszKey);
        }

        int IVsPersistSolutionOpts.SaveUserOptions(IVsSolutionPersistence pPersistence)
        {
            return this.packageImplementation.SaveUserOptions(pPersistence);
        }

        int IVsPersistSolutionOpts.WriteUserOptions(IStream pOptionsStream, string pszKey)
        {
            return this.packageImplementation.WriteUserOptions(pOptionsStream, pszKey);
        }
    }
}
