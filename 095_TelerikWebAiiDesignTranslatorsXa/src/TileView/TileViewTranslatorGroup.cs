namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    using global::System;
    using global::System.Linq;
    using global::System.Windows.Media.Imaging;

    using global::Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Provides an automation translator group for the RadTileView control.
    /// </summary>
    public class TileViewTranslatorGroup : RadControlTranslatorGroup
    {

        /// <summary>
        /// Returns the the name of the silverlight control that this translator group
        /// provides automation translation and verification support for.
        /// </summary>
        public override string ControlName
        {
            // This has to match the Name of TileViewTranslator, "RadTileView".
            get { return "RadTileView"; }
        }

        /// <summary>
        /// Returns an image of the representative Silverlight control or any other information
        /// that you feel is appropriate. This image will be displayed in the intellisense at design time.
        /// </summary>
        public override System.Drawing.Image IdentifyIcon
        {
            // The icon shown for the group at design time.
            get { return Properties.Resources.TileView; }
        }           

        /// <summary>
        /// Specifies which translator handles translations for which silverlight control.  Note that 
        /// each control gets its own translator.
        /// </summary>
        public override void LoadLocators()
        {
            // register all your translators here
            this.Translators.Add(new TileViewTranslator());
            // The item translator names TileViewTranslator as its parent, so both are registered
            // in the same group.
            this.Translators.Add(new TileViewItemTranslator());
            // Its parent locator is TileViewItemTranslator, which is registered just above.
            this.Translators.Add(new FluidContentControlTranslator());
        }
    }
}
