/*
 * Lets test code read a WPF TextBlock's text, layout and font settings, and change most of them.
 * Most properties use a static AutomationProperty key. Their getters cast what the inherited
 * GetProperty returns, and their setters pass values to SetProperty under the same key. The four
 * font properties are keyed as strings and only read: the raw value is turned into the WPF font
 * type by a constructor or a type converter. DisplayedText does not use a key but asks the
 * element's managed proxy for the text gathered recursively.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF TextBlock
    /// </summary>
    public class TextBlock : WpfTestElement, ITextBlock
    {
        /// <summary>
        /// AutomationProperty for BaselineOffset
        /// </summary>
        public static AutomationProperty BaselineOffsetProperty = new AutomationProperty("BaselineOffset", typeof(double));
        /// <summary>
        /// BaselineOffset
        /// </summary>
        public double BaselineOffset
        {
            // Reads and writes go through BaselineOffsetProperty as a double.
            get
            {
                // Unboxing to double needs a boxed double; a boxed int such as 12 would throw
                // rather than become 12.0.
                return (double)GetProperty(BaselineOffsetProperty);
            }

            set
            {
                SetProperty(BaselineOffsetProperty, value);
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
                // A reference cast, so a null from GetProperty comes back as null; this is only
                // the Text property itself, not the recursive text from DisplayedText.
                return (string)GetProperty(TextProperty);
            }

            set
            {
                SetProperty(TextProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for FontSize
        /// </summary>
        public static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(double));
        /// <summary>
        /// FontSize
        /// </summary>
        public double FontSize
        {
            get
            {
                return (double)GetProperty(FontSizeProperty);
            }

            set
            {
                SetProperty(FontSizeProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Foreground
        /// </summary>
        public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));
        /// <summary>
        /// Foreground
        /// </summary>
        public Brush Foreground
        {
            get
            {
                // Brush is a reference type, so whatever object GetProperty returns is cast as is
                // and null passes through.
                return (Brush)GetProperty(ForegroundProperty);
            }

            set
            {
                SetProperty(ForegroundProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Background
        /// </summary>
        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        /// <summary>
        /// Background
        /// </summary>
        public Brush Background
        {
            get
            {
                return (Brush)GetProperty(BackgroundProperty);
            }

            set
            {
                SetProperty(BackgroundProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for LineHeight
        /// </summary>
        public static AutomationProperty LineHeightProperty = new AutomationProperty("LineHeight", typeof(double));
        /// <summary>
        /// LineHeight
        /// </summary>
        public double LineHeight
        {
            get
            {
                // LineHeight is a plain double read through its key; nothing here converts special
                // values.
                return (double)GetProperty(LineHeightProperty);
            }

            set
            {
                SetProperty(LineHeightProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for LineStackingStrategy
        /// </summary>
        public static AutomationProperty LineStackingStrategyProperty = new AutomationProperty("LineStackingStrategy", typeof(LineStackingStrategy));
        /// <summary>
        /// LineStackingStrategy
        /// </summary>
        public LineStackingStrategy LineStackingStrategy
        {
            get
            {
                return (LineStackingStrategy)GetProperty(LineStackingStrategyProperty);
            }

            set
            {
                SetProperty(LineStackingStrategyProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for Padding
        /// </summary>
        public static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(System.Windows.Thickness));
        /// <summary>
        /// Padding
        /// </summary>
        public System.Windows.Thickness Padding
        {
            get
            {
                // Thickness is a struct, so the cast unboxes and throws on a null or differently
                // typed result.
                return (System.Windows.Thickness)GetProperty(PaddingProperty);
            }

            set
            {
                SetProperty(PaddingProperty, value);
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
        /// AutomationProperty for TextTrimming
        /// </summary>
        public static AutomationProperty TextTrimmingProperty = new AutomationProperty("TextTrimming", typeof(TextTrimming));
        /// <summary>
        /// TextTrimming
        /// </summary>
        public TextTrimming TextTrimming
        {
            get
            {
                return (TextTrimming)GetProperty(TextTrimmingProperty);
            }

            set
            {
                SetProperty(TextTrimmingProperty, value);
            }
        }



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
                // Unboxes to the TextWrapping enum named in its key.
                return (TextWrapping)GetProperty(TextWrappingProperty);
            }

            set
            {
                SetProperty(TextWrappingProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for IsHyphenationEnabled
        /// </summary>
        public static AutomationProperty IsHyphenationEnabledProperty = new AutomationProperty("IsHyphenationEnabled", typeof(Boolean));
        /// <summary>
        /// IsHyphenationEnabled
        /// </summary>
        public bool IsHyphenationEnabled
        {
            get
            {
                return (bool)GetProperty(IsHyphenationEnabledProperty);
            }

            set
            {
                SetProperty(IsHyphenationEnabledProperty, value);
            }
        }



        /// <summary>
        /// AutomationProperty for FontFamily
        /// </summary>
        public static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(String));
        /// <summary>
        /// FontFamily
        /// </summary>
        public System.Windows.Media.FontFamily FontFamily
        {
            // Getter only: the key holds the family as a string and each read builds a new
            // FontFamily from it, so two reads give two separate objects.
            get
            {
                // The raw value is cast to String before construction, so a non-string result
                // fails at the cast, and the FontFamily constructor receives whatever name text is
                // returned.
                return new System.Windows.Media.FontFamily((String)GetProperty(FontFamilyProperty));
            }


        }



        /// <summary>
        /// AutomationProperty for FontStretch
        /// </summary>
        public static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(String));
        /// <summary>
        /// FontStretch
        /// </summary>
        public System.Windows.FontStretch FontStretch
        {
            // Read-only and keyed as String, unlike the enum- or double-typed keys above.
            get
            {
                // FontStretchConverter parses the raw value; for instance "Condensed" becomes the
                // condensed stretch, and a value it cannot convert makes ConvertFrom throw.
                return (System.Windows.FontStretch)new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty));
            }
        }



        /// <summary>
        /// AutomationProperty for FontStyle
        /// </summary>
        public static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(String));
        /// <summary>
        /// FontStyle
        /// </summary>
        public System.Windows.FontStyle FontStyle
        {
            get
            {
                // Same converter approach as FontStretch: a string such as "Italic" is parsed into
                // a FontStyle, and the result object is cast back to the struct.
                return (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty));
            }
        }



        /// <summary>
        /// AutomationProperty for FontWeight
        /// </summary>
        public static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(String));
        /// <summary>
        /// FontWeight
        /// </summary>
        public System.Windows.FontWeight FontWeight
        {
            get
            {
                // FontWeightConverter accepts weight names such as "Bold"; the converter is
                // created anew on every read.
                return (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty));
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Gives the assembly-qualified name of the wrapped WPF TextBlock type.
            return @"System.Windows.Controls.TextBlock, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }



        /// <summary>
        /// AutomationProperty for Inlines
        /// </summary>
        public static AutomationProperty InlinesProperty = new AutomationProperty("Inlines", typeof(InlineCollection));
        /// <summary>
        /// Inlines
        /// </summary>
        public InlineCollection Inlines
        {
            // Getter only; the collection is whatever object GetProperty returns for the Inlines
            // key, cast by reference.
            get
            {
                return (InlineCollection)GetProperty(InlinesProperty);
            }

        }

        /// <summary>
        /// Gets the text displayed by this element. This will include all text 
        /// recursively displayed by ancestor run, span and other text/paragraph elements.
        /// </summary>
        public string DisplayedText
        {
            get
            {
                // Passes the element's own Reference back to its ManagedProxy so the proxy knows
                // which element to collect text from; no AutomationProperty is used here.
                return this.Reference.ManagedProxy.GetTextRecursive(this.Reference);
            }
        }

    }
}
