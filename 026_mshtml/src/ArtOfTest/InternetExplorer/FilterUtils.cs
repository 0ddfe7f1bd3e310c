/*
 * Registers, once per process, a URL-moniker MIME filter for four content types (two Silverlight
 * types, text/plain and application/octet-stream) in the current internet session. The class
 * object is chosen by CLSID according to process bitness. A lock around s_enabled makes concurrent
 * calls wait; after the first success, every later call returns true at once. A missing session,
 * class object or IClassFactory returns false and leaves s_enabled unset, so a later call tries
 * again.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Extensions;

namespace ArtOfTest.InternetExplorer
{
    public static class FilterUtils
    {
        #region variables...

        static Guid INJECTOR_CLSID = new Guid("E5581219-F7E4-4F0A-BB3A-0D07055268BD");
        static Guid INJECTOR_CLSID_64 = new Guid("585A3BD0-991F-11E1-A8B0-0800200C9A66");
        static Guid IID_CLASSFACTORY = new Guid("00000001-0000-0000-C000-000000000046"); // Guid(IClassFactory) 
        /// <summary>
        /// Set only after all four registrations succeed.
        /// </summary>
        static bool s_enabled = false;
        static object s_lock = new object();
        #endregion

        #region Methods...

        public static bool RegisterFilter()
        {
            lock (s_lock)
            {
                if (s_enabled)
                {
                    return true;
                }

                IInternetSession pSession = null;
                // Session mode 0 and reserved 0; a null session means no registration is possible.
                NativeMethods.CoInternetGetSession(0, ref pSession, 0);

                if (pSession == null)
                {
                    return false;
                }

                object pClassObject = null;

                // An in-process server must match the process's bitness, so the 64-bit CLSID is
                // used in 64-bit processes.
                if (Process.GetCurrentProcess().Is64Bit())
                {
                    pClassObject = NativeMethods.CoGetClassObject(INJECTOR_CLSID_64, CLSCTX.CLSCTX_INPROC_SERVER, IntPtr.Zero, IID_CLASSFACTORY);
                }
                else
                {
                    pClassObject = NativeMethods.CoGetClassObject(INJECTOR_CLSID, CLSCTX.CLSCTX_INPROC_SERVER, IntPtr.Zero, IID_CLASSFACTORY);
                }

                if (pClassObject == null)
                {
                    return false;
                }

                // A class object that does not implement IClassFactory cannot be registered as a
                // filter.
                IClassFactory pClassFactory = (pClassObject as IClassFactory);

                if (pClassFactory == null)
                {
                    return false;
                }

                pSession.RegisterMimeFilter(pClassFactory,
                    ref INJECTOR_CLSID,
                    "application/x-silverlight-app");

                pSession.RegisterMimeFilter(pClassFactory,
                    ref INJECTOR_CLSID,
                    "application/x-silverlight-2");

                pSession.RegisterMimeFilter(pClassFactory,
                    ref INJECTOR_CLSID,
                    "text/plain");

                pSession.RegisterMimeFilter(pClassFactory,
                    ref INJECTOR_CLSID,
                    "application/octet-stream");


                // Marked enabled only here; an exception from a registration call leaves it false,
                // so later calls try again.
                s_enabled = true;
                return true;
            }
        }


        #endregion
    }
}
