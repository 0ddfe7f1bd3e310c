using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;
using Telerik.Windows.Controls.ChartView;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Data;
using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Provides a wrapper around Telerik predefined ColorPalettes for charts or chart series.
    /// </summary>
    public sealed class ChartPalettes
    {
        /// <summary>
        /// Identifies a ChartPalette with name "Arctic".
        /// </summary>
        public const string ArcticPaletteName = "Arctic";

        /// <summary>
        /// Identifies a ChartPalette with name "ArcticSelected".
        /// </summary>
        public const string ArcticSelectedPaletteName = "ArcticSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Autumn".
        /// </summary>
        public const string AutumnPaletteName = "Autumn";

        /// <summary>
        /// Identifies a ChartPalette with name "AutumnSelected".
        /// </summary>
        public const string AutumnSelectedPaletteName = "AutumnSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Cold".
        /// </summary>
        public const string ColdPaletteName = "Cold";

        /// <summary>
        /// Identifies a ChartPalette with name "ColdSelected".
        /// </summary>
        public const string ColdSelectedPaletteName = "ColdSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Flower".
        /// </summary>
        public const string FlowerPaletteName = "Flower";

        /// <summary>
        /// Identifies a ChartPalette with name "FlowerSelected".
        /// </summary>
        public const string FlowerSelectedPaletteName = "FlowerSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Forest".
        /// </summary>
        public const string ForestPaletteName = "Forest";

        /// <summary>
        /// Identifies a ChartPalette with name "ForestSelected".
        /// </summary>
        public const string ForestSelectedPaletteName = "ForestSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Grayscale".
        /// </summary>
        public const string GrayscalePaletteName = "Grayscale";

        /// <summary>
        /// Identifies a ChartPalette with name "GrayscaleSelected".
        /// </summary>
        public const string GrayscaleSelectedPaletteName = "GrayscaleSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Ground".
        /// </summary>
        public const string GroundPaletteName = "Ground";

        /// <summary>
        /// Identifies a ChartPalette with name "GroundSelected".
        /// </summary>
        public const string GroundSelectedPaletteName = "GroundSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Lilac".
        /// </summary>
        public const string LilacPaletteName = "Lilac";

        /// <summary>
        /// Identifies a ChartPalette with name "LilacSelected".
        /// </summary>
        public const string LilacSelectedPaletteName = "LilacSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Natural".
        /// </summary>
        public const string NaturalPaletteName = "Natural";

        /// <summary>
        /// Identifies a ChartPalette with name "NaturalSelected".
        /// </summary>
        public const string NaturalSelectedPaletteName = "NaturalSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Pastel".
        /// </summary>
        public const string PastelPaletteName = "Pastel";

        /// <summary>
        /// Identifies a ChartPalette with name "PastelSelected".
        /// </summary>
        public const string PastelSelectedPaletteName = "PastelSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Rainbow".
        /// </summary>
        public const string RainbowPaletteName = "Rainbow";

        /// <summary>
        /// Identifies a ChartPalette with name "RainbowSelected".
        /// </summary>
        public const string RainbowSelectedPaletteName = "RainbowSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Spring".
        /// </summary>
        public const string SpringPaletteName = "Spring";

        /// <summary>
        /// Identifies a ChartPalette with name "SpringSelected".
        /// </summary>
        public const string SpringSelectedPaletteName = "SpringSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Summer".
        /// </summary>
        public const string SummerPaletteName = "Summer";

        /// <summary>
        /// Identifies a ChartPalette with name "SummerSelected".
        /// </summary>
        public const string SummerSelectedPaletteName = "SummerSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Windows8".
        /// </summary>
        public const string Windows8PaletteName = "Windows8";

        /// <summary>
        /// Identifies a ChartPalette with name "Windows8Selected".
        /// </summary>
        public const string Windows8SelectedPaletteName = "Windows8Selected";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2013".
        /// </summary>
        public const string Office2013PaletteName = "Office2013";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2013Selected".
        /// </summary>
        public const string Office2013SelectedPaletteName = "Office2013Selected";

        /// <summary>
        /// Identifies a ChartPalette with name "VisualStudio2013".
        /// </summary>
        public const string VisualStudio2013PaletteName = "VisualStudio2013";

        /// <summary>
        /// Identifies a ChartPalette with name "VisualStudio2013Selected".
        /// </summary>
        public const string VisualStudio2013SelectedPaletteName = "VisualStudio2013Selected";

        /// <summary>
        /// Identifies a ChartPalette with name "Warm".
        /// </summary>
        public const string WarmPaletteName = "Warm";

        /// <summary>
        /// Identifies a ChartPalette with name "WarmSelected".
        /// </summary>
        public const string WarmSelectedPaletteName = "WarmSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Green".
        /// </summary>
        public const string GreenPaletteName = "Green";

        /// <summary>
        /// Identifies a ChartPalette with name "GreenSelected".
        /// </summary>
        public const string GreenSelectedPaletteName = "GreenSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2016".
        /// </summary>
        public const string Office2016PaletteName = "Office2016";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2016Selected".
        /// </summary>
        public const string Office2016SelectedPaletteName = "Office2016Selected";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2016Touch".
        /// </summary>
        public const string Office2016TouchPaletteName = "Office2016Touch";

        /// <summary>
        /// Identifies a ChartPalette with name "Office2016TouchSelected".
        /// </summary>
        public const string Office2016TouchSelectedPaletteName = "Office2016TouchSelected";

        /// <summary>
        /// Identifies a ChartPalette with name "Material".
        /// </summary>
        public const string MaterialPaletteName = "Material";

        /// <summary>
        /// Identifies a ChartPalette with name "MaterialSelected".
        /// </summary>
        public const string MaterialSelectedPaletteName = "MaterialSelected";

        /// <summary>
        /// One lock is shared by all the schemes. While one scheme is being read from its resource,
        /// a first request for any other scheme waits.
        /// </summary>
        private static object lockInstance = new object();
        /// <summary>
        /// Each scheme has its own field, filled on first access and then returned to every caller.
        /// A null field means that scheme has not been loaded yet, or that its last load failed.
        /// </summary>
        private static ChartPalette greenPalette;
        private static ChartPalette greenSelectedPalette;

        private static ChartPalette office2016Palette;
        private static ChartPalette office2016SelectedPalette;
        private static ChartPalette office2016TouchPalette;
        private static ChartPalette office2016TouchSelectedPalette;

        private static ChartPalette materialPalette;
        private static ChartPalette materialSelectedPalette;

        private static ChartPalette arcticPalette;
        private static ChartPalette arcticSelectedPalette;
        private static ChartPalette autumnPalette;
        private static ChartPalette autumnSelectedPalette;
        private static ChartPalette coldPalette;
        private static ChartPalette coldSelectedPalette;
        private static ChartPalette flowerPalette;
        private static ChartPalette flowerSelectedPalette;
        private static ChartPalette forestPalette;
        private static ChartPalette forestSelectedPalette;
        private static ChartPalette grayscalePalette;
        private static ChartPalette grayscaleSelectedPalette;
        private static ChartPalette groundPalette;
        private static ChartPalette groundSelectedPalette;
        private static ChartPalette lilacPalette;
        private static ChartPalette lilacSelectedPalette;
        private static ChartPalette naturalPalette;
        private static ChartPalette naturalSelectedPalette;
        private static ChartPalette pastelPalette;
        private static ChartPalette pastelSelectedPalette;
        private static ChartPalette rainbowPalette;
        private static ChartPalette rainbowSelectedPalette;
        private static ChartPalette springPalette;
        private static ChartPalette springSelectedPalette;
        private static ChartPalette summerPalette;
        private static ChartPalette summerSelectedPalette;
        private static ChartPalette windows8Palette;
        private static ChartPalette windows8SelectedPalette;
        private static ChartPalette office2013Palette;
        private static ChartPalette office2013SelectedPalette;
        private static ChartPalette visualStudio2013Palette;
        private static ChartPalette visualStudio2013SelectedPalette;
        private static ChartPalette warmPalette;
        private static ChartPalette warmSelectedPalette;

        /// <summary>
        /// The class only exposes static members, so no instances are created.
        /// </summary>
        private ChartPalettes()
        {            
	    }

        /// <summary>
        /// The debugger steps over this method instead of into it, and breakpoints set inside it
        /// are not hit while stepping.
        /// </summary>
        [DebuggerStepThrough]
        private static ChartPalette LoadPalette(String fileName)
        {
            // this AssemblyName doesn't work in Silverlight, throws RestrictedMemeberException
            // therefore, we use System.Reflection namespace to get the name of the Assembly
            var assemblyName = new AssemblyName(typeof(ChartPalettes).Assembly.FullName).Name;
            // Any name containing "Selected" is treated as a highlighted variant. Its resource
            // file is the text before the first "Selected", so "ArcticSelected" loads the same
            // "Arctic.xml" as the base scheme. This means a highlighted variant never needs its
            // own resource file. It also means the base name must not itself contain "Selected".
            if (fileName.Contains("Selected"))
            {
                // For assembly "A" and name "Office2016TouchSelected", this builds
                // "/A;component/Visualization/Palettes/Resources/Office2016Touch.xml".
                string uriString = string.Format("/{0};component/Visualization/Palettes/Resources/{1}.xml", assemblyName, fileName.Substring(0, fileName.IndexOf("Selected")));
                StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri(uriString, UriKind.RelativeOrAbsolute));

                // The resource is parsed as XML rather than read as text so that individual Color
                // attributes can be rewritten before the XAML is built.
                XDocument document = XDocument.Load(streamInfo.Stream);
                // This namespace must match the one the resource files declare for the chart
                // types. Otherwise the property-element lookups below find nothing, and the
                // highlighted variant comes out identical to the base scheme.
                XNamespace chartNamespace = "clr-namespace:Telerik.Windows.Controls.ChartView;assembly=Telerik.Windows.Controls.Chart";

                // Property elements written as <PaletteEntry.Fill> hold the brush as a child
                // element. The Color attribute sits on that child, not on the property element
                // itself.
                XName paletteEntryFill = chartNamespace + "PaletteEntry.Fill";
                // Every child of a Fill property element is expected to carry a Color attribute.
                // When one has none, Attribute returns null and the assignment below throws, so
                // that scheme cannot be loaded.
                foreach (XAttribute attribute in document.Descendants(paletteEntryFill).Elements().Select(node => node.Attribute("Color")))
                {
                    // The converted colour is written back as text so the XAML reader parses it
                    // like any colour in the file. Every Fill colour in the scheme is converted,
                    // including duplicates, each one independently.
                    attribute.Value = ChartPaletteEntriesColorConverter.Convert(attribute.Value).ToString();
                }

                // Stroke colours get the same conversion as Fill colours. Both steps are needed,
                // or the outline and the fill of a highlighted entry would disagree.
                XName paletteEntryStroke = chartNamespace + "PaletteEntry.Stroke";
                foreach (XAttribute attribute in document.Descendants(paletteEntryStroke).Elements().Select(node => node.Attribute("Color")))
                {
                    // Same rule as for Fill: each child of a Stroke property element must have a
                    // Color attribute.
                    attribute.Value = ChartPaletteEntriesColorConverter.Convert(attribute.Value).ToString();
                }

                // The shared resource carries the base scheme's name. Overwriting the root Name
                // keeps the highlighted variant distinguishable from the base one, for example
                // "ArcticSelected" instead of "Arctic". SetAttributeValue adds the attribute when
                // the root has none.
                document.Root.SetAttributeValue("Name", fileName);
                // The edited document is turned back into text and parsed as XAML. The result is
                // null when the root element is not a ChartPalette, and the caller's IsPredefined
                // assignment then throws.
                return XamlReader.Load(document.ToString()) as ChartPalette;
            }
            else
            {
                // A base scheme is read from the file with the exact same name, for example
                // "Arctic" gives ".../Resources/Arctic.xml".
                string uriString = string.Format("/{0};component/Visualization/Palettes/Resources/{1}.xml", assemblyName, fileName);
                StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri(uriString, UriKind.RelativeOrAbsolute));

                // Disposing the reader also closes the resource stream.
                using (StreamReader reader = new StreamReader(streamInfo.Stream))
                {
                    string allText = reader.ReadToEnd();

                   
                    // The text is edited as a raw string because this path does not parse the XML
                    // first.
                    allText = RemovePresentationOptionsIgnorableAttribute(allText);
                    
                    return XamlReader.Load(allText) as ChartPalette;
                }
            }
        }

        private static string RemovePresentationOptionsIgnorableAttribute(string allText)
        {
            // Only this exact spelling is removed: double quotes, no spaces around "=", and the
            // value "PresentationOptions" alone. Text without it is returned unchanged, and every
            // occurrence is removed.
            return allText.Replace("mc:Ignorable=\"PresentationOptions\"", string.Empty);
        }

        /// <summary>
        /// Gets the "Arctic" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The arctic.</value>
        public static ChartPalette Arctic
        {
            // Every getter below follows the same pattern and rules as this one.
            get
            {
                // Checking the field before taking the lock means only the first accesses pay for
                // locking. Once the field is set, it is read without locking.
                if (arcticPalette == null)
                {
                    lock (lockInstance)
                    {
                        // The check is repeated inside the lock because another thread may have
                        // loaded the scheme while this one waited. Without it, the resource would
                        // be parsed twice and callers could get different instances.
                        if (arcticPalette == null)
                        {
                            // When loading throws, the field stays null and the next access tries
                            // again. When loading returns null, the next line throws and the field
                            // is left null.
                            arcticPalette = LoadPalette(ArcticPaletteName);
                            // IsPredefined marks this instance as one of the shared built-in
                            // schemes. It is set while still holding the lock, right after the
                            // load.
                            arcticPalette.IsPredefined = true;
                        }
                    }
                }

                // Every caller receives this same shared instance, so any change made through it
                // is seen by all users of the scheme.
                return arcticPalette;
            }
        }

        /// <summary>
        /// Gets the "ArcticSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The arctic di.</value>
        public static ChartPalette ArcticSelected
        {
            get
            {
                if (arcticSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (arcticSelectedPalette == null)
                        {
                            // The highlighted variant is cached separately from the base scheme.
                            // Loading it parses the base resource again instead of reusing the
                            // cached base instance, so the two are never the same object.
                            arcticSelectedPalette = LoadPalette(ArcticSelectedPaletteName);
                            arcticSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return arcticSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Autumn" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The autumn.</value>
        public static ChartPalette Autumn
        {
            get
            {
                if (autumnPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (autumnPalette == null)
                        {
                            autumnPalette = LoadPalette(AutumnPaletteName);
                            autumnPalette.IsPredefined = true;
                        }
                    }
                }

                return autumnPalette;
            }
        }

        /// <summary>
        /// Gets the "AutumnSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The autumn di.</value>
        public static ChartPalette AutumnSelected
        {
            get
            {
                if (autumnSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (autumnSelectedPalette == null)
                        {
                            autumnSelectedPalette = LoadPalette(AutumnSelectedPaletteName);
                            autumnSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return autumnSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Cold" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The cold.</value>
        public static ChartPalette Cold
        {
            get
            {
                if (coldPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (coldPalette == null)
                        {
                            coldPalette = LoadPalette(ColdPaletteName);
                            coldPalette.IsPredefined = true;
                        }
                    }
                }

                return coldPalette;
            }
        }

        /// <summary>
        /// Gets the "ColdSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The cold di.</value>
        public static ChartPalette ColdSelected
        {
            get
            {
                if (coldSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (coldSelectedPalette == null)
                        {
                            coldSelectedPalette = LoadPalette(ColdSelectedPaletteName);
                            coldSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return coldSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Flower" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The flower.</value>
        public static ChartPalette Flower
        {
            get
            {
                if (flowerPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (flowerPalette == null)
                        {
                            flowerPalette = LoadPalette(FlowerPaletteName);
                            flowerPalette.IsPredefined = true;
                        }
                    }
                }

                return flowerPalette;
            }
        }

        /// <summary>
        /// Gets the "FlowerSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The flower di.</value>
        public static ChartPalette FlowerSelected
        {
            get
            {
                if (flowerSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (flowerSelectedPalette == null)
                        {
                            flowerSelectedPalette = LoadPalette(FlowerSelectedPaletteName);
                            flowerSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return flowerSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Forest" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The forest.</value>
        public static ChartPalette Forest
        {
            get
            {
                if (forestPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (forestPalette == null)
                        {
                            forestPalette = LoadPalette(ForestPaletteName);
                            forestPalette.IsPredefined = true;
                        }
                    }
                }

                return forestPalette;
            }
        }

        /// <summary>
        /// Gets the "ForestSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The forest di.</value>
        public static ChartPalette ForestSelected
        {
            get
            {
                if (forestSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (forestSelectedPalette == null)
                        {
                            forestSelectedPalette = LoadPalette(ForestSelectedPaletteName);
                            forestSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return forestSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Grayscale" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The grayscale.</value>
        public static ChartPalette Grayscale
        {
            get
            {
                if (grayscalePalette == null)
                {
                    lock (lockInstance)
                    {
                        if (grayscalePalette == null)
                        {
                            grayscalePalette = LoadPalette(GrayscalePaletteName);
                            grayscalePalette.IsPredefined = true;
                        }
                    }
                }

                return grayscalePalette;
            }
        }

        /// <summary>
        /// Gets the "GrayscaleSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The grayscale di.</value>
        public static ChartPalette GrayscaleSelected
        {
            get
            {
                if (grayscaleSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (grayscaleSelectedPalette == null)
                        {
                            grayscaleSelectedPalette = LoadPalette(GrayscaleSelectedPaletteName);
                            grayscaleSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return grayscaleSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Ground" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The ground.</value>
        public static ChartPalette Ground
        {
            get
            {
                if (groundPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (groundPalette == null)
                        {
                            groundPalette = LoadPalette(GroundPaletteName);
                            groundPalette.IsPredefined = true;
                        }
                    }
                }

                return groundPalette;
            }
        }

        /// <summary>
        /// Gets the "GroundSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The ground di.</value>
        public static ChartPalette GroundSelected
        {
            get
            {
                if (groundSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (groundSelectedPalette == null)
                        {
                            groundSelectedPalette = LoadPalette(GroundSelectedPaletteName);
                            groundSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return groundSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Lilac" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The lilac.</value>
        public static ChartPalette Lilac
        {
            get
            {
                if (lilacPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (lilacPalette == null)
                        {
                            lilacPalette = LoadPalette(LilacPaletteName);
                            lilacPalette.IsPredefined = true;
                        }
                    }
                }

                return lilacPalette;
            }
        }

        /// <summary>
        /// Gets the "LilacSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The lilac di.</value>
        public static ChartPalette LilacSelected
        {
            get
            {
                if (lilacSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (lilacSelectedPalette == null)
                        {
                            lilacSelectedPalette = LoadPalette(LilacSelectedPaletteName);
                            lilacSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return lilacSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Windows8" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Windows8.</value>
        public static ChartPalette Windows8
        {
            get
            {
                if (windows8Palette == null)
                {
                    lock (lockInstance)
                    {
                        if (windows8Palette == null)
                        {
                            windows8Palette = LoadPalette(Windows8PaletteName);
                            windows8Palette.IsPredefined = true;
                        }
                    }
                }

                return windows8Palette;
            }
        }

        /// <summary>
        /// Gets the "Windows8Selected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Windows8Selected.</value>
        public static ChartPalette Windows8Selected
        {
            get
            {
                if (windows8SelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (windows8SelectedPalette == null)
                        {
                            windows8SelectedPalette = LoadPalette(Windows8SelectedPaletteName);
                            windows8SelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return windows8SelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Natural" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The natural.</value>
        public static ChartPalette Natural
        {
            get
            {
                if (naturalPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (naturalPalette == null)
                        {
                            naturalPalette = LoadPalette(NaturalPaletteName);
                            naturalPalette.IsPredefined = true;
                        }
                    }
                }

                return naturalPalette;
            }
        }

        /// <summary>
        /// Gets the "NaturalSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The natural di.</value>
        public static ChartPalette NaturalSelected
        {
            get
            {
                if (naturalSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (naturalSelectedPalette == null)
                        {
                            naturalSelectedPalette = LoadPalette(NaturalSelectedPaletteName);
                            naturalSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return naturalSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Pastel" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The pastel.</value>
        public static ChartPalette Pastel
        {
            get
            {
                if (pastelPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (pastelPalette == null)
                        {
                            pastelPalette = LoadPalette(PastelPaletteName);
                            pastelPalette.IsPredefined = true;
                        }
                    }
                }

                return pastelPalette;
            }
        }

        /// <summary>
        /// Gets the "PastelSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The pastel di.</value>
        public static ChartPalette PastelSelected
        {
            get
            {
                if (pastelSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (pastelSelectedPalette == null)
                        {
                            pastelSelectedPalette = LoadPalette(PastelSelectedPaletteName);
                            pastelSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return pastelSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Rainbow" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The rainbow.</value>
        public static ChartPalette Rainbow
        {
            get
            {
                if (rainbowPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (rainbowPalette == null)
                        {
                            rainbowPalette = LoadPalette(RainbowPaletteName);
                            rainbowPalette.IsPredefined = true;
                        }
                    }
                }

                return rainbowPalette;
            }
        }

        /// <summary>
        /// Gets the "RainbowSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The rainbow di.</value>
        public static ChartPalette RainbowSelected
        {
            get
            {
                if (rainbowSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (rainbowSelectedPalette == null)
                        {
                            rainbowSelectedPalette = LoadPalette(RainbowSelectedPaletteName);
                            rainbowSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return rainbowSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Spring" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The spring.</value>
        public static ChartPalette Spring
        {
            get
            {
                if (springPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (springPalette == null)
                        {
                            springPalette = LoadPalette(SpringPaletteName);
                            springPalette.IsPredefined = true;
                        }
                    }
                }

                return springPalette;
            }
        }

        /// <summary>
        /// Gets the "SpringSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The spring di.</value>
        public static ChartPalette SpringSelected
        {
            get
            {
                if (springSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (springSelectedPalette == null)
                        {
                            springSelectedPalette = LoadPalette(SpringSelectedPaletteName);
                            springSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return springSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Summer" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The summer.</value>
        public static ChartPalette Summer
        {
            get
            {
                if (summerPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (summerPalette == null)
                        {
                            summerPalette = LoadPalette(SummerPaletteName);
                            summerPalette.IsPredefined = true;
                        }
                    }
                }

                return summerPalette;
            }
        }

        /// <summary>
        /// Gets the "SummerSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The summer di.</value>
        public static ChartPalette SummerSelected
        {
            get
            {
                if (summerSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (summerSelectedPalette == null)
                        {
                            summerSelectedPalette = LoadPalette(SummerSelectedPaletteName);
                            summerSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return summerSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Office2013" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The office2013.</value>
        public static ChartPalette Office2013
        {
            get
            {                
				// Same lazy, lock-guarded load as the other schemes. The order of the steps
				// matters: load, then mark as predefined, then return.
				if (office2013Palette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2013Palette == null)
                        {
                            office2013Palette = LoadPalette(Office2013PaletteName);
                            office2013Palette.IsPredefined = true;
                        }
                    }
                }

                return office2013Palette;
            }
        }

        /// <summary>
        /// Gets the "Office2013Selected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Office2013 selected.</value>
        public static ChartPalette Office2013Selected
        {
            get
            {     
				if (office2013SelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2013SelectedPalette == null)
                        {
                            office2013SelectedPalette = LoadPalette(Office2013SelectedPaletteName);
                            office2013SelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return office2013SelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "VisualStudio2013" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The visualStudio2013.</value>
        public static ChartPalette VisualStudio2013
        {
            get
            {                
				if (visualStudio2013Palette == null)
                {
                    lock (lockInstance)
                    {
                        if (visualStudio2013Palette == null)
                        {
                            visualStudio2013Palette = LoadPalette(VisualStudio2013PaletteName);
                            visualStudio2013Palette.IsPredefined = true;
                        }
                    }
                }

                return visualStudio2013Palette;
            }
        }

        /// <summary>
        /// Gets the "visualStudio2013Selected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The visualStudio2013 selected.</value>
        public static ChartPalette VisualStudio2013Selected
        {
            get
            {                
				if (visualStudio2013SelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (visualStudio2013SelectedPalette == null)
                        {
                            visualStudio2013SelectedPalette = LoadPalette(VisualStudio2013SelectedPaletteName);
                            visualStudio2013SelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return visualStudio2013SelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Warm" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The warm.</value>
        public static ChartPalette Warm
        {
            get
            {
                if (warmPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (warmPalette == null)
                        {
                            warmPalette = LoadPalette(WarmPaletteName);
                            warmPalette.IsPredefined = true;
                        }
                    }
                }

                return warmPalette;
            }
        }

        /// <summary>
        /// Gets the "WarmSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The warm selected.</value>
        public static ChartPalette WarmSelected
        {
            get
            {
                if (warmSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (warmSelectedPalette == null)
                        {
                            warmSelectedPalette = LoadPalette(WarmSelectedPaletteName);
                            warmSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return warmSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Green" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The green.</value>
        public static ChartPalette Green
        {
            get
            {
                if (greenPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (greenPalette == null)
                        {
                            greenPalette = LoadPalette(GreenPaletteName);
                            greenPalette.IsPredefined = true;
                        }
                    }
                }

                return greenPalette;
            }
        }

        /// <summary>
        /// Gets the "GreenSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The green selected.</value>
        public static ChartPalette GreenSelected
        {
            get
            {
                if (greenSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (greenSelectedPalette == null)
                        {
                            // As with every highlighted variant, the base "Green" resource is
                            // parsed again here, with its Fill and Stroke colours converted.
                            greenSelectedPalette = LoadPalette(GreenSelectedPaletteName);
                            greenSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return greenSelectedPalette;
            }
        }
        /// <summary>
        /// Gets the "Office2016" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Office2016 palette.</value>
        public static ChartPalette Office2016
        {
            get
            {              
				if (office2016Palette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2016Palette == null)
                        {
                            office2016Palette = LoadPalette(Office2016PaletteName);
                            office2016Palette.IsPredefined = true;
                        }
                    }
                }

                return office2016Palette;
            }
        }

        /// <summary>
        /// Gets the "Office2016Selected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Office2016 selected palette.</value>
        public static ChartPalette Office2016Selected
        {
            get
            {     
				if (office2016SelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2016SelectedPalette == null)
                        {
                            office2016SelectedPalette = LoadPalette(Office2016SelectedPaletteName);
                            office2016SelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return office2016SelectedPalette;
            }
        }
        /// <summary>
        /// Gets the "Office2016Touch" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Office2016Touch palette.</value>
        public static ChartPalette Office2016Touch
        {
            get
            {     
				if (office2016TouchPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2016TouchPalette == null)
                        {
                            // "Office2016Touch" is a base name of its own. It loads
                            // "Office2016Touch.xml", not the "Office2016" file.
                            office2016TouchPalette = LoadPalette(Office2016TouchPaletteName);
                            office2016TouchPalette.IsPredefined = true;
                        }
                    }
                }

                return office2016TouchPalette;
            }
        }

        /// <summary>
        /// Gets the "Office2016TouchSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Office2016Touch selected palette.</value>
        public static ChartPalette Office2016TouchSelected
        {
            get
            {     
				if (office2016TouchSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (office2016TouchSelectedPalette == null)
                        {
                            // Only the first "Selected" is cut from the name, so this loads
                            // "Office2016Touch.xml" with its colours converted.
                            office2016TouchSelectedPalette = LoadPalette(Office2016TouchSelectedPaletteName);
                            office2016TouchSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return office2016TouchSelectedPalette;
            }
        }

        /// <summary>
        /// Gets the "Material" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Material palette.</value>
        public static ChartPalette Material
        {
            get
            {     
				if (materialPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (materialPalette == null)
                        {
                            materialPalette = LoadPalette(MaterialPaletteName);
                            materialPalette.IsPredefined = true;
                        }
                    }
                }

                return materialPalette;
            }
        }

        /// <summary>
        /// Gets the "MaterialSelected" predefined <see cref="ChartPalette"/>.
        /// </summary>
        /// <value>The Material selected palette.</value>
        public static ChartPalette MaterialSelected
        {
            get
            {     
				if (materialSelectedPalette == null)
                {
                    lock (lockInstance)
                    {
                        if (materialSelectedPalette == null)
                        {
                            materialSelectedPalette = LoadPalette(MaterialSelectedPaletteName);
                            materialSelectedPalette.IsPredefined = true;
                        }
                    }
                }

                return materialSelectedPalette;
            }
        }
    }
}
