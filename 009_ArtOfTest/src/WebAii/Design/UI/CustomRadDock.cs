/*
 * Replaces the docking control's UI Automation peer with one whose GetChildrenCore returns null,
 * so automation clients see no children under the dock. Any item the peer is asked to wrap gets a
 * minimal peer with no children, no control patterns, an empty class name and the DataItem control
 * type.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class CustomRadDock : RadDocking
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FakeDockPeer(this);
        }

        private class FakeDockPeer : ItemsControlAutomationPeer
        {
            public FakeDockPeer(ItemsControl control) : base(control)
            {
            }

            /// <summary>
            /// Returning null instead of the base list means the peer builds no child peers for the
            /// dock's contents.
            /// </summary>
            protected override List<AutomationPeer> GetChildrenCore()
            {
                return null;
            }

            /// <summary>
            /// Each item object is wrapped in the stripped-down peer below, with this peer as its
            /// parent.
            /// </summary>
            protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
            {
                return new FakeDockItemPeer(item, this);
            }

            private class FakeDockItemPeer : ItemAutomationPeer
            {
                public FakeDockItemPeer(object item, ItemsControlAutomationPeer parent) : base(item, parent)
                {
                }

                protected override List<AutomationPeer> GetChildrenCore()
                {
                    return null;
                }

                /// <summary>
                /// Null for every pattern means automation clients cannot invoke, select or expand
                /// an item through this peer.
                /// </summary>
                public override object GetPattern(PatternInterface patternInterface)
                {
                    return null;
                }

                protected override string GetClassNameCore()
                {
                    return string.Empty;
                }

                protected override AutomationControlType GetAutomationControlTypeCore()
                {
                    return AutomationControlType.DataItem;
                }
            }
        }
    }
}
