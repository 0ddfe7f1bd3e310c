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
    using System.Windows.Forms;
    using ArtOfTest.Common;

    /// <summary>
    /// Provides automation translations and GetVeriations overrides for the
    /// RadFluidContentControl control after verifying it is a valid xaml element.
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
    public class FluidContentControlTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
            // The locator is built once on first use and then reused from the findExpressions
            // field.
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression findExpression;

                    // Matches elements by their base tag, so this locator also picks up types that
                    // derive from radfluidcontentcontrol.
                    findExpression = new XamlFindExpression(
                        "XamlTagBase=radfluidcontentcontrol");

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
            // Unlike the tile view translators, this one reports the concrete
            // RadFluidContentControl type and not an interface, and the verification uses the same
            // concrete type.
            get { return typeof( RadFluidContentControl ); }                          
        }  

        /// <summary>
        /// The fluid content control is looked for only beneath a tile view item.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TileViewItemTranslator) };
            }
        }

        #endregion

        #region IVerificationProvider Members
      
        /// <summary>
        /// Offers only the state check for fluid content.
        /// </summary>
        public Type[] GetVerifications()
        {  
            //Verification
            Type[] attVariableTypes = new Type[]
            {
                typeof(FluidContentPropertyVerification)
            };

            return attVariableTypes;
        }
     
        #endregion

        #region IControlTranslator Members
        
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Clicks are never recorded for this control. It supplies verifications only.
            recordedDescriptor = null;
            return false;
        }

        #endregion

    }
}
