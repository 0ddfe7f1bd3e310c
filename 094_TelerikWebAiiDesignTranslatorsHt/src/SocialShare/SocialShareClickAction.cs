namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using System;
    using System.ComponentModel;

    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using System.Runtime.Serialization;

    /// <summary>
    /// Provides a translation for the share with the mouse
    /// radsocialshare action descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SocialShareClickAction")]
    public class SocialShareClickAction : RadControlAction
    {
        /// <summary>
        /// Initializes a new instance of <c>SocialShareClickAction</c> class.
        /// </summary>
        /// <param name="socialShare">The Social Share element.</param>
        /// <param name="buttonFromTranslator">The button from the translator.</param>
        public SocialShareClickAction(Element socialShare, SocialShareButton buttonFromTranslator)
            : base(socialShare)
        {
            // Maps ControlName to RadSocialShare for execution and generated code.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSocialShare));

            // The button comes from the CSS class the translator parsed at recording time.
            this.buttonName = buttonFromTranslator;
        }

        /// <summary>
        /// Initializes a new instance of <c>SocialShareClickAction</c> class.
        /// </summary>
        public SocialShareClickAction()
        {   
        }

        #region Properties

        /// <summary>
        /// Gets or sets the button to click.
        /// </summary>
        [DataDriven]
        [Description("The button to select.")]
        [Category("Behavior")]
        [DataMember(Name = "ButtonName")]
        public SocialShareButton ButtonName
        {
            get { return buttonName; }
            set
            {
                buttonName = value;
                OnPropertyChanged("ButtonName");
            }
        }

        /// <summary>
        /// Gets the action description.
        /// </summary>
        protected override string Description
        {
            get 
            { 
                // For example, Twitter gives "selecting Social Share 'Twitter' option ", with a
                // trailing space.
                return String.Format("selecting Social Share '{0}' option ", buttonName); 
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the translated mouse action command.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadSocialShare radSocialShare = ControlElement.As<RadSocialShare>();
            // The click goes through RadSocialShare.ClickOption with the stored button.
            radSocialShare.ClickOption(buttonName);
        }

        #endregion

        #region Code
        /// <summary>
        /// This Method generate code for
        /// SocialShareClickAction
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // The generated ClickOption call passes the stored ButtonName, as Execute does.
            this.InvokeMethod(ControlName, typeof(RadSocialShare), true, "ClickOption", buttonName);
        }
        #endregion

        #region Fields

        private SocialShareButton buttonName;

        #endregion
    }
}
