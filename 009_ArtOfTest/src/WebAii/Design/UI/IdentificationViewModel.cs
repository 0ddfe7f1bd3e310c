/*
 * Drives the HTML find-logic settings page, where the user edits an ordered list of HTML
 * identification descriptors. On construction it reads the selected identification scheme from
 * UserSettings and shows the descriptor list of its first tag entry. It also hands the scheme to
 * ElementsGenerator. The add, delete and move commands edit that list in place, and delete and
 * move then call OnSettingsChanged on the shared settings. Can-execute predicates disable a
 * command when there is no text, no selection, or no room to move in the requested direction.
 */
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;

namespace ArtOfTest.WebAii.Design.UI
{
    public class IdentificationViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        readonly UserSettings userSettings;
        public IdentificationViewModel(UserSettings userSettings)
        {
            // Create UI and initialize.
            this.userSettings = userSettings;
            View = new IdentificationView(this);           
            // Must run after userSettings is assigned, since it reads the selected scheme from it.
            Initialize();
        }       

        private void Initialize()
        {
            var scheme = userSettings.IdentificationOptionSchemes[userSettings.SelectedIdentificationScheme];
            // With no tag entries TagList stays null; otherwise only the first entry's list is
            // shown and edited.
            if (scheme.IdentificationsPerTag.Count > 0)
            {
                TagList = scheme.IdentificationsPerTag.First().Value;
            }

            // The scheme is passed on whether or not it had any tag entries.
            ElementsGenerator.SetCurrentScheme(scheme);
        }

        public string Heading
        {
            get { return "Find Logic (Html)"; }
        }

        public System.Windows.Controls.UserControl View { get; private set; }

        public bool IsValid
        {
            get { return true; }
        }

        public bool SearchByImageFirst
        {
            get { return userSettings.SearchByImageFirst; }
            set 
            {
                userSettings.SearchByImageFirst = value;
                OnPropertyChanged("SearchByImageFirst");
            }
        }

        IdentificationDescriptorList tagList;
        public IdentificationDescriptorList TagList 
        {
            get { return tagList; }
            set
            {
                if (tagList != value)
                {
                    tagList = value;
                    OnPropertyChanged("TagList");
                }
            }
        }

        IIdentificationDescriptor selectedTag;
        public IIdentificationDescriptor SelectedTag
        {
            get { return selectedTag; }
            set
            {
                if (selectedTag != value)
                {
                    selectedTag = value;
                    OnPropertyChanged("SelectedTag");
                }
            }
        }

        string addTagText;
        public string AddTagText 
        {
            get { return addTagText; }
            set
            {
                if (addTagText != value)
                {
                    addTagText = value;
                    OnPropertyChanged("AddTagText");
                }
            }
        }

        #region Commands

        CommandHandler addTagCommand;

        public CommandHandler AddTagCommand
        {
            get
            {
                return addTagCommand ??
                    (addTagCommand = new CommandHandler(param =>
                    {
                        // The duplicate test lower-cases each descriptor's string form and the
                        // trimmed input, so with an entry id already present, typing " ID " adds
                        // nothing and leaves the text in the box.
                        if (!string.IsNullOrEmpty(AddTagText) && !TagList.Any(s => s.ToString().ToLowerInvariant().Equals(AddTagText.ToLowerInvariant().Trim())))
                        {
                            // innertext in any casing becomes a content-text search rather than an
                            // attribute of that name; this test uses the untrimmed text.
                            if (AddTagText.Equals("innertext", StringComparison.OrdinalIgnoreCase))
                            {
                                TagList.Add(new HtmlIdentificationDescriptor(HtmlSearchType.ContentText, false));
                            }
                            else
                            {
                                // The new descriptor takes the text as typed, untrimmed.
                                TagList.Add(new HtmlIdentificationDescriptor(AddTagText, false));
                            }
                            // Clearing the text also disables the command through its can-execute
                            // predicate.
                            AddTagText = string.Empty;
                            // Items are appended, so the last index selects the one just added.
                            SelectedTag = TagList[TagList.Count - 1];
                        }
                    }, param => !string.IsNullOrEmpty(AddTagText)));
            }
        }

        CommandHandler deleteSelectedTagCommand;

        public CommandHandler DeleteSelectedTagCommand
        {
            get
            {
                return deleteSelectedTagCommand ??
                    (deleteSelectedTagCommand = new CommandHandler(param =>
                    {
                        if (SelectedTag != null)
                        {
                            // A locked descriptor is refused with an error dialog and the list is
                            // left unchanged.
                            if (!SelectedTag.IsLocked)
                            {
                                TagList.Remove(SelectedTag);
                                userSettings.OnSettingsChanged();
                            }
                            else
                            {
                                MessageBoxes.ShowErrorDialog("Item is locked and can't be deleted", MessageBoxButtons.OK);
                            }

                        }
                    }, param => SelectedTag != null));

            }
        }

        CommandHandler moveTagCommand;

        public CommandHandler MoveTagCommand
        {
            get
            {
                return moveTagCommand ??
                    (moveTagCommand = new CommandHandler(param =>
                    {
                        if (SelectedTag != null)
                        {
                            // The index is taken before moving so the bounds checks use the
                            // selection's current position.
                            int index = TagList.IndexOf(SelectedTag);

                            switch ((string)param)
                            {
                                case "up":
                                    if (index > 0)
                                    {
                                        TagList.Move(index, index - 1);
                                        // Reselecting at the new index keeps the moved item
                                        // selected; e.g. an item at index 2 moved up lands at
                                        // index 1, which becomes the selection.
                                        SelectedTag = TagList[index - 1];
                                    }                                    
                                    break;
                                case "down":
                                    if (index < TagList.Count - 1)
                                    {
                                        TagList.Move(index, index + 1);
                                        SelectedTag = TagList[index + 1];
                                    }
                                    break;
                            }
                            // Runs for any parameter once a tag is selected, including when the
                            // item was already at an end and nothing moved.
                            userSettings.OnSettingsChanged();
                        }

                    }, param =>
                    {
                        if (SelectedTag == null)
                        {
                            return false;
                        }

                        // Same bounds as the action: in a three-item list, index 0 disables up and
                        // index 2 disables down; any parameter other than up or down gives false.
                        int index = TagList.IndexOf(SelectedTag);
                        switch ((string)param)
                        {
                            case "up":
                                return index > 0;
                            case "down":
                                return index < TagList.Count - 1;
                        }

                        return false;
                    }));
            }
        }

        #endregion
    }
}
