namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class CardViewGroupPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        private IList<CardViewGroupPanelCell> groupMemberButtons;

        public CardViewGroupPanel()
        {
        }

        public IList<CardViewGroupPanelCell> GroupMemberButtons
        {
            get
            {
                // The refresh runs on every call, but the list is cached after the first non-null
                // result, so cells added later are not seen.
                base.Refresh();
                if (this.groupMemberButtons == null)
                {
                    this.groupMemberButtons = base.Find.AllByType<CardViewGroupPanelCell>();
                }
                return this.groupMemberButtons;
            }
        }
    }
}
