/*
 * Reports the keyboard modifier keys currently pressed through a replaceable function. By default
 * that function reads Keyboard.Modifiers at each call. Assigning the function also stores it in
 * KeyboardModifiers.ModifierKeysFunc, so the most recently assigned function, from any instance,
 * is the one shared there.
 */
using System;

namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Input;

    internal class KeyboardModifiersProvider
    {
        private Func<ModifierKeys> modifiersAccessFunc;

        public KeyboardModifiersProvider()
        {
            this.ModifiersAccessFunc = KeyboardModifiersProvider.CreateDefaultModifiersAccessFunc();
        }

        public Func<ModifierKeys> ModifiersAccessFunc
        {
            get
            {
                return this.modifiersAccessFunc;
            }
            set
            {
                this.modifiersAccessFunc = value;
                KeyboardModifiers.ModifierKeysFunc = value;
            }
        }

        public ModifierKeys Modifiers
        {
            get
            {
                // With no function assigned, no modifiers are reported.
                if (this.ModifiersAccessFunc == null)
                {
                    return ModifierKeys.None;
                }

                return this.ModifiersAccessFunc();
            }
        }

        private static Func<ModifierKeys> CreateDefaultModifiersAccessFunc()
        {
            return () =>
            {
                return Keyboard.Modifiers;
            };
        }
    }
}
