/*
 * Lists the items of a breadcrumb bar. The getter refreshes the control before it searches, so
 * items added after the wrapper was created are found.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class RadBreadcrumbBar : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public RadBreadcrumbBar()
        {
        }

        /// <summary>
        /// A new list is returned on every read.
        /// </summary>
        public IList<RadBreadcrumbBarItem> RadBreadcrumbBarItems
        {
            get
            {
                base.Refresh();
                return base.Find.AllByType<RadBreadcrumbBarItem>();
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radbreadcrumbbar";
            }
        }
    }
}
