using System;
using System.Collections.Generic;
using System.Reflection;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Tests
{
    /// <summary>
    /// Stands in for the application's agent: answers property reads from a table by element and
    /// property name ("name.Property").
    /// </summary>
    internal class TableAgent : ICommunicationProxy
    {
        private readonly IApplication window;
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

        public TableAgent(IApplication window)
        {
            this.window = window;
        }

        /// <summary>
        /// No application's agent connects to the window here: the element's reference and those of
        /// the elements below it are pointed at this agent instead (the proxy setter is internal).
        /// </summary>
        public void PointAt(FrameworkElement element)
        {
            typeof(AutomationReference).GetProperty("ManagedProxy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(element.Reference, this, null);
            foreach (FrameworkElement child in element.Children)
            {
                PointAt(child);
            }
        }

        public object GetProperty(AutomationProperty property, IAutomationPeer peer)
        {
            return Answers[((FrameworkElement)peer).Name + "." + property.Name];
        }

        public void SetProperty(AutomationProperty property, IAutomationPeer peer, object value) { throw new NotSupportedException(); }
        public object InvokeMethod(AutomationMethod method, IAutomationPeer peer) { throw new NotSupportedException(); }
        public string GetVisualTree(string startAt) { throw new NotSupportedException(); }
        public string GetVisualTree(string startAt, string hash) { throw new NotSupportedException(); }
        public string GetVisualTree(IAutomationPeer root) { throw new NotSupportedException(); }
        public string GetVisualTree(IAutomationPeer root, string hash) { throw new NotSupportedException(); }
        public string GetAllVisualTrees() { throw new NotSupportedException(); }
        public object GetRectangle(IAutomationPeer peer) { throw new NotSupportedException(); }
        public object GetRectangle(IAutomationPeer peer, int maxUiBlockingTime) { throw new NotSupportedException(); }
        public object GetRectangle(IAutomationPeer peer, IAutomationPeer relativeTo) { throw new NotSupportedException(); }
        public void Highlight(IAutomationPeer peer, bool clear) { throw new NotSupportedException(); }
        public int GetPeerHashCode(IAutomationPeer peer) { throw new NotSupportedException(); }
        public void PublishKnownControlTypes(List<string> knownTypes) { throw new NotSupportedException(); }
        public string GetTextRecursive(AutomationReference reference) { throw new NotSupportedException(); }
        public Visibility GetVisibility(IAutomationPeer peer) { throw new NotSupportedException(); }
        public void ScrollToVisible(IAutomationPeer peer) { throw new NotSupportedException(); }
        public Dictionary<string, string> GetProperties(IAutomationPeer peer) { throw new NotSupportedException(); }
        public int GetVirtualizedViewportOffset(IAutomationPeer peer) { throw new NotSupportedException(); }
        public IApplication Application { get { return window; } }
    }
}
