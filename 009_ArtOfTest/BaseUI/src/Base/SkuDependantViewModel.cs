using System;
using System.Windows;
using Telerik.Licensing;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.BaseUI.Base
{
    /// <summary>
    /// Base of the view models whose items depend on the licence's edition: they register with the edition manager
    /// and rebuild their state in OnSkuChanged when it tells them of a change.
    /// </summary>
    public abstract class SkuDependantViewModel : ViewModelBase, IWeakEventListener
    {
        /// <summary>
        /// The text a disabled item shows.
        /// </summary>
        public virtual string SkuDisabledFeatureText
        {
            get { return "This feature is not available with your license."; }
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (e is SkuChangedEventArgs)
            {
                OnSkuChanged();
            }
            return true;
        }

        protected virtual void OnSkuChanged()
        {
        }

        protected void RegisterForSkuChanged()
        {
            SkuLicenseManager.Instnace.RegisterForSkuChange(this);
        }

        protected void UnRegisterForSkuChanged()
        {
            SkuLicenseManager.Instnace.UnRegisterForSkuChange(this);
        }
    }
}
