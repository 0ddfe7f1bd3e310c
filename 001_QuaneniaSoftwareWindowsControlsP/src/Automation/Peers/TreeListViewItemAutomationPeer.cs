using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers {
	/// <summary>Exposes <see cref="TreeListViewItem"/> types to UI Automation.</summary>
	/// <remarks>Peer classes are managed internally by Windows Presentation Foundation (WPF) and do not expect direct interaction from user code.</remarks>
	public class TreeListViewItemAutomationPeer : TreeViewItemAutomationPeer {

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeListViewItemAutomationPeer"/> class.
		/// </summary>
		/// <param name="owner">The element associated with this automation peer.</param>
		public TreeListViewItemAutomationPeer(TreeListViewItem owner)
			: base(owner) {
		}

		/// <summary>
		/// Gets the string that describes the class of the object that is associated with this automation peer.
		/// </summary>
		/// <returns>
		/// The string that contains the name of the control that is associated with this automation peer.
		/// </returns>
		protected override string GetClassNameCore() {
			return this.Owner.GetType().Name;
		}

	}

}
