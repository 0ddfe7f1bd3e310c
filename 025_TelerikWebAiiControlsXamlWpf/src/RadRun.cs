/*
 * Snapshot of one text run for automation, built from a live run object by reflection and kept in
 * a serializable form. The constructor reads text, size, style, weight, family and foreground
 * color. It stores each one in a plain form: weight as its OpenType number, style and family as
 * strings, and color as a nullable Color. FontFamily and Foreground are rebuilt lazily from those
 * stored values, so they are available again after the object is serialized and read back.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Windows.Media;
using ArtOfTest.WebAii.Silverlight;
using System.Windows;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    [DataContract]
    public class RadRun : AutomationObject<RadRun>
    {
		/// <summary>
		/// The source object must expose Text, FontSize, FontStyle, FontWeight, FontFamily and
		/// ForegroundColor. FontSize must box a double, FontWeight a FontWeight and ForegroundColor
		/// a Color, because these are unboxing casts.
		/// </summary>
		public RadRun(object obj)
        {
            var type = obj.GetType();
            
            this.Text = type.GetProperty("Text").GetValue(obj, null).ToString();
            this.FontSize = (double)type.GetProperty("FontSize").GetValue(obj, null);
            this._fontStyleSource = type.GetProperty("FontStyle").GetValue(obj, null).ToString();
            
            var fontWeight = (FontWeight)type.GetProperty("FontWeight").GetValue(obj, null);
            // For example, FontWeights.Bold becomes 700, which the FontWeight property turns back
            // into a weight with FromOpenTypeWeight.
            this._fontWeightOpenType = fontWeight.ToOpenTypeWeight();

            this._fontFamily = (System.Windows.Media.FontFamily)type.GetProperty("FontFamily").GetValue(obj, null);
            this._fontFamilySource = this._fontFamily.Source;

            var foreground = (System.Windows.Media.Color)type.GetProperty("ForegroundColor").GetValue(obj, null);
            this._foregroundColor = foreground;
            // Both caches are filled here. The lazy getters only rebuild them when deserialization
            // leaves these non-DataMember fields null.
            this._foreground = new SolidColorBrush(foreground);
        }

        [DataMember]
        private int _fontWeightOpenType;

        [DataMember]
        private string _fontStyleSource;

        [DataMember]
        private String _fontFamilySource;

        private System.Windows.Media.FontFamily _fontFamily;

        public System.Windows.Media.FontFamily FontFamily 
        { 
            get
            {
                // The family is rebuilt only when the cache is empty and a source name was stored.
                // Otherwise the cached value, or null, is returned.
                if (this._fontFamily == null && this._fontFamilySource != null)
                {
                    this._fontFamily = new System.Windows.Media.FontFamily(this._fontFamilySource);
                }

                return this._fontFamily;
            }
        }

        [DataMember]
        public double FontSize
        {
            get;
            private set;
        }

        public System.Windows.FontStyle FontStyle 
        { 
            get
            {
                return ArtOfTest.WebAii.Controls.Xaml.Wpf.FontStyleFactory.FromString(this._fontStyleSource);
            }
        }

        public System.Windows.FontWeight FontWeight 
        { 
            get
            {
                return System.Windows.FontWeight.FromOpenTypeWeight(this._fontWeightOpenType);
            }
        }

        [DataMember]
        private System.Nullable<System.Windows.Media.Color> _foregroundColor;

        private System.Windows.Media.Brush _foreground;

        public System.Windows.Media.Brush Foreground 
        { 
            get
            {
                if(this._foreground == null && this._foregroundColor != null)
                {
                    this._foreground = new SolidColorBrush(this._foregroundColor.Value);
                }

                return this._foreground;
            }
        }

        [DataMember]
        public string Text 
        { 
            get;
            set;
        }
        

        public override string GetRealType()
        {
            return "Telerik.Windows.Documents.UI.TextBlocks.Direct2D.RadRun, Telerik.Windows.Documents, Culture=neutral, PublicKeyToken=5803cfa389c90ce7";
        }
	}
}
