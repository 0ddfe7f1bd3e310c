/*
 * Verifies the ItemIndex of a single ribbon tab as an integer, for elements tagged "radribbontab"
 * and typed IRadRibbonTab. The default description "ribbon tab item index" maps to the key
 * "RibbonViewTabItemIndex". GetValueByProperty reads that key from the live tab. The tab item
 * index quick task builds instances with the same key.
 */
using System;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    [ Serializable ]
    [ DataContract( Name = "RadRibbonViewTabItemIntegerPropertyVerification" ) ]
    [ Sentence( "TabItem Index", "{PropertyDescription}{Comparison}{Value}" ) ]
    public class RibbonViewTabItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Leaves the element, value and property unset. Only the tag and the interface type are
        /// fixed.
        /// </summary>
        public RibbonViewTabItemIntegerPropertyVerification()
            : base( "radribbontab", typeof( IRadRibbonTab ) )
        {
        }

        public RibbonViewTabItemIntegerPropertyVerification( FrameworkElement element, object value, string propertyName, string propertyDescription )
            : base( "radribbontab", element, value,
            typeof( IRadRibbonTab ), propertyName, propertyDescription )
        {
        }

        /// <summary>
        /// Returns a new index quick task on each call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonViewTabItemIndexQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // This is the one description and its key. The key must equal the case label below.
            DescriptionPropertyReference[ "ribbon tab item index" ] = "RibbonViewTabItemIndex";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // This default matches the single description key above.
            DefaultSentenceLoadParameters[ "PropertyDescription" ] = "ribbon tab item index";
        }

        /// <summary>
        /// Any key other than "RibbonViewTabItemIndex" throws InvalidOperationException with the
        /// key in its message. The result is the boxed int index.
        /// </summary>
        protected override object GetValueByProperty( string name )
        {
            IRadRibbonTab ribbonTab = ControlElement.CastAs<IRadRibbonTab>();

            switch ( name )
            {
                case "RibbonViewTabItemIndex":
                    return ribbonTab.ItemIndex;

                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }
    }
}
