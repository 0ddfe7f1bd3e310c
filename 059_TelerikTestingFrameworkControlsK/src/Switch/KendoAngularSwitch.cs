/*
 * Wraps a kendo-switch element. Its state and labels are read by scripts on the live element, and
 * Toggle clicks a container element picked once in AssignElement. Which element is clicked depends
 * on the Telerik components version, and Toggle has nothing to click until AssignElement has run.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Switch
{
    #region Control Class

    public class KendoAngularSwitch : KendoAngularContainerControlBase
    {
        /// <summary>
        /// Element that Toggle clicks; it stays null until AssignElement succeeds.
        /// </summary>
        HtmlControl switchContainer;

        public KendoAngularSwitch()
            : base()
        {
        }

        public KendoAngularSwitch(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the switch button is selected.
        /// </summary>
        public bool IsSwitchOn
        {
            get
            {
                // The on state is detected by the k-switch-on substring in the element's
                // className.
                return GetValue<bool>("className.indexOf('k-switch-on') != -1");
            }
        }

        /// <summary>
        /// Gets the OnStateLabel string representation.
        /// </summary>
        public string OnStateLabel
        {
            get
            {
                // textContent is returned untrimmed, unlike the trimmed text getters of the pager
                // and dialog.
                return GetValue<string>("getElementsByClassName('k-switch-label-on')[0].textContent");
            }
        }

        /// <summary>
        /// Gets the OffStateLabel string representation.
        /// </summary>
        public string OffStateLabel
        {
            get
            {
                return GetValue<string>("getElementsByClassName('k-switch-label-off')[0].textContent");
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // Below Q1_2015 the switch element itself is clicked. From that version on, the
                // first descendant whose class contains k-switch-container is used.
                if (TelerikComponentsVersion < TelerikComponentsVersion.Q1_2015)
                {
                    switchContainer = this;
                }
                else
                {
                    switchContainer = this.Find.ByExpression<HtmlControl>("class=~" + KendoAngularSwitchConstants.CssSwitchContainer);
                }
            }
        }

        /// <summary>
        /// Switches the state of the Switch control.
        /// </summary>
        public void Toggle()
        {
            // With no container set, the call does nothing and raises no error.
            switchContainer?.MouseClick();
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression("tagname=" + KendoAngularSwitchConstants.SwitchControlTagName);
        }
    }
    #endregion
}
