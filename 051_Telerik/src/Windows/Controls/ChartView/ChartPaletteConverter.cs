using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Provides methods for converting the <see cref="ChartPalette"/> instances from and to <see cref="string"/> objects.
    /// </summary>
    public class ChartPaletteConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of one type to the <see cref="ChartPalette"/> type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns><c>True</c> if this converter can perform the conversion; otherwise <c>false</c>.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is added as a target type; any other type is decided by the base
            // converter.
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Returns whether this converter can convert an object of the specified type to the <see cref="ChartPalette"/> type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">A Type that represents the type you want to convert from.</param>
        /// <returns><c>True</c> if this converter can perform the conversion; otherwise <c>false</c>.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted as a source here, so a palette can be written as a name in
            // markup; any other source type is decided by the base converter.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the specified value object to the <see cref="ChartPalette"/> type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
        /// <param name="value">The Object to convert.</param>
        /// <returns>An Object that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A non-string value becomes null here and skips the lookup, so it goes straight to
            // the base converter.
            string inputValue = value as string;
            ChartPalette palette = null;

            if (inputValue != null)
            {
                // The match is exact and case-sensitive: "arctic" or " Arctic" matches no case and
                // falls through to the base converter, so each case label must be spelled exactly
                // as the palette's name.
                switch (inputValue)
                {
                    // Each named palette is paired with a Selected variant, and both forms are
                    // accepted, so each one needs its own case.
                    case "Arctic": palette = ChartPalettes.Arctic;
                        break;
                    case "ArcticSelected": palette = ChartPalettes.ArcticSelected;
                        break;
                    case "Autumn": palette = ChartPalettes.Autumn;
                        break;
                    case "AutumnSelected": palette = ChartPalettes.AutumnSelected;
                        break;
                    case "Cold": palette = ChartPalettes.Cold;
                        break;
                    case "ColdSelected": palette = ChartPalettes.ColdSelected;
                        break;
                    case "Flower": palette = ChartPalettes.Flower;
                        break;
                    case "FlowerSelected": palette = ChartPalettes.FlowerSelected;
                        break;
                    case "Forest": palette = ChartPalettes.Forest;
                        break;
                    case "ForestSelected": palette = ChartPalettes.ForestSelected;
                        break;
                    case "Grayscale": palette = ChartPalettes.Grayscale;
                        break;
                    case "GrayscaleSelected": palette = ChartPalettes.GrayscaleSelected;
                        break;
                    case "Ground": palette = ChartPalettes.Ground;
                        break;
                    case "GroundSelected": palette = ChartPalettes.GroundSelected;
                        break;
                    case "Lilac": palette = ChartPalettes.Lilac;
                        break;
                    case "LilacSelected": palette = ChartPalettes.LilacSelected;
                        break;
                    case "Natural": palette = ChartPalettes.Natural;
                        break;
                    case "NaturalSelected": palette = ChartPalettes.NaturalSelected;
                        break;
                    case "Pastel": palette = ChartPalettes.Pastel;
                        break;
                    case "PastelSelected": palette = ChartPalettes.PastelSelected;
                        break;
                    case "Rainbow": palette = ChartPalettes.Rainbow;
                        break;
                    case "RainbowSelected": palette = ChartPalettes.RainbowSelected;
                        break;
                    case "Spring": palette = ChartPalettes.Spring;
                        break;
                    case "SpringSelected": palette = ChartPalettes.SpringSelected;
                        break;
                    case "Summer": palette = ChartPalettes.Summer;
                        break;
                    case "SummerSelected": palette = ChartPalettes.SummerSelected;
                        break;
                    case "Windows8": palette = ChartPalettes.Windows8;
                        break;
                    case "Windows8Selected": palette = ChartPalettes.Windows8Selected;
                        break;
                    case "Office2013": palette = ChartPalettes.Office2013;
                        break;
                    case "Office2013Selected": palette = ChartPalettes.Office2013Selected;
                        break;
                    case "VisualStudio2013": palette = ChartPalettes.VisualStudio2013;
                        break;
                    case "VisualStudio2013Selected": palette = ChartPalettes.VisualStudio2013Selected;
                        break;
                    case "Green": palette = ChartPalettes.Green;
                        break;
                    case "GreenSelected": palette = ChartPalettes.GreenSelected;
                        break;
                    case "Office2016": palette = ChartPalettes.Office2016;
                        break;
                    case "Office2016Selected": palette = ChartPalettes.Office2016Selected;
                        break;
                    case "Office2016Touch": palette = ChartPalettes.Office2016Touch;
                        break;
                    case "Office2016TouchSelected": palette = ChartPalettes.Office2016TouchSelected;
                        break;
                    case "Material": palette = ChartPalettes.Material;
                        break;
                    case "MaterialSelected": palette = ChartPalettes.MaterialSelected;
                        break;
                    case "Warm": palette = ChartPalettes.Warm;
                        break;
                    case "WarmSelected": palette = ChartPalettes.WarmSelected;
                        break;
                }
                // An unknown name leaves palette null here and is passed to the base converter,
                // which does not produce a ChartPalette from a string, so a mistyped name fails
                // there rather than yielding a null palette.
                if (palette != null)
                {
                    return palette;
                }
            }

            // Non-string values and unmatched names both end here, so the base converter decides
            // their outcome.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the <see cref="ChartPalette"/> to an <see cref="object"/>.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="CultureInfo"/> object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <param name="destinationType">The type to convert the value parameter to.</param>
        /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only ChartPalette values sent to string are handled here; any other value or
            // destination type, including a null destination, goes to the base converter.
            if (destinationType != null && value is ChartPalette)
            {
                if (destinationType == typeof(string))
                {
                    // The string form is the palette's Name, so a round trip only works when Name
                    // equals one of the case labels in ConvertFrom; a palette whose Name has no
                    // case label can be turned into text but not read back.
                    return (value as ChartPalette).Name;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns a value indicating whether StandardValuesCollection can be retrieved from the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>True if this converter can retrieve ChartPalettes; otherwise false.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true, so a designer shows a list of palettes to pick from; because
            // GetStandardValuesExclusive is not overridden, other values can still be typed in.
            return true;
        }

        /// <summary>
        /// Returns a collection of standard values for the <see cref="ChartPalette"/> type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>A TypeConverter.StandardValuesCollection containing a standard set of valid values, or a null reference (Nothing in Visual Basic) if the data type does not support a standard set of values.</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // These are the choices a designer or property grid offers. Every entry must also have
            // a case in ConvertFrom with a label equal to its Name, or a picked value cannot be
            // read back from markup. The two lists hold the same 42 palettes in different orders,
            // so adding a palette means touching both.
            return new StandardValuesCollection(new[]
            {
                ChartPalettes.Arctic, ChartPalettes.ArcticSelected,
                ChartPalettes.Autumn, ChartPalettes.AutumnSelected,
                ChartPalettes.Cold, ChartPalettes.ColdSelected,
                ChartPalettes.Flower, ChartPalettes.FlowerSelected,
                ChartPalettes.Forest, ChartPalettes.ForestSelected,
                ChartPalettes.Grayscale, ChartPalettes.GrayscaleSelected,
                ChartPalettes.Green, ChartPalettes.GreenSelected,
                ChartPalettes.Office2016, ChartPalettes.Office2016Selected,
                ChartPalettes.Office2016Touch, ChartPalettes.Office2016TouchSelected,
                ChartPalettes.Ground, ChartPalettes.GroundSelected,
                ChartPalettes.Lilac, ChartPalettes.LilacSelected,
                ChartPalettes.Material, ChartPalettes.MaterialSelected, 
                ChartPalettes.Natural, ChartPalettes.NaturalSelected,
                ChartPalettes.Office2013, ChartPalettes.Office2013Selected,
                ChartPalettes.Pastel, ChartPalettes.PastelSelected,
                ChartPalettes.Rainbow, ChartPalettes.RainbowSelected,
                ChartPalettes.Spring, ChartPalettes.SpringSelected,
                ChartPalettes.Summer, ChartPalettes.SummerSelected,
                ChartPalettes.VisualStudio2013, ChartPalettes.VisualStudio2013Selected,
                ChartPalettes.Warm, ChartPalettes.WarmSelected,
                ChartPalettes.Windows8, ChartPalettes.Windows8Selected
            });
        }
    }
}
