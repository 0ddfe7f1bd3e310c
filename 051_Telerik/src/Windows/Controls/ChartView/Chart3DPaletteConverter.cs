/*
 * Maps palette names to the predefined 3D material palettes and back, so a palette can be given as
 * text, for example in XAML, and shown by name in a designer. ConvertFrom looks a name up in a
 * fixed table of the Chart3DPalettes properties. ConvertTo asks
 * Chart3DPalettes.GetPaletteFriendlyName to match the exact instance. Because each Chart3DPalettes
 * getter caches the collection it builds, a name converted to a palette converts back to the same
 * name. GetStandardValues offers the same set of palettes as a pick list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Class which defines <see cref="MaterialCollection"/>'s <see cref="TypeConverter"/>.
    /// </summary>
    public class Chart3DPaletteConverter : TypeConverter
    {
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // String is accepted as a target for any value, but ConvertTo only returns a friendly
            // name for the predefined instances; everything else falls through to the base
            // conversion.
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are resolved here; any other source type is left to the base
            // converter's answer.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <inheritdoc />
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A non-string value becomes null here, so the lookup is skipped and the call ends in
            // the base ConvertFrom.
            string paletteName = value as string;
            MaterialCollection materialCollection = null;

            if (paletteName != null)
            {
                // The table is rebuilt on every call, and its initializer reads every
                // Chart3DPalettes property, so the first conversion creates and caches all of the
                // palettes at once. Keys use the default case-sensitive comparer, so "Warm"
                // resolves to Chart3DPalettes.Warm but "warm" finds nothing.
                Dictionary<string, MaterialCollection> chartPalettes = new Dictionary<string, MaterialCollection>
                                               {
                                                   { "Arctic", Chart3DPalettes.Arctic },
                                                   { "Autumn", Chart3DPalettes.Autumn },
                                                   { "Cold", Chart3DPalettes.Cold },
                                                   { "Flower", Chart3DPalettes.Flower },
                                                   { "Forest", Chart3DPalettes.Forest },
                                                   { "Grayscale", Chart3DPalettes.Grayscale },
                                                   { "Green", Chart3DPalettes.Green },
                                                   { "Ground", Chart3DPalettes.Ground },
                                                   { "Lilac", Chart3DPalettes.Lilac },
                                                   { "Natural", Chart3DPalettes.Natural },
                                                   { "Material", Chart3DPalettes.Material },
                                                   { "Office2013", Chart3DPalettes.Office2013 },
                                                   { "Office2016", Chart3DPalettes.Office2016 },
                                                   { "Office2016Touch", Chart3DPalettes.Office2016Touch },
                                                   { "Pastel", Chart3DPalettes.Pastel },
                                                   { "Rainbow", Chart3DPalettes.Rainbow },
                                                   { "Spring", Chart3DPalettes.Spring },
                                                   { "Summer", Chart3DPalettes.Summer },
                                                   { "VisualStudio2013", Chart3DPalettes.VisualStudio2013 },
                                                   { "Warm", Chart3DPalettes.Warm },
                                                   { "Windows8", Chart3DPalettes.Windows8 },
                                               };
                if (chartPalettes.ContainsKey(paletteName))
                {
                    materialCollection = chartPalettes[paletteName];
                }
            }
            // An unknown name or a non-string value leaves materialCollection null, and the base
            // TypeConverter.ConvertFrom then throws NotSupportedException.
            if (materialCollection != null)
            {
                return materialCollection;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The friendly name is found by comparing the value with each cached predefined
            // instance, not its contents. ConvertFrom("Cold") followed by ConvertTo(result,
            // typeof(string)) gives back "Cold". A collection built elsewhere with the same
            // materials gets a null name and goes to the base ConvertTo, which produces the
            // value's ToString() text.
            var materialCollection = value as MaterialCollection;
            if (materialCollection != null && destinationType == typeof(string))
            {
                string paletteFriendlyName = Chart3DPalettes.GetPaletteFriendlyName(materialCollection);
                if (paletteFriendlyName != null)
                {
                    return paletteFriendlyName;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <inheritdoc />
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // GetStandardValuesExclusive is not overridden and so stays false: the list is
            // offered, but values outside it are not rejected.
            return true;
        }

        /// <inheritdoc />
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Holds the same 21 palettes as the name table in ConvertFrom, but in a different
            // order (Office2016 and Office2016Touch follow Green). This order is the one returned
            // to callers.
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(new[]
                                                                                    {
                                                                                        Chart3DPalettes.Arctic,
                                                                                        Chart3DPalettes.Autumn,
                                                                                        Chart3DPalettes.Cold,
                                                                                        Chart3DPalettes.Flower,
                                                                                        Chart3DPalettes.Forest,
                                                                                        Chart3DPalettes.Grayscale,
                                                                                        Chart3DPalettes.Green,
                                                                                        Chart3DPalettes.Office2016,
                                                                                        Chart3DPalettes.Office2016Touch,
                                                                                        Chart3DPalettes.Ground,
                                                                                        Chart3DPalettes.Lilac,
                                                                                        Chart3DPalettes.Material,
                                                                                        Chart3DPalettes.Natural,
                                                                                        Chart3DPalettes.Office2013,
                                                                                        Chart3DPalettes.Pastel,
                                                                                        Chart3DPalettes.Rainbow,
                                                                                        Chart3DPalettes.Spring,
                                                                                        Chart3DPalettes.Summer,
                                                                                        Chart3DPalettes.VisualStudio2013,
                                                                                        Chart3DPalettes.Warm,
                                                                                        Chart3DPalettes.Windows8
                                                                                    });
        }
    }
}
