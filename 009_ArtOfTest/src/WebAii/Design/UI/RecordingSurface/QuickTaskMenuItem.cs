/*
 * Menu item bound to a quick task that shows the task's display text on a single line and carries
 * an assigned verification role.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    internal class QuickTaskMenuItem : ToolStripMenuItem
    {
        IQuickTask _quickTask;
        VerificationDescriptorRole _assignedRole;

        /// <summary>
        /// CLONE
        /// </summary>
        /// <param name="menuItem"></param>
        public QuickTaskMenuItem(QuickTaskMenuItem menuItem)
        {
            // Only the task and text carry over; AssignedRole stays at its default and
            // DisplayStyle is not set.
            _quickTask = menuItem.Task;
            this.Text = menuItem.Text;
        }
        /// <summary>
        /// NEW
        /// </summary>
        /// <param name="quickTask"></param>
        public QuickTaskMenuItem(IQuickTask quickTask)
        {
            // Parse out new lines and substitute them with spaces.
            string s = quickTask.GetDisplayText();
            // Line breaks become spaces so the text fits on one menu line.
            s = s.Replace('\n', ' ') ;
            s = s.Replace('\r', ' ');
            // Longer text is cut to 75 characters plus "...", so a 100-character text shows as 78
            // characters.
            if (s.Length > 75)
            {
                s = s.Substring(0, 75) + "...";
            }

            this.Text = s;

            this.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            _quickTask = quickTask;
        }

        public QuickTaskMenuItem Clone()
        {
            return new QuickTaskMenuItem(this);
        }

        public IQuickTask Task
        {
            get
            {
                return _quickTask;
            }
        }

        public VerificationDescriptorRole AssignedRole
        {
            get
            {
                return _assignedRole;
            }
            set
            {
                _assignedRole = value;
            }
        }
    }
}
