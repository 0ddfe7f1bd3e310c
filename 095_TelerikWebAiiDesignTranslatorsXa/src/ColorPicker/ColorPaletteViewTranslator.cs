/*
 * Recognizes RadColorPaletteView elements in captured XAML for the recorder. Elements are matched
 * by tag base, shown under the name "RadPaletteView", and placed below the color selector
 * translator in the locator tree. The translator offers two property verification types for the
 * palette view. It turns no captured input into an action step, so a click on a palette view gets
 * no step from this translator.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{       
    /// <summary>
    /// Translator for RadColorPaletteView.
    /// </summary>
    public class ColorPaletteViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region [IControlLocator Members]

        /// <summary>
        /// Cache for the locator array. It stays null until Locators is first read, and every later
        /// read returns this same array.
        /// </summary>
        private IFindExpression[] findExpressions;
        
        public override IFindExpression[] Locators
        {
            get 
            {
                // Lazy build on first access: a single expression that matches any element whose
                // XAML tag base is radcolorpaletteview.
                if( findExpressions == null )
                    findExpressions = new IFindExpression[]{new XamlFindExpression("XamlTagBase=radcolorpaletteview")};
                
                return findExpressions ;
            }
        }

        public override System.Type ControlType
        {
            get
            {
                return typeof( Controls.Xaml.IRadColorPaletteView );
            }
        }

        public override string Name
        {
            get
            {
                return "RadPaletteView";
            }
        }

        public override System.Type[] ParentLocators
        {
            get
            {
                // A palette view is located beneath a color selector. A new one-element array is
                // returned on each read.
                return new System.Type[] { typeof( ColorSelectorTranslator )};
            }
        }
        #endregion
        #region [IVerificationProvider Members]

        public System.Type[] GetVerifications()
        {
            // The verification types the designer can offer for a palette view: one checks integer
            // properties such as column count, the other checks orientation.
            return new System.Type[] 
            { 
                typeof(ColorPaletteViewIntegerPropertyVerification),
                typeof(ColorPaletteViewOrientationPropertyVerification)
            };
        }
        #endregion

        #region [Input Translation Members]

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor )
        {
            // The out parameter has to be set before returning. Returning false with a null
            // descriptor means no step is recorded for any command, whatever its kind or button.
            recordedDescriptor = null;
            return false;
        }

        #endregion        
    }
}
