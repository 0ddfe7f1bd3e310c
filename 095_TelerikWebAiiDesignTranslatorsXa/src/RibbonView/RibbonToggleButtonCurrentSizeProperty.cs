/*
 * Verifies the CurrentSize of a ribbon toggle button as a string property in a test step. The
 * Sentence attribute's {PropertyDescription} placeholder defaults to "current size".
 * InitializeDescriptionPropertyReference maps that description to the key "CurrentSize".
 * GetValueByProperty turns the key into the live value, read through IRadRibbonViewToggleButton.
 */
using System;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    /// <summary>
    /// Generic string property verification decsriptor for the RadRibbon control.
    /// </summary>
    [ Serializable ]
    [ DataContract( Name = "RadRibbonToggleButtonCurrentSizePropertyVerification" ) ]
    [ Sentence( "CurrentSize", "{PropertyDescription}{Comparison}{Value}" ) ]
    public class RibbonToggleButtonCurrentSizeProperty : RadControlStringPropertyVerificationDescriptor
    {
        /// <summary>
        /// Passes only the tag name and the interface type. The element, value, property name and
        /// description stay as the base leaves them.
        /// </summary>
        public RibbonToggleButtonCurrentSizeProperty()
            : base( "radribbontogglebutton", typeof( IRadRibbonViewToggleButton ) )
        {
        }

        public RibbonToggleButtonCurrentSizeProperty( FrameworkElement element, object value, string propertyName, string propertyDescription )
            : base( "radribbontogglebutton", element, value, 
            typeof( IRadRibbonViewToggleButton ), propertyName , propertyDescription )
        {
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // The value must equal the case label in GetValueByProperty; otherwise the lookup
            // reaches the default branch and throws.
            DescriptionPropertyReference[ "current size" ] = "CurrentSize";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This default is the same text as the key above, so a new step starts as a current
            // size check.
            DefaultSentenceLoadParameters[ "PropertyDescription" ] = "current size";
        }

        /// <summary>
        /// Key matching is exact and case-sensitive. Any key other than "CurrentSize" throws
        /// InvalidOperationException with the key in its message.
        /// </summary>
        protected override object GetValueByProperty( string name )
        {
            IRadRibbonViewToggleButton ribbonViewToggleButton = ControlElement.CastAs<IRadRibbonViewToggleButton>();

            switch ( name )
            {
                case "CurrentSize":
                    return ribbonViewToggleButton.CurrentSize;

                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }
    }
}
