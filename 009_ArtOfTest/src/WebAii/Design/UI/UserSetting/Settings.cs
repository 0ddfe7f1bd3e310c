/*
 * Settings dialog that hosts a WPF user-settings panel inside a Windows Forms window and works on
 * the current project's user settings object. The constructor clones those settings first so that
 * Cancel can put the copy back, unless Apply has already been pressed. OK and Apply push the
 * current settings to the recording surface's overlay, reselect the element identification scheme
 * and mark the project dirty. Defaults replaces the settings with a fresh instance and rebinds the
 * panel. Exceptions while updating the overlay or resetting defaults are swallowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.Design.UI.UserSetting
{
    internal class Settings : Form
    {
        private UserSettings tmpSettings;
        private bool applyClicked;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost settingsHost;
        private UserSettingsUI userSettingsUI;

        /// <summary>
        /// Constructor for the dialog.
        /// </summary>
        public Settings()
        {
            // Creates a temp UserSettings to compare when clicking Cancel or it will replace.
            this.tmpSettings = Orchestrator.Current.Project.UserSettings.Clone() as UserSettings;
            
            // The clone above is taken before the panel is built, so it holds the settings as they
            // were when the dialog opened.
            this.InitializeComponent();

            // If the WPF panel has not loaded yet, a one-time Loaded handler repaints the form
            // once loading finishes.
            if (!this.userSettingsUI.IsLoaded)
            {
                this.userSettingsUI.Loaded +=
                    new System.Windows.RoutedEventHandler(this.userSettingsUI_Loaded);
            }
            
            Invalidate();

            // subscribe to events
            this.userSettingsUI.btnOK.Click +=
                new System.Windows.RoutedEventHandler(this.btnOK_Click);

            this.userSettingsUI.btnCancel.Click +=
                new System.Windows.RoutedEventHandler(this.btnCancel_Click);

            this.userSettingsUI.btnApply.Click +=
                new System.Windows.RoutedEventHandler(this.btnApply_Click);

            this.userSettingsUI.btnDef.Click +=
              new System.Windows.RoutedEventHandler(this.btnDef_Click);
        }

        private void userSettingsUI_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Invalidate();

            // Unsubscribe from this event, since it is only needed once.
            this.userSettingsUI.Loaded -= this.userSettingsUI_Loaded;
        }

        #region Event Processing

        /// <summary>
        /// Nothing is copied here: the handler propagates the current Project.UserSettings object
        /// to the overlay and the identification scheme, marks the project dirty and closes the
        /// dialog.
        /// </summary>
        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // apply the new changes which got saved in Project.UserSettings
            try
            {
                // update that in recording surface also
                if (Orchestrator.Current.RecordingSurface.OverlayDrawSurface != null)
                {
                    Orchestrator.Current.RecordingSurface.OverlayDrawSurface.CurrentUserSettings =
                        Orchestrator.Current.Project.UserSettings;
                }
            }
            catch (Exception ex)
            {
                ex = null;
                // don't care if this failed
            }
            
            this.UpdateIdentificationScheme();

            Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);

            this.Close();
        }

        private void btnDef_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // apply the new changes which got saved in Project.UserSettings
            try
            {
                // A new UserSettings object replaces the project's settings, so the panel's
                // DataContext is reset below; without that, the panel would keep editing the old
                // object.
                Orchestrator.Current.Project.UserSettings = new UserSettings();

                // update that in recording surface also
                if (Orchestrator.Current.RecordingSurface.OverlayDrawSurface != null)
                {
                    Orchestrator.Current.RecordingSurface.OverlayDrawSurface.CurrentUserSettings =
                        Orchestrator.Current.Project.UserSettings;
                }

                this.UserSettingsUI.DataContext = Orchestrator.Current.Project.UserSettings;
                
                // Element identification and the translator groups are reloaded against the new
                // settings object.
                this.UserSettingsUI.LoadElementIdentification();
                this.UserSettingsUI.Bind(
                    Orchestrator.Current.RecordingSurface.TranslationManager.TranslatorGroups);

                // This is set to true in the userSettings constructor, but in this scenario when reset was hit, this needed to be unchecked as well.
                this.UserSettingsUI.chkVerboseMode.IsChecked = false; 

                // Both highlight swatches are set to opaque red (alpha 255, red 255, green 0, blue
                // 0).
                this.UserSettingsUI.rectangle1.Fill =
                    new System.Windows.Media.SolidColorBrush(
                        System.Windows.Media.Color.FromArgb(255, 255, 0, 0));

                this.UserSettingsUI._elementRectangle.Stroke =
                    new System.Windows.Media.SolidColorBrush(
                        System.Windows.Media.Color.FromArgb(255, 255, 0, 0));
            }
            catch (Exception ex)
            {
                ex = null;
                // don't care if this failed
            }
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Once Apply has been pressed, Cancel only closes: the applied changes are kept and
            // the clone is not restored.
            if (!this.applyClicked)
            {
                // If the URL history is empty now, the restored copy's history is emptied too, so
                // history cleared while the dialog was open stays cleared after Cancel.
                if (Orchestrator.Current.Project.UserSettings.UrlHistory.Count == 0)
                {
                    this.tmpSettings.UrlHistory.Clear();
                }

                // The clone itself becomes the project's settings object, and the overlay and
                // identification scheme are then updated from it.
                Orchestrator.Current.Project.UserSettings = this.tmpSettings;

                // update that in recording surface also
                try
                {
                    if (Orchestrator.Current.RecordingSurface.OverlayDrawSurface != null)
                    {
                        Orchestrator.Current.RecordingSurface.OverlayDrawSurface.CurrentUserSettings =
                            Orchestrator.Current.Project.UserSettings;
                    }
                }
                catch (Exception ex)
                {
                    ex = null;
                    // don't care if this failed
                }

                this.UpdateIdentificationScheme();
            }

            this.Close();
        }

        private void btnApply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // apply the new changes which got saved in Project.UserSettings
            try
            {
                // update that in recording surface also
                if (Orchestrator.Current.RecordingSurface.OverlayDrawSurface != null)
                {
                    Orchestrator.Current.RecordingSurface.OverlayDrawSurface.CurrentUserSettings =
                        Orchestrator.Current.Project.UserSettings;
                }
            }
            catch (Exception ex)
            {
                ex = null;
                // don't care if this failed
            }
            
            this.UpdateIdentificationScheme();

            Orchestrator.Current.OnProjectDirtied(Orchestrator.Current.Project.ProjectFileFullPath);

            // Records that changes were applied, so a later Cancel keeps them instead of restoring
            // the snapshot taken when the dialog opened.
            this.applyClicked = true;
            Utils.ShowDialog("Settings have been applied to selected project!",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion Event Processing

        #region methods

        private void UpdateIdentificationScheme()
        {
            // SelectedIdentificationScheme indexes IdentificationOptionSchemes, and the entry it
            // selects becomes the generator's current scheme.
            ElementsGenerator.SetCurrentScheme(
                    Orchestrator.Current.Project.UserSettings.IdentificationOptionSchemes[
                    Orchestrator.Current.Project.UserSettings.SelectedIdentificationScheme]);
        }
        #endregion methods

        #region properties

        public UserSettingsUI UserSettingsUI
        {
            get
            {
                return this.userSettingsUI;
            }
        }
        #endregion properties

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.settingsHost = new System.Windows.Forms.Integration.ElementHost();
            this.userSettingsUI = new UserSettingsUI();
            this.SuspendLayout();
            // 
            // settingsHost
            // 
            this.settingsHost.Dock = DockStyle.Fill;
            this.settingsHost.Location = new Point(0, 0);
            this.settingsHost.Name = "settingsHost";
            this.settingsHost.AutoSize = true;
            this.settingsHost.TabIndex = 0;
            this.settingsHost.Text = "settingsHost";
            this.settingsHost.Child = this.userSettingsUI;
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(750, 450);
            this.Controls.Add(this.settingsHost);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "Settings";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "User Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.ShowIcon = false;
        }
    }
}
