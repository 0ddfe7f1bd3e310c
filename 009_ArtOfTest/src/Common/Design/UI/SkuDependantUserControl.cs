/*
 * A user control base that checks at construction whether its runtime type is allowed by the
 * active license SKU and disables itself if not. With registration requested, SKU-change notices
 * arrive through ReceiveWeakEvent and are passed to OnSkuChanged, which re-checks support. Dispose
 * unregisters the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Licensing;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Sku dependant user control base class. 
    /// </summary>
    public class SkuDependantUserControl : UserControl, IWeakEventListener, IDisposable
    {
        private bool _useVisibility;

        private bool _isSkuSupported;
        public bool IsSkuSupported
        {
            get { return _isSkuSupported; }
        }

        public SkuDependantUserControl()
        {
            // GetType() yields the derived control's type, so each subclass is checked on its own,
            // not this base class.
            _isSkuSupported = LicenseManager.SkuManager.IsTypeAllowedByActiveSku(GetType());

            IsEnabled = _isSkuSupported;
        }

        public SkuDependantUserControl(bool registerForSkuChange): this()
        {
            if (registerForSkuChange)
            {
                RegisterForSkuChanged();
            }
        }

        public SkuDependantUserControl(bool registerForSkuChange, bool useVisibility): this(registerForSkuChange)
        {
            _useVisibility = useVisibility;
            // Only an unsupported control is collapsed; a supported one keeps its default
            // visibility.
            if (!IsSkuSupported && _useVisibility)
            {
                Visibility = Visibility.Collapsed;
            }            
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            SkuChangedEventArgs eventArgs = e as SkuChangedEventArgs;
            if (eventArgs != null)
            {
                OnSkuChanged(eventArgs.NewSku);
            }
            return true;
        }

        protected virtual void RegisterForSkuChanged()
        {
            LicenseManager.SkuManager.RegisterForSkuChange(this);
        }

        protected virtual void UnRegisterForSkuChanged()
        {
            LicenseManager.SkuManager.UnRegisterForSkuChange(this);
        }

        internal virtual void OnSkuChanged(SupportedSKUs newSku)
        {
            // On a change only visibility follows the new result, and only when useVisibility was
            // set.
            _isSkuSupported = LicenseManager.SkuManager.IsTypeAllowedByActiveSku(GetType());

            if (_useVisibility)
            {
                Visibility = IsSkuSupported ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region IDisposable Members
        
        public void Dispose()
        {
            UnRegisterForSkuChanged();
            LicenseManager.SkuManager.SuggestListenersCleanUp();
        }

        #endregion
    }
}
