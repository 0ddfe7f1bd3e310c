using System;
using System.Globalization;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Exceptions;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestingFramework.Controls.KendoUI.Angular.DropdownList;
using Telerik.TestingFramework.Controls.KendoUI.Angular.List;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Button;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.DropdownList;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // The wrappers read and drive pages served from 127.0.0.1 to one headless Chromium. Each page holds the markup
    // and the client-side objects of its control as a page of that library would have them.
    public partial class WebControlWrappersTests : IClassFixture<ChromiumFixture>
    {
        // A server-rendered grid (046): the master table and its rows, and the client objects that $find gives.
        private const string RadGridPage =
            "<html><body><div id='grid' class='RadGrid RadGrid_Default'>" +
            "<table id='grid_ctl00' class='rgMasterTable'>" +
            "<thead><tr><th class='rgHeader'>Name</th><th class='rgHeader'>Age</th></tr></thead>" +
            "<tbody><tr id='grid_ctl00__0' class='rgRow'><td>Ann</td><td>31</td></tr>" +
            "<tr id='grid_ctl00__1' class='rgAltRow'><td>Bob</td><td>42</td></tr></tbody>" +
            "</table></div>" +
            "<div id='plain'>not a control</div>" +
            "<script>" +
            "var items = [].map.call(document.querySelectorAll('#grid_ctl00 tbody tr'), function (row) {" +
            "  var selected = false;" +
            "  return { get_element: function () { return row; }, get_selected: function () { return selected; }," +
            "           set_selected: function (value) { selected = value; row.className += value ? ' rgSelectedRow' : ''; } };" +
            "});" +
            "var tableView = { _hasMultiHeaders: false, get_dataItems: function () { return items; }," +
            "  selectItem: function (row) { items.forEach(function (item) { if (item.get_element() === row) item.set_selected(true); }); } };" +
            "var grid = { ClientSettings: { Selecting: { AllowRowSelect: true } } };" +
            "window.$find = function (id) { return { grid: grid, grid_ctl00: tableView }[id] || null; };" +
            "</script></body></html>";

        // A server-rendered grid (046) with static headers: the header cells stand in a table of their own, whose id
        // has the "_Header" suffix; $find knows only the master table view and its columns.
        private const string RadGridStaticHeadersPage =
            "<html><body><div id='grid' class='RadGrid RadGrid_Default'>" +
            "<div class='rgHeaderDiv'><table id='grid_ctl00_Header' class='rgMasterTable'>" +
            "<thead><tr><th class='rgHeader'>Name</th><th class='rgHeader'>Age</th></tr></thead></table></div>" +
            "<div class='rgDataDiv'><table id='grid_ctl00' class='rgMasterTable'>" +
            "<tbody><tr id='grid_ctl00__0' class='rgRow'><td>Ann</td><td>31</td></tr></tbody></table></div></div>" +
            "<script>" +
            "var columns = ['Name', 'Age'].map(function (name) { return { get_uniqueName: function () { return name; } }; });" +
            "var tableView = { _hasMultiHeaders: false, get_columns: function () { return columns; } };" +
            "var grid = { ClientSettings: { Selecting: { AllowRowSelect: true } } };" +
            "window.$find = function (id) { return { grid: grid, grid_ctl00: tableView }[id] || null; };" +
            "</script></body></html>";

        // A server-rendered grid (046) grouped by team: a group header row before the data rows, whose expand
        // column holds bare input buttons carrying the collapse or expand class; a click on a row selects it.
        private const string RadGridGroupedPage =
            "<html><body><div id='grid' class='RadGrid RadGrid_Default'><table id='grid_ctl00' class='rgMasterTable'>" +
            "<thead><tr><th class='rgHeader rgExpandCol'></th><th class='rgHeader'>Name</th></tr></thead><tbody>" +
            "<tr class='rgGroupHeader'><td colspan='2'>Team: A</td></tr>" +
            "<tr id='grid_ctl00__0' class='rgRow'><td><input type='button' class='rgCollapse'></td><td>Ann</td></tr>" +
            "<tr id='grid_ctl00__1' class='rgAltRow'><td><input type='button' class='rgExpand'></td><td>Bob</td></tr>" +
            "</tbody></table></div>" +
            "<script>" +
            "var items = [].map.call(document.querySelectorAll('#grid_ctl00 tbody tr[id]'), function (row) {" +
            "  var selected = false; row.addEventListener('click', function () { selected = true; });" +
            "  return { get_selected: function () { return selected; } };" +
            "});" +
            "var tableView = { _hasMultiHeaders: false, get_dataItems: function () { return items; } };" +
            "var grid = { ClientSettings: { Selecting: { AllowRowSelect: true } } };" +
            "window.$find = function (id) { return { grid: grid, grid_ctl00: tableView }[id] || null; };" +
            "</script></body></html>";

        // A server-rendered tree view (046), its nodes' text in links (as nodes with a navigate URL have it), and the
        // client objects of the tree and its nodes.
        private const string RadTreeViewPage =
            "<html><body><div id='tree' class='RadTreeView RadTreeView_Default'><ul class='rtUL rtLines'>" +
            "<li class='rtLI rtFirst'><div class='rtTop'><span class='rtPlus'></span><a class='rtIn' href='#fruits'>Fruits</a></div>" +
            "<ul class='rtUL' style='display:none'><li class='rtLI'><div><a class='rtIn' href='#apple'>Apple</a></div></li></ul></li>" +
            "<li class='rtLI rtLast'><div><a class='rtIn' href='#roots'>Roots</a></div></li>" +
            "</ul></div>" +
            "<script>" +
            "var nodes = [];" +
            "function addNodes(ul, prefix) { [].forEach.call(ul.children, function (li, i) {" +
            "  var index = prefix + i, expanded = false, group = li.querySelector('ul');" +
            "  nodes.push({ _li: li, get_text: function () { return li.querySelector('.rtIn').textContent; }," +
            "    get_expanded: function () { return expanded; }, _getHierarchicalIndex: function () { return index; }," +
            "    expand: function () { expanded = true; group.style.display = ''; }," +
            "    collapse: function () { expanded = false; group.style.display = 'none'; }," +
            "    set_expanded: function (value) { if (value) this.expand(); else this.collapse(); } });" +
            "  if (group) addNodes(group, index + ':'); }); }" +
            "addNodes(document.querySelector('#tree > ul'), '');" +
            "var tree = { get_allNodes: function () { return nodes; }," +
            "  findNodeByText: function (text) { return nodes.filter(function (n) { return n.get_text() === text; })[0]; }," +
            "  _extractItemFromDomElement: function (li) { return nodes.filter(function (n) { return n._li === li; })[0]; } };" +
            "window.$find = function (id) { return id === 'tree' ? tree : null; };" +
            "</script></body></html>";

        // A jQuery-widget grid, tree view and tab strip (058); the tree's icons and the tabs answer clicks as the
        // widgets do.
        private const string KendoPage =
            "<html><body>" +
            "<div id='grid' data-role='grid' class='k-grid'><table role='grid'>" +
            "<thead><tr><th>Name</th><th>Age</th></tr></thead>" +
            "<tbody><tr role='row' class='k-master-row'><td role='gridcell'>Ann</td><td role='gridcell'>31</td></tr>" +
            "<tr role='row' class='k-alt k-state-selected'><td role='gridcell'>Bob</td><td role='gridcell'>42</td></tr></tbody>" +
            "</table></div>" +
            "<div id='tree' data-role='treeview'><ul class='k-group k-treeview-lines'>" +
            "<li class='k-item' role='treeitem' data-expanded='false'><div><span class='k-icon k-i-expand'></span><span class='k-in'>Fruits</span></div>" +
            "<ul class='k-group' style='display:none'>" +
            "<li class='k-item' role='treeitem'><div><span class='k-in'>Apple</span></div></li>" +
            "<li class='k-item' role='treeitem'><div><span class='k-in'>Pear</span></div></li></ul></li>" +
            "</ul></div>" +
            "<div id='tabs' data-role='tabstrip'><ul class='k-tabstrip-items k-reset'>" +
            "<li class='k-item k-state-active'><span class='k-link'>One</span></li>" +
            "<li class='k-item'><span class='k-link'>Two</span></li></ul></div>" +
            "<script>" +
            "[].forEach.call(document.querySelectorAll('#tree .k-icon'), function (icon) {" +
            "  icon.addEventListener('click', function () { var node = icon.parentNode.parentNode;" +
            "    var open = node.getAttribute('data-expanded') !== 'true'; node.setAttribute('data-expanded', open ? 'true' : 'false');" +
            "    icon.className = open ? 'k-icon k-i-collapse' : 'k-icon k-i-expand'; node.querySelector('ul').style.display = open ? '' : 'none'; });" +
            "});" +
            "[].forEach.call(document.querySelectorAll('#tabs li'), function (tab) {" +
            "  tab.addEventListener('click', function () {" +
            "    [].forEach.call(document.querySelectorAll('#tabs li'), function (t) { t.className = 'k-item'; });" +
            "    tab.className = 'k-item k-state-active'; });" +
            "});" +
            "</script></body></html>";

        // A jQuery-widget calendar with 29 April 2011 selected, and a grid's filterable header cell with its filter
        // menu (058), reached through the widgets' client objects that $(...).data(...) gives.
        private const string KendoCalendarAndFilterMenuPage =
            "<html><body>" +
            "<div id='calendar' data-role='calendar'><table><tbody><tr>" +
            "<td class='k-state-selected'><a data-value='2011/3/29'>29</a></td></tr></tbody></table></div>" +
            "<table><thead><tr><th id='age' class='k-header k-filterable'>Age</th></tr></thead></table>" +
            "<script>" +
            "var calendar = { value: function () { return new Date(2011, 3, 29); } };" +
            "var menu = { popup: { shown: false, visible: function () { return this.shown; }, open: function () { this.shown = true; } } };" +
            "window.$ = function () { return { data: function (name) { return name === 'kendoCalendar' ? calendar : menu; } }; };" +
            "</script></body></html>";

        // An Angular drop-down list (059) with its popup list; an item's click selects it as the component does.
        private const string AngularPage =
            "<html><body>" +
            "<kendo-dropdownlist id='fruit' class='k-dropdownlist' role='combobox' aria-expanded='false'>" +
            "<span class='k-input-inner'>Apple</span>" +
            "</kendo-dropdownlist>" +
            "<kendo-popup id='popup' style='display:none'><kendo-list><div class='k-list-content'><ul role='listbox' class='k-list-ul'>" +
            "<li class='k-list-item k-state-selected' id='k-a1b2-c3d4-e5f6-g7h8-apple'>Apple</li>" +
            "<li class='k-list-item' id='k-a1b2-c3d4-e5f6-g7h8-banana'>Banana</li>" +
            "<li class='k-list-item' id='k-a1b2-c3d4-e5f6-g7h8-cherry'>Cherry</li>" +
            "</ul></div></kendo-list></kendo-popup>" +
            "<script>" +
            "var host = document.getElementById('fruit'), input = host.querySelector('.k-input-inner'), popup = document.getElementById('popup');" +
            "input.addEventListener('click', function () { var open = host.getAttribute('aria-expanded') !== 'true';" +
            "  host.setAttribute('aria-expanded', open ? 'true' : 'false'); popup.style.display = open ? '' : 'none'; });" +
            "[].forEach.call(popup.querySelectorAll('li'), function (item) {" +
            "  item.addEventListener('click', function () {" +
            "    [].forEach.call(popup.querySelectorAll('li'), function (i) { i.className = 'k-list-item'; });" +
            "    item.className = 'k-list-item k-state-selected'; input.textContent = item.textContent;" +
            "    host.setAttribute('aria-expanded', 'false'); popup.style.display = 'none'; });" +
            "});" +
            "</script></body></html>";

        // A web-assembly component grid (041): the component's root and the wrappers of its rendered table.
        private const string BlazorGridPage =
            "<html><body><div id='people' class='k-grid telerik-blazor' data-id='a7c1'>" +
            "<div class='k-grid-aria-root'><div class='k-grid-container'><div class='k-grid-content'><div class='k-virtual-content'><div class='k-virtual-position'>" +
            "<table role='grid'><tbody>" +
            "<tr class='k-master-row' role='row' data-render-row-index='1'><td role='gridcell'>Ann</td><td role='gridcell'>31</td></tr>" +
            "<tr class='k-master-row k-alt k-selected' role='row' data-render-row-index='2'><td role='gridcell'>Bob</td><td role='gridcell'>42</td></tr>" +
            "</tbody></table></div></div></div></div></div></div></body></html>";

        // A web-assembly drop-down list (041) and its popup, tied together in the library's registry of component
        // instances by their data-id; a click on the list shows the popup.
        private const string BlazorDropDownPage =
            "<html><body>" +
            "<span id='size' class='k-dropdownlist k-dropdown telerik-blazor' data-id='b41f'><span class='k-input-inner'>Medium</span></span>" +
            "<div class='k-animation-container telerik-blazor' data-id='c77e' style='display:none'><ul><li>Small</li><li>Medium</li></ul></div>" +
            "<script>" +
            "var list = document.getElementById('size'), popup = document.querySelector('[data-id=c77e]');" +
            "window.TelerikBlazor = { _instances: { b41f: { element: list }, c77e: { element: popup, anchor: list, _visible: false } } };" +
            "list.addEventListener('click', function () { var p = TelerikBlazor._instances.c77e; p._visible = !p._visible;" +
            "  popup.style.display = p._visible ? '' : 'none'; });" +
            "</script></body></html>";

        // Web-assembly buttons (041): one on its own, and one each as the toggle of a combo box and of a date picker and
        // as the action of a window's title bar.
        private const string BlazorButtonsPage =
            "<html><body><button class='k-button telerik-blazor'>Save</button>" +
            "<span class='k-combobox telerik-blazor'><input class='k-input-inner'><button class='k-input-button k-button telerik-blazor'>Open</button></span>" +
            "<span class='k-datepicker telerik-blazor'><input class='k-input-inner'><button class='k-input-button k-button telerik-blazor'>Pick</button></span>" +
            "<div class='k-window telerik-blazor'><div class='k-window-titlebar'><span class='k-window-title'>Note</span>" +
            "<div class='k-window-titlebar-actions'><button class='k-button k-window-titlebar-action telerik-blazor'>Close</button></div></div></div>" +
            "</body></html>";

        // Two tree nodes (058), one marked selected with the class of the current releases, one with the class of
        // the releases from R1_2012 on.
        private const string KendoSelectedNodesPage =
            "<html><body><div id='tree' data-role='treeview'><ul class='k-group'>" +
            "<li class='k-item' role='treeitem'><div><span class='k-in k-selected'>Current</span></div></li>" +
            "<li class='k-item' role='treeitem'><div><span class='k-in k-state-selected'>Older</span></div></li>" +
            "</ul></div></body></html>";

        // A server-rendered menu (046) in its form, with two popup divs: the first closed (display:none), the second
        // open.
        private const string RadMenuPage =
            "<html><body><form id='form1'>" +
            "<div id='menu' class='RadMenu RadMenu_Default'><ul class='rmRootGroup'><li class='rmItem'>File</li></ul></div>" +
            "<div id='closedPopup' class='RadMenuPopup RadMenuPopup_Default' style='display:none'><ul><li>Open</li></ul></div>" +
            "<div id='openPopup' class='RadMenuPopup RadMenuPopup_Default' style='display:block'><ul><li>Save</li></ul></div>" +
            "</form></body></html>";

        // A server-rendered slider (046): its wrapper div and the client object that $find gives, at 2.5.
        private const string RadSliderPage =
            "<html><body><div id='RadSliderWrapper_volume' class='RadSlider'></div>" +
            "<script>" +
            "var slider = { get_value: function () { return 2.5; } };" +
            "window.$find = function (id) { return id === 'volume' ? slider : null; };" +
            "</script></body></html>";

        // A server-rendered ribbon (046) with two tabs, the second selected, one group holding a split button and then
        // a plain button, and the ribbon's client object, which has no quick access toolbar.
        private const string RadRibbonBarPage =
            "<html><body><div id='ribbon' class='RadRibbonBar'><ul class='rrbTabStrip'>" +
            "<li id='home' class='rrbTab'><a class='rrbTablabel'>Home</a></li>" +
            "<li id='insert' class='rrbTab rrbSelectedTab'><a class='rrbTablabel'>Insert</a></li></ul>" +
            "<div class='rrbButtonGroup'><div class='rrbButtonGroupIn'>" +
            "<a id='paste' class='rrbButton'><span class='rrbButtonMid rrbSplitButton'>Paste</span></a>" +
            "<a id='copy' class='rrbButton'><span class='rrbButtonMid'>Copy</span></a>" +
            "</div></div></div>" +
            "<script>window.$find = function (id) { return id === 'ribbon' ? { get_quickAccessToolbar: function () { return null; } } : null; };</script>" +
            "</body></html>";

        // Two server-rendered tooltips (046) in their wrappers, and their client objects; the second is the one shown.
        private const string RadToolTipPage =
            "<html><body>" +
            "<div id='RadToolTipWrapper_tipA'><table id='a' class='rtWrapper'><tr><td>Alpha</td></tr></table></div>" +
            "<div id='RadToolTipWrapper_tipB'><table id='b' class='rtWrapper'><tr><td>Beta</td></tr></table></div>" +
            "<script>" +
            "var tips = { tipA: { get_text: function () { return 'Alpha'; } }, tipB: { get_text: function () { return 'Beta'; } } };" +
            "window.$find = function (id) { return tips[id] || null; };" +
            "(window.Telerik = window.Telerik || {}).Web = { UI: { RadToolTip: { getCurrent: function () { return tips.tipB; } } } };" +
            "</script></body></html>";

        // A server-rendered menu (046) and the client objects of the menu and its item, whose setters take a value as
        // the script does: any non-empty string is true.
        private const string RadMenuClientPage =
            "<html><body><form id='form1'><div id='menu' class='RadMenu RadMenu_Default'><ul class='rmRootGroup'>" +
            "<li class='rmItem'><a class='rmLink' href='#'><span class='rmText'>File</span></a></li></ul></div></form>" +
            "<script>" +
            "function flag() { var value = true; return { get: function () { return value; }, set: function (v) { value = !!v; } }; }" +
            "var clicked = flag(), enabled = flag(), focused = flag();" +
            "var item = { get_enabled: enabled.get, set_enabled: enabled.set, get_focused: focused.get, set_focused: focused.set," +
            "  get_text: function () { return document.querySelector('.rmText').textContent; }," +
            "  set_text: function (value) { document.querySelector('.rmText').textContent = value; } };" +
            "var menu = { get_clicked: clicked.get, set_clicked: clicked.set, _extractItemFromDomElement: function () { return item; } };" +
            "window.$find = function (id) { return id === 'menu' ? menu : null; };" +
            "</script></body></html>";

        // A server-rendered diagram (046): a shape group, a connection group and another shape group in one parent,
        // and the widget's shapes and connections arrays, each in its own order.
        private const string RadDiagramShapesPage =
            "<html><body><div id='diagram' class='RadDiagram RadDiagram_Default'><svg><g><g>" +
            "<g transform='translate(10,20)'><rect width='30' height='40'></rect></g>" +
            "<g><g><path d='M40 40 L100 60'></path></g></g>" +
            "<g transform='translate(100,60)'><rect width='50' height='20'></rect></g>" +
            "</g></g></svg></div>" +
            "<script>" +
            "function shape(x, y) { return { bounds: function () { return { x: x, y: y }; } }; }" +
            "var widget = { shapes: [shape(10, 20), shape(100, 60)], connections: [{ options: { from: { shapeId: 'first' }, to: { shapeId: 'second' } } }] };" +
            "window.$find = function (id) { return id === 'diagram' ? { get_kendoWidget: function () { return widget; } } : null; };" +
            "</script></body></html>";

        // A server-rendered editor (046) whose fore-color tool has no inner span, so its command name comes from its
        // second class.
        private const string RadEditorPage =
            "<html><body><div id='editor' class='RadEditor reWrapper'><ul class='reToolbar'>" +
            "<li><a class='reTool reForeColor' href='#' title='Color'></a></li></ul></div>" +
            "<script>window.$find = function (id) { return id === 'editor' ? { get_toolbarMode: function () { return 1; } } : null; };</script>" +
            "</body></html>";

        // A server-rendered panel bar (046): a parent item with an expand handle, its child and a root item without
        // one, as leaf items are rendered.
        private const string RadPanelBarPage =
            "<html><body><div id='panel' class='RadPanelBar RadPanelBar_Default'><ul class='rpRootGroup'>" +
            "<li class='rpItem rpFirst'><a class='rpLink rpExpandable' href='#'><span class='rpOut'><span class='rpExpandHandle'></span>" +
            "<span class='rpText'>Mail</span></span></a><div class='rpSlide'><ul class='rpGroup'>" +
            "<li class='rpItem'><a class='rpLink' href='#'><span class='rpOut'><span class='rpText'>Inbox</span></span></a></li></ul></div></li>" +
            "<li class='rpItem rpLast'><a class='rpLink' href='#'><span class='rpOut'><span class='rpText'>Notes</span></span></a></li>" +
            "</ul></div>" +
            "<script>window.$find = function (id) { return id === 'panel' ? { get_allItems: function () { return []; } } : null; };</script>" +
            "</body></html>";

        private readonly ChromiumFixture _fixture;
        private readonly Browser _browser;

        public WebControlWrappersTests(ChromiumFixture fixture)
        {
            _fixture = fixture;
            _browser = fixture.Browser;
        }

        private void Open(string name, string html)
        {
            _browser.NavigateTo(_fixture.AddPage(name, html));
        }

        [Fact]
        public void A_server_grid_s_rows_and_cells_are_read_and_a_row_is_selected_through_its_client_object()
        {
            Open("radgrid.html", RadGridPage);
            RadGrid grid = _browser.Find.ById<RadGrid>("grid");
            GridTableView master = grid.MasterTable;

            Assert.Equal(2, master.DataItems.Count);
            Assert.Equal("Bob", master.DataItems[1].DataCells[0].CellText);
            Assert.False(master.DataItems[1].Selected);

            master.SelectItems(1);

            Assert.True(master.DataItems[1].Selected);
            Assert.False(master.DataItems[0].Selected);
        }

        [Fact]
        public void A_column_of_a_server_grid_with_static_headers_is_found_by_its_name()
        {
            Open("radgridstatic.html", RadGridStaticHeadersPage);
            RadGrid grid = _browser.Find.ById<RadGrid>("grid");

            GridTableHeader age = grid.FindColumnByName("Age");

            Assert.Equal(1, age.ColumnIndex);
            Assert.Equal("grid_ctl00_Header", age.TableID);
        }

        [Fact]
        public void A_server_grid_row_s_expanded_state_is_read_from_a_bare_input_button()
        {
            Open("radgridgrouped.html", RadGridGroupedPage);
            GridTableView master = _browser.Find.ById<RadGrid>("grid").MasterTable;

            Assert.True(master.DataItems[0].Expanded);
            Assert.False(master.DataItems[1].Expanded);
        }

        [Fact]
        public void A_server_grid_row_is_selected_by_its_data_item_index_past_a_group_header()
        {
            Open("radgridselect.html", RadGridGroupedPage);
            GridTableView master = _browser.Find.ById<RadGrid>("grid").MasterTable;

            master.SelectItem(1);

            Assert.True(master.DataItems[1].Selected);
            Assert.False(master.DataItems[0].Selected);
        }

        [Fact]
        public void A_server_tree_node_is_found_by_its_text_and_expanded_through_its_client_object()
        {
            Open("radtree.html", RadTreeViewPage);
            RadTreeView tree = _browser.Find.ById<RadTreeView>("tree");
            RadTreeNode fruits = tree.FindNodeByText("Fruits");

            Assert.Equal("Fruits", fruits.Text);
            Assert.Equal("Apple", tree.FindNodeByText("Apple").Text);
            Assert.False(fruits.Expanded);

            tree.ExpandNodeByText("Fruits");

            Assert.True(fruits.Expanded);
        }

        [Fact]
        public void A_server_tree_node_is_collapsed_by_setting_expanded_to_false()
        {
            Open("radtreecollapse.html", RadTreeViewPage);
            RadTreeNode fruits = _browser.Find.ById<RadTreeView>("tree").FindNodeByText("Fruits");

            fruits.Expanded = true;
            Assert.True(fruits.Expanded);

            fruits.Expanded = false;

            Assert.False(fruits.Expanded);
        }

        [Fact]
        public void A_server_slider_s_value_is_read_the_same_under_a_culture_with_a_decimal_comma()
        {
            Open("radslider.html", RadSliderPage);
            RadSlider slider = _browser.Find.ById<RadSlider>("RadSliderWrapper_volume");
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.5m, slider.CurrentValue);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void A_ribbon_split_button_is_no_plain_button_and_a_plain_button_counts_it_in_its_index()
        {
            Open("radribbon.html", RadRibbonBarPage);

            Assert.Throws<ArgumentException>(() => _browser.Find.ById("paste").As<RadRibbonBarButton>());
            Assert.Equal(1, _browser.Find.ById("copy").As<RadRibbonBarButton>().ItemIndex);
        }

        [Fact]
        public void A_ribbon_tab_is_selected_by_its_own_class()
        {
            Open("radribbontabs.html", RadRibbonBarPage);

            Assert.False(_browser.Find.ById("home").As<RadRibbonBarTab>().IsSelected);
            Assert.True(_browser.Find.ById("insert").As<RadRibbonBarTab>().IsSelected);
        }

        [Fact]
        public void A_tooltip_reads_its_own_client_object_while_another_is_shown()
        {
            Open("radtooltip.html", RadToolTipPage);

            Assert.Equal("Alpha", _browser.Find.ById("a").As<RadToolTip>().Text);
        }

        [Fact]
        public void A_server_menu_s_popup_div_is_the_open_one()
        {
            Open("radmenu.html", RadMenuPage);
            RadMenu menu = _browser.Find.ById<RadMenu>("menu");

            Assert.Equal("openPopup", menu.PopupDiv.ID);
        }

        [Fact]
        public void A_server_panel_bar_s_items_are_read_with_its_leaf_items_that_have_no_expand_handle()
        {
            Open("radpanelbar.html", RadPanelBarPage);
            RadPanelBar panel = _browser.Find.ById<RadPanelBar>("panel");

            Assert.Equal(3, panel.AllItems.Count);
        }

        [Fact]
        public void A_server_menu_is_unclicked_and_its_item_disabled_and_unfocused_through_their_client_objects()
        {
            Open("radmenuclient.html", RadMenuClientPage);
            RadMenu menu = _browser.Find.ById<RadMenu>("menu");
            RadMenuItem file = _browser.Find.ByExpression<RadMenuItem>("class=~rmItem", "tagname=li");

            menu.Clicked = false;
            file.Enabled = false;
            file.Focused = false;

            Assert.False(menu.Clicked);
            Assert.False(file.Enabled);
            Assert.False(file.Focused);
        }

        [Fact]
        public void A_server_menu_item_is_given_a_text_with_an_apostrophe_through_its_client_object()
        {
            Open("radmenuclient.html", RadMenuClientPage);
            RadMenuItem file = _browser.Find.ByExpression<RadMenuItem>("class=~rmItem", "tagname=li");

            file.Text = "Ann's";

            Assert.Equal("Ann's", file.Text);
        }

        [Fact]
        public void A_server_diagram_s_shape_and_connection_are_read_by_their_own_index_when_they_are_mixed()
        {
            Open("raddiagram.html", RadDiagramShapesPage);

            var elements = _browser.Find.AllControls<DiagramElement>();

            Assert.Equal(100m, elements[2].PositionX);
            Assert.Equal("first", elements[1].ConnectionFrom);
            Assert.Equal("second", elements[1].ConnectionTo);
        }

        [Fact]
        public void A_server_editor_tool_without_an_inner_span_takes_its_command_name_from_its_class()
        {
            Open("radeditor.html", RadEditorPage);

            EditorCommand foreColor = _browser.Find.ByExpression<EditorCommand>("class=~reTool", "tagname=a");

            Assert.Equal("ForeColor", foreColor.CommandName);
        }

        [Fact]
        public void A_jquery_grid_s_rows_and_a_cell_s_text_are_read()
        {
            Open("kendogrid.html", KendoPage);
            KendoGrid grid = _browser.Find.ById<KendoGrid>("grid");

            var rows = grid.DataItems;

            Assert.Equal(2, rows.Count);
            Assert.Equal("Bob", rows[1].Find.AllControls<KendoGridDataCell>()[0].CellText);
            Assert.True(rows[1].Selected);
            Assert.False(rows[0].Selected);
        }

        [Fact]
        public void A_jquery_tree_node_is_expanded()
        {
            Open("kendotree.html", KendoPage);
            KendoTreeView tree = _browser.Find.ById<KendoTreeView>("tree");
            KendoTreeNode fruits = tree.AllNodes[0];

            Assert.Equal("Fruits", fruits.NodeName);
            Assert.Equal(2, fruits.ChildNodesCount);
            Assert.False(fruits.Expanded);

            fruits.Expand();

            Assert.True(fruits.Expanded);
        }

        [Fact]
        public void A_jquery_tab_is_selected()
        {
            Open("kendotabs.html", KendoPage);
            KendoTabStrip strip = _browser.Find.ById<KendoTabStrip>("tabs");
            KendoTab two = strip.AllTabs[1];

            Assert.Equal("Two", two.TabTitle);
            Assert.False(two.Selected);

            two.Select();
            two.Refresh();
            strip.AllTabs[0].Refresh();

            Assert.True(two.Selected);
            Assert.False(strip.AllTabs[0].Selected);
        }

        [Fact]
        public void A_jquery_calendar_s_selected_date_is_read()
        {
            Open("kendocalendar.html", KendoCalendarAndFilterMenuPage);
            KendoCalendar calendar = _browser.Find.ById<KendoCalendar>("calendar");

            Assert.Equal(new DateTime(2011, 4, 29), calendar.CalendarFullDateValue);
            Assert.Equal(new DateTime(2011, 4, 29), calendar.SelectedDate);
        }

        [Fact]
        public void A_jquery_filter_menu_is_opened_on_its_header_cell()
        {
            Open("kendofiltermenu.html", KendoCalendarAndFilterMenuPage);
            KendoFilterMenu menu = _browser.Find.ById<KendoFilterMenu>("age");

            Assert.Equal("false", menu.FilterMenuOpened);
            menu.Open();
            Assert.Equal("true", menu.FilterMenuOpened);
        }

        [Fact]
        public void An_item_is_selected_from_an_angular_drop_down_list()
        {
            Open("angular.html", AngularPage);
            KendoAngularDropdownList list = _browser.Find.ById<KendoAngularDropdownList>("fruit");

            Assert.Equal("Apple", list.SelectedItemText);
            list.ToggleList();
            Assert.True(list.IsExpanded);

            KendoAngularList popup = _browser.Find.ByExpression<KendoAngularList>("tagname=kendo-list");
            Assert.Equal(3, popup.ItemsCount);
            popup.SelectItemByText("Banana", false);
            list.Refresh();
            popup.Refresh();

            Assert.Equal("Banana", list.SelectedItemText);
            Assert.Equal("banana", popup.SelectedItemsList.Single().Value);
            Assert.False(list.IsExpanded);
        }

        [Fact]
        public void A_web_assembly_grid_s_rows_and_a_cell_s_text_are_read()
        {
            Open("blazorgrid.html", BlazorGridPage);
            TelerikBlazorGrid grid = _browser.Find.ById<TelerikBlazorGrid>("people");

            var rows = grid.DataItems;

            Assert.Equal(2, rows.Count);
            Assert.Equal(1, rows[1].ItemIndex);
            Assert.Equal("Bob", rows[1].Find.AllControls<TelerikBlazorGridDataCell>()[0].CellText);
            Assert.True(rows[1].IsSelected);
            Assert.False(rows[0].IsSelected);
        }

        [Fact]
        public void A_web_assembly_drop_down_list_opens_its_popup_found_through_the_data_ids()
        {
            Open("blazordropdown.html", BlazorDropDownPage);
            TelerikBlazorDropdownList list = _browser.Find.ById<TelerikBlazorDropdownList>("size");

            Assert.Equal("Medium", list.SelectedItemText);
            Assert.False(list.IsExpanded);

            list.ToggleList(false, 0);

            Assert.True(list.IsExpanded);
        }

        [Fact]
        public void A_web_assembly_button_is_found_only_outside_combo_boxes_pickers_and_window_title_bars()
        {
            Open("blazorbuttons.html", BlazorButtonsPage);

            Assert.Equal(new[] { "Save" }, _browser.Find.AllControls<TelerikBlazorButton>().Select(button => button.BaseElement.InnerText));
        }

        [Theory]
        [InlineData(TelerikComponentsVersion.Latest, "Current")]
        [InlineData(TelerikComponentsVersion.R1_2012, "Older")]
        public void A_tree_node_reads_its_selection_with_the_class_of_the_components_version_in_the_settings(TelerikComponentsVersion version, string selected)
        {
            Open("kendoversions.html", KendoSelectedNodesPage);
            _fixture.Manager.Settings.TelerikComponentsVersion = version;
            try
            {
                KendoTreeView tree = _browser.Find.ById<KendoTreeView>("tree");

                Assert.Equal(new[] { selected }, tree.AllNodes.Where(node => node.Selected).Select(node => node.NodeName));
            }
            finally
            {
                _fixture.Manager.Settings.TelerikComponentsVersion = TelerikComponentsVersion.Latest;
            }
        }

        [Fact]
        public void The_common_asserts_compare_a_wrapper_s_property_and_throw_when_it_does_not_match()
        {
            Open("blazorasserts.html", BlazorGridPage);
            TelerikBlazorGrid grid = _browser.Find.ById<TelerikBlazorGrid>("people");

            Assert.True(grid.ControlAssert().NumberValue("SelectedItemsCount", 1, NumberCompareType.Equals));
            Assert.True(grid.ControlAssert().DecimalValue("SelectedItemsCount", 0.5m, NumberCompareType.GreaterThan));
            Assert.True(grid.ControlAssert().StringValue("ID", "peop", StringCompareType.StartsWith));
            Assert.Throws<AssertException>(() => grid.ControlAssert().DecimalValue("SelectedItemsCount", 1m, NumberCompareType.NotEqual));
            Assert.Throws<AssertException>(() => grid.ControlAssert().NumberValue("SelectedItemsCount", 2, NumberCompareType.Equals));
        }

        [Fact]
        public void A_wrapper_refuses_an_element_that_is_not_its_control()
        {
            Open("plain.html", RadGridPage);
            Element plain = _browser.Find.ById("plain");

            Assert.Throws<ArgumentException>(() => plain.As<RadGrid>());
            Assert.Throws<ArgumentException>(() => plain.As<KendoGrid>());
            Assert.Throws<ArgumentException>(() => plain.As<KendoAngularDropdownList>());
            Assert.Throws<ArgumentException>(() => plain.As<TelerikBlazorGrid>());
        }
    }
}
