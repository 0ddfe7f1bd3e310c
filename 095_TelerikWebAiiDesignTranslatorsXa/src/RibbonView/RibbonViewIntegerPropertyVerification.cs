/*
 * Verifies integer counts on an IRadRibbonView, either the number of tabs or the number of groups.
 * A description such as "ribbon group count" maps through DescriptionPropertyReference to a key,
 * and GetValueByProperty resolves that key against the live control. The tab count and group count
 * quick tasks build instances of this class using the same keys.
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
    [ DataContract( Name = "RadRibbonViewIntegerPropertyVerification" ) ]
    [ Sentence( "RibbonView Counts", "{PropertyDescription}{Comparison}{Value}" ) ]
    public class RibbonViewIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        public RibbonViewIntegerPropertyVerification()
            : base( "radribbonview", typeof( IRadRibbonView ) )
        {
        }

        public RibbonViewIntegerPropertyVerification( FrameworkElement element, object value, string propertyName, string propertyDescription )
            : base( "radribbonview", element, value,
            typeof( IRadRibbonView ), propertyName, propertyDescription )
        {
        }

        /// <summary>
        /// Returns new instances on every call. Both quick tasks produce instances of this class
        /// with keys handled below.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonViewTabCountQuickTask(), new RibbonViewGroupCountQuickTask() };
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            // Each value must match a case label in GetValueByProperty. A key added here without a
            // matching case throws when the step verifies.
            DescriptionPropertyReference[ "ribbon tab count" ] = "RibbonViewTabs.Count";
            DescriptionPropertyReference[ "ribbon group count" ] = "RibbonViewGroups.Count";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default description is one of the keys above, so a new step starts as a tab
            // count check.
            DefaultSentenceLoadParameters[ "PropertyDescription" ] = "ribbon tab count";
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and the result is the boxed int count. Any other
        /// key throws InvalidOperationException with the key in its message.
        /// </summary>
        protected override object GetValueByProperty( string name )
        {
            IRadRibbonView ribbonView = ControlElement.CastAs<IRadRibbonView>();

            switch ( name )
            {
                case "RibbonViewTabs.Count":
                    return ribbonView.RadRibbonTabs.Count;

                case "RibbonViewGroups.Count":
                    return ribbonView.RadRibbonViewGroups.Count;

                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }
    }
}
