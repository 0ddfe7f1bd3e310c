using System.Windows;
using System.Windows.Media.Media3D;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Class that contains predefined instances of <see cref="MaterialCollection"/> that can be assigned to <see cref="RadCartesianChart3D"/>'s SeriesPalette property.
    /// </summary>
    public static class Chart3DPalettes
    {
        /// <summary>
        /// Each palette is built on first access and cached, so every later read returns the same
        /// instance; GetPaletteFriendlyName and the converter depend on that reference identity.
        /// </summary>
        private static MaterialCollection arcticPalette;
        private static MaterialCollection autumnPalette;
        private static MaterialCollection coldPalette;
        private static MaterialCollection flowerPalette;
        private static MaterialCollection forestPalette;
        private static MaterialCollection grayscalePalette;
        private static MaterialCollection groundPalette;
        private static MaterialCollection lilacPalette;
        private static MaterialCollection naturalPalette;
        private static MaterialCollection pastelPalette;
        private static MaterialCollection rainbowPalette;
        private static MaterialCollection springPalette;
        private static MaterialCollection summerPalette;
        private static MaterialCollection windows8Palette;
        private static MaterialCollection office2013Palette;
        private static MaterialCollection visualStudio2013Palette;
        private static MaterialCollection warmPalette;
        private static MaterialCollection greenPalette;
        private static MaterialCollection office2016Palette;
        private static MaterialCollection office2016TouchPalette;
        private static MaterialCollection materialPalette;

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Arctic palette.
        /// </summary>
        public static MaterialCollection Arctic
        {
            get
            {
                // Lazy creation without locking: two threads reading at once may each build a
                // palette, and the last write wins, so a reference taken earlier can differ from
                // the cached one.
                if (arcticPalette == null)
                {
                    arcticPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Arctic);
                }
                return arcticPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Autumn palette.
        /// </summary>
        public static MaterialCollection Autumn
        {
            get
            {
                if (autumnPalette == null)
                {
                    autumnPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Autumn);
                }
                return autumnPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Cold palette.
        /// </summary>
        public static MaterialCollection Cold
        {
            get
            {
                if (coldPalette == null)
                {
                    coldPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Cold);
                }
                return coldPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Flower palette.
        /// </summary>
        public static MaterialCollection Flower
        {
            get
            {
                if (flowerPalette == null)
                {
                    flowerPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Flower);
                }
                return flowerPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Forest palette.
        /// </summary>
        public static MaterialCollection Forest
        {
            get
            {
                if (forestPalette == null)
                {
                    forestPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Forest);
                }
                return forestPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Grayscale palette.
        /// </summary>
        public static MaterialCollection Grayscale
        {
            get
            {
                if (grayscalePalette == null)
                {
                    grayscalePalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Grayscale);
                }
                return grayscalePalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Ground palette.
        /// </summary>
        public static MaterialCollection Ground
        {
            get
            {
                if (groundPalette == null)
                {
                    groundPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Ground);
                }
                return groundPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Lilac palette.
        /// </summary>
        public static MaterialCollection Lilac
        {
            get
            {
                if (lilacPalette == null)
                {
                    lilacPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Lilac);
                }
                return lilacPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Natural palette.
        /// </summary>
        public static MaterialCollection Natural
        {
            get
            {
                if (naturalPalette == null)
                {
                    naturalPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Natural);
                }
                return naturalPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Pastel palette.
        /// </summary>
        public static MaterialCollection Pastel
        {
            get
            {
                if (pastelPalette == null)
                {
                    pastelPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Pastel);
                }
                return pastelPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Rainbow palette.
        /// </summary>
        public static MaterialCollection Rainbow
        {
            get
            {
                if (rainbowPalette == null)
                {
                    rainbowPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Rainbow);
                }
                return rainbowPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Spring palette.
        /// </summary>
        public static MaterialCollection Spring
        {
            get
            {
                if (springPalette == null)
                {
                    springPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Spring);
                }
                return springPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Summer palette.
        /// </summary>
        public static MaterialCollection Summer
        {
            get
            {
                if (summerPalette == null)
                {
                    summerPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Summer);
                }
                return summerPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Windows8 palette.
        /// </summary>
        public static MaterialCollection Windows8
        {
            get
            {
                if (windows8Palette == null)
                {
                    windows8Palette = Chart3DPalettes.GeneratePalette(ChartPalettes.Windows8);
                }
                return windows8Palette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Office2013 palette.
        /// </summary>
        public static MaterialCollection Office2013
        {
            get
            {
                if (office2013Palette == null)
                {
                    office2013Palette = Chart3DPalettes.GeneratePalette(ChartPalettes.Office2013);
                }
                return office2013Palette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the VisualStudio2013 palette.
        /// </summary>
        public static MaterialCollection VisualStudio2013
        {
            get
            {
                if (visualStudio2013Palette == null)
                {
                    visualStudio2013Palette = Chart3DPalettes.GeneratePalette(ChartPalettes.VisualStudio2013);
                }
                return visualStudio2013Palette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Warm palette.
        /// </summary>
        public static MaterialCollection Warm
        {
            get
            {
                if (warmPalette == null)
                {
                    warmPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Warm);
                }
                return warmPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Green palette.
        /// </summary>
        public static MaterialCollection Green
        {
            get
            {
                if (greenPalette == null)
                {
                    greenPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Green);
                }
                return greenPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Office2016 palette.
        /// </summary>
        public static MaterialCollection Office2016
        {
            get
            {
                if (office2016Palette == null)
                {
                    office2016Palette = Chart3DPalettes.GeneratePalette(ChartPalettes.Office2016);
                }
                return office2016Palette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Office2016Touch palette.
        /// </summary>
        public static MaterialCollection Office2016Touch
        {
            get
            {
                if (office2016TouchPalette == null)
                {
                    office2016TouchPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Office2016Touch);
                }
                return office2016TouchPalette;
            }
        }

        /// <summary>
        /// Gets the '<see cref="MaterialCollection"/> instance which contains the Material palette.
        /// </summary>
        public static MaterialCollection Material
        {
            get
            {
                if (materialPalette == null)
                {
                    materialPalette = Chart3DPalettes.GeneratePalette(ChartPalettes.Material);
                }
                return materialPalette;
            }
        }

        /// <summary>
        /// Maps a palette back to its name by reference equality, so only the exact cached
        /// instances match; an equal-looking collection built elsewhere yields null.
        /// </summary>
        internal static string GetPaletteFriendlyName(MaterialCollection palette)
        {
            // Each comparison reads a property, so the first call here builds every palette up to
            // the matching one.
            if (palette == Chart3DPalettes.Arctic)
            {
                return "Arctic";
            }
            if (palette == Chart3DPalettes.Autumn)
            {
                return "Autumn";
            }
            if (palette == Chart3DPalettes.Cold)
            {
                return "Cold";
            }
            if (palette == Chart3DPalettes.Flower)
            {
                return "Flower";
            }
            if (palette == Chart3DPalettes.Forest)
            {
                return "Forest";
            }
            if (palette == Chart3DPalettes.Grayscale)
            {
                return "Grayscale";
            }
            if (palette == Chart3DPalettes.Ground)
            {
                return "Ground";
            }
            if (palette == Chart3DPalettes.Lilac)
            {
                return "Lilac";
            }
            if (palette == Chart3DPalettes.Windows8)
            {
                return "Windows8";
            }
            if (palette == Chart3DPalettes.Natural)
            {
                return "Natural";
            }
            if (palette == Chart3DPalettes.Pastel)
            {
                return "Pastel";
            }
            if (palette == Chart3DPalettes.Rainbow)
            {
                return "Rainbow";
            }
            if (palette == Chart3DPalettes.Spring)
            {
                return "Spring";
            }
            if (palette == Chart3DPalettes.Summer)
            {
                return "Summer";
            }
            if (palette == Chart3DPalettes.Office2013)
            {
                return "Office2013";
            }
            if (palette == Chart3DPalettes.VisualStudio2013)
            {
                return "VisualStudio2013";
            }
            if (palette == Chart3DPalettes.Warm)
            {
                return "Warm";
            }
            if (palette == Chart3DPalettes.Green)
            {
                return "Green";
            }
            if (palette == Chart3DPalettes.Office2016)
            {
                return "Office2016";
            }
            if (palette == Chart3DPalettes.Office2016Touch)
            {
                return "Office2016Touch";
            }
            if (palette == Chart3DPalettes.Material)
            {
                return "Material";
            }
            // Null tells the converter to fall back to the base conversion.
            return null;
        }

        /// <summary>
        /// Turns each global entry's fill into a series material, keeping the entry order, so
        /// series index n gets the nth colour.
        /// </summary>
        private static MaterialCollection GeneratePalette(ChartPalette chartPalette)
        {
            MaterialCollection materialCollection = new MaterialCollection();
            foreach (PaletteEntry entry in chartPalette.GlobalEntries)
            {
                var material = RadCartesianChart3D.CreateSeriesMaterial(entry.Fill);
                materialCollection.Add(material);
            }
            // Freezing makes the shared instance read-only and usable across threads; any later
            // attempt to add a material to a returned palette throws.
            materialCollection.Freeze();

            return materialCollection;
        }
    }
}
