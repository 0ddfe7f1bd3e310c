/*
 * Builds the Translators settings page by wrapping each translator group from the translation
 * manager in an item view model. It sorts those items into a fixed tree with three top-level
 * groups: Html with five subgroups, then Wpf, then Silverlight. The tree is finished in the
 * constructor before the view is created, because TranslatorsList is a plain List that sends no
 * change notifications. A help command opens links in the same way as the recording page.
 */
using ArtOfTest.WebAii.Design.UI;
using System.Collections.Generic;
using System.Linq;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;
using CommonTranslationManager = ArtOfTest.Common.Design.Translation.TranslationManager;
using CommonTranslatorGroup = ArtOfTest.Common.Design.Extensibility.TranslatorGroup;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TranslatorsViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        internal TranslatorsViewModel(UserSettings userSettings, CommonTranslationManager transManager)
        {
            // The list must exist before Initialize runs, because Initialize adds to it.
            TranslatorsList = new List<TranslatorGroupBaseViewModel>();

            Initialize(userSettings, transManager);

            View = new TranslatorsView(this);
        }

        public string Heading { get { return "Translators"; } }

        public System.Windows.Controls.UserControl View { get; private set; }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public List<TranslatorGroupBaseViewModel> TranslatorsList { get; private set; }

        private void Initialize(UserSettings userSettings, CommonTranslationManager transManager)
        {
            // Each group is wrapped together with userSettings. ToList is called so that ForEach
            // can be used below.
            var groups = transManager.TranslatorGroups.Select(g => new TranslatorGroupItemViewModel(userSettings, g)).ToList();

            var html = new TranslatorGroupViewModel(TranslatorGroupType.Html);
            var htmlBase = new TranslatorGroupViewModel(TranslatorGroupType.Base);
            var htmlRad = new TranslatorGroupViewModel(TranslatorGroupType.Rad);
            var blazor = new TranslatorGroupViewModel(TranslatorGroupType.Blazor);
            var kendo = new TranslatorGroupViewModel(TranslatorGroupType.Kendo);
            var kendoAngular = new TranslatorGroupViewModel(TranslatorGroupType.KendoAngular);

            // The subgroups are held under Html in the order Rad, Base, Kendo, KendoAngular,
            // Blazor.
            html.Children.Add(htmlRad);
            html.Children.Add(htmlBase);
            html.Children.Add(kendo);
            html.Children.Add(kendoAngular);
            html.Children.Add(blazor);

            var wpf = new TranslatorGroupViewModel(TranslatorGroupType.Wpf);
            var silverlight = new TranslatorGroupViewModel(TranslatorGroupType.Silverlight);

            groups.ForEach(x => 
            {
                if (x.TechnologyType == ArtOfTest.Common.TechnologyType.Html)
                {
                    // Html groups are classified by the lowercased assembly name of the first
                    // translator's control type, so a group with no translators throws here. The
                    // "kendoui.angular" check must come before the "kendoui" check, because any
                    // name containing the first also contains the second. For example, an assembly
                    // name with "kendoui.angular" goes to kendoAngular and never reaches kendo.
                    if (x.TranslatorGroup.Translators.First().ControlType.Assembly.FullName.ToLower().Contains("kendoui.angular"))
                    {
                        kendoAngular.Children.Add(x);
                    }
                    else if (x.TranslatorGroup.Translators.First().ControlType.Assembly.FullName.ToLower().Contains("kendoui"))
                    {
                        kendo.Children.Add(x);
                    }
                    else if (x.TranslatorGroup.Translators.First().ControlType.Assembly.FullName.ToLower().Contains("synonia.blazor"))
                    {
                        blazor.Children.Add(x);
                    }
                    else if (x.TranslatorGroup.Name.StartsWith("Rad"))
                    {
                        htmlRad.Children.Add(x);
                    }
                    else
                    {
                        htmlBase.Children.Add(x);
                    }
                }
                else if (x.TechnologyType == ArtOfTest.Common.TechnologyType.Wpf)
                {
                    wpf.Children.Add(x);
                }
                else if (x.TechnologyType == ArtOfTest.Common.TechnologyType.Silverlight)
                {
                    silverlight.Children.Add(x);
                }
            });

            TranslatorsList.Add(html);
            TranslatorsList.Add(wpf);
            TranslatorsList.Add(silverlight);
        }

        #region Commands
        CommandHandler helpLinkCommand;

        public CommandHandler HelpLinkCommand
        {
            get
            {
                return helpLinkCommand ?? (helpLinkCommand =
                    new CommandHandler(param =>
                    {
                        // The link parameter is cast outside the try, so only errors from
                        // Process.Start reach the error dialog.
                        var link = (string)param;
                        try
                        {
                            System.Diagnostics.Process.Start(link);
                        }
                        catch (System.Exception error)
                        {
                            MessageBoxes.ShowErrorDialog("Unable to start a browser to open: " + link + "! Error: " + error.Message, System.Windows.Forms.MessageBoxButtons.OK);
                        }
                    }));
            }
        }
        #endregion
    }
}
