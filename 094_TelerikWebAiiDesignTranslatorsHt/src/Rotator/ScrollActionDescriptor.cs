using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    /// <summary>
    /// A rotator scroll action descriptor.
    /// </summary>
    [Serializable, DataContract(Name = "RotatorScrollAction", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class ScrollActionDescriptor : RadControlAction
    {
        RotatorScrollType type;
        RotatorScrollDirection direction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollActionDescriptor"/> class.
        /// </summary>
        /// <param name="rotator">The rotator.</param>
        /// <param name="type">The type.</param>
        /// <param name="direction">The direction.</param>
        public ScrollActionDescriptor(Element rotator, RotatorScrollType type, RotatorScrollDirection direction)
            : base(rotator)
        {
            this.type = type;
            this.direction = direction;
            // Registers the rotator control type under ControlName for the generated code.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        #region ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollActionDescriptor"/> class.
        /// </summary>
        public ScrollActionDescriptor()
        {

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the type of the scroll.
        /// </summary>
        /// <value>The type of the scroll.</value>
        [Description("The scroll type."), DataMember]
        [Category("Behavior")]
        public RotatorScrollType ScrollType
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                // The string must match the property name.
                OnPropertyChanged("ScrollType");
            }
        }

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        [Category("Behavior")]
        [Description("The scroll direction."), DataMember, DataDriven]
        public RotatorScrollDirection Direction
        {
            // Direction is marked DataDriven and ScrollType is not, so only the direction can be
            // bound to data.
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
                OnPropertyChanged("Direction");
            }
        }
        #endregion

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                // Example: "scroll 'Left' via 'ButtonClick' action."
                return String.Format("scroll '{0}' via '{1}' action.", Direction, ScrollType);
            }
        }


        /// <summary>
        /// Executes the specified browser.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            RadRotator rotator = ControlElement.As<RadRotator>();
            // Playback uses only Direction; ScrollType (button click or mouse-over) does not
            // affect it.
            rotator.Scroll(Direction);
        }

        /// <summary>
        /// Generates the code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            Type rotatorType = typeof(RadRotator);
            // Looked up by name, so renaming ScrollDirection on RadRotator makes GetProperty
            // return null.
            PropertyInfo prop = rotatorType.GetProperty("ScrollDirection");
            SetProperty(base.ControlName, rotatorType, BindDataCode("Direction", prop));
        }
    }
}
