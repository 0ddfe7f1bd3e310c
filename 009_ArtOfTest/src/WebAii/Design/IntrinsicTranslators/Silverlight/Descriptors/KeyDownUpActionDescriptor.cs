using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Forms;
using System.Runtime.Serialization;

using System.ComponentModel;
using System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
	/// <summary>A descriptor of the simulation of a key press (or release) to a Silverlight element</summary>
	[Serializable()]
	[DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
	public class KeyDownUpActionDescriptor : XamlActionDescriptor
	{
		private DownOrUp _downUp;
		private Keys _key;

		/// <summary>
		/// Creates an instance of <see cref="KeyDownUpActionDescriptor" /> targeted at the specified element and with the specified configuration
		/// </summary>
		/// <param name="target">Your Silverlight element located by the recorded <see cref="ArtOfTest.WebAii.Silverlight.XamlAttribute" /> values</param>
		/// <param name="key">Which key was pressed or released</param>
		/// <param name="downUp">Whether to press or release the key</param>
		public KeyDownUpActionDescriptor(FrameworkElement target, Keys key, DownOrUp downUp)
			: base(target)
		{
			_key = key;
			_downUp = downUp;
		}

		/// <summary>
		/// When executed this object will press or release it's defined keystroke
		/// </summary>
		[Category("Execution"), Description("Whether this action presses or releases the key"), DataMember(Name = "DownOrUp")]
		public DownOrUp DownOrUp
		{
			get { return _downUp; }
			set
			{
				if (_downUp != value)
				{
					_downUp = value;
					OnPropertyChanged("DownOrUp");
				}
			}
		}

		/// <summary>
		/// The key to be pressed or released against the target. Can contain modifier keys
		/// </summary>
		[Category("Execution"), Description("The key to press, including modifier keys")]
		public Keys Key
		{
			get { return _key; }
			set
			{
				if (_key != value)
				{
					_key = value;
					OnPropertyChanged("Key");
				}
			}
		}

		/// <summary>
		/// Key is serialized as its int value under the name "Key", since the Keys property has no
		/// DataMember. Example: Keys.A | Keys.Control is stored as 131137 (65 + 0x20000). The
		/// setter writes the field directly, so deserializing raises no change notification.
		/// </summary>
		[DataMember(Name="Key")]
		private int InternalKeyCode
		{
			get
			{
				return (int)_key;
			}
			set
			{
				_key = (Keys)value;
			}
		}

		/// <summary>
		/// Returns friendly description for the descriptor instance
		/// </summary>
		public override string FriendlyDescription
		{
			get
			{
				// Only Down and Up are handled; any other value throws InvalidOperationException.
				// Example: Keys.Enter with Down gives "Press key Enter", and a combined value
				// gives "Press key A, Control".
				switch (_downUp)
				{
					case DownOrUp.Down:
						return string.Format("Press key {0}", _key.ToString());
					case DownOrUp.Up:
						return string.Format("Release key {0}", _key.ToString());
				}

				throw new InvalidOperationException("Invalid DownOrUp enumeration value: " + _downUp.ToString());
			}
		}

		/// <summary>
		/// Executes the operation by using the provided <see cref="ArtOfTest.WebAii.Silverlight.SilverlightApp" /> reference, pressing or releasing the key according to <see cref="KeyDownUpActionDescriptor.DownOrUp" />
		/// </summary>
		/// <param name="autoHost"></param>
		public override void Execute(SilverlightApp autoHost)
		{
			// Focus is set before the switch, so it is set even when an unhandled DownOrUp value
			// then throws.
			autoHost.OwnerBrowser.Window.SetFocus();
			switch (_downUp)
			{
				case DownOrUp.Down:
					autoHost.Desktop.KeyBoard.KeyDown(_key);
					// Returning here means the throw below is reached only for unmatched values.
					return;
				case DownOrUp.Up:
					autoHost.Desktop.KeyBoard.KeyUp(_key);
					return;
			}

			throw new InvalidOperationException("Invalid DownOrUp enumeration value: " + _downUp.ToString());
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public override void ToCode()
		{
			TestMethod.Statements.Add(new CodeCommentStatement("KeyDownUpActionDescriptor.ToCode() not yet implemented"));
		}
	}
}
