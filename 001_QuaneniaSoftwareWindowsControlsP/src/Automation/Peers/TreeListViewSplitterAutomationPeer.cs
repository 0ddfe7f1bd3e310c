using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls.Primitives;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers {

	/// <summary>Exposes <see cref="TreeListViewSplitter"/> types to UI Automation.</summary>
	/// <remarks>Peer classes are managed internally by Windows Presentation Foundation (WPF) and do not expect direct interaction from user code.</remarks>
	public class TreeListViewSplitterAutomationPeer : ThumbAutomationPeer, ITransformProvider {

		/// <summary>
		/// Initializes a new instance of the <see cref="TreeListViewSplitterAutomationPeer"/> class that is associated with the specified owner.
		/// </summary>
		/// <param name="owner">The element associated with this automation peer.</param>
		public TreeListViewSplitterAutomationPeer(TreeListViewSplitter owner)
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

		/// <summary>
		/// Returns an object used to protect against conflicting access to the provider defined by the specified pattern.
		/// </summary>
		/// <param name="patternInterface">One of the enumeration values that specifies the pattern provider.</param>
		/// <returns>
		/// An instance of a type implementing the interface defined by the pattern, or null if the specified pattern is not supported.
		/// </returns>
		public override object GetPattern(PatternInterface patternInterface) {
			if (PatternInterface.Transform == patternInterface)
				return this;
			return null;
		}

		/// <summary>
		/// Sets the keyboard input focus on the control or an item in a control that is associated with this
		/// <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/>, providing the item supports focus and is enabled.
		/// </summary>
		protected override void SetFocusCore() {
		}

		#region ITransformProvider Members

		/// <summary>
		/// Gets a value indicating whether the value of a control can be moved.
		/// </summary>
		/// <value>True if the control can be moved; otherwise false.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool ITransformProvider.CanMove {
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether the value of a control can be resized.
		/// </summary>
		/// <value>True if the control can be resized; otherwise false.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool ITransformProvider.CanResize {
			get { return false; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the object can rotate.
		/// </summary>
		/// <value>True if the control can be rotated; otherwise false.</value>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		bool ITransformProvider.CanRotate {
			get { return false; }
		}
		
		/// <summary>
		/// Moves the control to a specified position on the screen.
		/// </summary>
		/// <param name="x">The absolute screen coordinate for the left side of the control.</param>
		/// <param name="y">The absolute screen coordinate for the top of the control.</param>
		/// <exception cref="T:System.Windows.Automation.ElementNotEnabledException">The specified element is disabled.</exception>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void ITransformProvider.Move(double x, double y) {
			if (!this.IsEnabled())
				throw new ElementNotEnabledException();
			if (Double.IsNaN(x) || Double.IsInfinity(x))
				throw new ArgumentOutOfRangeException("x");
			
			TreeListViewSplitter splitter = (TreeListViewSplitter)this.Owner;
			splitter.SetSplitterDistance(x);
		}
		
		/// <summary>
		/// Resizes the control.
		/// </summary>
		/// <param name="width">The new width of the window, in pixels.</param>
		/// <param name="height">The new height of the window, in pixels.</param>
		/// <exception cref="T:System.InvalidOperationException">This control cannot be resized.</exception>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void ITransformProvider.Resize(double width, double height) {
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Rotates the control.
		/// </summary>
		/// <param name="degrees">The number of degrees to rotate, as an absolute value.</param>
		/// <exception cref="T:System.InvalidOperationException">This control cannot be rotated.</exception>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		void ITransformProvider.Rotate(double degrees) {
			throw new InvalidOperationException();
		}
		#endregion

	}

}
