/*
 * Turns recorded Silverlight commands into action descriptors. TranslateCommand switches on the
 * command kind. A click becomes a click descriptor, and a pixel offset is first converted into
 * percentages of the element's rectangle, measured from the top-left corner. A drag-drop becomes a
 * drag-drop descriptor that targets a window. A KeyDown yields a key-press descriptor only when
 * the key is neither a character key nor a modifier key. Every other kind returns false with no
 * descriptor. Locators builds its single XAML tag find expression the first time it is read and
 * then reuses it.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using WebAii = ArtOfTest.WebAii;
using designTranslation = ArtOfTest.WebAii.Design.Translation;
using tc = ArtOfTest.Common;
using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// Intrinsic action translator for all silverlight controls.
    /// </summary>
    internal class XamlIntrinsicTranslator : XamlActionTranslatorBase
    {
        /// <summary>
        /// Null until Locators first reads it; after that it holds the cached array.
        /// </summary>
        private IFindExpression[] _findExpressions;

        /// <summary>
        /// Handles translation of capture action.
        /// </summary>
        public override bool TranslateCommand(
            FrameworkElement translatorLocatorElement, 
            designTranslation.Silverlight.XamlCapturedCommand command, 
            out ActionDescriptor recordedDescriptor)
        {
            // The out value is set to null first, so every path that returns false leaves the
            // descriptor null.
            recordedDescriptor = null;
            switch (command.Type)
            {
                case designTranslation.Silverlight.XamlCapturedCommand.CommandKind.Click:
                    // WAI-173067, convert the captured action to a percentage based action at recording
                    // so that it resizes according to the element size
                    System.Drawing.RectangleF rect = translatorLocatorElement.GetRectangle();
                    // The captured offset is used unchanged when the rectangle is empty or when
                    // the unit is not Pixel.
                    ActionPoint xyOffset = command.XYOffset;

                    // RectangleF.IsEmpty is true when the width or height is zero or less. This
                    // check therefore keeps the percentage division below from dividing by zero.
                    if (!rect.IsEmpty && command.XYOffset.ClickUnitType == tc.ActionPointUnitType.Pixel)
                    {
                        int x = command.XYOffset.X;
                        int y = command.XYOffset.Y;

                        // Re-bases x and y from the named reference point onto the upper-left
                        // corner by adding half or all of the width and height, as playback adds
                        // the offset to the reference point (Mouse.CalculateOffset).
                        switch (command.XYOffset.OffsetReference)
                        {
                            // Example: with AbsoluteCenter on a 200x100 element, a captured offset
                            // of (10,-5) becomes (110,45) measured from the top-left corner.
                            // Math.Round rounds halves to even, so a half-width of 50.5 with x 0
                            // gives 50.
                            case OffsetReference.AbsoluteCenter:
                                x = (int)Math.Round(x + (rect.Width / 2));
                                y = (int)Math.Round(y + (rect.Height / 2));
                                break;
                            case OffsetReference.BottomCenter:
                                x = (int)Math.Round(x + (rect.Width / 2));
                                y = (int)Math.Round(y + (rect.Height));
                                break;
                            case OffsetReference.BottomLeftCorner:
                                y = (int)Math.Round(y + (rect.Height));
                                break;
                            case OffsetReference.BottomRightCorner:
                                x = (int)Math.Round(x + (rect.Width));
                                y = (int)Math.Round(y + (rect.Height));
                                break;
                            case OffsetReference.LeftCenter:
                                y = (int)Math.Round(y + (rect.Height / 2));
                                break;
                            case OffsetReference.RightCenter:
                                x = (int)Math.Round(x + (rect.Width));
                                y = (int)Math.Round(y + (rect.Height / 2));
                                break;
                            case OffsetReference.TopCenter:
                                x = (int)Math.Round(x + (rect.Width / 2));
                                break;
                            case OffsetReference.TopRightCorner:
                                x = (int)Math.Round(x + (rect.Width));
                                break;
                            // TopLeftCorner needs no shift. Any reference that is not listed also
                            // falls through without a change.
                            case OffsetReference.TopLeftCorner:
                                break;
                        }

                        // Percentages are computed from the adjusted X and Y against the element
                        // size, e.g. X 50 on a 200-wide element gives 25.
                        int percentC = (int)Math.Round((x / rect.Width) * 100);
                        // The width and height are floats, so the division does not truncate. A
                        // click outside the element can give a value below 0 or above 100.
                        int percentR = (int)Math.Round((y / rect.Height) * 100);

                        // The new offset is always based on the top-left corner in percentage
                        // units, which matches the re-basing done above.
                        xyOffset = new ActionPoint(percentC, percentR, OffsetReference.TopLeftCorner, tc.ActionPointUnitType.Percentage);
                    }

                    // The captured Key and Button are passed through to the descriptor as they
                    // are.
                    recordedDescriptor = new SilverlightClickActionDescriptor(translatorLocatorElement, xyOffset, command.Key, command.Button);
                    return true;
                case designTranslation.Silverlight.XamlCapturedCommand.CommandKind.DragDrop:
                    // A drag-drop keeps both captured offsets as they are, with no conversion to
                    // percentages. Element2 and Data are cast with 'as', so each becomes null if
                    // it is not of the expected type.
                    recordedDescriptor = new SimpleDragDropActionDescriptor(translatorLocatorElement, 
                        command.XYOffset, 
                        command.Element2 as FrameworkElement, 
                        command.XYOffset2, 
                        command.Data as DragDropWindowData,
                        DropTarget.Window, 
                        command.ValidateMouseInApp);
                    return true;
                // KeyPress and KeyUp never produce a descriptor.
                case designTranslation.Silverlight.XamlCapturedCommand.CommandKind.KeyPress:
                    return false;
                case designTranslation.Silverlight.XamlCapturedCommand.CommandKind.KeyDown:
                    // Enter, F1 or Ctrl+A each produce a key-press descriptor. Plain A or Shift+A
                    // is a character key, and Shift alone is a modifier key, so neither produces
                    // one.
                    if (IsCharacterKey(command.Key) == false && IsModifierKey(command.Key) == false)
                    {
                        recordedDescriptor = new SilverlightKeyPressActionDescriptor(translatorLocatorElement, command.Key);
                        return true;
                    }
                    return false;
                case designTranslation.Silverlight.XamlCapturedCommand.CommandKind.KeyUp:
                    return false;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Detects if given key is a modifier key
        /// </summary>
        private bool IsModifierKey(Keys key)
        {
            // Masking with KeyCode removes the modifier flags before the comparison, so
            // Control|ShiftKey is still recognised as ShiftKey.
            Keys k = key & Keys.KeyCode;

            switch (k)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                // Caps Lock, Num Lock and the Apps key are treated as modifiers here too.
                case Keys.Capital:
                case Keys.LWin:
                case Keys.RWin:
                case Keys.Apps:
                case Keys.NumLock:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.LMenu:
                case Keys.RMenu:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines if a given key is a character key.
        /// This can be used to differnetiate between combinations of keys that are recorded. If a combination
        /// is not detected properly, then clicking on a control and then typing a key will be detected
        /// as a single Click+KeyDown when in reality it is 2 actions Click,Type.
        /// </summary>
        private bool IsCharacterKey(Keys key)
        {            
            // Any modifier other than Shift alone rules the key out. Shift+Control fails too,
            // because the masked value is then not equal to Shift.
            if ((key & Keys.Modifiers) != 0 && (key & Keys.Modifiers) != Keys.Shift)
            {
                return false;
            }
            
            // Once the modifiers pass, only the bare key code decides the result.
            Keys k = key & Keys.KeyCode;

            switch (k)
            {
                case Keys.Space:
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                case Keys.A:
                case Keys.B:
                case Keys.C:
                case Keys.D:
                case Keys.E:
                case Keys.F:
                case Keys.G:
                case Keys.H:
                case Keys.I:
                case Keys.J:
                case Keys.K:
                case Keys.L:
                case Keys.M:
                case Keys.N:
                case Keys.O:
                case Keys.P:
                case Keys.Q:
                case Keys.R:
                case Keys.S:
                case Keys.T:
                case Keys.U:
                case Keys.V:
                case Keys.W:
                case Keys.X:
                case Keys.Y:
                case Keys.Z:
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                // Numpad operators and OEM punctuation count as character keys, just as letters
                // and digits do.
                case Keys.Multiply:
                case Keys.Add:
                case Keys.Separator:
                case Keys.Subtract:
                case Keys.Decimal:
                case Keys.Divide:
                case Keys.OemSemicolon:
                case Keys.Oemplus:
                case Keys.Oemcomma:
                case Keys.OemMinus:
                case Keys.OemPeriod:
                case Keys.OemQuestion:
                case Keys.Oemtilde:
                case Keys.OemOpenBrackets:
                case Keys.OemPipe:
                case Keys.OemCloseBrackets:
                case Keys.OemQuotes:
                case Keys.Oem8:
                case Keys.OemBackslash:
                    // A trace line is written on every call, whether the key is a character key or
                    // not.
                    System.Diagnostics.Trace.WriteLine(string.Format("{0} IS a character key",k.ToString()));   
                    return true;
                default:
                    System.Diagnostics.Trace.WriteLine(string.Format("{0} IS NOT a character key", k.ToString()));
                    return false;
            }
        }

        /// <summary>
        /// Gets the supported locator kinds for this visualizer.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get 
            {
                // The array is built on first access, and the same instance is returned on every
                // later read.
                if(_findExpressions == null)
                {
                    _findExpressions = new IFindExpression[]
                    {
                        new ArtOfTest.WebAii.Silverlight.XamlFindExpression(new string[]{"XamlTag=~"}),
                    };
                }
                return _findExpressions;
            }
        }

        /// <summary>
        /// Gets display name of this visualizer.
        /// </summary>
        public override string Name
        {
            // A fixed display name, independent of any element.
            get { return "Generic Silverlight Control"; }
        }

        /// <summary>
        /// The default for this visualizer is that it does support child locator visualizers.
        /// </summary>
        public override bool IdentifyAsContainer
        {
            get
            {
                // Always true, so this translator is always reported as a container.
                return true;
            }
        }
    }
}
