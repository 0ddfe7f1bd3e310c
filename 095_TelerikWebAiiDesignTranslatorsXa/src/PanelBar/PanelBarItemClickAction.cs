/*
 * Clicks a RadPanelBar item, both at playback and in generated code. The item's header text is
 * kept for display and serialization; the click goes to the located target element, not to an item
 * looked up by text.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;


using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;



namespace Telerik.WebAii.Design.Translators.Xaml.PanelBar
{
    [Serializable]
    [DataContract(Name = "RadPanelBarItemClickAction")]
    public class PanelBarItemClickAction : RadControlActionDescriptor
    {
        #region Private Members

        /// <summary>
        /// Backs ItemText; null when the parameterless constructor is used.
        /// </summary>
        private string text;
        #endregion


        #region Constructors

        public PanelBarItemClickAction()
        {
        }

        public PanelBarItemClickAction(FrameworkElement target, 
            string itemText)
            : base("radpanelbaritem", typeof(IRadPanelBarItem), target)
        {
            // The translator passes the item's HeaderText here.
            this.text = itemText;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the text of the item to click.
        /// </summary>
        [Category("Execution")]
        [DataMember(Name = "ItemText")]
        [ReadOnly(true)]
        [Description("The text of the item to click.")]
        public string ItemText
        {
            get { return text; }
            set
            {
                text = value;
            }
        }
        #endregion

        protected override string Description
        {
            get
            {
                // For example, text "Mail" gives "'Mail' click action."; null text formats as "''
                // click action.".
                return string.Format("'{0}' click action.", ItemText);
            }
        }

        #region Public methods

        ///Executes the action on the target element.
        public override void Execute(IApplication appHost)
        {
            // Casts through IRadPanelBarItem, matching the control type given to the base
            // constructor.
            IRadPanelBarItem panelItem = ControlElement.CastAs<IRadPanelBarItem>();
            panelItem.Click();
        }

        public override void ToCode()
        {
            // Generated code calls Click on the target, which mirrors Execute.
            ToCodeTargetInvokeMethod("Click");
        }

        #endregion
    }
}
