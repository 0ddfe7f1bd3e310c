/*
 * Common base for the Telerik Blazor control wrappers. Each subclass builds its find expression in
 * InitializeMatchExpression. The base exposes that expression as the locator, builds it on first
 * read, and rebuilds it whenever the components version is set, because subclasses pick
 * version-specific markup. It also chooses an id-based client-side locator when the element has an
 * id, and offers an assertion helper.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.Common.Asserts;

using ArtOfTest.WebAii.Controls;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor
{
    public abstract class TelerikBlazorContainerControlBase : HtmlContainerControl
    {
        protected HtmlFindExpression matchExpression;

        protected abstract void InitializeMatchExpression();

        public TelerikBlazorContainerControlBase()
        {
        }

        public TelerikBlazorContainerControlBase(Element element) : base(element)
        {
        }

        public override IFindExpression LocatorExpression {
            get {
                // Lazy build, so a subclass's InitializeMatchExpression always runs before the
                // locator is handed out.
                if (matchExpression == null) {
                    InitializeMatchExpression();
                }

                return matchExpression;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // A null BaseElement or an empty id attribute falls through to the tag-name
                // locator.
                if (!string.IsNullOrEmpty(BaseElement?.IdAttributeValue))
                {
                    return GetElementByIdClientSideLocator;
                }

                return GetElementByTagNameClientSideLocator;
            }
        }

        public CommonControlAsserts ControlAssert()
        {
            return new CommonControlAsserts(this);
        }

        protected override void SetTelerikComponentsVersion(TelerikComponentsVersion? newTelerikComponentsVersion)
        {
            // Base first, so InitializeMatchExpression already sees the new version when choosing
            // clauses.
            base.SetTelerikComponentsVersion(newTelerikComponentsVersion);
            InitializeMatchExpression();
        }
    }
}
