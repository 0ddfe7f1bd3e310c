/*
 * Shared base for Kendo list-item wrappers such as menu options. matchExpression is built on
 * demand by the subclass's InitializeMatchExpression when LocatorExpression is read while it is
 * null, and it is rebuilt whenever the components version is set.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.TestingFramework.Controls.KendoUI.BaseControls
{
    public abstract class KendoUIHtmlListItemBase : HtmlListItem
    {
        protected HtmlFindExpression matchExpression;

        protected abstract void InitializeMatchExpression();

        public KendoUIHtmlListItemBase(Element e) : base (e)
        {
        }

        public KendoUIHtmlListItemBase() { }

        public override IFindExpression LocatorExpression
        {
            get
            {
                // The expression is built only once; after that the cached one is returned until
                // SetTelerikComponentsVersion replaces it.
                if (matchExpression == null)
                    InitializeMatchExpression();

                return matchExpression;
            }
        }

        /// <summary>
        /// Gets the control assert.
        /// </summary>
        /// <returns></returns>
        public KendoControlAssert ControlAssert()
        {
            return new KendoControlAssert(this);
        }

        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);
            // Rebuilding here keeps the locator in step with the version the base has just stored.
            InitializeMatchExpression();
        }
    }
}
