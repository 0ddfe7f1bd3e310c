/*
 * Base for click step descriptors that adds one serialized option, SimulateRealClick, shown in the
 * Behavior category, which raises a property change notice on each set. InspectWebSettings can
 * switch the option on from the user settings, but it only ever turns it on and never off.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestStudio.Translators.Common.Descriptors.ActionDescriptors
{
    [Serializable]
    [DataContract]
    public abstract class ClickActionDescriptorBase : TranslatorActionDescriptorBase
    {
        #region Private Fields

        /// <summary>
        /// Starts as false, which matches the DefaultValue attribute on SimulateRealClick.
        /// </summary>
        private bool simulateRealClick = false;

        #endregion Private Fields

        #region Constructors

        public ClickActionDescriptorBase()
            : base()
        {
        }

        public ClickActionDescriptorBase(Element element)
            : base(element)
        {
        }

        #endregion Consturctors

        #region Public Properties

        /// <summary>
        /// When set, the click is performed using the mouse rather than directly invoking a click on the DOM element.
        /// </summary>
        [Category("Behavior")]
        [Description("When set, the click is performed using the mouse rather than directly invoking a click on the DOM element.")]
        [DefaultValue(false)]
        [DataMember(Name = "SimulateRealClick")]
        [PrimaryProperty]
        public bool SimulateRealClick
        {
            get { return simulateRealClick; }
            set { simulateRealClick = value; OnPropertyChanged("SimulateRealClick"); }
        }

        #endregion Public Properties

        /// <summary>
        /// When SimulateRealClickByDefault is true, the option is set through the property so
        /// listeners get the change notice. When it is false, an existing true value is left
        /// unchanged.
        /// </summary>
        public override void InspectWebSettings(UserSettings settings)
        {
            if (settings.SimulateRealClickByDefault == true)
            {
                this.SimulateRealClick = true;
            }
        }
    }
}
