/*
 * A Visual Studio options page that shows a settings model's properties by returning the model as
 * its automation object. The constructor builds the model synchronously with CreateAsync, so it is
 * already loaded. Loading from and saving to storage go to the model's Load and Save.
 */
using Microsoft.VisualStudio.Shell;

namespace Telerik.JustMock.VS.Async.Settings
{
    public class BaseSettingsPage<T> : DialogPage where T : BaseSettingsModel<T>, new()
    {
        private BaseSettingsModel<T> settingsModel;

        public BaseSettingsPage()
        {
            // Blocks the constructor until the model is created and its stored values are read.
            this.settingsModel = ThreadHelper.JoinableTaskFactory.Run<T>(BaseSettingsModel<T>.CreateAsync);
        }

        public override object AutomationObject => this.settingsModel;

        public override void LoadSettingsFromStorage()
        {
            this.settingsModel.Load();
        }

        public override void SaveSettingsToStorage()
        {
            this.settingsModel.Save();
        }
    }

    public class JustMockSettingsPage : BaseSettingsPage<JustMockSettingsModel>
    {
    }
}
