/*
 * Collects a snapshot of the running Visual Studio: DTE add-ins with their connected state and the
 * names of registered packages that are currently loaded. VsAutomationHelper obtains COM services
 * from the DTE through the OLE service provider, which the package scan relies on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JustMockStartPage;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using System.IO;
using EnvDTE;

namespace Telerik.JustMock.VS
{
	public class VisualStudioInformationHelper
	{
		public static VisualStudioInformation GetCurrentVisualStudioInformation(_DTE applicationObject)
		{
			VisualStudioInformation vsInformation = new VisualStudioInformation(GetVisualStudioAddins(applicationObject), GetLoadedVisualStudioExtensions(applicationObject));
			return vsInformation;
		}

		private static VisualStudioAddinInfo[] GetVisualStudioAddins(_DTE applicationObject)
		{
			var addins = new List<VisualStudioAddinInfo>();
			foreach (EnvDTE.AddIn addin in applicationObject.AddIns)
			{
				addins.Add(new VisualStudioAddinInfo(addin.Name, addin.Connected));
			}
			return addins.ToArray();
		}

		/// <summary>
		/// Reads the Packages subkey under this instance's local registry root, asks the shell
		/// whether each GUID is loaded and keeps the default value of loaded ones. Any failure,
		/// such as a subkey name that is not a GUID, ends the scan and returns what was gathered so
		/// far.
		/// </summary>
		private static string[] GetLoadedVisualStudioExtensions(object dte)
		{
			var loadedAddins = new List<string>();
            try
            {
                var localRegistry = VsAutomationHelper.GetService(dte, typeof(SLocalRegistry).GUID) as ILocalRegistry2;

                string registryRoot;
                IVsShell shell = VsAutomationHelper.GetService<IVsShell>(dte);
                ErrorHandler.ThrowOnFailure(localRegistry.GetLocalRegistryRoot(out registryRoot));
                using (var registryRootKey = Registry.LocalMachine.OpenSubKey(Path.Combine(registryRoot, "Packages")))
                {
                    foreach (string packageGuid in registryRootKey.GetSubKeyNames())
                    {
                        IVsPackage package;
                        Guid packageGuidStruct = new Guid(packageGuid);

                        var packageKey = registryRootKey.OpenSubKey(packageGuid);
                        string packageName = (string)packageKey.GetValue("");
                        shell.IsPackageLoaded(ref packageGuidStruct, out package);
                        if (package != null)
                        {
                            loadedAddins.Add(packageName);
                        }
                    }
                }
            }
            catch
            { }

			return loadedAddins.ToArray();
		}
	}

    internal static class VsAutomationHelper
    {
        /// <summary>
        /// Passes the same GUID as both service id and interface id. A failing HRESULT throws; a
        /// null pointer yields null. Marshal.Release drops the reference QueryService added, since
        /// the runtime wrapper holds its own.
        /// </summary>
        public static object GetService(object dte, Guid guid)
        {
            object service = null;

            IntPtr serviceIntPtr;
            Guid guidCopy = guid;
            Guid riidCopy = guid;
            int retVal = ((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte).QueryService(ref guidCopy, ref riidCopy, out serviceIntPtr);
            if (retVal != VSConstants.S_OK)
            {
                Marshal.ThrowExceptionForHR(retVal);
            }
            else if (!(serviceIntPtr.Equals(IntPtr.Zero)))
            {
                service = Marshal.GetObjectForIUnknown(serviceIntPtr);
                Marshal.Release(serviceIntPtr);
            }

            return service;
        }

        /// <summary>
        /// Uses the interface type's GUID; returns null when the service does not implement
        /// TService.
        /// </summary>
        public static TService GetService<TService>(object dte) where TService : class
        {
            return GetService(dte, typeof(TService).GUID) as TService;
        }
    }
}
