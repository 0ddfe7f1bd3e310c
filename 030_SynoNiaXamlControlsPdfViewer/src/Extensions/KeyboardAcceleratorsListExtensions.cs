/*
 * Extension methods that turn a command descriptor into keyboard accelerators on a list and keep
 * them current. Each registration builds an accelerator only while the descriptor is enabled and
 * has a command. It rebuilds that accelerator whenever the descriptor raises PropertyChanged. The
 * combination helpers call the basic registration once per modifier set, so each key combination
 * is tracked and rebuilt on its own.
 */
using System.Collections.Generic;
using Microsoft.UI.Xaml.Input;
using SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors;
using Windows.System;
using SynoNia.Xaml.Controls.PdfViewer.Commands;

namespace SynoNia.Xaml.Controls.PdfViewer.Extensions
{
    public static class KeyboardAcceleratorsListExtensions
    {
        public static void RegisterCommandDescriptor(this IList<KeyboardAccelerator> thisInstance, CommandDescriptorBase commandDescriptor, VirtualKey key, VirtualKeyModifiers modifierKeys = VirtualKeyModifiers.None)
        {
            // keyBinding is null when the descriptor is disabled or has no command; AddKeyBinding
            // then adds nothing.
            var keyBinding = CreateKeyBinding(commandDescriptor, key, modifierKeys);
            thisInstance.AddKeyBinding(keyBinding);

            // The closure shares the keyBinding variable, so each property change removes the
            // previous accelerator and adds a freshly built one. Disabling the descriptor
            // therefore removes the binding, and re-enabling it adds a new one at the end of the
            // list. Any property change triggers this, not only IsEnabled or Command.
            commandDescriptor.PropertyChanged += (s, e) =>
            {
                thisInstance.Remove(keyBinding);
                keyBinding = CreateKeyBinding(commandDescriptor, key, modifierKeys);
                thisInstance.AddKeyBinding(keyBinding);
            };
        }

        public static void RegisterCommandDescriptorOrShiftOrAlt(this IList<KeyboardAccelerator> thisInstance, CommandDescriptorBase commandDescriptor, VirtualKey key, VirtualKeyModifiers modifierKeys = VirtualKeyModifiers.None)
        {
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, modifierKeys);
            // With key F3 and no modifiers this registers F3, Shift+F3 and Alt+Shift+F3; a passed
            // modifier is kept in all three.
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, modifierKeys: modifierKeys | VirtualKeyModifiers.Shift);
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, modifierKeys: modifierKeys | VirtualKeyModifiers.Menu | VirtualKeyModifiers.Shift);
        }

        public static void RegisterCommandDescriptorWithControl(this IList<KeyboardAccelerator> thisInstance, CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, VirtualKeyModifiers.Control);
        }

        public static void RegisterCommandDescriptorWithControlPlusShift(this IList<KeyboardAccelerator> thisInstance, CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            // Registers Ctrl+key and Ctrl+Shift+key as two separately tracked bindings.
            thisInstance.RegisterCommandDescriptorWithControl(commandDescriptor, key);
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, VirtualKeyModifiers.Control | VirtualKeyModifiers.Shift);
        }

        public static void RegisterCommandDescriptorWithControlPlusAlt(this IList<KeyboardAccelerator> thisInstance, CommandDescriptorBase commandDescriptor, VirtualKey key)
        {
            thisInstance.RegisterCommandDescriptorWithControl(commandDescriptor, key);
            // The second binding is Ctrl+Alt+key, since Menu is the Alt key.
            thisInstance.RegisterCommandDescriptor(commandDescriptor, key, VirtualKeyModifiers.Control | VirtualKeyModifiers.Menu);
        }

        /// <summary>
        /// Returns null unless the descriptor is enabled and has a command; the accelerator is
        /// created without a command parameter, so the command receives null.
        /// </summary>
        private static KeyboardAccelerator CreateKeyBinding(CommandDescriptorBase commandDescriptor, VirtualKey key, VirtualKeyModifiers modifierKeys)
        {
            var command = commandDescriptor.Command;
            if (commandDescriptor.IsEnabled && command != null)
            {
                return new KeyboardAcceleratorWithCommand(command)
                {
                    Key = key,
                    Modifiers = modifierKeys
                };
            }

            return null;
        }

        /// <summary>
        /// A null accelerator is skipped, so disabled descriptors leave the list unchanged.
        /// </summary>
        private static void AddKeyBinding(this IList<KeyboardAccelerator> thisInstance, KeyboardAccelerator keyboardAccelerator)
        {
            if (keyboardAccelerator != null)
            {
                thisInstance.Add(keyboardAccelerator);
            }
        }
    }
}
