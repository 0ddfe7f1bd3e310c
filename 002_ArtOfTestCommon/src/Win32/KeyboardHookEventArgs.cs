using System;
using NMethods = ArtOfTest.Common.Win32.NativeMethods.User32;

namespace ArtOfTest.Common.Win32
{
	/// <summary>
	/// Used with the KeyboardHook to provide more flexible messaging for the
	/// state of the keyboard.
	/// </summary>
	class KeyboardHookEventArgs : EventArgs
	{
		#region Constants

		/// <summary>
		/// Bit 31 of lParam is the transition state: set on key release, clear on key press.
		/// </summary>
		const Int32 KF_UP = unchecked((Int32)0x80000000);
		const Int32 FK_PREVIOUSSTATE = unchecked((Int32)0x40000000);
		#endregion Constants

		System.Windows.Forms.Keys _keyData;
		bool _isUp;
		int _repeatCount;
		char _char;

		/// <summary>
		/// Creates an instance of the KeyboardHookEventArgs.
		/// </summary>
		public KeyboardHookEventArgs(IntPtr wParam, IntPtr lParam)
		{
			// The cast to Int32 throws in a 64-bit process when lParam does not fit in 32 bits.
			Int32 iLparam = (Int32) lParam;
			// The key will include the modifiers.
			_keyData =
				(System.Windows.Forms.Keys) ( ((Int32) (long) wParam) |
				((Int32) System.Windows.Forms.Control.ModifierKeys));
			// RepeatCount is never assigned and always reads as zero.
			_isUp = (iLparam & KF_UP) != 0;
			_char = GetAsciiCharacter((int) wParam, (int) lParam);
		}

		#region Properties

		public System.Windows.Forms.Keys KeyData
		{
			get
			{
				return _keyData;
			}
		}

		public bool IsUp
		{
			get
			{
				return _isUp;
			}
		}

		public int RepeatCount
		{
			get
			{
				return _repeatCount;
			}
		}

		public char AsciiChar
		{
			get { return _char; }
		}

		#endregion Properties

		#region Private methods
		/// <summary>
		/// The keyboard state is read at the moment the event is handled, so modifier keys released
		/// before this point are not reflected in the character.
		/// </summary>
		private static char GetAsciiCharacter(int iKeyCode, int iFlags)
		{
			uint tCode = 0;
			byte[] kbbuffer = new byte[256];
			NMethods.GetKeyboardState(kbbuffer);
			NMethods.ToAscii(iKeyCode, iFlags, kbbuffer, ref tCode, 0);
			// Only the low byte filled in by ToAscii is meaningful; zero means the key produced no
			// character.
			return (char) tCode;
		}
		#endregion Private methods
	}
}
