/*
 * A one-unit-wide TextBox that serves as the editor's caret and also catches typed text.
 * Keystrokes and IME compositions land in its own Text, and the code passes them outward through
 * the TextInserted event with two flags: whether the text is persisted and whether it starts a new
 * composition. OnPreviewKeyDown records the key and the input state. For a composition,
 * OnTextInputStart, OnTextInputUpdate and OnTextInput then share lastCompositionOffset,
 * lastInsertedText, LastInputEvent and currentImeLanguage to decide what to raise. SetStyle sizes
 * and colours a template Rectangle and does nothing until OnApplyTemplate has run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Core;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents a caret control.
    /// </summary>
    public class Caret : TextBox
    {
        static Caret()
        {
            // Makes the control look up its default style under the Caret type key rather than the
            // TextBox key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Caret), new FrameworkPropertyMetadata(typeof(Caret)));
        }

        /// <summary>
        /// The rectangle.
        /// </summary>
        private Rectangle rectangle;

        /// <summary>
        /// The has applied template.
        /// </summary>
        private bool hasAppliedTemplate;

        /// <summary>
        /// The is blinking cache.
        /// </summary>
        private bool? isBlinkingCache;

        /// <summary>
        /// Index of the caret inside the current IME composition text. It is seeded from
        /// SelectionStart on every preview key down and then moved, with wraparound, by
        /// IME-processed Left and Right keys.
        /// </summary>
        private int caretPositionInCurrentComposition;
        /// <summary>
        /// Key from the latest OnPreviewKeyDown; OnTextInput checks it for Shift.
        /// </summary>
        private Key currentKey;
        /// <summary>
        /// Offset in Text up to which composed text has already been raised as persisted.
        /// OnTextInputUpdate sends the slice between this and the new CompositionOffset, and
        /// OnTextInput resets it to 0.
        /// </summary>
        private int lastCompositionOffset;
        /// <summary>
        /// Composition text from the latest update. ShouldRepositionCaret compares the caret index
        /// with its length, and OnTextInput empties it.
        /// </summary>
        private string lastTextOnUpdate = string.Empty;
        /// <summary>
        /// Composition text raised most recently; OnTextInput falls back to it when its event
        /// carries no text and the language is Other.
        /// </summary>
        private string lastInsertedText = string.Empty;
        /// <summary>
        /// False only after an IME-processed Left or Right key, so moving inside a composition does
        /// not overwrite lastTextOnUpdate on the next update.
        /// </summary>
        private bool updateLastTextOnUpdate = true;
        /// <summary>
        /// OnTextInputStart sets Korean when it raises composition text in the IME state, and Other
        /// otherwise. While it is Other, OnPreviewKeyDown clears the box for non-IME, non-Shift
        /// keys.
        /// </summary>
        private ImeLanguage currentImeLanguage = ImeLanguage.Other;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Caret"/> class.
        /// </summary>
        public Caret()
        {
            this.hasAppliedTemplate = false;

            // No rectangle exists yet, so this only stores true in isBlinkingCache;
            // OnApplyTemplate reads the cache later.
            this.IsBlinking = true;

            // Every change of Text goes to OnTextChanged, which flushes the text as soon as it
            // contains a line break or a space.
            this.TextChanged += this.Caret_TextChanged;
            // Composition start and update events go to OnTextInputStart and OnTextInputUpdate,
            // which raise TextInserted before the final OnTextInput arrives.
            TextCompositionManager.AddTextInputStartHandler(this, this.OnTextInputStart);
            TextCompositionManager.AddTextInputUpdateHandler(this, this.OnTextInputUpdate);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the caret should be blinking.
        /// </summary>
        public bool IsBlinking
        {
            get
            {
                if (rectangle == null)
                {
                    // Before the template is applied, the getter returns the cached value, or
                    // false if nothing has been set.
                    return isBlinkingCache.GetValueOrDefault(false) && isBlinkingCache.HasValue;
                }
                // Once the rectangle exists, blinking is read back from it: a collapsed rectangle
                // means true.
                return this.rectangle.Visibility == Visibility.Collapsed;
            }
            set
            {
                if (this.rectangle == null)
                {
                    this.isBlinkingCache = value;
                }
                else
                {
                    // True collapses the solid rectangle; false shows it.
                    if (value)
                    {
                        this.rectangle.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.rectangle.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the caret base line offset.
        /// </summary>
        /// <value>
        /// The caret base line offset.
        /// </value>
        public float CaretBaseLineOffset { get; private set; }

        /// <summary>
        /// Gets the input state.
        /// </summary>
        /// <value>
        /// The input state.
        /// </value>
        public InputStates InputState { get; protected set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public new string Text
        {
            get
            {
                // Every reader, including the newline checks and OnTextInserted, sees line breaks
                // passed through CleanUpNewLines, while the setter stores the value unchanged, so
                // a value read back can differ from the one written.
                return TelerikHelper.CleanUpNewLines(base.Text);
            }

            set
            {
                base.Text = value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether should persist.
        /// </summary>
        /// <value>
        /// The should persist.
        /// </value>
        protected bool ShouldPersist { get; set; }

        /// <summary>
        /// Gets a value indicating whether should start new composition.
        /// </summary>
        /// <value>
        /// The should start new composition.
        /// </value>
        protected bool ShouldStartNewComposition { get; set; }

        /// <summary>
        /// Gets the last input event.
        /// </summary>
        /// <value>
        /// The last input event.
        /// </value>
        protected InputEvents LastInputEvent { get; set; }

        /// <summary>
        /// Gets the height of the caret text.
        /// </summary>
        /// <value>
        /// The height of the caret text.
        /// </value>
        internal float CaretHeight { get; private set; }
        
        /// <summary>
        /// The on apply template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ScrollViewer scrollViewer = this.GetTemplateChild("PART_ContentHost") as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.Background = new SolidColorBrush(Colors.Transparent);
            }

            this.FontStyle = System.Windows.FontStyles.Normal;
            this.ContextMenu = null;
            this.Width = 1;

            // If the template has no part named "Rectangle", the field stays null and IsBlinking
            // keeps working from the cache.
            this.rectangle = this.GetTemplateChild("Rectangle") as Rectangle;

            //needed for setting the caret height correctly
            this.UseLayoutRounding = true;
            if (this.rectangle != null)
            {
                this.rectangle.UseLayoutRounding = true;
                this.rectangle.Width = 1;
                // Applies the blink state that was set before the template existed: a cached true
                // collapses the rectangle, and false or unset shows it.
                this.rectangle.Visibility = this.isBlinkingCache.GetValueOrDefault(false)
                                                ? (Visibility.Collapsed)
                                                : (Visibility.Visible);
            }

            // SetStyle returns early until this flag is set, so the flag must be set before the
            // call below applies the defaults of size 16, upright, black.
            this.hasAppliedTemplate = true;

            this.SetStyle(16, false, Colors.Black);
        }

        /// <summary>
        /// On key down.
        /// </summary>
        /// <param name="e">Provided arguments.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With Ctrl (or the Mac modifier) down, Z, V and the Ctrl key itself return unhandled
            // without running the TextBox key handling, so the event keeps routing outward.
            if (e.Key == Key.Z || e.Key == Key.V || IsCtrlKey(e.Key))
            {
                if (DocumentPresenterBase.IsCtrlOrMacPressed)
                {
                    e.Handled = false;
                    return;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Invoked when the left mouse button is released over the caret.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Resets Handled after the TextBox processing so the release keeps routing to parent
            // elements.
            e.Handled = false;
        }

        /// <summary>
        /// Sets the style
        /// </summary>
        /// <param name="fontSize"> Font size </param>
        /// <param name="isItalic"> Determines whether the text is italic </param>
        /// <param name="caretColor"> The caret color of the caret </param>
        public void SetStyle(double fontSize, bool isItalic, Color caretColor)
        {
            // Needs the template rectangle, so calls made before OnApplyTemplate are ignored;
            // OnApplyTemplate then calls this with defaults.
            if (!this.hasAppliedTemplate)
            {
                return;
            }

            // The height comes from measuring "X" in a span of the requested size; for example, if
            // the measurer reports 18, the rectangle gets 20 and CaretHeight gets 18.
            BoxMeasurementInfo info = RadTextMeasurer.Measure("X", new Model.Span { FontSize = fontSize }, Core.TextMeasurer.SubStringPosition.Start);
            float actualHeight = info.Size.Height;
            this.FontSize = fontSize;
            this.rectangle.Height = actualHeight + 2;
            // Have to recalculate the height in pixels in the same way the measurer does it(explicit width and height), 
            //otherwise not the entire height of the EOL caret is shown
            CaretHeight = actualHeight;
            CaretBaseLineOffset = info.BaselineOffset;

            if (isItalic)
            {
                // Italic text tilts the caret 12 degrees about its vertical midpoint, at
                // CaretHeight / 2.
                this.RenderTransform = new RotateTransform
                {
                    Angle = 12,
                    CenterY = CaretHeight / 2f
                };
            }
            else
            {
                this.RenderTransform = Transform.Identity; // remove transform
            }
            this.SetCaretColor(caretColor);
        }

        private void SetCaretColor(Color caretColor)
        {
            // New brushes are made only when the colour differs, for both the TextBox CaretBrush
            // and the rectangle fill, so repeated calls with the same colour keep the existing
            // brushes.
            SolidColorBrush caretBrush = this.CaretBrush as SolidColorBrush;
            if (caretBrush == null || caretBrush.Color != caretColor)
            {
                this.CaretBrush = new SolidColorBrush(caretColor);
            }

            SolidColorBrush brush = this.rectangle.Fill as SolidColorBrush;
            if (brush == null || brush.Color != caretColor)
            {
                this.rectangle.Fill =  new SolidColorBrush(caretColor);
            }
        }

        /// <summary>
        /// Shows the caret.
        /// </summary>
        public void Show()
        {
            // NaN restores automatic height, undoing the zero height set by Hide.
            this.Height = double.NaN;
            this.IsBlinking = true;
        }

        /// <summary>
        /// Hides the caret. Removes its height so the caret is not visible anymore.
        /// </summary>
        public void Hide()
        {
            // A zero height hides the whole box; IsBlinking false makes the rectangle visible
            // again inside it.
            this.Height = 0;
            this.IsBlinking = false;
        }

        /// <summary>
        /// Clears the text in the caret text box
        /// </summary>
        protected void ClearText()
        {
            this.Text = string.Empty;
        }

        /// <summary>
        /// Does the same measurement as SetStyle but changes no state, so a height can be obtained
        /// for a font size without a caret instance.
        /// </summary>
        internal static float CalculateCaretHeight(double fontSize)
        {
            BoxMeasurementInfo info = RadTextMeasurer.Measure("X", new Model.Span { FontSize = fontSize }, Core.TextMeasurer.SubStringPosition.Start);
            float actualHeight = info.Size.Height;
            return actualHeight;
        }

        private static bool IsCtrlKey(Key key)
        {
            // Matches only the Ctrl keys themselves, not keys pressed with Ctrl.
            return key == Key.LeftCtrl || key == Key.RightCtrl;
        }

        /// <summary>
        /// This method is the main point where we move the text to Kernel. It is called either
        /// when an ordinary key is typed or when a TextComposition is finished.
        /// </summary>
        private void OnTextInserted()
        {
            // Raises the current Text, clears the box only when ShouldPersist was set, and then
            // resets both flags so the next event starts from false.
            this.OnTextInserted(this, new TextInsertedEventArgs(this.Text, this.ShouldPersist, this.ShouldStartNewComposition));
            if (this.ShouldPersist)
            {
                this.ClearText();
            }

            this.ShouldPersist = false;
            this.ShouldStartNewComposition = false;
        }

        public event EventHandler<TextInsertedEventArgs> TextInserted;

        /// <summary>
        /// Every raise of TextInserted in this class goes through this virtual method, so an
        /// override sees all insertions.
        /// </summary>
        protected virtual void OnTextInserted(object sender, TextInsertedEventArgs e)
        {
            this.TextInserted?.Invoke(sender, e);
        }

        public event EventHandler<ImeCaretMovedEventArgs> ImeCaretMoved;

        /// <summary>
        /// Raised from OnPreviewKeyDown with the new composition index after an IME-processed Left
        /// or Right key.
        /// </summary>
        protected virtual void OnImeCaretMoved(ImeCaretMovedEventArgs args)
        {
            this.ImeCaretMoved?.Invoke(this, args);
        }

        private void DebugWrite(string msg)
        {
        }

        internal bool ShouldRepositionCaret
        {
            get
            {
                // With no pending update text the answer is false. Otherwise it is true only in
                // the IME state with the caret before the end of that text: for "abc", index 1
                // gives true and index 3 gives false.
                if (string.IsNullOrEmpty(this.lastTextOnUpdate))
                {
                    return false;
                }
                return this.InputState == InputStates.Ime && this.caretPositionInCurrentComposition < this.lastTextOnUpdate.Length;
            }
        }

        /// <summary>
        /// Called to set the default style key of the text box. Used to apply the correct theme in VS2010.
        /// </summary>
        internal virtual void SetDefaultStyleKey()
        {
            // Resolves the default style key for the theme currently attached through
            // StyleManager.
            Theme theme = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(theme, typeof(Caret));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(Caret));
        }

        protected bool IsShift(Key key)
        {
            return key == Key.RightShift || key == Key.LeftShift;
        }

        protected bool IsOemKey(Key key)
        {
            // Keys matched here leave InputState unchanged in OnPreviewKeyDown, just like the
            // modifier keys.
            switch (key)
            {
                case Key.OemClear:
                case Key.Oem102:
                case Key.Oem6:
                case Key.Oem1:
                case Key.Oem2:
                case Key.Oem3:
                case Key.Oem4:
                case Key.Oem5:
                case Key.Oem7:
                case Key.Oem8:
                case Key.OemAttn:
                case Key.OemAuto:
                case Key.OemBackTab:
                case Key.OemCopy:
                case Key.OemEnlw:
                case Key.OemFinish:
                case Key.OemMinus:
                case Key.OemPeriod:
                case Key.OemPlus:
                case Key.OemComma:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// On preview key down.
        /// </summary>
        /// <param name="e">Provided arguments.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Seeds the composition caret from the selection start before the IME arrow adjustment
            // below.
            this.caretPositionInCurrentComposition = this.SelectionStart;
            if (e.Key == Key.ImeProcessed)
            {
                if (e.ImeProcessedKey == Key.Left || e.ImeProcessedKey == Key.Right)
                {
                    if (e.ImeProcessedKey == Key.Left)
                    {
                        // Left at index 0 wraps to the end: for text "ab", index 0 becomes 2.
                        if (this.caretPositionInCurrentComposition - 1 < 0)
                        {
                            this.caretPositionInCurrentComposition = this.Text.Length;
                        }
                        else
                        {
                            this.caretPositionInCurrentComposition--;
                        }
                    }
                    else if (e.ImeProcessedKey == Key.Right)
                    {
                        // Right past the end wraps to the start: for text "ab", index 2 becomes 0.
                        if (this.caretPositionInCurrentComposition + 1 > this.Text.Length)
                        {
                            this.caretPositionInCurrentComposition = 0;
                        }
                        else
                        {
                            this.caretPositionInCurrentComposition++;
                        }
                    }
                    this.OnImeCaretMoved(new ImeCaretMovedEventArgs(this.caretPositionInCurrentComposition));
                    // Keeps the next update from overwriting lastTextOnUpdate while the caret only
                    // moves within the composition.
                    this.updateLastTextOnUpdate = false;
                }
                else
                {
                    this.updateLastTextOnUpdate = true;
                }
            }
            else
            {
                this.updateLastTextOnUpdate = true;
            }
            base.OnPreviewKeyDown(e);

            this.currentKey = e.Key;

            // Modifier, System and matched Oem keys keep the previous InputState, so pressing one
            // of them during a composition does not switch IME to Standard.
            if (e.Key != Key.LeftCtrl && e.Key != Key.LeftAlt &&
                e.Key != Key.LeftShift && e.Key != Key.RightShift &&
                e.Key != Key.System && !IsOemKey(e.Key))
            {
                if (e.Key == Key.ImeProcessed)
                {
                    this.InputState = InputStates.Ime;
                }
                else
                {
                    this.InputState = InputStates.Standard;
                }
            }

            // With no composing language, any key other than an IME key or Shift empties the box
            // first, so leftover text is not sent with the next insertion.
            if (this.currentImeLanguage == ImeLanguage.Other && 
                e.Key != Key.ImeProcessed &&
                !this.IsShift(e.Key))
            {
                this.ClearText();
            }
        }

        protected virtual void OnTextInputStart(object sender, TextCompositionEventArgs e)
        {
            this.DebugWrite(string.Format("OnTextInputStart: {0}", e.TextComposition.CompositionText));
            // Holds in the IME state when either the composition text or the event text is
            // non-empty; the raised text prefers the composition text.
            if (this.InputState == InputStates.Ime && 
                (!string.IsNullOrEmpty(e.TextComposition.CompositionText) || 
                (string.IsNullOrEmpty(e.TextComposition.CompositionText) && !string.IsNullOrEmpty(e.Text))))
            {
                // The start is raised as a new composition, with ShouldPersist passed as it
                // stands, and both flags are reset straight after.
                this.ShouldStartNewComposition = true;
                string text = string.IsNullOrEmpty(e.TextComposition.CompositionText) ? e.Text : e.TextComposition.CompositionText;
                this.OnTextInserted(this, new TextInsertedEventArgs(text, this.ShouldPersist, this.ShouldStartNewComposition));

                this.ShouldPersist = false;
                this.ShouldStartNewComposition = false;

                // Stores CompositionText even when the raised text came from e.Text.
                this.lastInsertedText = e.TextComposition.CompositionText;
                // The only place where currentImeLanguage becomes something other than Other.
                this.currentImeLanguage = ImeLanguage.Korean;
            }
            else
            {
                this.currentImeLanguage = ImeLanguage.Other;
            }

            // OnTextInputUpdate reads this to tell the first update after a start from later
            // updates.
            this.LastInputEvent = InputEvents.OnTextInputStart;
        }

        protected virtual void OnTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            this.DebugWrite(string.Format("OnTextInputUpdate: {0}", e.TextComposition.CompositionText));

            FrameworkTextComposition compostion = e.TextComposition as FrameworkTextComposition;
            // Only FrameworkTextComposition exposes CompositionOffset, so other composition types
            // are ignored.
            if (compostion == null)
            {
                return;
            }

            if (this.updateLastTextOnUpdate)
            {
                this.lastTextOnUpdate = e.TextComposition.CompositionText;
            }

            // When the offset has moved forward in a composing language, the text between the old
            // and new offsets is raised as persisted and the offset advances. For example, with
            // offset 0 moving to 2, the first two characters of Text are sent.
            if (compostion.CompositionOffset > this.lastCompositionOffset && this.currentImeLanguage != ImeLanguage.Other)
            {
                this.ShouldStartNewComposition = false;
                this.ShouldPersist = true;
                string text = this.Text.Substring(this.lastCompositionOffset, compostion.CompositionOffset - this.lastCompositionOffset);
                this.OnTextInserted(this, new TextInsertedEventArgs(text, this.ShouldPersist, this.ShouldStartNewComposition));

                this.ShouldPersist = false;
                this.ShouldStartNewComposition = false;
                this.lastCompositionOffset = compostion.CompositionOffset;
                // Leaves ShouldStartNewComposition true so the raise of the remaining composition
                // text below starts fresh.
                this.ShouldStartNewComposition = true;
            }

            // In a composing language, the first update after any other event starts a new
            // composition.
            if (this.LastInputEvent != InputEvents.OnTextInputUpdate || compostion.CompositionOffset > this.lastCompositionOffset)
            {
                if (this.currentImeLanguage != ImeLanguage.Other)
                {
                    this.ShouldStartNewComposition = true;
                }
            }

            this.ShouldPersist = false;
            // The current composition text is raised on every update with ShouldPersist false.
            this.OnTextInserted(this, new TextInsertedEventArgs(e.TextComposition.CompositionText, this.ShouldPersist, this.ShouldStartNewComposition));

            this.ShouldPersist = false;
            this.ShouldStartNewComposition = false;

            this.LastInputEvent = InputEvents.OnTextInputUpdate;
            this.lastInsertedText = e.TextComposition.CompositionText;

            if (this.currentImeLanguage != ImeLanguage.Other)
            {
                // While composing, the content is shifted 11 units left; OnTextInput sets it back
                // to -3.
                this.Padding = new Thickness(-11, 0, 0, 0);
            }
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            this.DebugWrite(string.Format("OnTextInput: {0}", e.TextComposition.CompositionText));

            // The base call puts the committed text into the box before the checks below read
            // Text.
            base.OnTextInput(e);
            // The composition has ended, so ShouldRepositionCaret becomes false.
            this.lastTextOnUpdate = string.Empty;

            //for the hungarian language a shift key makes with a specific key a swift character. To fix 
            //this we has such conditional check. This is more precise implementation then using e.GetPosition()
            //because the user may change the keyboard language at run time
            if (this.currentImeLanguage != ImeLanguage.Other && this.IsShift(this.currentKey))
            {
                return;
            }

            if (this.LastInputEvent == InputEvents.OnTextInputUpdate && this.currentImeLanguage != ImeLanguage.Other)
            {
                // After an update in a composing language, the composed text has already been
                // raised, so it is cleared from Text instead of being sent again.
                this.ClearText();
            }

            // Every raise below is marked persisted.
            this.ShouldPersist = true;

            //insert a new line to the document if Text property contains New Line
            if (this.LastInputEvent == InputEvents.None && this.InputState == InputStates.Standard)
            {
                // For plain typing with no composition events, text holding a line break is raised
                // as-is and cleared. Other text goes through OnTextInserted(), which raises it,
                // clears it and resets the flags.
                if (this.Text.Contains("\r") || this.Text.Contains("\n"))
                {
                    this.OnTextInserted(this, new TextInsertedEventArgs(this.Text, this.ShouldPersist, this.ShouldStartNewComposition));

                    //clear the text after the text is persisted to avoid inserting the text again 
                    this.ClearText();
                }
                else
                {
                    this.OnTextInserted();
                }
            }
            else if (!string.IsNullOrEmpty(e.Text))
            {
                // Otherwise the event's own text is raised. If the event has no text and the
                // language is Other, lastInsertedText is sent again.
                this.OnTextInserted(this, new TextInsertedEventArgs(e.Text, this.ShouldPersist, this.ShouldStartNewComposition));
            }
            else if (this.currentImeLanguage == ImeLanguage.Other && !string.IsNullOrEmpty(this.lastInsertedText))
            {
                this.OnTextInserted(this, new TextInsertedEventArgs(this.lastInsertedText, this.ShouldPersist, this.ShouldStartNewComposition));
            }

            // The IME paths above do not reset the flags themselves, so they are reset here.
            if (this.InputState == InputStates.Ime)
            {
                this.ShouldPersist = false;
                this.ShouldStartNewComposition = false;
            }

            // Composition offsets restart at 0 for the next composition.
            this.lastCompositionOffset = 0;

            this.LastInputEvent = InputEvents.OnTextInput;

            this.Padding = new Thickness(-3, 0, 0, 0);
        }

        internal void SetApplicationCommandBindings(Dictionary<RoutedUICommand, RichTextBoxCommands.RichTextBoxCommandBase> commandsMapping)
        {
            // Clearing first makes repeated calls replace the bindings instead of adding to them.
            this.CommandBindings.Clear();

            foreach (KeyValuePair<RoutedUICommand, RichTextBoxCommands.RichTextBoxCommandBase> item in commandsMapping)
            {
                ExecutedRoutedEventHandler executedEventHandler =
                    delegate(object s, ExecutedRoutedEventArgs e)
                    {
                        // Print is always executed, and queried in the CanExecute handler, with
                        // PrintMode.Native instead of the command parameter.
                        if ((RoutedUICommand)e.Command == ApplicationCommands.Print)
                        {
                            commandsMapping[(RoutedUICommand)e.Command].Execute(PrintMode.Native);
                        }
                        else
                        {
                            // Both handlers look up the command in the captured dictionary at run
                            // time, so later changes to that dictionary affect them.
                            commandsMapping[(RoutedUICommand)e.Command].Execute(e.Parameter);
                        }
                    };

                CanExecuteRoutedEventHandler canExecuteEventHandler =
                    delegate(object s, CanExecuteRoutedEventArgs e)
                    {
                        if ((RoutedUICommand)e.Command == ApplicationCommands.Print)
                        {
                            e.CanExecute = commandsMapping[(RoutedUICommand)e.Command].CanExecute(PrintMode.Native);
                        }
                        else
                        {
                            e.CanExecute = commandsMapping[(RoutedUICommand)e.Command].CanExecute(e.Parameter);
                        }

                        // Marks the query handled so it does not route further.
                        e.Handled = true;
                    };

                this.CommandBindings.Add(new CommandBinding(item.Key, executedEventHandler, canExecuteEventHandler));
            }
        }

        private void Caret_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.OnTextChanged();
        }

        protected virtual void OnTextChanged()
        {
            // Text holding a line break or a space is raised at once as persisted, marked as a new
            // composition in the IME state, and then cleared; the flags are reset even when
            // nothing was raised. The clear raises TextChanged again, but empty text raises
            // nothing.
            if (this.Text.Contains("\r") || this.Text.Contains("\n") || this.Text.Contains(" "))
            {
            this.ShouldPersist = true;

            if (this.InputState == InputStates.Ime)
            {
                this.ShouldStartNewComposition = true;
            }

                this.OnTextInserted(this, new TextInsertedEventArgs(this.Text, this.ShouldPersist, this.ShouldStartNewComposition));

                this.ClearText();

            this.ShouldStartNewComposition = false;
            this.ShouldPersist = false;
        }
    }
    }
}
