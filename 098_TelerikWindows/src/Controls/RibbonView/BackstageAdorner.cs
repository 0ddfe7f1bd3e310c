namespace Telerik.Windows.Controls.RibbonView
{
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Documents;
	using Telerik.Windows.Automation.Peers;

	/// <summary>
	/// Defines the class that contains backstage logical and visual content for it's parent element.
	/// </summary>
	internal class BackstageAdorner : Adorner
	{
		private RadRibbonBackstage backstage;
		private double topOffset;

		/// <summary>
		/// Initializes a new instance of the <see cref="BackstageAdorner"/> class. 
		/// </summary>
		/// <param name="adornedElement">The adorned element.</param>
		/// <param name="backstage">The backstage.</param>
		/// <param name="topOffset">The backstage's offset on top of adorned element.</param>
		public BackstageAdorner(FrameworkElement adornedElement, RadRibbonBackstage backstage, double topOffset)
			: base(adornedElement)
		{
			this.backstage = backstage;
			this.topOffset = topOffset;

			// Adding the backstage as a child can fail outside a live visual tree; the adorner
			// still works without it.
			try
			{
				this.AddLogicalChild(this.backstage);
				this.AddVisualChild(this.backstage);
			}
			catch
			{
				// in some cases (mainly in unit tests) AddLogicalChild and AddVisualChild may not work.
			}

			// The child links are removed on unload so the backstage can be hosted again
			// elsewhere.
			this.Unloaded += new RoutedEventHandler(OnUnloaded);
		}

		protected override int VisualChildrenCount
		{
			get
			{
				// Always one child, the backstage; GetVisualChild ignores its index.
				return 1;
			}
		}

		internal void UpdateBackStageAdorner(double newTopOffset)
		{
			this.topOffset = newTopOffset;
			// A new offset changes both the available height and the position, so measure and
			// arrange are both redone.
			this.InvalidateMeasure();
			this.InvalidateArrange();
		}

		/// <summary>
		/// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class. 
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (this.backstage.ParentRibbonView != null)
			{
				if (this.backstage.ParentRibbonView.BackstageClippingElement != null)
				{
					// The backstage starts one pixel above the offset and is two pixels taller,
					// overlapping the edges by a pixel each. For example, with offset 50 and
					// clipping height 600 it gets y=49 and height 552.
					this.backstage.Arrange(new Rect(0, this.topOffset - 1, this.backstage.ParentRibbonView.ActualWidth, this.backstage.ParentRibbonView.BackstageClippingElement.ActualHeight - this.topOffset + 2));
				}
				else
				{
					// Clamped at zero so a large offset cannot produce a negative height, which
					// Arrange would reject.
					var finalHeight = finalSize.Height - this.topOffset + 2 > 0 ? finalSize.Height - this.topOffset + 2 : 0d;
					this.backstage.Arrange(new Rect(0, this.topOffset - 1, this.backstage.ParentRibbonView.ActualWidth, finalHeight));
				}
			}
			else
			{
				// Without a parent ribbon the width also grows by one pixel, and the height is not
				// clamped here.
				this.backstage.Arrange(new Rect(0, this.topOffset - 1, finalSize.Width + 1, finalSize.Height - this.topOffset + 2));
			}

			return finalSize;
		}

		/// <summary>
		/// Overrides <see cref="M:System.Windows.Media.Visual.GetVisualChild(System.Int32)"/>, and returns a child at the specified index from a collection of child elements.
		/// </summary>
		/// <param name="index">The zero-based index of the requested child element in the collection.</param>
		/// <returns>
		/// The requested child element. This should not return null; if the provided index is out of range, an exception is thrown.
		/// </returns>
		protected override System.Windows.Media.Visual GetVisualChild(int index)
		{
			return this.backstage;
		}

		/// <summary>
		/// Measures the backstage below the top offset and returns the size of the adorned element.
		/// </summary>
		/// <param name="constraint">The size constraint.</param>
		/// <returns>
		/// The size that this <see cref="BackstageAdorner"/> requires during layout.
		/// </returns>
		protected override Size MeasureOverride(Size constraint)
		{
			double height = 0;
			if (this.backstage.ParentRibbonView != null && this.backstage.ParentRibbonView.BackstageClippingElement != null)
			{
				// The available height is the clipping or adorned height minus the offset, never
				// below zero. For example, 600 - 50 gives 550.
				height = this.backstage.ParentRibbonView.BackstageClippingElement.ActualHeight - this.topOffset > 0 ? this.backstage.ParentRibbonView.BackstageClippingElement.ActualHeight - this.topOffset : 0;
			}
			else
			{
				Size measureSize = this.AdornedElement.RenderSize;
				height = measureSize.Height - this.topOffset > 0 ? this.AdornedElement.RenderSize.Height - this.topOffset : 0;
			}

			this.backstage.Measure(new Size(this.AdornedElement.RenderSize.Width, height));
			// Clipping is applied after measuring, so it uses the size just worked out.
			this.backstage.ApplyClipping();
			// The adorner always claims the full adorned size, whatever the backstage needs.
			return this.AdornedElement.RenderSize;
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			try
			{
				this.RemoveLogicalChild(this.backstage);
				this.RemoveVisualChild(this.backstage);
			}
			catch
			{
				// in some cases (mainly in unit tests) RemoveLogicalChild and RemoveVisualChild may not work.
			}
		}
	}
}
