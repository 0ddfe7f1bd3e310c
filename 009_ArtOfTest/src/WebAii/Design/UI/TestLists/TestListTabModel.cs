/*
 * Describes one settings tab: its header, the object the tab binds to, and whether a property grid
 * is used. Assigning a Settings.WebSettings through BindObject wraps it in a SettingsWrapper. The
 * wrapper's IsValid changes are then relayed through ValidationChanged, and the dialog uses them
 * to enable or disable its OK button.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.UI.TypeEditors;

namespace ArtOfTest.WebAii.Design.UI.TestLists
{
    public class TestListTabModel : DependencyObject
    {
        /// <summary>
        /// Registered without metadata, so BindObject defaults to null.
        /// </summary>
        public static DependencyProperty BindObjectProperty = DependencyProperty.Register("BindObject", typeof(object), typeof(TestListTabModel));

        public string Header { get; set; }
        /// <summary>
        /// The wrapping happens only through this CLR setter; a binding or a direct SetValue on
        /// BindObjectProperty stores the raw value and attaches no handler.
        /// </summary>
        public object BindObject {
            get { return GetValue(BindObjectProperty); }
            set
            {
                if (value is Settings.WebSettings)
                {
                    // Unsubscribes the previous wrapper so that a replaced wrapper no longer
                    // raises ValidationChanged for this tab.
                    var old = GetValue(BindObjectProperty) as SettingsWrapper;
                    if (old != null)
                    {
                        old.PropertyChanged -= settingsWrapper_PropertyChanged;
                    }
                    var settingsWrapper = new SettingsWrapper(value as Settings.WebSettings);
                    settingsWrapper.PropertyChanged += settingsWrapper_PropertyChanged;
                    SetValue(BindObjectProperty, settingsWrapper);
                }
                else SetValue(BindObjectProperty, value);
            }
        }

        public event Action<bool> ValidationChanged;
        private void OnValidationChanged(bool value)
        {
            if (this.ValidationChanged != null)
                this.ValidationChanged(value);
        }
        
        void settingsWrapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsValid changes are relayed, so edits to other properties do not toggle
            // validation.
            if(e.PropertyName == "IsValid")
            {
            SettingsWrapper s =sender as SettingsWrapper;
            if (s != null)
            OnValidationChanged(s.IsValid);
        }
        }
        /// <summary>
        /// Defaults to true, so each tab uses the property grid unless set otherwise.
        /// </summary>
        private bool usePropertyGrid = true;
        public bool UsePropertyGrid {
            get
            {
                return usePropertyGrid;
            }
            set { usePropertyGrid = value; }
        }
    }
}
