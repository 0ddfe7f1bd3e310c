/*
 * DOM tree node for an automation host. Id and StateHashCode are copied from the host at
 * construction, while FriendlyName is read from Host each time it is accessed.
 */
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    internal class HostTreeNode : DomTreeNode
    {
        const int maxNameLength = 30;



        public HostTreeNode(IAutomationHost host, ITargetElement element, DomTreeNode parent) : base(element, parent)
        {
            this.Host = host;
            this.Id = host.UniqueId;
            // This value is a snapshot; later changes to the host's state are not reflected unless
            // the property is set again.
            this.StateHashCode = host.StateHashCode;
        }


        public IAutomationHost Host
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }
        public string StateHashCode
        {
            get;
            set;
        }

        public string FriendlyName
        {
            get
            {
                return Host.FriendlyName;
            }
        }
    }
}
