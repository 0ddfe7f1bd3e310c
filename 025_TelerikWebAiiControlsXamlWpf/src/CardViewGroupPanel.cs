namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class CardViewGroupPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public CardViewGroupPanel()
        {
        }

        public IList<CardViewGroupPanelCell> GroupMemberButtons
        {
            get
            {
                // The refresh runs on every call, and the list is looked up again after it,
                // so cells added or removed later are seen.
                base.Refresh();
                return base.Find.AllByType<CardViewGroupPanelCell>();
            }
        }
    }
}
