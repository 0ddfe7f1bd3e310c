using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Drawing;

namespace Telerik.WebAii.Controls.Xaml
{
	#region IRadMaskedTextBox
	/// <summary>
	/// Represents the MaskedTextBox.
	/// </summary>
	public interface IRadMaskedTextBox : IControl
    {
		/// <summary>
		/// Gets the mask of the RadMaskedTextBox
		/// </summary>
		string Mask { get; }

		/// <summary>
		/// Gets whether the RadMaskedTextBox is empty
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// Gets whether the RadMaskedTextBox is readonly.
		/// </summary>
		bool IsReadOnly { get; }

		/// <summary>
		/// Gets whether the RadMaskedTextBox is focused
		/// </summary>
		bool IsFocused { get; }

		/// <summary>
		/// Gets the SelectionStart of the RadMaskedTextBox. 
		/// </summary>
		int SelectionStart { get; }

		/// <summary>
		/// Gets the SelectionLength of the RadMaskedTextBox.
		/// </summary>
		int SelectionLength { get; }

		/// <summary>
		/// Gets or sets the Text of the RadMaskedTextBox.
		/// </summary>
		new string Text { get; set; }

		/// <summary>
		/// Sets focus to the RadMaskedTextBox and types text with the specified keys press time.
		/// </summary>
		/// <param name="text">Text to type.</param>
		/// <param name="keyPressTime">Time between each key press.</param>
		void TypeText(string text, int keyPressTime);

		/// <summary>
		/// Clicks the RadMaskedTextBox.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		void MouseClick(MouseClickType clickType);

		/// <summary>
		/// Clicks the RadMaskedTextBox at the specified horizontal offset from its left side.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		/// <param name="offset">Horizontal offset from the side that is specified in offsetFromLeft to click at.</param>
		void MouseClick(MouseClickType clickType, int offset);

		/// <summary>
		/// Clicks the RadMaskedTextBox at the specified horizontal offset.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		/// <param name="offset">Horizontal offset from the side that is specified in offsetFromLeft to click at.</param>
		/// <param name="offsetFromLeft">Determines from where to measure the offset - from the right side or from the left side. When true - offset from left. When false - offset from right.</param>
		void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft);
	}
	#endregion

	/// <summary>
	/// Represents the MaskedTextBox.
	/// </summary>
	public class RadMaskedTextBox : Control, IRadMaskedTextBox
	{
		#region Fields

		/// <summary>
		/// Each automation property below is read by name and cast directly. A value of another
		/// type throws on the cast.
		/// </summary>
		private static AutomationProperty maskProperty = new AutomationProperty(
			"Mask",
			typeof(string));

		private static AutomationProperty isEmptyProperty = new AutomationProperty(
			"IsEmpty",
			typeof(bool));

		private static AutomationProperty isReadOnlyProperty = new AutomationProperty(
			"IsReadOnly",
			typeof(bool));

		private static AutomationProperty isFocusedProperty = new AutomationProperty(
			"IsFocused",
			typeof(bool));

		private static AutomationProperty selectionStartProperty = new AutomationProperty(
			"SelectionStart",
			typeof(int));

		private static AutomationProperty selectionLengthProperty = new AutomationProperty(
			"SelectionLength",
			typeof(int));

		#endregion

		/// <summary>
		/// Gets or sets the Text of the RadMaskedTextBox.
		/// </summary>
		public new string Text
		{
			get
			{
				return this.ExtendedTextBox.Text;
			}
			set
			{
				// Sets the inner text box, which is looked up by name on every access.
				this.ExtendedTextBox.Text = value;
			}
		}

		/// <summary>
		/// Gets the mask of the RadMaskedTextBox
		/// </summary>
		public string Mask
		{
			get
			{
				return (string)GetProperty(maskProperty);
			}
		}

		/// <summary>
		/// Gets whether the RadMaskedTextBox is empty
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return (bool)GetProperty(isEmptyProperty);
			}
		}

		/// <summary>
		/// Gets whether the RadMaskedTextBox is readonly.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return (bool)GetProperty(isReadOnlyProperty);
			}
		}

		/// <summary>
		/// Gets whether the RadMaskedTextBox is focused
		/// </summary>
		public bool IsFocused
		{
			get
			{
				return (bool)GetProperty(isFocusedProperty);
			}
		}

		/// <summary>
		/// Gets the SelectionStart of the RadMaskedTextBox. 
		/// </summary>
		public int SelectionStart
		{
			get
			{
				return (int)GetProperty(selectionStartProperty);
			}
		}

		/// <summary>
		/// Gets the SelectionLength of the RadMaskedTextBox.
		/// </summary>
		public int SelectionLength
		{
			get
			{
				return (int)GetProperty(selectionLengthProperty);
			}
		}

		#region Properties

		private ExtendedTextBox ExtendedTextBox
		{
			get
			{
				// Every member that touches the text goes through this named inner part. If it is
				// absent, those calls throw.
				return this.Find.ByName<ExtendedTextBox>("PART_ExtendedTextBox");
			}
		}

		#endregion

		/// <summary>
		/// Sets focus to the RadMaskedTextBox and types text with the specified keys press time.
		/// </summary>
		/// <param name="text">Text to type.</param>
		/// <param name="keyPressTime">Time between each key press.</param>
		public void TypeText(string text, int keyPressTime)
		{
			this.ExtendedTextBox.TypeText(text, keyPressTime);
		}

		/// <summary>
		/// Clicks the RadMaskedTextBox.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		public void MouseClick(MouseClickType clickType)
		{
			MouseClick(clickType, 0);
		}

		/// <summary>
		/// Clicks the RadMaskedTextBox at the specified horizontal offset from its left side.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		/// <param name="offset">Horizontal offset from the side that is specified in offsetFromLeft to click at.</param>
		public void MouseClick(MouseClickType clickType, int offset)
		{
			MouseClick(clickType, offset, true);
		}

		/// <summary>
		/// Clicks the RadMaskedTextBox at the specified horizontal offset.
		/// </summary>
		/// <param name="clickType">MouseClickType.</param>
		/// <param name="offset">Horizontal offset from the side that is specified in offsetFromLeft to click at.</param>
		/// <param name="offsetFromLeft">Determines from where to measure the offset - from the right side or from the left side. When true - offset from left. When false - offset from right.</param>
		public void MouseClick(MouseClickType clickType, int offset, bool offsetFromLeft)
		{
			System.Drawing.Rectangle screenRect = (this.ExtendedTextBox).GetScreenRectangle();
			int boundaryValue = 0;
			// The offset is measured from the left edge, or from the right edge inward. For
			// example Left=100 and offset 5 gives x=105, while Right=300 and offset 5 gives x=295.
			if (offsetFromLeft) { boundaryValue = screenRect.Left + offset; }
			else { boundaryValue = screenRect.Right - offset; }
			// Vertical midpoint using integer division. For example Y=50 and Bottom=71 gives
			// 50+10=60.
			int height = screenRect.Y + ((screenRect.Bottom - screenRect.Y) / 2);
			System.Drawing.Point point = new System.Drawing.Point(boundaryValue, height);
			// Clicks with the desktop mouse at screen coordinates, so the control must be visible
			// on screen.
			Application.Desktop.Mouse.Click(clickType, point);
		}
	}
}
