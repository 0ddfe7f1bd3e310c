/*
 * Hosts two DOM tree explorers side by side in a split panel, with a toolbar dropdown that shows
 * the first, the second or both. Callers pass BuildTree a dictionary of one or two named browser
 * states or designer browsers; each entry is given to the next free explorer, recorded under its
 * key, and then listed in the dropdown. Changing the dropdown selection relabels the explorers and
 * collapses or expands the split panels. Tree-node selections and property requests from either
 * explorer are raised again as this control's own events. At construction the control shows a
 * single empty "Recorder" tree and is disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The purpose of this user control is to provide 2 possible DOM visualizers that
    /// are hooked into the Recorder and display certain Dom-related information graphically.
    /// This will be used as a DOM explorer for the Actual and Expected DOMs.
    /// </summary>
    internal class DomVisualizer : System.Windows.Forms.UserControl
    {
        #region Events

        /// <summary>
        /// Raised with the payload of a child explorer's own PropertiesWindowRequest, so
        /// subscribers never attach to the explorers directly.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> PropertiesWindowRequest;

        /// <summary>
        /// Raises the PropertiesWindowRequest event
        /// </summary>
        /// <param name="element"></param>
        protected virtual void OnPropertiesWindowRequest(Object element)
        {
            // Raising is skipped when nobody has subscribed, since invoking a null delegate would
            // throw.
            if (PropertiesWindowRequest != null)
            {
                PropertiesWindowRequest(this, new GenericEventArgs<object>(element));
            }
        }

        /// <summary>
        /// Raised with only the first selected tree node whenever either explorer reports a
        /// selection.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> NodeSelected;

        protected virtual void OnNodeSelected(Object element)
        {
            if (NodeSelected != null)
            {
                NodeSelected(this, new GenericEventArgs<object>(element));
            }
        }

        #endregion
            
        #region Fields

        /// <summary>
        /// Availalbe Dom Explorers that can be assigned to the available Dom slots.
        /// </summary>
        private List<DOMExplorer> _assignableDoms;

        /// <summary>
        /// Available Dom Explorer objects added to this visualizer
        /// </summary>
        private Dictionary<string, DOMExplorer> _availableDomExplorers;

        /// <summary>
        /// Is highlighting the surface object enabled for this surface object
        /// </summary>
        private bool _enableSurfaceHighlight;

        /// <summary>
        /// Passed to both explorers in the constructor before any tree is built.
        /// </summary>
        private RecordingSurfaceManager _manager;

        #endregion Fields

        #region Constructors

       
        public DomVisualizer(RecordingSurfaceManager manager)
        {
            InitializeComponent();

            _availableDomExplorers = new Dictionary<string, DOMExplorer>();
            _assignableDoms = new List<DOMExplorer>();

            // Hooked before any tree is built, so the first BindDropDown and index change already
            // go through this handler.
            _uiDisplayedDomDropDown.SelectedIndexChanged += new EventHandler(_uiDisplayedDomDropDown_SelectedIndexChanged);
            
            // Make defaults for control
            this.EnableSurfaceHighlight = false;

            // Init dom visualizers
            _manager = manager;
            // Both explorers receive the manager before InitializeEmptyDom asks them to build a
            // tree.
            domExplorer1.SetRecordingManager(_manager);
            domExplorer2.SetRecordingManager(_manager);
            // The list order sets which explorer each BuildTree key gets: the first key goes to
            // domExplorer1 in Panel1, the second to domExplorer2 in Panel2.
            _assignableDoms.Add(domExplorer1);
            _assignableDoms.Add(domExplorer2);

            // Attach to Node Selected events
            domExplorer1.PropertiesWindowRequest += new EventHandler<GenericEventArgs<object>>(domExplorer_PropertiesWindowRequest);
            domExplorer2.PropertiesWindowRequest += new EventHandler<GenericEventArgs<object>>(domExplorer_PropertiesWindowRequest);

            domExplorer1.TreeNodeSelected += new EventHandler<TreeViewNodeSelectedEventArgs>(domExplorer_TreeNodeSelected);
            domExplorer2.TreeNodeSelected += new EventHandler<TreeViewNodeSelectedEventArgs>(domExplorer_TreeNodeSelected);

            // Leaves the control showing one empty "Recorder" tree, with surface highlight
            // switched back on and the whole control disabled.
            this.InitializeEmptyDom();
        }

        private void domExplorer_TreeNodeSelected(object sender, TreeViewNodeSelectedEventArgs e)
        {
            // A selection with no nodes, or with null as its first node, raises nothing.
            if (e.SelectedNodes.Count > 0 && e.SelectedNodes[0] != null)
            {
                OnNodeSelected(e.SelectedNodes[0]);
            }
        }

        private void domExplorer_PropertiesWindowRequest(object sender, GenericEventArgs<object> e)
        {
            this.OnPropertiesWindowRequest(e.Value );
        }

        /// <summary>
        /// The dropdown index maps to panels by position: 0 shows Panel1 (first key) alone, 1 shows
        /// Panel2 (second key) alone, and 2, the "(Compare)" entry that exists only with two keys,
        /// shows both.
        /// </summary>
        private void _uiDisplayedDomDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateDomLabels();

            if (_uiDisplayedDomDropDown.SelectedIndex == 2)
            {
                // Both
                _uiDomContainer.Panel2Collapsed = false;
                _uiDomContainer.Panel1Collapsed = false;
            }
            else if (_uiDisplayedDomDropDown.SelectedIndex == 0)
            {
                // Required Dom
                _uiDomContainer.Panel1Collapsed = false;
                _uiDomContainer.Panel2Collapsed = true;
            }
            else 
            {
                // Actual Dom
                _uiDomContainer.Panel1Collapsed = true;
                _uiDomContainer.Panel2Collapsed = false;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds a one-entry state dictionary whose key is "Recorder", so the explorer gets no
        /// DomVersion label.
        /// </summary>
        public void InitializeEmptyDom()
        {
            Dictionary<string, BrowserState> states = new Dictionary<string, BrowserState>();
            states.Add("Recorder", BrowserState.Empty);
            this.BuildTree(states, true);
            this.EnableSurfaceHighlight = true;

            // Callers must set Enabled again themselves after loading real DOM data; BuildTree
            // does not change it.
            this.Enabled = false;
        }


        /// <summary>
        /// The old key map is cleared before the count check, so with three or more states the
        /// method throws and leaves no keys listed. Example: {"Recorder": a, "Expected": b} builds
        /// a in domExplorer1 with no label and b in domExplorer2 labelled "Expected". The dropdown
        /// then reads "Recorder", "Expected", "(Compare)", and index 0 is selected.
        /// </summary>
        public void BuildTree(Dictionary<string, BrowserState> states, bool async)
        {
            // Reset visulaizer
            _availableDomExplorers.Clear();

            // Verify at most 2 states
            if (states.Count > 2)
            {
                throw new System.Exception("DomVisualizer is limited to only two states!");
            }

            // Build tree
            int i = 0;
            DOMExplorer domExplorer;
            foreach (string key in states.Keys)
            {
                // The index never goes past 1, because the count check above limits the loop to
                // two keys, matching the two entries in _assignableDoms.
                domExplorer = _assignableDoms[i];
                domExplorer.BuildTree(states[key], async);
                // A duplicate key cannot happen here, since the keys come from another dictionary.
                _availableDomExplorers.Add(key, domExplorer);
                if (key != "Recorder")
                    domExplorer.DomVersion = key;
                i++;
            }

            // Bind dropdown
            this.BindDropDown();

            if (_uiDisplayedDomDropDown.Items.Count > 0)
            {
                // Setting SelectedIndex fires the change event only when the index really changes,
                // so the handler is also called directly to reapply labels and panel layout when
                // index 0 was already selected.
                _uiDisplayedDomDropDown.SelectedIndex = 0;
                this._uiDisplayedDomDropDown_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does the same steps as the BrowserState overload, but for designer browsers, and always
        /// builds asynchronously.
        /// </summary>
        public void BuildTree(Dictionary<string, DesignerBrowser> designerBrowsers)
        {
            // Reset visulaizer
            _availableDomExplorers.Clear();
            
            // Verify at most 2 states
            if (designerBrowsers.Count > 2)
            {
                throw new System.Exception("DomVisualizer is limited to only two states!");
            }

            // Build tree
            int i = 0;
            DOMExplorer domExplorer;
            foreach (string key in designerBrowsers.Keys)
            {
                domExplorer = _assignableDoms[i];
                domExplorer.BuildTree(designerBrowsers[key], true);
                _availableDomExplorers.Add(key, domExplorer);
                if (key != "Recorder")
                    domExplorer.DomVersion = key;
                i++;
            }

            // Bind dropdown
            this.BindDropDown();

            if (_uiDisplayedDomDropDown.Items.Count > 0)
            {
                _uiDisplayedDomDropDown.SelectedIndex = 0;
                this._uiDisplayedDomDropDown_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// "(both)" selects index 2 directly. Any other key is selected by item text only if it was
        /// bound by the last BuildTree; unknown keys leave the selection as it was. The layout is
        /// then reapplied in every case.
        /// </summary>
        public void SetView(string key)
        {
            if (key == "(both)")
            {
                _uiDisplayedDomDropDown.SelectedIndex = 2;
            }
            else if (_availableDomExplorers.Keys.Contains(key))
            {
                _uiDisplayedDomDropDown.SelectedItem = key;
            }

            _uiDisplayedDomDropDown_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Highlights a givne element in the tree view
        /// </summary>
        /// <param name="domKey"></param>
        /// <param name="key"></param>
        public void HighlightElement(string domKey, Element key)
        {
            // Unknown DOM keys are ignored silently, unlike the indexer, which throws.
            if (_availableDomExplorers.ContainsKey(domKey))
            {
                this._availableDomExplorers[domKey].HighlightTreeNode(key);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Get a certain dom that is in this visualizer
        /// </summary>
        /// <param name="key">Key for the Dom (See availabeDoms)</param>
        /// <returns>The DOMExplorer instance for the requested Dom</returns>
        public DOMExplorer this[string key]
        {
            // Throws KeyNotFoundException naming the key, instead of returning null, when the key
            // was not bound by the last BuildTree.
            get
            {
                if (_availableDomExplorers.ContainsKey(key))
                {
                    return (DOMExplorer)_availableDomExplorers[key];
                }
                throw new System.Collections.Generic.KeyNotFoundException(string.Format("Dom key '{0}' is not found.", key));
            }
        }

        public string[] AvailableDoms
        {
            // Returns a new array each call, so later BuildTree calls do not change an array
            // already handed out.
            get { return _availableDomExplorers.Keys.ToArray(); }
        }

        public DOMExplorer[] AvailableDomTrees
        {
            get { return _availableDomExplorers.Values.ToArray(); }
        }

        /// <summary>
        /// The setter pushes the value into both explorers, whether or not they currently hold a
        /// tree.
        /// </summary>
        public bool EnableSurfaceHighlight
        {
            get { return _enableSurfaceHighlight; }
            set
            {
                _enableSurfaceHighlight = value;
                this.domExplorer1.EnabledSurfaceHighlight = _enableSurfaceHighlight;
                this.domExplorer2.EnabledSurfaceHighlight = _enableSurfaceHighlight;
            }
        }
        #endregion Properties
        
        #region Private methods
        
        /// <summary>
        /// Binds the dropdown list based on the available doms
        /// </summary>
        private void BindDropDown()
        {
            // Keys are listed in the order the dictionary enumerates them, so their positions
            // match the index-to-panel mapping in the selection handler.
            _uiDisplayedDomDropDown.Items.Clear();
            foreach (string key in _availableDomExplorers.Keys)
            {
                _uiDisplayedDomDropDown.Items.Add(key);
            }
            // The compare entry is added only when two DOMs are loaded, so index 2 exists only in
            // that case.
            if (_availableDomExplorers.Count > 1)
            {
                _uiDisplayedDomDropDown.Items.Add("(Compare)");
            }
        }

        /// <summary>
        /// Renames the DOM Explorer pages with binding titles.
        /// </summary>
        private void UpdateDomLabels()
        {
            foreach (KeyValuePair<string, DOMExplorer> pair in _availableDomExplorers)
            {
                // Each label is cleared first so the explorer bound to "Recorder" shows no version
                // text left over from an earlier build.
                pair.Value.DomVersion = string.Empty;
                if (pair.Key != "Recorder")
                    pair.Value.DomVersion = pair.Key;
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code creates it, so Dispose releases it only
            // in that case before the base cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

        private VsToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox _uiDisplayedDomDropDown;
        private System.Windows.Forms.SplitContainer _uiDomContainer;
        private DOMExplorer domExplorer1;
        private DOMExplorer domExplorer2;

        /// <summary>
        /// Puts the label and dropdown on a hidden-grip toolstrip at the top, with the split
        /// container filling the rest of the control. domExplorer1 sits in Panel1 and domExplorer2
        /// in Panel2, each docked to fill its panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ArtOfTest.WebAii.Design.VsToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this._uiDisplayedDomDropDown = new System.Windows.Forms.ToolStripComboBox();
            this._uiDomContainer = new System.Windows.Forms.SplitContainer();
            this.domExplorer1 = new ArtOfTest.WebAii.Design.UI.DOMExplorer();
            this.domExplorer2 = new ArtOfTest.WebAii.Design.UI.DOMExplorer();
            this.toolStrip1.SuspendLayout();
            this._uiDomContainer.Panel1.SuspendLayout();
            this._uiDomContainer.Panel2.SuspendLayout();
            this._uiDomContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this._uiDisplayedDomDropDown});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(583, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(92, 22);
            this.toolStripLabel1.Text = "Displayed DOM:";
            // 
            // _uiDisplayedDomDropDown
            // 
            this._uiDisplayedDomDropDown.Name = "_uiDisplayedDomDropDown";
            this._uiDisplayedDomDropDown.Size = new System.Drawing.Size(121, 25);
            // 
            // _uiDomContainer
            // 
            this._uiDomContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uiDomContainer.Location = new System.Drawing.Point(0, 25);
            this._uiDomContainer.Name = "_uiDomContainer";
            // 
            // _uiDomContainer.Panel1
            // 
            this._uiDomContainer.Panel1.Controls.Add(this.domExplorer1);
            // 
            // _uiDomContainer.Panel2
            // 
            this._uiDomContainer.Panel2.Controls.Add(this.domExplorer2);
            this._uiDomContainer.Size = new System.Drawing.Size(583, 513);
            this._uiDomContainer.SplitterDistance = 293;
            this._uiDomContainer.TabIndex = 1;
            // 
            // domExplorer1
            // 
            this.domExplorer1.BackColor = System.Drawing.SystemColors.Control;
            this.domExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.domExplorer1.EnabledSurfaceHighlight = true;
            this.domExplorer1.Location = new System.Drawing.Point(0, 0);
            this.domExplorer1.Name = "domExplorer1";
            this.domExplorer1.Size = new System.Drawing.Size(293, 513);
            this.domExplorer1.TabIndex = 0;
            // 
            // domExplorer2
            // 
            this.domExplorer2.BackColor = System.Drawing.SystemColors.Control;
            this.domExplorer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.domExplorer2.EnabledSurfaceHighlight = true;
            this.domExplorer2.Location = new System.Drawing.Point(0, 0);
            this.domExplorer2.Name = "domExplorer2";
            this.domExplorer2.Size = new System.Drawing.Size(286, 513);
            this.domExplorer2.TabIndex = 0;
            // 
            // DomVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._uiDomContainer);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DomVisualizer";
            this.Size = new System.Drawing.Size(583, 538);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._uiDomContainer.Panel1.ResumeLayout(false);
            this._uiDomContainer.Panel2.ResumeLayout(false);
            this._uiDomContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
