using System;
using System.Collections.Generic;
using System.Windows;

namespace Telerik.Licensing
{
    /// <summary>
    /// The editions (SKUs) a licence can hold: functional testing (web, WPF and manual tests) or load testing.
    /// </summary>
    public enum SupportedSKUs
    {
        None,
        Functional,
        Load
    }

    /// <summary>
    /// Tells the listeners of the edition manager which edition became active.
    /// </summary>
    public class SkuChangedEventArgs : EventArgs
    {
        public SkuChangedEventArgs(SupportedSKUs newSku)
        {
            NewSku = newSku;
        }

        public SupportedSKUs NewSku { get; private set; }
    }

    /// <summary>
    /// The edition manager: which edition the installed licence holds, and whether a view, a test type or a feature
    /// belongs to it. The licence check stays in force: no licence can be read here, so no edition is active and the
    /// manager allows nothing. Views and view models register as weak listeners to be told of a change of edition.
    /// </summary>
    public sealed class SkuLicenseManager
    {
        private static readonly SkuLicenseManager instance = new SkuLicenseManager();

        private readonly List<WeakReference> listeners = new List<WeakReference>();

        private SkuLicenseManager()
        {
            ActiveSku = SupportedSKUs.None;
        }

        public static SkuLicenseManager Instnace
        {
            get { return instance; }
        }

        public SupportedSKUs ActiveSku { get; private set; }

        /// <summary>
        /// A view is allowed by any active edition.
        /// </summary>
        public bool IsTypeAllowedByActiveSku(Type type)
        {
            return ActiveSku != SupportedSKUs.None;
        }

        /// <summary>
        /// A load test ("load", as TestType names it) needs the load edition; the other test types the functional one.
        /// </summary>
        public bool IsTestTypeAllowedByActiveSku(string testType)
        {
            bool isLoad = string.Equals(testType, "load", StringComparison.OrdinalIgnoreCase);
            switch (ActiveSku)
            {
                case SupportedSKUs.Functional:
                    return !isLoad;
                case SupportedSKUs.Load:
                    return isLoad;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The features of the functional tools (API projects, bug submission, performance results) need the
        /// functional edition.
        /// </summary>
        public bool IsFeatureAllowedByActiveSku(string feature)
        {
            return ActiveSku == SupportedSKUs.Functional;
        }

        public void RegisterForSkuChange(IWeakEventListener listener)
        {
            lock (listeners)
            {
                listeners.Add(new WeakReference(listener));
            }
        }

        public void UnRegisterForSkuChange(IWeakEventListener listener)
        {
            lock (listeners)
            {
                listeners.RemoveAll(l => ReferenceEquals(l.Target, listener));
            }
        }

        /// <summary>
        /// Drops the listeners that were collected without unregistering.
        /// </summary>
        public void SuggestListenersCleanUp()
        {
            lock (listeners)
            {
                listeners.RemoveAll(l => !l.IsAlive);
            }
        }
    }
}
