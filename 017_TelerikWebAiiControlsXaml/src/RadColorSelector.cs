using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    #region IRadColorSelector

    // left out: repeat of IRadColorSelector.cs, the interface that the WPF wrapper (part 025) implements as well;
    // this copy adds members of Silverlight types, which the WPF wrapper cannot give
#if false
    /// <summary>
    /// Represents the RadColorPicker popup's color selector.
    /// </summary>
    public interface IRadColorSelector : IContentControl
    {
        /// <summary>
        /// Gets the visibility of the No color part of the control.
        /// </summary>
        Visibility NoColorVisibility { get; }

        /// <summary>
        /// Gets the color displayed on the Header of the selector.
        /// </summary>
        Color HeaderColor { get; }

        /// <summary>
        /// Gets the Header color RGB pattern value. For example: 240:243:23.
        /// </summary>
        string HeaderColorValue { get; }

        /// <summary>
        /// Gets the text displayed in the header of the RadColorSelector.
        /// </summary>
        string HeaderText { get; }

        /// <summary>
        /// Gets the Header palette inside the RadColorSelector.
        /// </summary>
        IList<RadColorPaletteView> Palettes { get; }

        /// <summary>
        /// Gets the header palette of the RadColorSelector.
        /// </summary>
        Visibility HeaderPaletteVisibility { get; }

        /// <summary>
        /// Gets the visibility of the standard palette of the RadColorSelector.
        /// </summary>
        Visibility StandardPaletteVisibility { get; }

        /// <summary>
        /// Gets the text of the header of the top palette (Header color palette).
        /// </summary>
        string MainPaletteHeaderText { get; }

        /// <summary>
        /// Gets the text of the header of the bottom palette (Standard color palette).
        /// </summary>
        string StandardPaletteHeaderText { get; }

        /// <summary>
        /// Selects a color from the palette with the specified paletteIndex. Note that the first palette is always the main palette of the RadColorSelector.
        /// </summary>
        /// <param name="paletteIndex"></param>
        /// <param name="itemIndex"></param>
        void SelectItem(int paletteIndex, int itemIndex);
    }
#endif

    #endregion

    /// <summary>
    /// Represents the RadColorPicker popup's color selector.
    /// </summary>
    public class RadColorSelector : ContentControl, IRadColorSelector
    {
        #region Fields

        /// <summary>
        /// Read through the automation layer by the name "NoColorVisibility" and cast to Visibility
        /// on each read.
        /// </summary>
        private static AutomationProperty colorVisibilityProperty = new AutomationProperty(
         "NoColorVisibility",
         typeof(Visibility));

        #endregion

        #region Public Properties and Indexers

        /// <summary>
        /// Gets the visibility of the No color part of the control.
        /// </summary>
        public Visibility NoColorVisibility
        {
            get
            {
                return (Visibility)GetProperty(colorVisibilityProperty);
            }
        }

        /// <summary>
        /// Gets the color displayed on the Header of the selector.
        /// </summary>
        public Color HeaderColor
        {
            get
            {
                // Reads the fill of the first Rectangle under the header button. A fill that is
                // not a SolidColorBrush makes the cast null and throws.
                return ((this.HeaderButton.Find.ByType<Rectangle>().Fill) as SolidColorBrush).Color;
            }
        }

        /// <summary>
        /// Gets the Header color RGB pattern value. For example: 240:243:23.
        /// </summary>
        public string HeaderColorValue
        {
            // Formats the header color as R:G:B, for example 240:243:23.
            get { return Helper.GetColorRGBPatternValue(this.HeaderColor); }
        }

        /// <summary>
        /// Gets the text displayed in the header of the RadColorSelector.
        /// </summary>
        public string HeaderText
        {
            get
            {
                Button header = this.HeaderButton;
                // Returns an empty string rather than throwing when the header button is absent.
                if (header == null)
                {
                    return string.Empty;
                }

                return header.Text;
            }
        }

        /// <summary>
        /// Lazily filled on first access and cleared in AssignReference so a rebound element is
        /// searched again.
        /// </summary>
        private IList<RadColorPaletteView> palettes;
        /// <summary>
        /// Gets the Header palette inside the RadColorSelector.
        /// </summary>
        public IList<RadColorPaletteView> Palettes
        {
            get
            {
                if (palettes == null)
                {
                    // Holds palettes in tree order, so index 0 is the first palette found.
                    palettes = Find.AllByType<RadColorPaletteView>();
                }
                return palettes;
            }
        }

        /// <summary>
        /// Gets the header palette of the RadColorSelector.
        /// </summary>
        public Visibility HeaderPaletteVisibility
        {
            get { return this.HeaderPalette.ComputedVisibility; }
        }

        /// <summary>
        /// Gets the visibility of the standard palette of the RadColorSelector.
        /// </summary>
        public Visibility StandardPaletteVisibility
        {
            get { return this.StandardPalette.ComputedVisibility; }
        }

        /// <summary>
        /// Gets the text of the header of the top palette (Header color palette).
        /// </summary>
        public string MainPaletteHeaderText
        {
            get
            {
                // Looked up by name on every read. A missing element makes this throw rather than
                // return empty.
                return Find.ByName<TextBlock>("mainPaletteHeader").Text;
            }
        }

        /// <summary>
        /// Gets the text of the header of the bottom palette (Standard color palette).
        /// </summary>
        public string StandardPaletteHeaderText
        {
            get
            {
                return Find.ByName<TextBlock>("standardPaletteHeader").Text;
            }
        }

        #endregion

        #region Properties

        private Button HeaderButton
        {
            get
            {
                return this.Find.ByName<Button>("PaletteHeader");
            }
        }

        private RadColorPaletteView HeaderPalette
        {
            get
            {
                return this.Find.ByName<RadColorPaletteView>("HeaderPalette");
            }
        }

        private RadColorPaletteView StandardPalette
        {
            get
            {
                // The lookup name is spelled exactly as it stands and must match the element name
                // in the control template.
                return this.Find.ByName<RadColorPaletteView>("StandartPalette");
            }
        }

        #endregion

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Drops the cached palettes so the next read searches the newly assigned element.
            this.palettes = null;
        }

        /// <summary>
        /// Selects a color from the palette with the specified paletteIndex. Note that the first palette is always the main palette of the RadColorSelector.
        /// </summary>
        /// <param name="paletteIndex"></param>
        /// <param name="itemIndex"></param>
        public void SelectItem(int paletteIndex, int itemIndex)
        {
            // Indexes the cached list directly, so an index outside it throws.
            this.Palettes[paletteIndex].SelectItem(itemIndex);
        }
    }
}
