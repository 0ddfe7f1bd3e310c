/*
 * Checks two boolean states of a RadTileView: whether item dragging is enabled and whether item
 * animation is enabled. GetValueByProperty reads the requested property from the control cast to
 * IRadTileView. GetQuickTasks offers one quick task for each state. The class sets up no
 * description mapping of its own. Its second constructor passes a description start and a state
 * description straight to the base.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TileView
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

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

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// Serialized steps are linked to this class by the DataContract name.
    /// </summary>
    [global::System.Serializable]
    [DataContract(Name = "RadTileViewIsOrIsNotVerification")] 
    public class TileViewIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TileViewIsOrIsNotVerification() 
            :base("radtileview", typeof(IRadTileView))
        {
        }


        /// <summary>
        /// Returns an new instance of this descriptor using the specified
        /// control element.
        /// </summary>
        public TileViewIsOrIsNotVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string descriptionStart, string stateDescription)
            : base("radtileview", element, value, typeof(IRadTileView), propertyName, descriptionStart, stateDescription)
        {         
        }
       
        #region VerificationDescriptor Overrides         

        protected override object GetValueByProperty(string name)
        {
            // The element is cast on every call, so each read reflects the control's current
            // state.
            IRadTileView controlInstance = ControlElement.CastAs<IRadTileView>();
            switch (name)
            {
                case "IsItemDraggingEnabled":
                    {
                        // The bool is returned boxed as object.
                        return controlInstance.IsItemDraggingEnabled;
                    }
                case "IsItemsAnimationEnabled":
                    {
                        // This label must match the property name given to the constructor
                        // exactly, including the plural "Items".
                        return controlInstance.IsItemsAnimationEnabled;
                    }
            }

            // Any other property name, or null, throws with the name placed inside square
            // brackets.
            throw new InvalidOperationException("Unhandled property verification scenario! " +
                "Property: [" + name + "].");
        }                   

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new array per call, with the dragging task before the animation task.
            IQuickTask[] quickTasksCoupled = new IQuickTask[] { new IsItemDraggingEnabledQuickTask(), new IsItemAnimationEnabledQuickTask() };

            return quickTasksCoupled;
        }

        #endregion
    }
}
