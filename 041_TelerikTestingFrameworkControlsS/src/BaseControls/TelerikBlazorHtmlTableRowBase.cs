using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.TestStudio.Translators.Common.Asserts;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.BaseControls
{
    /// <summary>
    /// Base class providing API for derived <see cref="ArtOfTest.WebAii.Controls.HtmlControls.HtmlTableRow"/> components.
    /// </summary>
    public abstract class TelerikBlazorHtmlTableRowBase : HtmlTableRow
    {
        protected HtmlFindExpression matchExpression;

        protected abstract void InitializeMatchExpression();

        /// <summary>
        /// Initializes a new instance of the <see cref="TelerikBlazorHtmlTableRowBase" /> class.
        /// </summary>
        public TelerikBlazorHtmlTableRowBase() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TelerikBlazorHtmlTableRowBase" /> class.
        /// </summary>
        /// <param name="element">The element.</param>
        public TelerikBlazorHtmlTableRowBase(ArtOfTest.WebAii.ObjectModel.Element element) : base(element)
        {
        }

        /// <summary>
        /// Exposes the Property for the control TelerikBlazorHtmlTableRowBase.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                // The expression is built lazily on first use, because the components version may
                // be known only at that point.
                if (matchExpression == null)
                {
                    InitializeMatchExpression();
                }

                return matchExpression;
            }
        }

        /// <summary>
        /// Gets the common control asserts (e.g. Exist, DoesNotExist, etc.).
        /// </summary>
        public CommonControlAsserts ControlAssert()
        {
            CommonControlAsserts asserts = null;

            asserts = new CommonControlAsserts(this);

            return asserts;
        }

        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);
            // Changing the version rebuilds the expression so that the locator matches the markup
            // for that version.
            this.InitializeMatchExpression();
        }
    }
}
