/*
 * Backs the Script settings page. The settings for the generated assembly pass straight through to
 * a shared UserSettings object. The project reference strings are mirrored into an observable
 * collection of ReferenceItem objects for display. The delete and add commands change both the
 * settings list and the mirror so the two stay in step, and reset rebuilds the mirror from the
 * settings. ReferenceItem pairs each stored reference string with a shorter display name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Win32;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;
using System.Collections;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ScriptViewModel : ViewModelBase, IUserSettingsPageViewModel
    {

        readonly UserSettings userSettings;

        /// <summary>
        /// The view is built before the references are loaded. Assigning ProjectReferences raises a
        /// notification, so the view picks up the collection once it arrives.
        /// </summary>
        public ScriptViewModel(UserSettings userSettings)
        {
            this.userSettings = userSettings;
            View = new ScriptView(this);
            InitializeProjectReferences();
        }

        public string Heading { get { return "Script"; } }


        public System.Windows.Controls.UserControl View { get; private set; }

        /// <summary>
        /// Always valid, because nothing on this page is checked.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public string AssemblyName
        {
            get { return userSettings.AssemblyName; }
            set
            {
                if (userSettings.AssemblyName != value)
                {
                    userSettings.AssemblyName = value;
                    OnPropertyChanged("AssemblyName");
                }
            }
        }

        public string OutputFolder
        {
            get { return userSettings.OutputFolder; }
            set
            {
                if (userSettings.OutputFolder != value)
                {
                    userSettings.OutputFolder = value;
                    OnPropertyChanged("OutputFolder");
                }
            }
        }
        public string Namespace
        {
            get { return userSettings.Namespace; }
            set
            {
                if (userSettings.Namespace != value)
                {
                    userSettings.Namespace = value;
                    OnPropertyChanged("Namespace");
                }
            }
        }
        /// <summary>
        /// Unlike the other string settings here, this one always writes and raises no change
        /// notification.
        /// </summary>
        public string BaseClassName
        {
            get { return userSettings.BaseClassName; }
            set
            {
                userSettings.BaseClassName = value;
            }
        }
        /// <summary>
        /// Assigns a new collection instead of clearing the old one, so the setter's notification
        /// rebinds the view. The reset command relies on this to show the restored list.
        /// </summary>
        void InitializeProjectReferences()
        {
            ProjectReferences = new ObservableCollection<ReferenceItem>();
            // Each stored reference string becomes one ReferenceItem, in the same order.
            foreach (var s in userSettings.ProjectReferences)
            {
                ProjectReferences.Add(new ReferenceItem(s));
            }
        }


        ObservableCollection<ReferenceItem> projectReferences;

        public ObservableCollection<ReferenceItem> ProjectReferences
        {
            get { return projectReferences; }
            set
            {
                if (projectReferences != value)
                {
                    projectReferences = value;
                    OnPropertyChanged("ProjectReferences");
                }
            }
        }

        CommandHandler deleteReferenceCommand;
        public CommandHandler DeleteReferenceCommand
        {
            get
            {
                return deleteReferenceCommand ?? (deleteReferenceCommand =
                    new CommandHandler(param =>
                    {
                        // The parameter is treated as a list of ReferenceItem objects. Anything
                        // else, including null, makes the command do nothing.
                        var items = param as IList;
                        if (items == null)
                        {
                            return;
                        }

                        // The items are copied first because the passed list may be a live
                        // selection of ProjectReferences. Removing items while iterating that list
                        // would then change it mid-loop.
                        foreach (ReferenceItem item in new ArrayList(items))
                        {
                            // The stored entry is removed by its FullName string, and the display
                            // item is removed by reference.
                            userSettings.ProjectReferences.Remove(item.FullName);
                            ProjectReferences.Remove(item);
                        }
                    },
                    param =>
                    {
                        // CanExecute is false for a null list or an empty list, so the delete
                        // command is disabled when nothing is selected.
                        var items = param as IList;
                        return items != null && items.Count > 0;
                    }));

            }
        }

        CommandHandler resetReferencesCommand;
        public CommandHandler ResetReferencesCommand
        {
            get
            {
                return resetReferencesCommand ?? (resetReferencesCommand =
                    new CommandHandler(param =>
                    {
                        // The settings object restores its own reference list, and then the mirror
                        // is rebuilt from it.
                        userSettings.ResetProjectReferences();

                        InitializeProjectReferences();
                    }));
            }
        }

        CommandHandler addReferenceCommand;
        public CommandHandler AddReferenceCommand
        {
            get
            {
                return addReferenceCommand ?? (addReferenceCommand =
                    new CommandHandler(param =>
                    {
                        var diag = new OpenFileDialog();
                        diag.DefaultExt = ".dll";
                        diag.Filter = ".NET Assemblies (.dll)|*.dll";
                        diag.Multiselect = true;
                        // ShowDialog returns a bool?, so comparing with true treats a cancelled
                        // dialog and a null result the same way.
                        if (diag.ShowDialog() == true)
                        {
                            foreach (var file in diag.FileNames)
                            {
                                try
                                {
                                    // Each file is loaded into the current process to read its
                                    // metadata. A file that fails to load, or that fails any later
                                    // step, is logged in the catch and skipped, and the loop goes
                                    // on with the next file.
                                    var assembly =  System.Reflection.Assembly.LoadFile(file);
                                    string assemblyFullName;

                                    // Assemblies in the global assembly cache are stored by
                                    // display name. All others are stored by file path, which is
                                    // replaced with a relative path when
                                    // Utils.TryBuildRelativePathRefernece succeeds.
                                    if (assembly.GlobalAssemblyCache)
                                    {
                                        assemblyFullName = assembly.FullName;
                                    }
                                    else
                                    {
                                        assemblyFullName = file;
                                        string path;
                                        if (Utils.TryBuildRelativePathRefernece(assembly, out path))
                                        {
                                            assemblyFullName = path;
                                        }
                                    }

                                    // The duplicate check ignores case and trims only the new
                                    // name. So "C:\Libs\A.dll" is skipped when "c:\libs\a.dll" is
                                    // already stored.
                                    if (!this.userSettings.ProjectReferences.Any(s => s.ToString().ToLowerInvariant().Equals(assemblyFullName.ToLowerInvariant().Trim())))
                                    {
                                        this.userSettings.ProjectReferences.Add(assemblyFullName);
                                        ProjectReferences.Add(new ReferenceItem(assemblyFullName));
                                    }
                                }
                                catch (Exception err)
                                {
                                    // Failures go only to the trace log, and no dialog is shown to
                                    // the user.
                                    ArtOfTest.Common.TraceInfo.TestStudio.WriteLine("Unable to add reference " + file + "." + Environment.NewLine + "Exception: " + err.ToString());
                                }
                            }
                        }
                    }));
            }
        }
    }

    /// <summary>
    /// Holds one reference string and the name shown for it.
    /// </summary>
    public class ReferenceItem
    {
        public ReferenceItem(string fullName)
        {
            FullName = fullName;
            string fullNameLower = fullName.ToLowerInvariant();
            // The prefix test ignores case. For example, "ArtOfTest.Common, Version=...,
            // Culture=neutral" is shown as "ArtOfTest.Common". Paths and all other names are shown
            // in full.
            if (fullNameLower.StartsWith("telerik") || fullNameLower.StartsWith("artoftest"))
            {
                Name = fullName.Split(',')[0];
            }
            else
            {
                Name = fullName;
            }
            
        }

        public string Name
        {
            get;
            private set;
        }

        public string FullName
        {
            get;
            private set;
        }
    }
}
