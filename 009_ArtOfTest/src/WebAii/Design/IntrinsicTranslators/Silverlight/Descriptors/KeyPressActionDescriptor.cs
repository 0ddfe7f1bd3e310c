using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;

using System.ComponentModel;
using System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
	/// <summary>A descriptor of the simulation of keyboard input to a <see cref="ArtOfTest.WebAii.Silverlight.FrameworkElement" /></summary>
	[Serializable()]
	[DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
	public class KeyPressActionDescriptor : XamlActionDescriptor
	{
		/// <summary>
		/// Serialized through the KeyChar property's data member, not through this field.
		/// </summary>
		private char _keyChar;

		/// <summary>
		/// Creates an instance of <see cref="KeyPressActionDescriptor" /> targeted at the specified element and with the specified keystroke
		/// </summary>
		/// <param name="target">Your Silverlight element located by the recorded <see cref="ArtOfTest.WebAii.Silverlight.XamlAttribute" /> values</param>
		/// <param name="keyChar">Which character is to be typed</param>
		public KeyPressActionDescriptor(FrameworkElement target, char keyChar)
			: base(target)
		{
			_keyChar = keyChar;
		}

		/// <summary>
		/// The character to be pressed against the target
		/// </summary>
		[Category("Execution"), Description("The character to simulate a keypress of"), DataMember(Name = "KeyChar")]
		public char KeyChar
		{
			get { return _keyChar; }
			set
			{
				// Only a real change raises OnPropertyChanged, so assigning the same character
				// again sends no notification.
				if (_keyChar != value)
				{
					_keyChar = value;
					OnPropertyChanged("KeyChar");
				}
			}
		}

		/// <summary>
		/// Returns friendly description for the descriptor instance
		/// </summary>
		public override string FriendlyDescription
		{
			// Example: KeyChar 'a' gives "Simulate 'a' keypress".
			get { return string.Format("Simulate '{0}' keypress", _keyChar.ToString()); }
		}

		/// <summary>
		/// Types the character against the browser window of the provided <see cref="ArtOfTest.WebAii.Silverlight.SilverlightApp" />.
		/// </summary>
		/// <param name="autoHost"></param>
		public override void Execute(SilverlightApp autoHost)
		{
			// The character is typed through the desktop keyboard, not sent to the element, so the
			// browser window must take focus first.
			autoHost.OwnerBrowser.Window.SetFocus();
			autoHost.Desktop.KeyBoard.TypeText(_keyChar.ToString(), 50);
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		public override void ToCode()
		{
			TestMethod.Statements.Add(new CodeCommentStatement("KeyPressActionDescriptor not yet implemented"));
		}
	}
}
