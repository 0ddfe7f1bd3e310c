/*
 * Password entry control built on a watermark text box. It keeps the real characters in a
 * SecureString and puts only a mask in Text. Typed text, key presses, and pastes or drops all go
 * to UpdateSecurePassword, which edits the secure string at the caret or selection, rebuilds the
 * mask, restores the caret, raises PasswordChanged and refreshes the show-password button.
 * Coercion on Text and CurrentText replaces any other value with the mask unless IsPasswordVisible
 * is true, and that flag follows the pressed state of the template's show-password button. Undo,
 * cut, copy and drag-out are blocked, and any change to AcceptsReturn throws.
 */
using System;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a PasswordBox which displays only a single <see cref="RadWatermarkTextBox"/>.
    /// </summary>
    [TelerikToolboxCategory("Input")]
    [System.ComponentModel.LicenseProvider(typeof(Telerik.Licensing.TelerikLicenseProvider))]
    public class RadPasswordBox : RadWatermarkTextBox
    {
        /// <summary>
        /// Name of the optional template part looked up in OnApplyTemplate; without it, revealing
        /// the password and updating the button's visibility do nothing.
        /// </summary>
        private const string SHOWPASSWORDBUTTONNAME = "PART_ShowPasswordButton";

        /// <summary>
        /// Identifies the <see cref="PasswordChar"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PasswordCharProperty = DependencyProperty.Register(
         "PasswordChar",
         typeof(char),
         typeof(RadPasswordBox),
         new PropertyMetadata('●', OnPasswordCharPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ShowPasswordButtonContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowPasswordButtonContentProperty = DependencyProperty.Register(
         "ShowPasswordButtonContent",
         typeof(object),
         typeof(RadPasswordBox),
         new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Identifies the <see cref="ShowPasswordButtonContentTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowPasswordButtonContentTemplateProperty = DependencyProperty.Register(
         "ShowPasswordButtonContentTemplate",
         typeof(DataTemplate),
         typeof(RadPasswordBox),
         new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Identifies the <see cref="ShowPasswordButtonVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowPasswordButtonVisibilityProperty = DependencyProperty.Register(
         "ShowPasswordButtonVisibility",
         typeof(ShowPasswordButtonVisibilityMode),
         typeof(RadPasswordBox),
         new PropertyMetadata(ShowPasswordButtonVisibilityMode.Auto, OnShowPasswordButtonVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="PasswordChangedEvent"/>.
        /// </summary>
        public static readonly RoutedEvent PasswordChangedEvent = EventManager.RegisterRoutedEvent(
           "PasswordChanged",
           RoutingStrategy.Bubble,
           typeof(RoutedEventHandler),
           typeof(RadPasswordBox));

        /// <summary>
        /// Identifies the <see cref="IsPasswordVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsPasswordVisibleProperty;

        /// <summary>
        /// Read-only registration: only the internal IsPasswordVisible setter, driven by the
        /// show-password button, can change it, and its change callback switches Text between the
        /// mask and the plain password.
        /// </summary>
        private static readonly DependencyPropertyKey IsPasswordVisiblePropertyKey = DependencyProperty.RegisterReadOnly(
          "IsPasswordVisible",
          typeof(bool),
          typeof(RadPasswordBox),
          new PropertyMetadata(false, OnIsPasswordVisiblePropertyChanged));

        /// <summary>
        /// Holds the actual password. The Password setter replaces it, and TryAddToPassword and
        /// TryRemoveFromPassword edit it in place. Its Length alone drives the mask and the Auto
        /// button visibility.
        /// </summary>
        private SecureString securePassword;
        private RadButton showPasswordButton;
        /// <summary>
        /// Set by OnPaste when the pasted data came from a drag-drop, then read and reset by OnDrop
        /// to choose the drop effect.
        /// </summary>
        private bool isPasteByDrop;

        static RadPasswordBox()
        {
            // Any change to AcceptsReturn on this type throws, so multi-line input cannot be
            // turned on.
            AcceptsReturnProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(OnAcceptsReturnChanged));

            WatermarkBehaviorProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(WatermarkBehavior.HideOnTextEntered));

            // Undo is turned off and its limit set to zero; the Undo command is also refused in
            // OnPreviewCanExecuteCommand.
            IsUndoEnabledProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(false));

            UndoLimitProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(0));

            // Both the current and the committed text pass through OnTextPropertyCoerceValue, so
            // while the password is hidden any value assigned to them becomes the mask string.
            CurrentTextProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(null, OnTextPropertyCoerceValue));

            TextProperty.OverrideMetadata(
                typeof(RadPasswordBox),
                new FrameworkPropertyMetadata(null, OnTextPropertyCoerceValue));

            // Taken from the key after registration, so the public identifier and the key refer to
            // the same property.
            IsPasswordVisibleProperty = IsPasswordVisiblePropertyKey.DependencyProperty;
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadPasswordBox), new FrameworkPropertyMetadata(typeof(RadPasswordBox)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadPasswordBox"/> class.
        /// </summary>
        public RadPasswordBox()
        {
            // Created before any handler is attached, so the mask and Password logic can rely on
            // the field being non-null.
            this.securePassword = new SecureString();

            // These handlers refuse undo, cut and copy, cancel drag-out copying, and send every
            // paste through UpdateSecurePassword instead of the base text insertion.
            CommandManager.AddPreviewCanExecuteHandler(this, this.OnPreviewCanExecuteCommand);
            System.Windows.DataObject.AddCopyingHandler(this, this.OnCopy);
            System.Windows.DataObject.AddPastingHandler(this, this.OnPaste);

            TelerikLicense.Verify(this);
        }

        /// <summary>
        /// Occurs when then <see cref="Password"/> property has changed.
        /// </summary>
        [SRCategory("Behavior")]
        public event RoutedEventHandler PasswordChanged
        {
            add
            {
                this.AddHandler(PasswordChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PasswordChangedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets the character which is used to mask the password.
        /// </summary>
        public char PasswordChar
        {
            get
            {
                return (char)this.GetValue(PasswordCharProperty);
            }
            set
            {
                this.SetValue(PasswordCharProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the content which is displayed on the show password button.
        /// </summary>
        public object ShowPasswordButtonContent
        {
            get
            {
                return this.GetValue(ShowPasswordButtonContentProperty);
            }
            set
            {
                this.SetValue(ShowPasswordButtonContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the content template which is displayed on the show password button.
        /// </summary>
        public DataTemplate ShowPasswordButtonContentTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ShowPasswordButtonContentTemplateProperty);
            }
            set
            {
                this.SetValue(ShowPasswordButtonContentTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the mode which defines under which conditions the show password button is visible.
        /// </summary>
        public ShowPasswordButtonVisibilityMode ShowPasswordButtonVisibility
        {
            get
            {
                return (ShowPasswordButtonVisibilityMode)this.GetValue(ShowPasswordButtonVisibilityProperty);
            }
            set
            {
                this.SetValue(ShowPasswordButtonVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the password character is visible.
        /// This is a read-only dependency property.
        /// </summary>
        public bool IsPasswordVisible
        {
            get
            {
                return (bool)this.GetValue(IsPasswordVisibleProperty);
            }
            internal set
            {
                this.SetValue(IsPasswordVisiblePropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the secure password.
        /// </summary>
        public SecureString SecurePassword
        {
            get
            {
                // Returns a copy, so the caller owns it and can dispose it without touching the
                // control's own secure string.
                return this.securePassword.Copy();
            }
        }

        /// <summary>
        /// Gets current password in unsecure way.
        /// </summary>
        public string Password
        {
            [System.Security.SecurityCritical]
            get
            {
                string result;
                // The copy from SecurePassword is disposed when the block exits, and the BSTR is
                // zeroed before it is freed, even if reading it throws.
                using (System.Security.SecureString securePassword = this.SecurePassword)
                {
                    IntPtr unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(securePassword);
                    try
                    {
                        result = System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
                    }
                    finally
                    {
                        System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(unmanagedString);
                    }
                }

                return result;
            }
            [System.Security.SecurityCritical]
            set
            {
                // A null value is treated as an empty password.
                if (value == null)
                {
                    value = string.Empty;
                }

                // The new characters are built in a temporary secure string that is disposed at
                // the end of the using block, so the field keeps a Copy of it; the old contents
                // are cleared before the swap.
                using (System.Security.SecureString newSecurePassword = new SecureString())
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        newSecurePassword.AppendChar(value[i]);
                    }

                    this.securePassword.Clear();
                    this.securePassword = newSecurePassword.Copy();
                }

                // The mask is refreshed first, then the button visibility from the new length, and
                // PasswordChanged is raised last.
                this.UpdateDisplayText();
                this.UpdateShowButtonVisibility();
                this.OnPasswordChanged();
            }
        }

        internal bool CanUserInput
        {
            get
            {
                return this.IsEnabled && !this.IsReadOnly;
            }
        }

        #region RadControl overrides

        /// <summary>
        /// Handles StyleKey definition for the class.
        /// </summary>
        internal override void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadPasswordBox));
        }

        #endregion

        /// <summary>
        /// Internal entry points that drive the key and text paths directly, without the
        /// CanUserInput check.
        /// </summary>
        internal void SimulateKeyInput(Key key)
        {
            this.HandleKeyDown(key);
        }

        internal void SimulateTextInput(string text)
        {
            this.UpdateSecurePassword(text);
        }

        /// <summary>
        /// Clears the password.
        /// </summary>
        public void Clear()
        {
            // Goes through the Password setter, so the mask, the button and PasswordChanged are
            // all updated as well.
            this.Password = string.Empty;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="ApplyTemplate" />.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Unhooks the previous button before a re-template, so handlers are not attached twice
            // or left on a discarded part.
            if (this.showPasswordButton != null)
            {
                this.showPasswordButton.IsPressedChanged -= this.OnShowPasswordButtonIsPressedChanged;
                TouchManager.RemoveTapEventHandler(this.showPasswordButton, new TapEventHandler(this.OnShowPasswordButtonTap));
            }

            this.showPasswordButton = this.GetTemplateChild(SHOWPASSWORDBUTTONNAME) as RadButton;

            if (this.showPasswordButton != null)
            {
                this.showPasswordButton.IsPressedChanged += this.OnShowPasswordButtonIsPressedChanged;
                TouchManager.AddTapEventHandler(this.showPasswordButton, new TapEventHandler(this.OnShowPasswordButtonTap), false);

                // Applies the current mode and password length to the newly found button.
                this.UpdateShowButtonVisibility();
            }
        }

        /// <summary>
        /// Returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to represent the <see cref="T:System.Windows.Controls.TextBlock"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to represent the <see cref="T:System.Windows.Controls.PasswordBox"/>.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled yields no peer, FrameworkOnly yields the base text box peer, and Full or
            // any other mode yields the password-specific peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.FrameworkOnly:
                    return base.OnCreateAutomationPeer();
                case AutomationMode.Full:
                default:
                    return new RadPasswordBoxAutomationPeer(this);
            }
        }

        /// <summary>
        /// Is invoked just before the PreviewTextInput event occurs.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Text input is swallowed when the box is disabled or read-only, so nothing reaches
            // the base text box.
            if (!this.CanUserInput)
            {
                e.Handled = true;
                return;
            }

            // The text goes only into the secure string; marking the event handled keeps the base
            // text box from inserting the characters into Text.
            this.UpdateSecurePassword(e.Text);
            e.Handled = true;
        }

        /// <summary>
        /// Is invoked just before the PreviewKeyDown event occurs.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (!this.CanUserInput)
            {
                // ignore key down events when the element is not able to take input
                return;
            }

            // Keys that HandleKeyDown edits with are marked handled so the base text box does not
            // also act on them; other keys fall through.
            e.Handled = this.HandleKeyDown(e.Key);
            base.OnPreviewKeyDown(e);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // While the plain password is shown, the control reports its current rendered size
            // instead of the measured one, so revealing text of a different width does not resize
            // it.
            var measurement = base.MeasureOverride(constraint);
            if (this.IsPasswordVisible)
            {
                measurement = new Size(this.ActualWidth, this.ActualHeight);
            }

            return measurement;
        }

        /// <summary>
        /// Is invoked directly after the OnDragDrop event occurs.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnDrop(DragEventArgs e)
        {
            // Only a drop that OnPaste turned into a password insert gets its effect set here:
            // Copy when Ctrl is held, otherwise Move.
            base.OnDrop(e);
            if (this.isPasteByDrop)
            {
                this.isPasteByDrop = false;
                e.Effects = e.KeyStates.HasFlag(DragDropKeyStates.ControlKey) ? DragDropEffects.Copy : DragDropEffects.Move;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raises the <see cref="PasswordChanged"/> routed event.
        /// </summary>
        protected internal virtual void OnPasswordChanged()
        {
            this.RaiseRoutedEvent(PasswordChangedEvent);
        }

        /// <summary>
        /// Manages the key down event.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><see langword="true" /> if the event is handled; otherwise <see langword="false" />.</returns>
        protected internal virtual bool HandleKeyDown(Key key)
        {
            bool isKeyDownHandled = false;

            switch (key)
            {
                // Backspace removes the character before the caret (offset -1), Delete removes the
                // one at the caret, and Space inserts a space; all three edit only the secure
                // string.
                case Key.Back:
                    this.UpdateSecurePassword(null, indexOffset: -1, isDeleting: true);
                    isKeyDownHandled = true;
                    break;
                case Key.Space:
                    this.UpdateSecurePassword(' '.ToString());
                    isKeyDownHandled = true;
                    break;
                case Key.Delete:
                    this.UpdateSecurePassword(null, isDeleting: true, caretAdditionalOffset: -1);
                    isKeyDownHandled = true;
                    break;
                // Ctrl+V calls Paste, which raises the pasting event that OnPaste handles; a plain
                // V is left to text input.
                case Key.V:
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        this.Paste();
                        isKeyDownHandled = true;
                    }
                    break;
                // Escape is consumed without changing the password.
                case Key.Escape:
                    isKeyDownHandled = true;
                    break;
                default:
                    break;
            }

            return isKeyDownHandled;
        }

        private static void OnPasswordCharPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = (RadPasswordBox)d;
            passwordBox.UpdateDisplayText();
        }

        private static void OnIsPasswordVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = (RadPasswordBox)d;

            // Rewriting Text resets the selection, so the selection is saved first and restored
            // after the text switches between mask and plain password.
            var selectionStart = passwordBox.SelectionStart;
            var selectionLength = passwordBox.SelectionLength;

            passwordBox.UpdateDisplayText((bool)e.NewValue);

            passwordBox.SelectionStart = selectionStart;
            passwordBox.SelectionLength = selectionLength;
        }

        private static void OnShowPasswordButtonVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = (RadPasswordBox)d;
            passwordBox.UpdateShowButtonVisibility();
        }

        private static void OnAcceptsReturnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            throw new NotSupportedException("AcceptsReturn property is not supported from RadPasswordBox.");
        }

        private static object OnTextPropertyCoerceValue(DependencyObject d, object baseValue)
        {
            var radBox = (RadPasswordBox)d;
            // While the password is shown, values pass through so UpdateDisplayText(true) can put
            // the plain password into Text; otherwise every value is replaced by a mask as long as
            // the password.
            if (radBox.IsPasswordVisible)
            {
                return baseValue;
            }

            return radBox.CreateDisplayText();
        }

        private static bool IsValidChar(char? inputChar)
        {
            // Accepts any character except whitespace other than a plain space, so tabs and line
            // breaks are rejected.
            return inputChar.HasValue && (!char.IsWhiteSpace(inputChar.Value) || inputChar.Value == ' ');
        }

        private void OnShowPasswordButtonIsPressedChanged(object sender, EventArgs e)
        {
            // The password is visible only while the button is held pressed; releasing the button
            // masks the text again.
            this.IsPasswordVisible = this.showPasswordButton.IsPressed;
        }

        private void OnShowPasswordButtonTap(object sender, TapEventArgs e)
        {
            // Marks the tap handled so it travels no further up the tree.
            e.Handled = true;
        }

        private void UpdateShowButtonVisibility()
        {
            if (this.showPasswordButton == null)
            {
                return;
            }

            // Always shows the button, Auto shows it only when the password is not empty, and any
            // other mode collapses it; for example, Auto with an empty password gives Collapsed.
            var visibility =
                this.ShowPasswordButtonVisibility == ShowPasswordButtonVisibilityMode.Always ||
                (this.ShowPasswordButtonVisibility == ShowPasswordButtonVisibilityMode.Auto && this.securePassword.Length > 0)
                ? Visibility.Visible
                : Visibility.Collapsed;

            this.showPasswordButton.Visibility = visibility;
        }

        private void UpdateDisplayText(bool showPassword = false)
        {
            this.Text = this.CreateDisplayText(showPassword);
        }

        private string CreateDisplayText(bool showPassword = false)
        {
            if (!showPassword)
            {
                // The mask has one PasswordChar for each secure character, so a five-character
                // password shows five mask characters.
                return new string(this.PasswordChar, this.securePassword.Length);
            }

            // When revealing, the plain string is built through the Password getter.
            return this.Password;
        }

        private void OnPreviewCanExecuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Undo, Cut and Copy are refused and marked handled; other commands are left to normal
            // routing.
            bool isCommandIgnored = e.Command == ApplicationCommands.Undo || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Copy;
            if (isCommandIgnored)
            {
                e.CanExecute = !isCommandIgnored;
                e.Handled = isCommandIgnored;
            }
        }

        private void OnCopy(object sender, System.Windows.DataObjectCopyingEventArgs e)
        {
            // Cancels only drag-drop copying, so the mask cannot be dragged out; keyboard Copy is
            // already refused by the command handler.
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        private void OnPaste(object sender, System.Windows.DataObjectPastingEventArgs e)
        {
            // Nothing is inserted when the box is disabled or read-only.
            if (!this.CanUserInput)
            {
                return;
            }

            var textToInsert = e.DataObject.GetData(typeof(string)) as string;
            // Only non-empty text whose first character is valid is inserted; later invalid
            // characters are cut off in TryAddToPassword.
            if (!string.IsNullOrEmpty(textToInsert) && IsValidChar(textToInsert.FirstOrDefault()))
            {
                this.isPasteByDrop = e.IsDragDrop;

                // Caret and text length are captured before the insert so a drop can select
                // exactly the added characters: with 4 characters and a 3-character drop at caret
                // 2, the selection becomes start 2, length 3.
                int currentCaretIndex = this.SelectionStart;
                int currentTextLength = this.Text.Length;

                this.UpdateSecurePassword(textToInsert);

                if (this.isPasteByDrop)
                {
                    this.SelectionStart = currentCaretIndex;
                    this.SelectionLength = Math.Max(this.Text.Length - currentTextLength, 0);
                    this.Focus();
                }
            }

            // Cancelling stops the base text box from inserting the raw data into Text.
            e.CancelCommand();
        }

        [System.Security.SecuritySafeCritical]
        private void UpdateSecurePassword(string text, int indexOffset = 0, bool isDeleting = false, int caretAdditionalOffset = 0)
        {
            // Rejects text whose first character is invalid; a null text means a pure deletion and
            // skips this check.
            if (text != null && !IsValidChar(text.FirstOrDefault()))
            {
                return;
            }

            // With a selection, the selected range is replaced; otherwise the caret plus
            // indexOffset is the edit point, and Backspace or Delete removes one character. For
            // example, Backspace at caret 3 gives index 2 and length 1.
            bool hasSelection = this.SelectionLength > 0;
            int index = hasSelection ? this.SelectionStart : this.CaretIndex + indexOffset;
            int removeLength = hasSelection ? this.SelectionLength : isDeleting ? 1 : 0;

            // Removal runs before insertion, so a selection is replaced rather than extended.
            bool wasChanged = this.TryRemoveFromPassword(index, removeLength);
            bool wasAdded = this.TryAddToPassword(text);

            if (wasAdded || wasChanged)
            {
                // The distance from the caret to the end of the old text is kept and reapplied to
                // the new text. For example, with 5 characters and caret 3, Delete gives 5-3-1 =
                // 1, so with a new length of 4 the caret lands at 3; Backspace gives 2, so the
                // caret lands at 2.
                int startDistanceToEnd = this.Text.Length - (this.SelectionStart + this.SelectionLength) + (hasSelection ? 0 : caretAdditionalOffset);

                this.UpdateDisplayText();
                this.CaretIndex = this.Text.Length - startDistanceToEnd;
                this.OnPasswordChanged();
                this.UpdateShowButtonVisibility();
            }
        }

        [System.Security.SecurityCritical]
        private bool TryAddToPassword(string text)
        {
            var wasAdded = false;
            // Insertion starts at the current caret, not at the index used for removal.
            var index = this.CaretIndex;

            // Nothing is added for null or empty text, or when the caret lies outside the range 0
            // to the password length.
            if (string.IsNullOrEmpty(text) || index < 0 || index > this.securePassword.Length)
            {
                return wasAdded;
            }

            for (int i = 0; i < text.Length; i++)
            {
                // A MaxLength of 0 means no limit; once the limit is reached, the remaining
                // characters are skipped.
                if (this.MaxLength == 0 || this.securePassword.Length < this.MaxLength)
                {
                    // The first invalid character ends insertion, so pasting ab, a tab, then cd
                    // inserts only ab.
                    if (!IsValidChar(text[i]))
                    {
                        break;
                    }

                    // Each character goes one position after the previous one, so the inserted
                    // text stays in order.
                    this.securePassword.InsertAt(index + i, text[i]);

                    wasAdded = true;
                }
            }

            return wasAdded;
        }

        [System.Security.SecurityCritical]
        private bool TryRemoveFromPassword(int index, int length)
        {
            var wasRemoved = false;
            // A zero length or an index outside the password removes nothing; for example,
            // Backspace at caret 0 gives index -1.
            if (length == 0 || index < 0 || index >= this.securePassword.Length)
            {
                return wasRemoved;
            }

            // Removing repeatedly at the same index deletes a contiguous run, since later
            // characters shift left; a length covering the whole password clears it instead.
            if (length < this.securePassword.Length)
            {
                for (int i = 0; i < length; i++)
                {
                    this.securePassword.RemoveAt(index);
                    wasRemoved = true;
                }
            }
            else
            {
                this.securePassword.Clear();
                wasRemoved = true;
            }

            return wasRemoved;
        }

        private void RaiseRoutedEvent(RoutedEvent routedEvent)
        {
            // Raised with this control as the source, and PasswordChanged bubbles up from here.
            this.RaiseEvent(new RadRoutedEventArgs(routedEvent, this));
        }
    }
}
