namespace Telerik.Windows.Automation.Peers
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Automation.Provider;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.Primitives;

	/// <summary>
	/// Defines an automation peer that exposes <see cref="RadRibbonWindow"/> to the automation layer.
	/// </summary>
	public class RibbonWindowAutomationPeer : WindowAutomationPeer, ITransformProvider, IWindowProvider
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonWindowAutomationPeer"/> class. 
        /// </summary>
        /// <param name="owner">The owner<see cref="RadRibbonWindow"/>.</param>
        public RibbonWindowAutomationPeer(RadRibbonWindow owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Gets the automated window's state, i.e. normal, running or closing.
		/// </summary> 
		public WindowInteractionState InteractionState
		{
			get 
			{
				// Fixed values: the window always reports running, non-modal and topmost, whatever
				// its real state.
				return WindowInteractionState.Running;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is modal.
		/// </summary>
		public bool IsModal
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is topmost.
		/// </summary>
		public bool IsTopmost
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether maximizable.
		/// </summary>
		public bool Maximizable
		{
			get
			{
				// Maximizing needs CanResize; minimizing is also allowed with CanMinimize.
				return OwnerAsRadRibbonWindow().ResizeMode == ResizeMode.CanResize;
			}
		}

		/// <summary>
		/// Gets a value indicating whether minimizable.
		/// </summary>
		public bool Minimizable
		{
			get 
			{
				return OwnerAsRadRibbonWindow().ResizeMode == ResizeMode.CanResize
					|| OwnerAsRadRibbonWindow().ResizeMode == ResizeMode.CanMinimize;
			}
		}

		/// <summary>
		/// Gets the automated window's visuals state.
		/// </summary>
		public WindowVisualState VisualState
		{
			get 
			{
				// Any state other than maximized or minimized maps to Normal.
				switch (OwnerAsRadRibbonWindow().WindowState)
				{
					case WindowState.Maximized:
						return	WindowVisualState.Maximized;
					case WindowState.Minimized:
						return WindowVisualState.Minimized;
					case WindowState.Normal:
					default:
						return WindowVisualState.Normal;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether can move.
		/// </summary>
		public bool CanMove 
		{
			get
			{
				// A maximized window cannot be moved; other states allow it.
				return OwnerAsRadRibbonWindow().WindowState != WindowState.Maximized;
			}
		}

		/// <summary>
		/// Gets a value indicating whether can resize.
		/// </summary>
		public bool CanResize
		{
			get
			{
				return OwnerAsRadRibbonWindow().ResizeMode == ResizeMode.CanResize;
			}
		}

		/// <summary>
		/// Gets a value indicating whether can rotate.
		/// </summary>
		public bool CanRotate
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Get the control pattern of the Peer
		/// </summary>
		/// <param name="patternInterface">Desired pattern ID. </param>
		/// <returns>If there is such a pattern, returns the peer, otherwise returns null.</returns>
		public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface)
		{
			// The Window and Transform patterns are served by this peer; everything else goes to
			// the base.
			if (patternInterface == PatternInterface.Window || patternInterface == PatternInterface.Transform)
			{
				return this;
			}
			return base.GetPattern(patternInterface);
		}

        /// <summary>
        /// Sets the visual state.
        /// </summary>
        /// <param name="state">The state<see cref="WindowVisualState"/>.</param>
        public void SetVisualState(WindowVisualState state)
		{
			switch (state)
			{
				case WindowVisualState.Maximized:
					OwnerAsRadRibbonWindow().WindowState = WindowState.Maximized;
					break;
				case WindowVisualState.Minimized:
					OwnerAsRadRibbonWindow().WindowState = WindowState.Minimized;
					break;
				// Any state other than maximized or minimized, including Normal, restores the
				// window.
				default:
					OwnerAsRadRibbonWindow().WindowState = WindowState.Normal;
					break;
			}
		}

        /// <summary>
        /// Waits for input idle.
        /// </summary>
        /// <param name="milliseconds">The milliseconds<see cref="int"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool WaitForInputIdle(int milliseconds)
		{
			// Always returns false without waiting.
			return false;
		}

        /// <summary>
        /// Moves the specified x.
        /// </summary>
        /// <param name="x">The x<see cref="double"/>.</param>
        /// <param name="y">The y<see cref="double"/>.</param>
        public void Move(double x, double y)
		{
			// The checks run in this order: enabled, then movable, then both coordinates finite.
			this.GuarantyEnabled();

			if (!this.CanMove)
			{
				throw new InvalidOperationException("Can not move non movable windows.");
			}

			// Negative coordinates are accepted, since a window may sit left of or above the
			// primary screen.
			if (double.IsInfinity(x) || double.IsNaN(x))
			{
				throw new ArgumentOutOfRangeException("x");
			}

			if (double.IsInfinity(y) || double.IsNaN(y))
			{
				throw new ArgumentOutOfRangeException("y");
			}

			this.OwnerAsRadRibbonWindow().Left = x;
			this.OwnerAsRadRibbonWindow().Top = y;
		}

        /// <summary>
        /// Resizes the specified width.
        /// </summary>
        /// <param name="width">The width<see cref="double"/>.</param>
        /// <param name="height">The height<see cref="double"/>.</param>
        public void Resize(double width, double height)
		{
			this.GuarantyEnabled();

			if (!this.CanResize)
			{
				throw new InvalidOperationException("Can not resize non resizable windows.");
			}

			// Zero is allowed but negative sizes are not, unlike the Move coordinates.
			if (double.IsInfinity(width) || double.IsNaN(width) || width < 0d)
			{
				throw new ArgumentOutOfRangeException("width");
			}

			if (double.IsInfinity(height) || double.IsNaN(height) || height < 0d)
			{
				throw new ArgumentOutOfRangeException("height");
			}

			this.OwnerAsRadRibbonWindow().Width = width;
			this.OwnerAsRadRibbonWindow().Height = height;
		}

        /// <summary>
        /// Rotates the specified degrees.
        /// </summary>
        /// <param name="degrees">The degrees<see cref="double"/>.</param>
        public void Rotate(double degrees)
		{
			// Rotation always throws, in line with CanRotate being false.
			throw new InvalidOperationException("The window still do not support rotation.");
		}

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
		{
			this.OwnerAsRadRibbonWindow().Close();
		}

        /// <summary>
        /// Gets the automation control type.
        /// </summary>
        /// <returns>The automation control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Window;
		}

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
		{
			return typeof(RadRibbonWindow).Name;
		}

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
		{
			return typeof(RadRibbonWindow).Name;
		}

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
		{
			string name = base.GetNameCore();
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}

			RadRibbonWindow window = this.OwnerAsRadRibbonWindow();
			if (window != null && !string.IsNullOrEmpty(window.Name))
			{
				return window.Name;
			}

			return string.Empty;
		}

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>A string containing the item status representation.</returns>
        protected override string GetItemStatusCore()
		{
			RadRibbonWindow window = this.Owner as RadRibbonWindow;
			if (AutomationManager.AutomationMode == AutomationMode.Full && window != null)
			{
				List<PropertyValuePair> properties = window.ListControlProperties();
				properties.Add(new PropertyValuePair("WindowState", window.WindowState));
				properties.Add(new PropertyValuePair("ResizeMode", window.ResizeMode));
				return properties.Serialize();
			}

			return base.GetItemStatusCore();
		}

		/// <summary>
		/// Throws instead of returning null, so getters and actions fail loudly when the owner is
		/// of a different type.
		/// </summary>
		private RadRibbonWindow OwnerAsRadRibbonWindow()
		{
			var window = this.Owner as RadRibbonWindow;
			if (window == null)
			{
				throw new InvalidOperationException("The Owner has to be RadRibbonWindow");
			}
			return window;
		}

		private void GuarantyEnabled()
		{
			if (!this.IsEnabled())
			{
				throw new ElementNotEnabledException();
			}
		}
	}
}
