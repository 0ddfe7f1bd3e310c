using System;
using System.Linq;
using System.Reflection;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Telerik.WebAii.Controls.Xaml.Documents;
using Xunit;
using Wpf = Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Tests
{
    /// <summary>
    /// The XAML control wrappers: a wrapper object's real-type name and the counts it keeps, and a
    /// WPF wrapper family (the split button and its parts, the tree view and its nodes) reading a window's visual tree. WPF doesn't
    /// run here: the tree is the markup the in-process agent sends (type, Name, Uid), read into a window
    /// known only by its handle.
    /// </summary>
    public class WrapperTests
    {
        private const string Tree =
            "<Window Uid='1'><Grid Uid='2'>" +
            "<RadSplitButton Name='saveSplit' Uid='3'><Grid Uid='4'>" +
            "<RadButton Name='ButtonPart' Uid='5'><TextBlock Uid='6'>Save</TextBlock></RadButton>" +
            "<RadToggleButton Name='DropDownPart' Uid='7'><Path Name='arrow' Uid='8' /></RadToggleButton>" +
            "</Grid></RadSplitButton>" +
            "</Grid></Window>";

        private static WpfWindow NewWindow(string tree)
        {
            // A window registers the WPF wrapper types when it connects; the tree is read as the agent
            // sends it.
            FrameworkElement.InitKnownWpfControlTypes();
            var window = new WpfWindow("client", new Window(IntPtr.Zero));
            window.VisualTree.Refresh(tree);
            return window;
        }

        private const string TreeViewTree =
            "<Window Uid='1'><RadTreeView Name='folders' Uid='2'><TreeViewPanel Uid='3'>" +
            "<RadTreeViewItem Name='docs' Uid='4'><TreeViewPanel Uid='5'>" +
            "<RadTreeViewItem Name='letters' Uid='6' />" +
            "</TreeViewPanel></RadTreeViewItem>" +
            "<RadTreeViewItem Name='music' Uid='7' />" +
            "</TreeViewPanel></RadTreeView></Window>";

        [Fact]
        public void TreeViewFindsANodeAtAnyDepthUnderItself()
        {
            var window = NewWindow(TreeViewTree);

            Wpf.RadTreeView tree = window.Find.ByType<Wpf.RadTreeView>();

            Wpf.RadTreeViewItem letters = tree.FindNode(node => node.Name == "letters");
            Assert.Equal("6", letters.Uid);
            Assert.Null(tree.FindNode(node => node.Name == "photos"));
        }

        private const string BookTree =
            "<Window Uid='1'><RadBook Name='manual' Uid='2'><ItemsPresenter Uid='3'>" +
            "<RadBookItem Name='cover' Uid='4' />" +
            "<RadBookItem Name='intro' Uid='5' />" +
            "<RadBookItem Name='back' Uid='6' />" +
            "</ItemsPresenter></RadBook></Window>";

        [Fact]
        public void BookListsItsPagesInOrder()
        {
            var window = NewWindow(BookTree);
            // Under Mono the window's scan of the WPF wrappers stops at a type that needs PresentationCore;
            // the page type is registered under its name, as the scan registers it.
            FrameworkElement.RegisterElement(typeof(Wpf.RadBookItem), "RadBookItem");

            Wpf.RadBook book = window.Find.ByType<Wpf.RadBook>();

            var names = new System.Collections.Generic.List<string>();
            foreach (IRadBookItem page in book.BookItemElements)
            {
                names.Add(((FrameworkElement)page).Name);
            }
            Assert.Equal(new[] { "cover", "intro", "back" }, names);
        }

        [Fact]
        public void ListBoxReadBeforeItsTemplateLoadsKeepsNoEmptyItemList()
        {
            var window = NewWindow("<Window Uid='1'><RadListBox Name='box' Uid='2' /></Window>");
            // A find that misses gives null, the case the list box checks for.
            window.Find.Strategy = FindStrategy.WhenNotVisibleReturnNull;

            RadListBox box = window.Find.ByName("box").CastAs<RadListBox>();

            Assert.Throws<InvalidOperationException>(() => box.Items);
            // The scroll viewer is still missing: a second read says so again, not that there are no items.
            Assert.Throws<InvalidOperationException>(() => box.Items);
        }

        [Theory]
        [InlineData(typeof(DocumentStatisticsInfo))]
        [InlineData(typeof(Wpf.DocumentStatisticsInfo))]
        public void DocumentStatisticsNameTheirRealTypeAndKeepTheirCounts(Type wrapperType)
        {
            var info = (IDocumentStatisticsInfo)Activator.CreateInstance(wrapperType);

            info.WordsCount = 12;
            info.PagesCount = 2;

            Assert.Equal("Telerik.Windows.Documents.Model.DocumentStatisticsInfo, Telerik.Windows.Documents, Culture=neutral, PublicKeyToken=5803cfa389c90ce7",
                ((dynamic)info).GetRealType());
            Assert.Equal(12, info.WordsCount);
            Assert.Equal(2, info.PagesCount);
            // A count never set reads as the default of its type.
            Assert.Equal(0, info.LinesCount);
        }

        [Fact]
        public void SplitButtonFindsItsPartsInTheVisualTree()
        {
            var window = NewWindow(Tree);

            Wpf.RadSplitButton split = window.Find.ByType<Wpf.RadSplitButton>();
            IRadSplitButton asInterface = split;

            Assert.Equal("saveSplit", split.Name);
            Assert.Equal("ButtonPart", asInterface.ButtonElement.Name);
            Assert.IsType<Wpf.RadButton>(asInterface.ButtonElement);
            Assert.Equal("DropDownPart", asInterface.DropDownElement.Name);
            Assert.IsType<Wpf.RadToggleButton>(asInterface.DropDownElement);
            Assert.Equal("arrow", asInterface.DropDownIndicatorElement.Name);
            Assert.Equal("8", asInterface.DropDownIndicatorElement.Uid);
        }

        [Fact]
        public void CardViewReadsTheCardsAndGroupHeadersInViewAgainAfterAScroll()
        {
            var window = NewWindow(CardView("north", "a", "b"));
            var trees = new System.Collections.Generic.Queue<string>();
            AnswerTreeReads(window, trees);
            Wpf.RadCardView cards = window.Find.ByType<Wpf.RadCardView>();
            Assert.Equal(new[] { "a", "b" }, cards.VisibleCardViewItems.Select(card => card.Name).ToArray());
            Assert.Equal(new[] { "north" }, cards.GroupItems.Select(group => group.Name).ToArray());

            // Scrolled: the agent sends the tree with the cards now realized.
            trees.Enqueue(CardView("south", "b", "c"));

            Assert.Equal(new[] { "b", "c" }, cards.VisibleCardViewItems.Select(card => card.Name).ToArray());
            Assert.Equal(new[] { "south" }, cards.GroupItems.Select(group => group.Name).ToArray());
        }

        private static string CardView(string group, params string[] cards)
        {
            return "<Window Uid='1'><RadCardView Name='cards' Uid='2'>" +
                "<RadCardViewGroupItem Name='" + group + "' Uid='" + group + "' />" +
                string.Concat(cards.Select(card => "<RadCardViewItem Name='" + card + "' Uid='" + card + "' />")) +
                "</RadCardView></Window>";
        }

        /// <summary>
        /// The window's own agent answers its tree reads: each queued tree once, then "unchanged" (an empty tree).
        /// </summary>
        private static void AnswerTreeReads(WpfWindow window, System.Collections.Generic.Queue<string> trees)
        {
            Func<BrowserCommand, BrowserCommand> execute = command =>
            {
                command.Response = new SilverlightResponse { Out = trees.Count > 0 ? trees.Dequeue() : string.Empty }.AsString();
                return command;
            };
            object proxy = Activator.CreateInstance(typeof(SilverlightProxy), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { window, execute }, null);
            typeof(WpfWindow).GetField("_proxy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, proxy);
        }

        [Fact]
        public void PivotGroupHeadersAreFoundByTheirWrapperType()
        {
            var window = NewWindow(
                "<Window Uid='1'><PivotGridPanel Name='rows' Uid='2'>" +
                "<PivotHeader Name='total' Uid='3' />" +
                "<PivotGroupHeader Name='north' Uid='4' />" +
                "<PivotGroupHeader Name='south' Uid='5' />" +
                "</PivotGridPanel></Window>");

            // The wrapper's tag is what the find looks for: the tag of the elements the grid panel lists as group headers.
            var headers = window.Find.AllByType<Wpf.RadPivotGroupHeader>();

            Assert.Equal(new[] { "north", "south" }, headers.Select(header => header.Name).ToArray());
        }
    }
}
