using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.Translators.Common.Asserts;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular
{
    #region Control Class

    /// <summary>
    /// Base for the Kendo UI for Angular wrappers. Each subclass supplies the find expression that
    /// matches its host tag or attribute, which the base builds lazily and rebuilds when the
    /// components version changes.
    /// </summary>
    public abstract class KendoAngularContainerControlBase : HtmlContainerControl
    {
        protected HtmlFindExpression matchExpression;

        protected abstract void InitializeMatchExpression();

        public KendoAngularContainerControlBase()
            : base()
        {
        }

        public KendoAngularContainerControlBase(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
        }

        /// <summary>
        /// An expression that the find system will use to find this control. This property
        /// is required.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                // Built on first read, so a subclass need not set it in a constructor; a null here
                // always triggers InitializeMatchExpression.
                if (matchExpression == null)
                {
                    InitializeMatchExpression();
                }

                return matchExpression;
            }
        }

        /// <summary>
        /// A JavaScript expression that the Find system can use to locate this control
        /// on the client. The ID of the BaseElement is used when it has one, otherwise
        /// the tag name is used.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // An element with an id gets the id-based locator; a missing BaseElement or an
                // empty id falls back to the tag-name locator.
                if (!String.IsNullOrEmpty(BaseElement?.IdAttributeValue))
                    return GetElementByIdClientSideLocator;

                return GetElementByTagNameClientSideLocator;
            }
        }

        /// <summary>
        /// Asserts on common control properties such as Disabled, Visible, etc...
        /// </summary>
        public CommonControlAsserts ControlAssert()
        {
            return new CommonControlAsserts(this);
        }

        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);
            // The expression is rebuilt right after the version changes so that any
            // version-dependent find expression stays in step with it.
            InitializeMatchExpression();
        }
    }

    #endregion
}
