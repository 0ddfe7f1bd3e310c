/*
 * Verifies a boolean state of an IRadRibbonView, and IsMinimized is the one property it resolves.
 * Unlike the other ribbon verifications here, it overrides GetValueByProperty but neither
 * InitializeDescriptionPropertyReference nor InitializeDefaultSentenceLoadParameters. It also
 * carries no Sentence attribute.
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
    [ DataContract( Name = "RadRibbonViewIsOrIsNotVerification" ) ]
    public class RibbonViewIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Fixes only the "radribbonview" tag and the IRadRibbonView type. The element, value and
        /// property are left unset.
        /// </summary>
        public RibbonViewIsOrIsNotVerification()
            : base( "radribbonview", typeof( IRadRibbonView ) )
        {
        }

        public RibbonViewIsOrIsNotVerification( FrameworkElement element, object value, string propertyName, string propertyDescription )
            : base( "radribbonview", element, value,
            typeof( IRadRibbonView ), propertyName, propertyDescription )
        {

        }

        /// <summary>
        /// Returns a new minimized quick task on each call. That task builds this class with the
        /// key "IsMinimized".
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonViewIsMinimizedQuickTask() };
        }

        #region Overrides

        /// <summary>
        /// Any key except "IsMinimized" throws InvalidOperationException with the key in its
        /// message. The returned value is a boxed bool.
        /// </summary>
        protected override object GetValueByProperty( string name )
        {
            IRadRibbonView ribbonView = ControlElement.CastAs<IRadRibbonView>();
            
            switch ( name )
            {
                case "IsMinimized":
                    return ribbonView.IsMinimized;

                default:
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]." );
            }
        }

        #endregion
    }
}
