/*
 * Installs this COM class as an Internet Explorer browser helper object by writing its GUID as a
 * subkey of the HKLM helper-objects key, and deletes that subkey on unregistration. At runtime it
 * hands out the host site through IObjectWithSite.GetSite. SetExtensionState switches the plugin:
 * it calls DoEnableExtension, which refreshes the static uri, then loads the plugin with that uri
 * or shuts it down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Debugging;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.InternetExplorer.BrowserHelper
{
    [
       ComVisible(true),
       Guid("5B23D628-97DA-4d5a-8FA5-F73806727587"),
       ClassInterface(ClassInterfaceType.None)
    ]

    public partial class ArtOfTestBrowserHelper : IObjectWithSite
    {
        ArtOfTestPlugIn _plugin = null;
        object _site = null;
        /// <summary>
        /// Static, so every instance shares one value, and only DoEnableExtension writes it.
        /// </summary>
        public static string uri = string.Empty;

        [ComRegisterFunction]
        public static void RegisterBHO(Type t)
        {
            RegistryKey registryKey = 
               Registry.LocalMachine.OpenSubKey(BHOKEYNAME, true);

            if (registryKey == null)
                registryKey = Registry.LocalMachine.CreateSubKey(BHOKEYNAME);

            // Format "B" gives the GUID in braces, which is the form the subkey names under the
            // helper-objects key take.
            string guid = t.GUID.ToString("B");
            RegistryKey ourKey = registryKey.OpenSubKey(guid, true);
            
            if (ourKey == null)
                ourKey = registryKey.CreateSubKey(guid);

            // NoExplorer set to 1 stops Windows Explorer from loading the object, so only Internet
            // Explorer loads it.
            ourKey.SetValue("NoExplorer", 1);

            registryKey.Close();
            ourKey.Close();
        }
        
        [ComUnregisterFunction]
        public static void UnregisterBHO(Type t)
        {
            RegistryKey registryKey = 
               Registry.LocalMachine.OpenSubKey(BHOKEYNAME, true);

            string guid = t.GUID.ToString("B");

            if (registryKey != null)
                registryKey.DeleteSubKey(guid, false);
        }

        public static string BHOKEYNAME = 
           @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";

        ///////////////////////////////////////////////////////////////////////
        // IObjectWithSite methods
        public int GetSite(ref Guid guid, out IntPtr ppvSite)
        {
            if (_site != null)
            {
               // The pointer from GetIUnknownForObject holds its own reference, which is released
               // right after the query; ppvSite keeps the separate reference that QueryInterface
               // adds for the caller.
               IntPtr pUnk = Marshal.GetIUnknownForObject(_site);
               int hr = Marshal.QueryInterface(pUnk, ref guid, out ppvSite);
               Marshal.Release(pUnk);
               return hr;
            }

            ppvSite = IntPtr.Zero;
            return 0;
        }

        private void SetExtensionState(bool bShow)
        {
            // Short-circuit: DoEnableExtension, and so the uri refresh, runs only when bShow is
            // true.
            if (bShow && DoEnableExtension())
            {
               _plugin.Load(uri);
            }
            else
            {
               // When hiding, uri still holds its last refreshed value, so shutdown is skipped if
               // no automation uri was ever obtained.
               if (string.IsNullOrEmpty(uri) == false 
                  && _plugin != null)
               {
                  _plugin.ShutDown();
               } 
            }
        }
        
        private bool DoEnableExtension()
        {
	        uri = BrowserRemoteClient.SupportAutomation;

            if (string.IsNullOrEmpty(uri) == false)
            {
                return true;
            }

            return false;
        }
    }
}
