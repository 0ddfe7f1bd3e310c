using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Button
{
    #region Control Class

    /// <summary>
    /// Wraps any element that has the kendobutton attribute.
    /// </summary>
    public class KendoAngularButton : KendoAngularContainerControlBase
    {
        public KendoAngularButton()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the KendoAngularButton class.
        /// </summary>
        /// <param name="element">The control's base Element.</param>
        public KendoAngularButton(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the button is primary.
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                // A substring test, so any class containing "primary", such as k-primary, sets
                // this.
                return CssClass.Contains("primary");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the button is active.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // Read live from the element's class on each call.
                return GetValue<bool>("className.indexOf('k-state-active') != -1");
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("kendobutton=+");
        }
    }
    #endregion
}
