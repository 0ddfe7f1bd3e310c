/*
 * Base peer for the schedule controls. It reports the owner's runtime type name as both class name
 * and item type, always reports enabled and keyboard-focusable, and forwards focus requests to the
 * owner. Derived peers use CurrentOwner to get the typed owner. They use the two helpers to turn
 * elements into the provider objects that selection patterns return.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Provider;

namespace Telerik.Windows.Automation.Peers
{
    public class AutomationPeerBase<T> : FrameworkElementAutomationPeer where T : FrameworkElement
    {
        public AutomationPeerBase(T owner)
            : base(owner)
        {

        }
        protected T CurrentOwner
        {
            get
            {
                return this.Owner as T;
            }
        }
        /// <summary>
        /// Uses the runtime type, so a subclass of T reports its own name.
        /// </summary>
        protected override string GetClassNameCore()
        {
            T owner = this.CurrentOwner;
            return owner.GetType().Name;
        }

        protected override void SetFocusCore()
        { 
            T owner = this.CurrentOwner;
            owner.Focus(); 
        }
        protected override bool IsEnabledCore()
        {
            return true;
        }

        protected override bool IsKeyboardFocusableCore()
        {
            return true;
        }

        protected override string GetItemTypeCore()
        {
            T owner = this.CurrentOwner;
            return owner.GetType().Name;
        }

        protected IRawElementProviderSimple[] GenerateIRawElementProviderSimple<TSource>(IEnumerable<TSource> source) where TSource : UIElement
        {
            return source.Select((TSource appointmentItem) =>
            {
                return this.ProviderFromElement<TSource>(appointmentItem);
            }).ToArray();
        }

        /// <summary>
        /// Creates the element's peer if it has none yet. An element that gets no peer maps to
        /// null, and GenerateIRawElementProviderSimple keeps such nulls in its array.
        /// </summary>
        protected IRawElementProviderSimple ProviderFromElement<TSource>(TSource element) where TSource : UIElement
        {
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(element);
            if (peer != null)
            {
                return this.ProviderFromPeer(peer);
            }

            return null;
        }
    }
}
