/*
 * Mirrors a WPF flow document's typography and page layout settings as an automation object. Every
 * property reads and writes the base class's property store through a static AutomationProperty
 * key, and DataContract and DataMember mark them for serialization. The four font properties
 * expose System.Windows font types but store only strings: they turn a value into text on set and
 * rebuild it on get, using WPF type converters for style, weight and stretch. Sizes are stored as
 * doubles, switches as bools, and brushes and page padding as the wrapper objects themselves.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;
using System.Security.Cryptography;
using System.Security;
using ArtOfTest.WebAii.Messaging;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF FlowDocument UI element.
    /// </summary>
    [DataContract()]
    public class FlowDocument : AutomationObject<FlowDocument>
    {
        /// <summary>
        /// The font keys are typed string, not as the font types their properties return, because
        /// the setters store text; the getters cast or convert the stored object as text, so
        /// whatever fills these slots has to be a string.
        /// </summary>
        public static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(string));
        public static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(string));
        public static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(string));
        public static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(string));
        /// <summary>
        /// From here on each key's type is the type its property returns, and the getters cast the
        /// stored object straight to it with no conversion step.
        /// </summary>
        public static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(double));
        public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));
        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        public static AutomationProperty TextAlignmentProperty = new AutomationProperty("TextAlignment", typeof(TextAlignment));
        public static AutomationProperty FlowDirectionProperty = new AutomationProperty("FlowDirection", typeof(FlowDirection));
        public static AutomationProperty LineHeightProperty = new AutomationProperty("LineHeight", typeof(double));
        public static AutomationProperty LineStackingStrategyProperty = new AutomationProperty("LineStackingStrategy", typeof(LineStackingStrategy));
        public static AutomationProperty ColumnWidthProperty = new AutomationProperty("ColumnWidth", typeof(double));
        public static AutomationProperty ColumnGapProperty = new AutomationProperty("ColumnGap", typeof(double));
        /// <summary>
        /// The three bool keys hold plain switches, each read back with an unboxing cast to bool.
        /// </summary>
        public static AutomationProperty IsColumnWidthFlexibleProperty = new AutomationProperty("IsColumnWidthFlexible", typeof(bool));
        public static AutomationProperty ColumnRuleWidthProperty = new AutomationProperty("ColumnRuleWidth", typeof(double));
        public static AutomationProperty ColumnRuleBrushProperty = new AutomationProperty("ColumnRuleBrush", typeof(Brush));
        public static AutomationProperty IsOptimalParagraphEnabledProperty = new AutomationProperty("IsOptimalParagraphEnabled", typeof(bool));
        public static AutomationProperty PageWidthProperty = new AutomationProperty("PageWidth", typeof(double));
        public static AutomationProperty MinPageWidthProperty = new AutomationProperty("MinPageWidth", typeof(double));
        public static AutomationProperty MaxPageWidthProperty = new AutomationProperty("MaxPageWidth", typeof(double));
        public static AutomationProperty PageHeightProperty = new AutomationProperty("PageHeight", typeof(double));
        public static AutomationProperty MinPageHeightProperty = new AutomationProperty("MinPageHeight", typeof(double));
        public static AutomationProperty MaxPageHeightProperty = new AutomationProperty("MaxPageHeight", typeof(double));
        /// <summary>
        /// This Thickness is the automation wrapper declared in this namespace, with its own Left,
        /// Top, Right and Bottom slots, not the WPF Thickness struct.
        /// </summary>
        public static AutomationProperty PagePaddingProperty = new AutomationProperty("PagePadding", typeof(Thickness));
        public static AutomationProperty IsHyphenationEnabledProperty = new AutomationProperty("IsHyphenationEnabled", typeof(bool));

        /// <summary>
        /// Initializes a new FlowDocument instance.
        /// </summary>
        public FlowDocument()
            : base()
        {
        }

        /// <summary>
        /// DataMember lets a DataContract serializer read and write each property, and every such
        /// access goes through the same GetProperty and SetProperty calls as code does.
        /// </summary>
        [DataMember()]
        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                // A new FontFamily is built from the stored string on every read, so two reads
                // give separate objects with the same Source, and neither is the instance that was
                // assigned.
                return new System.Windows.Media.FontFamily((string)GetProperty(FontFamilyProperty));
            }
            set
            {
                // Only the family's Source string is kept; assigning null throws a
                // NullReferenceException here before anything is stored.
                SetProperty(FontFamilyProperty, value.Source);
            }
        }

        [DataMember()]
        public System.Windows.FontStyle FontStyle
        {
            get
            {
                // A fresh converter on each read turns the stored text back into a FontStyle; for
                // example, the text Italic yields FontStyles.Italic.
                System.Windows.FontStyleConverter converter = new System.Windows.FontStyleConverter();
                return (System.Windows.FontStyle)converter.ConvertFrom(GetProperty(FontStyleProperty));
            }
            set
            {
                // FontStyle.ToString gives the name the converter reads back, so
                // FontStyles.Oblique is stored as the text Oblique and returns as the same style.
                SetProperty(FontStyleProperty, value.ToString());
            }
        }

        [DataMember()]
        public System.Windows.FontWeight FontWeight
        {
            get
            {
                System.Windows.FontWeightConverter converter = new System.Windows.FontWeightConverter();
                // This follows the same round trip as FontStyle: the setter stores
                // FontWeights.Bold as the text Bold, and FontWeightConverter parses it back to
                // FontWeights.Bold here.
                return (System.Windows.FontWeight)converter.ConvertFrom(GetProperty(FontWeightProperty));
            }
            set
            {
                SetProperty(FontWeightProperty, value.ToString());
            }
        }

        [DataMember()]
        public System.Windows.FontStretch FontStretch
        {
            get
            {
                System.Windows.FontStretchConverter converter = new System.Windows.FontStretchConverter();
                // FontStretches.Condensed is stored as the text Condensed and comes back through
                // FontStretchConverter as the same stretch.
                return (System.Windows.FontStretch)converter.ConvertFrom(GetProperty(FontStretchProperty));
            }
            set
            {
                SetProperty(FontStretchProperty, value.ToString());
            }
        }

        [DataMember()]
        public double FontSize
        {
            get
            {
                // This is an unboxing cast, so the stored object must be a boxed double; a boxed
                // int such as 12, or a null, would throw rather than convert. The same holds for
                // every double and bool getter below.
                return (double)GetProperty(FontSizeProperty);
            }
            set
            {
                SetProperty(FontSizeProperty, value);
            }
        }

        [DataMember()]
        public Brush Foreground
        {
            get
            {
                // This is a reference cast, so a slot holding null comes back as null, while an
                // object of another type throws InvalidCastException; ColumnRuleBrush reads the
                // same way.
                return (Brush)GetProperty(ForegroundProperty);
            }
            set
            {
                SetProperty(ForegroundProperty, value);
            }
        }

        [DataMember()]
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

        [DataMember()]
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

        [DataMember()]
        public FlowDirection FlowDirection
        {
            get
            {
                return (FlowDirection)GetProperty(FlowDirectionProperty);
            }
            set
            {
                SetProperty(FlowDirectionProperty, value);
            }
        }

        [DataMember()]
        public double LineHeight
        {
            get
            {
                return (double)GetProperty(LineHeightProperty);
            }
            set
            {
                SetProperty(LineHeightProperty, value);
            }
        }

        [DataMember()]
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

        [DataMember()]
        public double ColumnWidth
        {
            get
            {
                return (double)GetProperty(ColumnWidthProperty);
            }
            set
            {
                SetProperty(ColumnWidthProperty, value);
            }
        }

        [DataMember()]
        public double ColumnGap
        {
            get
            {
                return (double)GetProperty(ColumnGapProperty);
            }
            set
            {
                SetProperty(ColumnGapProperty, value);
            }
        }

        [DataMember()]
        public bool IsColumnWidthFlexible
        {
            get
            {
                return (bool)GetProperty(IsColumnWidthFlexibleProperty);
            }
            set
            {
                SetProperty(IsColumnWidthFlexibleProperty, value);
            }
        }

        [DataMember()]
        public double ColumnRuleWidth
        {
            get
            {
                return (double)GetProperty(ColumnRuleWidthProperty);
            }
            set
            {
                SetProperty(ColumnRuleWidthProperty, value);
            }
        }

        [DataMember()]
        public Brush ColumnRuleBrush
        {
            get
            {
                return (Brush)GetProperty(ColumnRuleBrushProperty);
            }
            set
            {
                SetProperty(ColumnRuleBrushProperty, value);
            }
        }

        [DataMember()]
        public bool IsOptimalParagraphEnabled
        {
            get
            {
                return (bool)GetProperty(IsOptimalParagraphEnabledProperty);
            }
            set
            {
                SetProperty(IsOptimalParagraphEnabledProperty, value);
            }
        }

        /// <summary>
        /// PageWidth, MinPageWidth and MaxPageWidth are three independent slots, and no code here
        /// relates one to another; the three height properties work the same way.
        /// </summary>
        [DataMember()]
        public double PageWidth
        {
            get
            {
                return (double)GetProperty(PageWidthProperty);
            }
            set
            {
                SetProperty(PageWidthProperty, value);
            }
        }

        [DataMember()]
        public double MinPageWidth
        {
            get
            {
                return (double)GetProperty(MinPageWidthProperty);
            }
            set
            {
                SetProperty(MinPageWidthProperty, value);
            }
        }

        [DataMember()]
        public double MaxPageWidth
        {
            get
            {
                return (double)GetProperty(MaxPageWidthProperty);
            }
            set
            {
                SetProperty(MaxPageWidthProperty, value);
            }
        }

        [DataMember()]
        public double PageHeight
        {
            get
            {
                return (double)GetProperty(PageHeightProperty);
            }
            set
            {
                SetProperty(PageHeightProperty, value);
            }
        }

        [DataMember()]
        public double MinPageHeight
        {
            get
            {
                return (double)GetProperty(MinPageHeightProperty);
            }
            set
            {
                SetProperty(MinPageHeightProperty, value);
            }
        }

        [DataMember()]
        public double MaxPageHeight
        {
            get
            {
                return (double)GetProperty(MaxPageHeightProperty);
            }
            set
            {
                SetProperty(MaxPageHeightProperty, value);
            }
        }

        [DataMember()]
        public Thickness PagePadding
        {
            get
            {
                // This uses the same reference cast as the brushes: it returns whatever Thickness
                // object the store holds, whose sides are then read from that object's own
                // property store.
                return (Thickness)GetProperty(PagePaddingProperty);
            }
            set
            {
                SetProperty(PagePaddingProperty, value);
            }
        }

        [DataMember()]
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
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // This assembly-qualified string gives the namespace and type, then the
            // PresentationFramework assembly with its version, culture and public key token;
            // changing any part changes the type it names.
            return "System.Windows.Documents.FlowDocument, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
