using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// The scheduling wizard's last step, shown when the scheduling server can send e-mail (declared in no file of the
    /// first commit; written from the wizard's calls): when to notify (NotifyCondition) and whom; Next (Schedule) puts
    /// them into the job's notification settings and hands the job to the wizard, Back goes to the machines.
    /// </summary>
    public partial class ScheduleRunNotificationControl : ModalDialogContentBase
    {
        private readonly ScheduleTestListWizard _wizard;
        private readonly Job _job;

        public ScheduleRunNotificationControl(ScheduleTestListWizard parent, Job job)
        {
            InitializeComponent();
            _wizard = parent;
            _job = job;

            notifyBox.ItemsSource = Enum.GetValues(typeof(NotifyCondition));
            notifyBox.SelectedItem = job.Notification != null ? job.Notification.Notify : NotifyCondition.NeverNotify;
            emailsBox.Text = job.Notification?.EmailsList != null ? string.Join("; ", job.Notification.EmailsList) : string.Empty;
        }

        private string[] Emails
        {
            get
            {
                return emailsBox.Text.Split(new[] { ';', ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(e => e.Trim())
                    .Where(e => e.Length > 0)
                    .ToArray();
            }
        }

        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.Yes && (NotifyCondition)notifyBox.SelectedItem != NotifyCondition.NeverNotify && Emails.Length == 0)
            {
                MessageBoxes.ShowWarningDialog("Please enter the e-mail addresses to notify.", MessageBoxButtons.OK);
                return true;
            }

            return false;
        }

        public override void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
            if (prompt == DialogResult.Yes)
            {
                _job.Notification = new NotificationSettings
                {
                    Notify = (NotifyCondition)notifyBox.SelectedItem,
                    EmailsList = Emails
                };
                _wizard.Next(this, _job);
            }
            else if (prompt == DialogResult.No)
            {
                _wizard.Back(this);
            }
        }

        public override string Title
        {
            get { return _wizard.DialogTitle; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.No, DialogResult.Yes };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            switch (button)
            {
                case DialogResult.Yes:
                    return "Schedule";
                case DialogResult.No:
                    return "<< Back";
            }
            return string.Empty;
        }
    }
}
