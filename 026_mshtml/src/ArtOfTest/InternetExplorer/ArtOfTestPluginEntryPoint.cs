/*
 * Keeps a static registry of plugin instances keyed by window handle, together with the pipe name
 * and process id that plugins use when they connect dialogs and inject into popups. Disconnect
 * shuts down the instance for a handle and removes it from the registry.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Core.Common;
using ArtOfTest.ShDocVw;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using mshtml;
using BaseDependencyLoader = ArtOfTest.Common.BaseDependencyLoader;

namespace ArtOfTest.InternetExplorer
{
    public static class ArtOfTestPluginEntryPoint
    {
        private static Dictionary<IntPtr, ArtOfTestPlugIn> Instances = new Dictionary<IntPtr, ArtOfTestPlugIn>();
        public static string PipeName { get; set; }
        public static string Pid { get; set; }

        static ArtOfTestPluginEntryPoint()
        {
            BaseDependencyLoader.RegisterResolver();
        }

        public static void Disconnect(IntPtr hwnd)
        {
            ArtOfTestPlugIn inst = null;
            // An unknown handle is ignored.
            if (Instances.TryGetValue(hwnd, out inst))
            {
                inst.ShutDown();
                Instances.Remove(hwnd);
            }
        }
    }
}
