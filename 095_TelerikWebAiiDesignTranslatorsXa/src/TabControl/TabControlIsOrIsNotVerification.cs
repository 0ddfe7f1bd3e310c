using System;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.Common.Extensions;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    /// <summary>
    /// Xaml RadTabControl "Is / Is Not" verification.
    /// </summary>
    [DataContract(Name = "RadTabControlIsOrIsNotVerification"), Serializable]
    public class TabControlIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructor

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        public TabControlIsOrIsNotVerification()
            : base("radtabcontrol", typeof(IRadTabControl))
        { }

        /// <summary>
        /// Creates a new instance of the RadTabControl "Is / Is Not" verification.
        /// </summary>
        /// <param name="element"><see cref="FrameworkElement"/> object to verify.</param>
        /// <param name="value">Expected value.</param>
        /// <param name="propertyName">Property name of <see cref="IRadTabControl"/></param>
        /// <param name="descriptionPrefix">Description prefix of verification</param>
        /// <param name="propertyDescription">Property description of verification</param>
        public TabControlIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string descriptionPrefix, string propertyDescription)
            : base("radtabcontrol", element, value, typeof(IRadTabControl), propertyName, descriptionPrefix, propertyDescription)
        { }

        #endregion

        /// <summary>
        /// Only the three drag and reorder flags are readable. Any other name throws.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The element is re-cast on every read, so the value reflects the live control at
            // verification time.
            IRadTabControl control = ControlElement.CastAs<IRadTabControl>();
            switch (name)
            {
                case "AllowDragOverTab":
                    return control.AllowDragOverTab;
                case "AllowDragReorder":
                    return control.AllowDragReorder;
                case "ReorderTabRows":
                    return control.ReorderTabRows;

                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        /// <summary>
        /// Gets all the tasks supported by this control.
        /// </summary>
        /// <returns>An array of quick tasks supported by this control.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // The order of this array is the order in which the quick tasks are listed. Each task
            // reads one of the flags handled above.
            return new IQuickTask[]
            { 
                new AllowDragOverTabQuickTask(), 
                new AllowDragReorderQuickTask(),
                new ReorderTabRowsQuickTask()
            };
        }
        #endregion
    }
}
