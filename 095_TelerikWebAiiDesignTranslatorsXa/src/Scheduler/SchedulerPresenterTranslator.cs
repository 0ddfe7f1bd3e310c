namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    using System;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using RadScheduler = Telerik.WebAii.Controls.Xaml.Scheduler.RadScheduler;
    using SchedulerPresenter = Telerik.WebAii.Controls.Xaml.Scheduler.SchedulerPresenter;

    /// <summary>
    /// Translator for registering actions for Telerik RadScheduler's RadSchedulerPresenter.
    /// </summary>
    public abstract class SchedulerPresenterTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// This cache is private to the base class, so the subclasses keep their own caches for
        /// their overridden Locators.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Locators for this control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // This base locator matches any scheduler presenter, whatever its
                    // AutomationId; each subclass narrows it to a single view.
                    XamlFindExpression schedulerPresenterExpression = new XamlFindExpression("XamlTagBase=schedulerpresenter");
                    this.findExpressions = new XamlFindExpression[] { schedulerPresenterExpression };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Gets the parent translator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Every presenter is located under the RadScheduler itself.
                return new Type[] { typeof(SchedulerTranslator) };
            }
        }

        /// <summary>
        /// Gets the type of the control for which this translator is for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(SchedulerPresenter); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get the supported verifications.
        /// </summary>
        /// <returns>A list of IVerificationActionDescriptors.</returns>
        public Type[] GetVerifications()
        {
            // Subclasses inherit this list unless they provide their own.
            return new Type[]
            {
                typeof(SchedulerPresenterTypePropertyVerification)
            };
        }

        #endregion
    }
}
