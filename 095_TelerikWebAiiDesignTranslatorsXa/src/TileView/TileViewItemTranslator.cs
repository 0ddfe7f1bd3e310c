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
    /// RadTileViewItem control after verifying it is a valid xaml element.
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
    public class TileViewItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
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
            // Built lazily, once, just like the other translators.
            get
            {
                if (findExpressions == null)
                {
                    XamlFindExpression findExpression;

                    // This matching is done on the base tag.
                    findExpression = new XamlFindExpression(
                        "XamlTagBase=radtileviewitem");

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
            // This type is an interface, and the verifications use the same IRadTileViewItem type
            // for their casts.
            get { return typeof( IRadTileViewItem ); }                          
        }            

        /// <summary>
        /// Returns the name of this translator.
        /// </summary>
        public override string Name
        {
            // The name shown for this translator.
            get { return "RadTileViewItem"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // Tile items are located only within a tile view.
                return new Type[] { typeof(TileViewTranslator) };
            }
        }

        #endregion

        #region IControlTranslator Members
        
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Only left-button action commands are considered. Everything else falls through and
            // records nothing.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // The clicked element can be a child of the toggle button, so the search climbs to
                // the nearest parent of type RadToggleButton.
                var parentRadToggleButton = ((FrameworkElement)command.Element).Parent("RadToggleButton");
                // A click that is not inside any toggle button is not something this translator
                // records.
                if (parentRadToggleButton == null)
                {
                    recordedDescriptor = null;
                    return false;
                }

                // check if the clicked item is the state button
                var tileItem = translatorLocatorElement.CastAs<IRadTileViewItem>();
                // The cast to object forces object.Equals to compare the found parent with the
                // item's own state button, so clicks on other toggle buttons inside the item are
                // ignored.
                if (((object)parentRadToggleButton).Equals(tileItem.ToggleStateButtonElement))
                {        
                    // The header text is saved only as the step's description.
                    recordedDescriptor = new ItemToggleStateAction(translatorLocatorElement, tileItem.HeaderText);
                    // Returning true tells the caller that this click has been translated.
                    return true;
                }
            }

            // Reached when the click is not a left-button action, or when it is on a toggle button
            // other than the state button.
            recordedDescriptor = null;
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Lists the tile item checks offered. Adding a check type here is what makes it available.
        /// </summary>
        public Type[] GetVerifications()
        {
            Type[] attVariableTypes = new Type[] 
            {
                typeof(TileViewItemStringPropertyVerification), 
                typeof(TileViewItemIntegerPropertyVerification),
                typeof(TileViewItemPositionPropertyVerification),
                typeof(TileViewItemDoublePropertyVerification),
                typeof(TileViewItemIsOrIsNotVerification)               
            };

            return attVariableTypes;
        }

        #endregion

    }
}
