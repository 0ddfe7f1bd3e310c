namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Contains string constants related to RadWizard control.
    /// </summary>
    public static class WizardConstants
    {
        /// <summary>
        /// The string to use in RadWizard.GetControl method to retrieve instance of RadWizard.
        /// </summary>
        public const string WizardKey = @"RadWizard";

        /// <summary>
        /// The string to use in RadWizard.GetControl method to retrieve instance of RadWizardStep.
        /// </summary>
        public const string WizardStepKey = @"RadWizardStep";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWizard = @"RadWizard RadWizard";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssBreadCrumb = @"rwzBreadCrumb";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWizardLi = @"rwzLI";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssProgressBar = @"rwzProgressBar";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssContentWrapper = @"rwzContentWrapper";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssContent = @"rwzContent";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWizardStep = @"rwzStep";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNav = @"rwzNav";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssWizardButton = @"rwzButton";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssNextButton = @"rwzNext";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssPreviousButton = @"rwzPrevious";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssFinishButton = @"rwzFinish";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssCancelButton = @"rwzCancel";

        /// <summary>
        /// css.
        /// </summary>
        public const string CssHidden = @"rwzHidden";
    }
}
