/*
 * A small tool window for editing a block of text. Its OK and Cancel buttons set DialogResult,
 * which closes the form when it is shown modally. Its Text property reads and writes the text box,
 * not the window caption. While Ctrl is held in the text box the window drops to 0.3 opacity, and
 * releasing any key restores full opacity.
 */
using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.RulesEditor
{
    internal partial class RuleEditBox : Form
    {
        public RuleEditBox()
        {
            InitializeComponent();
            this.richTextBox1.KeyDown += new KeyEventHandler(richTextBox1_KeyDown);
            this.richTextBox1.KeyUp += new KeyEventHandler(richTextBox1_KeyUp);
        }

        void richTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (Opacity != 1.0)
            {
                Opacity = 1.0;
            }
        }

        void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                Opacity = .3;
            }
        }

        public string Text
        {
            get
            {
                return richTextBox1.Text;
            }
            set
            {
                richTextBox1.Text = value;
            }
        }

        private void _uiBtnOK_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;          
        }

        private void _uiBtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
