/*
 * Builds a dialog for editing a Settings object: a main property grid shows the whole object, and
 * one tab per test type registered in the orchestrator's packages holds a further property grid.
 * The constructor creates those tabs. Initialize stores the owning TestListsView and calls Bind,
 * which points the main grid at the settings and each tab's grid at the part for its test type.
 * When the dialog closes with OK, whatever the main grid holds is handed to the parent's
 * UpdateTestListSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.UI;
using Telerik.TestStudio;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.TestStudio
{
    public partial class EditTestListSettings : UserControl, IModalUIContent
    {
        /// <summary>
        /// Set by Initialize and read only when the dialog closes with OK, so Initialize must run
        /// before the dialog is shown.
        /// </summary>
        private TestListsView parent;
        #region Constructor
        public EditTestListSettings()
        {
            InitializeComponent();
            TabItem ti;
            TestType t;
            // Each package key adds one tab, headed by the enum name of its test type, with a new
            // PropertyGrid stored under that type so Bind can find it later.
            foreach(var kvp in ArtOfTest.WebAii.Design.Orchestrator.Current.Packages)
            {
                ti = new TabItem();
                t = kvp.Key;
                ti.Header = t.ToString();
                _dynamicProperties[t] = new PropertyGrid();
                this.tabControl1.Items.Add(ti);
                ti.Content = _dynamicProperties[t];

            }
        }
        #endregion

        #region Methods
        
        #region Private Members
        /// <summary>
        /// Field initializers run before the constructor body, so this dictionary already exists
        /// when the constructor fills it.
        /// </summary>
        private Dictionary<TestType, PropertyGrid> _dynamicProperties = new Dictionary<TestType, PropertyGrid>();
        #endregion
        #region Public Members
        /// <summary>
        /// Entry point for the dialog: stores the parent that receives the result, then fills every
        /// grid from the given settings.
        /// </summary>
        public void Initialize(TestListsView parent, Settings settings)
        {
            this.parent = parent;
            Bind(settings);
        }

        /// <summary>
        /// Each package's tab shows the settings of its test type (Web, Wpf). Any other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Bind(Settings settings)
        {
            propertyGrid1.SelectedObject = settings;
            object property;

            foreach(var kvp in _dynamicProperties)
            {
                // The Load tab gets null, so its grid stays empty. For example, with Web and Load
                // packages the Web tab shows settings.Web and the Load tab shows nothing.
                switch (kvp.Key)
                {
                    case TestType.Web:
                        property = settings.Web;
                        break;
                    case TestType.Wpf:
                        property = settings.Wpf;
                        break;
                    case TestType.Load:
                        property = null;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("testType");
                }

                kvp.Value.SelectedObject = property;
            }
        }
        #endregion
        #endregion

        #region Events
        #region IModalUIContent Members

        bool IModalUIContent.OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        void IModalUIContent.OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            // Only OK sends the settings back; every other result skips the parent call.
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                // The as cast yields null if the main grid holds something other than a Settings
                // object, and that null is passed to the parent as is.
                Settings newSets = propertyGrid1.SelectedObject as Settings;
                parent.UpdateTestListSettings(newSets);
            }
        }

        string IModalUIContent.Title
        {
            get { return "Edit Test List Settings"; }
        }

        #endregion

        #region IModalUIContent Members


        public bool CanResize
        {
            get { return false; }
        }

        #endregion

        #region IModalUIContent Members


        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        #endregion

        #region IModalUIContent Members


        public event ButtonStateChangedEventHandler ButtonStateChanged;
        
        #endregion

        #region IModalUIContent Members


        public void InitializeButtonStates()
        {
            
        }

        #endregion
        #endregion
    }
}
