/*
 * Wraps a quick task with a one-line menu label and the role it is listed under; the label is
 * flattened, capped at 75 characters plus an ellipsis, and starts lowercase.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Surface
{
    internal class QuickTaskMenuItem
    {
        IQuickTask _quickTask;
        VerificationDescriptorRole _assignedRole;

        /// <summary>
        /// Copies only the task and text; AssignedRole is left at its default, so callers set it
        /// after cloning.
        /// </summary>
        public QuickTaskMenuItem(QuickTaskMenuItem menuItem)
        {
            this._quickTask = menuItem.Task;
            this.Text = menuItem.Text;
        }

        public QuickTaskMenuItem(IQuickTask quickTask)
        {
            // Lets clean up the text a bit and resize it to 75 characters
            string s = quickTask.GetDisplayText();
            s = s.Replace('\n', ' ');
            s = s.Replace('\r', ' ');
            // An 80-character text becomes its first 75 characters plus "...", 78 in total.
            if (s.Length > 75)
            {
                s = s.Substring(0, 75);
                s += "...";
            }

            if (s.Length > 1)
                s = char.ToLower(s[0]) + s.Substring(1);

            this._text = s;
            this._quickTask = quickTask;
        }

        public QuickTaskMenuItem Clone()
        {
            return new QuickTaskMenuItem(this);
        }

        string _text;
        public string Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public IQuickTask Task { get { return this._quickTask; } }

        public VerificationDescriptorRole AssignedRole
        {
            get { return this._assignedRole; }
            set { this._assignedRole = value; }
        }
    }
}
