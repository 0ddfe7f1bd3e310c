using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF TextBox
    /// </summary>
    public class TextBox : TextBoxBase, ITextBox
    {

        /// <summary>
        /// AutomationProperty for TextWrapping
        /// </summary>
        public static AutomationProperty TextWrappingProperty = new AutomationProperty("TextWrapping", typeof(TextWrapping));
        /// <summary>
        /// TextWrapping
        /// </summary>
        public TextWrapping TextWrapping
        {
            get
            {
                return (TextWrapping)GetProperty(TextWrappingProperty);
            }

            set
            {
                SetProperty(TextWrappingProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for MinLines
        /// </summary>
        public static AutomationProperty MinLinesProperty = new AutomationProperty("MinLines", typeof(int));
        /// <summary>
        /// MinLines
        /// </summary>
        public int MinLines
        {
            get
            {
                // MinLines and MaxLines are written in separate calls. Raising both means one
                // write lands while the other still holds its old value.
                return (int)GetProperty(MinLinesProperty);
            }

            set
            {
                SetProperty(MinLinesProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for MaxLines
        /// </summary>
        public static AutomationProperty MaxLinesProperty = new AutomationProperty("MaxLines", typeof(int));
        /// <summary>
        /// MaxLines
        /// </summary>
        public int MaxLines
        {
            get
            {
                return (int)GetProperty(MaxLinesProperty);
            }

            set
            {
                SetProperty(MaxLinesProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Text
        /// </summary>
        public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(String));
        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get
            {
                return (string)GetProperty(TextProperty);
            }

            set
            {
                // This writes the property in one step. Unlike SetText, it does no clicking, no
                // clearing and no key input.
                SetProperty(TextProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for CharacterCasing
        /// </summary>
        public static AutomationProperty CharacterCasingProperty = new AutomationProperty("CharacterCasing", typeof(CharacterCasing));
        /// <summary>
        /// CharacterCasing
        /// </summary>
        public CharacterCasing CharacterCasing
        {
            get
            {
                // In WPF, casing applies to typed characters only, so text written through the
                // Text setter keeps its original case.
                return (CharacterCasing)GetProperty(CharacterCasingProperty);
            }

            set
            {
                SetProperty(CharacterCasingProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for MaxLength
        /// </summary>
        public static AutomationProperty MaxLengthProperty = new AutomationProperty("MaxLength", typeof(int));
        /// <summary>
        /// MaxLength
        /// </summary>
        public int MaxLength
        {
            get
            {
                // In WPF, a MaxLength of 0 means no limit. The limit applies to typed input, not
                // to text assigned through the Text setter.
                return (int)GetProperty(MaxLengthProperty);
            }

            set
            {
                SetProperty(MaxLengthProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for TextAlignment
        /// </summary>
        public static AutomationProperty TextAlignmentProperty = new AutomationProperty("TextAlignment", typeof(TextAlignment));
        /// <summary>
        /// TextAlignment
        /// </summary>
        public TextAlignment TextAlignment
        {
            get
            {
                return (TextAlignment)GetProperty(TextAlignmentProperty);
            }

            set
            {
                SetProperty(TextAlignmentProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Assembly-qualified name of the wrapped type. Editing any part of it names a
            // different type.
            return @"System.Windows.Controls.TextBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }





        /// <summary>
        /// Sets the given text by clicking on the textbox then first clearing it.
        /// </summary>
        /// <param name="simulateRealUser">True to simulate text update similar to what a 
        /// human user does by typing key by key. False to perform an atomic text update
        /// which often updates the text faster,</param>
        /// <param name="text">Text to send as input.</param>
        /// <param name="keyPressTime">The time in milliseconds between every key press when typing using
        /// simulateRealUser parameter.</param>
        /// <param name="keyHoldTime">The time in milliseconds that each key is held down in between pressing
        /// and releasing when simulating real user text input.</param>
        /// <param name="fireKeyEvents">True to fire key events</param>
        ///<param name="clearCurrentText">True to clear the current text first.</param>
        public void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime, bool fireKeyEvents, bool clearCurrentText = true)
        {
            // All arguments are passed on unchanged. clearCurrentText defaults to true, so callers
            // that omit it ask for the existing text to be cleared first.
            XamlControlHelper.SetText(this, simulateRealUser, text, keyPressTime, keyHoldTime, fireKeyEvents, clearCurrentText);
        }



    }
}
