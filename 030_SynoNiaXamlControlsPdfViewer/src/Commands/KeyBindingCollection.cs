/*
 * Wraps a UI element's KeyboardAccelerators collection so callers can add accelerators directly or
 * register command descriptors under key combinations. The registration methods forward to
 * KeyboardAcceleratorsListExtensions, which track each descriptor and rebuild its accelerator when
 * the descriptor changes. Replacing the whole set clears the element's collection and re-adds the
 * given items one by one; the list itself is never assigned.
 */
using SynoNia.Xaml.Controls.PdfViewer.Extensions;
using Microsoft.UI.Xaml;
using Telerik.Windows.Documents.Utilities;
using System.Collections.Generic;
using Windows.System;
using Microsoft.UI.Xaml.Input;
using SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class KeyBindingCollection
    {
        /// <summary>
        /// The element whose accelerator collection every member reads and changes; the constructor
        /// guards it against null.
        /// </summary>
        private readonly UIElement owner;

        internal KeyBindingCollection(UIElement owner)
        {
            Guard.ThrowExceptionIfNull(owner, "owner");

            this.owner = owner;
        }

        /// <summary>
        /// Normally returns the owner's own collection, so Add and the register methods act on the
        /// element directly.
        /// </summary>
        private IList<KeyboardAccelerator> KeyboardAccelerators
        {
            get
            {
                var keyboardAccelerators = this.GetKeyboardAccelerators(this.owner);
                if (keyboardAccelerators == null)
                {
                    keyboardAccelerators = new List<KeyboardAccelerator>();
                    this.SetKeyboardAccelerators(this.owner, keyboardAccelerators);
                }

                return keyboardAccelerators;
            }
        }

        /// <summary>
        /// The items are copied into the element's collection, so changes made later to the passed
        /// list are not reflected.
        /// </summary>
        public void SetKeyboardAccelerators(IList<KeyboardAccelerator> keyboardAccelerators)
        {
            Guard.ThrowExceptionIfNull(keyboardAccelerators, nameof(keyboardAccelerators));

            this.SetKeyboardAccelerators(this.owner, keyboardAccelerators);
        }

        public void Add(KeyboardAccelerator keyboardAccelerator)
        {
            this.KeyboardAccelerators.Add(keyboardAccelerator);
        }

        /// <summary>
        /// Each item is added through the property in turn; a null sequence throws when the loop
        /// starts.
        /// </summary>
        public void AddRange(IEnumerable<KeyboardAccelerator> keyboardAccelerators)
        {
            foreach (var keyboardAccelerator in keyboardAccelerators)
            {
                this.KeyboardAccelerators.Add(keyboardAccelerator);
            }
        }

        /// <summary>
        /// Passing an empty list clears the element's collection through the copy path.
        /// </summary>
        public void Clear()
        {
            this.SetKeyboardAccelerators(new List<KeyboardAccelerator>());
        }

        /// <summary>
        /// Registers a single binding for the key with the given modifiers (none by default); the
        /// binding is rebuilt whenever the descriptor raises PropertyChanged.
        /// </summary>
        public void RegisterCommandDescriptor(CommandDescriptorBase commandDescriptor, VirtualKey key, VirtualKeyModifiers modifierKeys = VirtualKeyModifiers.None)
        {
            this.KeyboardAccelerators.RegisterCommandDescriptor(commandDescriptor, key, modifierKeys);
        }

        /// <summary>
        /// Registers three bindings: for F3 with no modifiers they are F3, Shift+F3 and
        /// Alt+Shift+F3, since Menu is the Alt key.
        /// </summary>
        internal void RegisterCommandDescriptorOrShiftOrAlt(CommandDescriptorBase commandDescriptor, VirtualKey key, VirtualKeyModifiers modifierKeys = VirtualKeyModifiers.None)
        {
            this.KeyboardAccelerators.RegisterCommandDescriptorOrShiftOrAlt(commandDescriptor, key, modifierKeys);
        }

        /// <summary>
        /// Registers only Ctrl plus the key.
        /// </summary>
        internal void RegisterCommandDescriptorWithControl(CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            this.KeyboardAccelerators.RegisterCommandDescriptorWithControl(commandDescriptor, key);
        }

        /// <summary>
        /// Registers two bindings, Ctrl+key and Ctrl+Shift+key.
        /// </summary>
        internal void RegisterCommandDescriptorWithControlPlusShift(CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            this.KeyboardAccelerators.RegisterCommandDescriptorWithControlPlusShift(commandDescriptor, key);
        }

        /// <summary>
        /// Registers two bindings, Ctrl+key and Ctrl+Alt+key.
        /// </summary>
        internal void RegisterCommandDescriptorWithControlPlusAlt(CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            this.KeyboardAccelerators.RegisterCommandDescriptorWithControlPlusAlt(commandDescriptor, key);
        }

        /// <summary>
        /// Clears the collection first, so the result holds exactly the given items in their order.
        /// </summary>
        private void SetKeyboardAccelerators(UIElement element, IEnumerable<KeyboardAccelerator> keyboardAccelerators)
        {
            element.KeyboardAccelerators.Clear();
            foreach (var keyboardAccelerator in keyboardAccelerators)
            {
                element.KeyboardAccelerators.Add(keyboardAccelerator);
            }
        }

        private IList<KeyboardAccelerator> GetKeyboardAccelerators(UIElement element)
        {
            return element.KeyboardAccelerators;
        }
    }
}
