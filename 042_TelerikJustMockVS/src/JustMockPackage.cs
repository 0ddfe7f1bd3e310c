/*
 * A Visual Studio package, registered to load even when no solution is open, builds its working
 * implementation from the IDE automation object. It hands initialization, disposal and solution
 * user-option persistence to that implementation. Its static constructor also hooks assembly
 * resolution for the whole AppDomain. When a load fails, the handler reuses an already loaded
 * assembly with the same full name or probes the JustMock install folder. That folder is read once
 * from the registry.
 */
namespace Telerik.JustMock.VS
{
    using System;
    using System.ComponentModel.Design;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.OLE.Interop;

    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "2022.3.912.3", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    [Guid("0a72e70c-4c0c-4ef0-8212-59acf681f885")]
    [ProvideProjectFactory(typeof(TelerikProjectFactory), null, null, null, null, null, LanguageVsTemplate = "Telerik", SortPriority = 1)]
    public sealed class JustMockPackage : Package, IVsPersistSolutionOpts
    {
        private readonly EnvDTE80.DTE2 applicationObject;
        /// <summary>
        /// Receives every Initialize, Dispose and solution user-option call; the package adds no
        /// logic of its own around them.
        /// </summary>
        private readonly IJustMockPackageImplementation packageImplementation;

        /// <summary>
        /// Runs once per AppDomain before the type is first used, so the resolver stays attached
        /// for every failed load in the domain, not just this package's.
        /// </summary>
        static JustMockPackage()
        {
            // The registry read is deferred until a resolve reaches disk probing. If the key or
            // value is absent, Value throws (Lazy caches that exception), and the resolver's catch
            // turns each later probe into null.
            JustMockInstallPath = new Lazy<string>(() =>
            {
                using (var keyCommon = Registry.LocalMachine.OpenSubKey(@"Software\Telerik\JustMock"))
                {
                    return (string)keyCommon.GetValue("BinaryPath");
                }
            }
            , isThreadSafe: true
            );

            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// The IDE's automation object is taken from the global service provider, which the shell
        /// sets before it creates packages; the implementation is built around it.
        /// </summary>
        public JustMockPackage()
        {
            this.applicationObject = (EnvDTE80.DTE2)GetGlobalService(typeof(EnvDTE.DTE));
            this.packageImplementation = new JustMockPackageImplementation(this.applicationObject);
        }

        protected override void Initialize()
        {
            try
            {
                // Either cast yields null if the service is missing or of another type; the
                // implementation receives those values unchecked.
                var shellService = this.GetService(typeof(SVsShell)) as IVsShell;
                var menuService = this.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

                base.Initialize();

                this.packageImplementation.Initialize(shellService, menuService);
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The implementation is disposed before the base package, whatever the disposing flag
            // says.
            this.packageImplementation.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order is to skip satellite resource and serializer requests, reuse a loaded assembly
        /// with an identical full name, then try &lt;BinaryPath&gt;\Name.dll, and only when no such
        /// .dll exists, Name.exe.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                // Substring test on the whole requested name, so any name containing ".resources"
                // anywhere is declined.
                if (args.Name.Contains(".resources"))
                {
                    //we don't have resource assemblies
                    return null;
                }
                if (args.Name.Contains("XmlSerializers"))
                {
                    //we don't have XmlSerializers
                    return null;
                }


                // Exact string equality of the full display name; a request differing only in
                // version or token falls through to disk probing.
                var matchingAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == args.Name);
                if (matchingAssembly != null)
                {
                    return matchingAssembly;
                }



                var searchedName = new AssemblyName(args.Name);
                var searchedSimpleName = args.Name.Split(',')[0];
                var dllName = Path.Combine(JustMockInstallPath.Value, searchedSimpleName + ".dll");
                var exeName = Path.Combine(JustMockInstallPath.Value, searchedSimpleName + ".exe");

                // A .dll that exists but fails the name match returns null here; the .exe branch
                // is not tried.
                if (File.Exists(dllName))
                {
                    var foundAssembly = AssemblyName.GetAssemblyName(dllName);
                    if (MatchAssemblyNames(foundAssembly, searchedName))
                    {
                        return Assembly.LoadFrom(dllName);
                    }
                }
                else
                {
                    if (File.Exists(exeName))
                    {
                        var foundAssembly = AssemblyName.GetAssemblyName(exeName);
                        if (MatchAssemblyNames(foundAssembly, searchedName))
                        {
                            return Assembly.LoadFrom(exeName);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }
            // Any exception, including a failed registry read or an unreadable file, also ends
            // here, and the load then fails as it would without this handler.
            return null;
        }

        private static bool MatchAssemblyNames(AssemblyName first, AssemblyName second)
        {
            if (string.Compare(first.Name, second.Name, StringComparison.OrdinalIgnoreCase) != 0)
                return false;

            if (first.Version != null && second.Version != null)
            {
                if (!first.Version.Equals(second.Version))
                {
                    return false;
                }
            }

            if (first.CultureInfo != null && second.CultureInfo != null)
            {
                // Cultures are compared by English name rather than by object identity.
                if (first.CultureInfo.EnglishName != second.CultureInfo.EnglishName)
                    return false;
            }

            var firstPK = first.GetPublicKeyToken();
            var secondPK = second.GetPublicKeyToken();
            if (firstPK != null && secondPK != null)
            {
                // Tokens are compared byte by byte over the found assembly's token length.
                for (int i = 0; i < firstPK.Length; i++)
                {
                    if (firstPK[i] != secondPK[i])
                        return false;
                }
            }

            return true;
        }

        private static readonly Lazy<string> JustMockInstallPath;

        /// <summary>
        /// Shows an informational OK box titled with the namespace and naming the package's
        /// ToString(); ThrowOnFailure turns a failing HRESULT into an exception.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "Telerik.JustMock.VS",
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
        /// All four option members forward through a cast, so the implementation must also
        /// implement IVsPersistSolutionOpts or each call throws InvalidCastException.
        /// </summary>
        int IVsPersistSolutionOpts.LoadUserOptions(IVsSolutionPersistence pPersistence, uint grfLoadOpts)
        {
            return ((IVsPersistSolutionOpts)this.packageImplementation).LoadUserOptions(pPersistence, grfLoadOpts);
        }

        int IVsPersistSolutionOpts.ReadUserOptions(IStream pOptionsStream, string pszKey)
        {
            return ((IVsPersistSolutionOpts)this.packageImplementation).ReadUserOptions(pOptionsStream, pszKey);
        }

        int IVsPersistSolutionOpts.SaveUserOptions(IVsSolutionPersistence pPersistence)
        {
            return ((IVsPersistSolutionOpts)this.packageImplementation).SaveUserOptions(pPersistence);
        }

        int IVsPersistSolutionOpts.WriteUserOptions(IStream pOptionsStream, string pszKey)
        {
            return ((IVsPersistSolutionOpts)this.packageImplementation).WriteUserOptions(pOptionsStream, pszKey);
        }
    }
}
