/*
 * Backs the Element Images settings page: properties that pass straight through to UserSettings,
 * plus commands to clear images and open help links. Clearing asks for confirmation, then runs on
 * a background task while a modal dialog blocks the UI. The task walks the project's element
 * library twice. The light node tree is used to load every test that references an element. The
 * element tree is used to empty each find expression's image search clauses. The task's finally
 * block closes the dialog through the view's dispatcher, which ends ShowDialog.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ImageCapturingViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        readonly UserSettings userSettings;
        public ImageCapturingViewModel(UserSettings userSettings)
        {
            // Create UI and initialize.
            this.userSettings = userSettings;            
            View = new ImageView(this);            
        }       
        
        public string Heading
        {
            get { return "Element Images"; }
        }

        public System.Windows.Controls.UserControl View { get; private set; }
        
        #region Element Images

        /// <summary>
        /// Setters in this region write and notify even when the value is unchanged.
        /// </summary>
        public bool IsElementImageCapturingEnabled
        {
            get { return userSettings.IsElementImageCapturingEnabled; }
            set
            {
                userSettings.IsElementImageCapturingEnabled = value;
                OnPropertyChanged("IsElementImageCapturingEnabled");
            }
        }

        public int ElementImageThreshold
        {
            get { return userSettings.ElementImageThreshold; }
            set
            {
                userSettings.ElementImageThreshold = value;
                OnPropertyChanged("ElementImageThreshold");
            }
        }

        public bool UseScreenshotCache
        {
            get { return userSettings.UseScreenshotCache; }
            set
            {
                userSettings.UseScreenshotCache = value;
                OnPropertyChanged("UseScreenshotCache");
            }
        }

        public bool EnableImageSearch
        {
            get { return userSettings.EnableImageSearch; }
            set
            {
                userSettings.EnableImageSearch = value;
                OnPropertyChanged("EnableImageSearch");
            }
        }

        public int ElementImageSearchTimeout
        {
            get { return userSettings.ElementImageSearchTimeout; }
            set 
            {
                userSettings.ElementImageSearchTimeout = value;
                OnPropertyChanged("ElementImageSearchTimeout");
            }
        }

        public int ElementImageSearchDelay
        {
            get { return userSettings.ElementImageSearchDelay; }
            set 
            {
                userSettings.ElementImageSearchDelay = value;
                OnPropertyChanged("ElementImageSearchDelay");
            }
        }

        public bool ScrollOnImageSearch
        {
            get { return userSettings.ScrollOnImageSearch; }
            set 
            {
                userSettings.ScrollOnImageSearch = value;
                OnPropertyChanged("ScrollOnImageSearch");
            }
        }  
      
        public bool DisplayElementImagePreview
        {
            get { return userSettings.DisplayElementImagePreview; }
            set
            {
                userSettings.DisplayElementImagePreview = value;
                OnPropertyChanged("DisplayElementImagePreview");
            }
        }        

        #endregion

        public bool IsValid
        {
            get { return true; }
        }

        public bool IsStandAlone
        {
            get
            {
                // Compared against the current Orchestrator's SKU on every read.
                return Orchestrator.Current.SKU == DesignSKU.Standalone;
            }
        }

        #region Commands

        CommandHandler clearAllImages;

        public CommandHandler ClearAllImages
        {
            get
            {
                return clearAllImages ??
                    (clearAllImages = new CommandHandler(param =>
                    {
                        // Only an explicit No aborts; any other result goes on to clearing.
                        if (MessageBoxes.ShowWarningDialog("Do you want to delete all images in the project?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                            return;

                        // The dialog is owned by and centred on the main window; it is created
                        // here on the UI thread, and the task only closes it.
                        var dialog = new ClearImagesDialog
                        {
                            WindowStyle = WindowStyle.None,
                            ResizeMode = ResizeMode.NoResize,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner,
                            Owner = System.Windows.Application.Current.MainWindow                            
                        };

                        // The task starts before ShowDialog, but its BeginInvoke can only run once
                        // the UI thread pumps messages, which first happens inside ShowDialog, so
                        // the close cannot arrive before the dialog is shown.
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            try
                            {
                                var libraryNode = Orchestrator.Current.Project.DataManager.FileSystemProvider.ElementsProvider.RootNode;                                
                                LoadTestsForElementEdit(libraryNode);
                                ClearAllElementsImages(libraryNode.Node);
                            }
                            catch (Exception ex)
                            {
                                // Errors are logged and swallowed; nodes cleared before the
                                // failure stay cleared, and the user sees no error.
                                TraceInfo.Error.WriteException(ex, "Clearing all images.");
                            }
                            finally
                            {
                                // Runs on success and failure alike so the modal dialog always
                                // closes; Close is marshalled to the view's dispatcher because the
                                // window belongs to the UI thread.
                                View.Dispatcher.BeginInvoke(new Action(() => dialog.Close()));
                            }
                        });

                        // Blocks the command until the task closes the dialog.
                        dialog.ShowDialog();                        
                    }));
            }
        }

        private void LoadTestsForElementEdit(LightElementNode element)
        {
            // The set drops duplicates, so a test referenced by several elements is loaded only
            // once.
            HashSet<string> testsPaths = new HashSet<string>();
            ExtractTestPathsForElement(element, testsPaths);

            foreach (string item in testsPaths)
            {
                Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(item, true);
            }
        }

        private void ExtractTestPathsForElement(LightElementNode element, HashSet<string> testPaths)
        {
            // Depth-first: a node's own test paths are collected before those of its children.
            foreach (var item in element.GetTestsPathsForLightNode())
            {
                testPaths.Add(item);
            }

            foreach (var child in element.Children)
            {
                ExtractTestPathsForElement(child, testPaths);
            }
        }

        private void ClearAllElementsImages(ElementNode elementNode)
        {
            // Nodes whose data is not a FindExpressionElement are left alone, but their children
            // are still visited.
            FindExpressionElement element = elementNode.NodeData as FindExpressionElement;
            if (element != null)
                element.ImageSearchClauses = new ImageSearchClause[] { };

            foreach (ElementNode item in elementNode.Children)
            {
                ClearAllElementsImages(item);
            }
        }

        CommandHandler helpLinkCommand;

        public CommandHandler HelpLinkCommand
        {
            get
            {
                return helpLinkCommand ??
                    (helpLinkCommand = new CommandHandler(param =>
                    {
                        string link = (string)param;
                        try
                        {
                            // A failure to open the link is shown in an error dialog and not
                            // rethrown.
                            Process.Start(link);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxes.ShowErrorDialog("Unable to start a browser to open: " + link + "! Error: " + ex.Message, MessageBoxButtons.OK);
                        }
                    }));
            }
        }


        #endregion
    }
}
