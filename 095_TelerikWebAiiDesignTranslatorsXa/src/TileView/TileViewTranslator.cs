namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    using global::System.Windows.Media.Imaging;
    using global::System.Windows.Media;

    using global::Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using Telerik.WebAii.Controls.Xaml;
    using ArtOfTest.Common;
  
    /// <summary>
    /// Provides automation translations and GetVeriations overrides for the
    /// RadTileView control after verifying it is a valid xaml element.
    /// </summary>
    /// <remarks>
    /// The static constructor for each translator class is used to hold specific information about this
    /// translator's UI element, such as it's supported casting XamlTypes as well as other relevant data like
    /// the Events it supports along with any associated event args object. The base translator class is
    /// responsible for auto registering translator instances thus the derived class doesn't need to.
    /// Any control specific data can be defined in this class within the static constructor and is added
    /// into the main ITranslatorCacheManager so that any other translator has access to this information
    /// which allows for loose coupling between translators. For example a Translator that handles a control
    /// that can be used in a DataGrid can search to see if the DataGrid exists, and if so adds some more
    /// functionality to the returned verification descriptor.</remarks>
    public class TileViewTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {        
       // ** Data Members

        #region Translator Members

        IFindExpression[] findExpressions;
        /// <summary>
        /// Gets the instance of our locator object which is used to find a corresponding automation element
        /// within a snapshot dom.
        /// </summary>
        /// <value>IFindExpression</value>
        public override IFindExpression[] Locators
        {
            // Built once, on the first time it is accessed.
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression findExpression;

                    // "radtileview" is matched as a base tag. Tile items carry the separate tag
                    // "radtileviewitem".
                    findExpression = new XamlFindExpression(
                        "XamlTagBase=radtileview");

                    findExpressions = new XamlFindExpression[] { findExpression };
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Gets an instance of the object which represents xaml element that we support.
        /// </summary>
        /// <value>ISupportedControl</value>
        public override Type ControlType                                  
        {                                                               
            // Must be the same interface that the tile view verifications cast to.
            get { return typeof( IRadTileView ); }                          
        }            

        /// <summary>
        /// Returns the name of this translator.
        /// </summary>
        public override string Name
        {
            // Must match the group's ControlName.
            get { return "RadTileView"; }
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// The verifications offered for the tile view as a whole.
        /// </summary>
        public Type[] GetVerifications()
        {
            Type[] attVariableTypes = new Type[] 
            {
                typeof(TileViewIntegerPropertyVerification), 
                typeof(TileViewDoublePropertyVerification),
                typeof(TileViewIsOrIsNotVerification)               
            };

            return attVariableTypes;
        }

        #endregion

        #region IControlTranslator Members

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Actions on the tile view itself are not recorded. Toggling an item is handled by
            // TileViewItemTranslator.
            recordedDescriptor = null;
            return false;
        }

        #endregion

    }
}
