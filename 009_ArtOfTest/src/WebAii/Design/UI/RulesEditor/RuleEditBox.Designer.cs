using System.Drawing;

namespace ArtOfTest.WebAii.Design.UI.RulesEditor
{
    partial class RuleEditBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleEditBox));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._uiBtnOK = new System.Windows.Forms.ToolStripButton();
            this._uiBtnCancel = new System.Windows.Forms.ToolStripButton();
            this.richTextBox1 = new System.Windows.Forms.TextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._uiBtnCancel,
            this._uiBtnOK});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 88);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip1.Size = new System.Drawing.Size(215, 20);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _uiBtnOK
            // 
            this._uiBtnOK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._uiBtnOK.Image = ((System.Drawing.Image)(resources.GetObject("_uiBtnOK.Image")));
            this._uiBtnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._uiBtnOK.Name = "_uiBtnOK";
            this._uiBtnOK.Size = new System.Drawing.Size(25, 17);
            this._uiBtnOK.Text = "OK";
            this._uiBtnOK.Click += new System.EventHandler(this._uiBtnOK_Click_1);
            // 
            // _uiBtnCancel
            // 
            this._uiBtnCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._uiBtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("_uiBtnCancel.Image")));
            this._uiBtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._uiBtnCancel.Name = "_uiBtnCancel";
            this._uiBtnCancel.Size = new System.Drawing.Size(43, 17);
            this._uiBtnCancel.Text = "Cancel";
            this._uiBtnCancel.Click += new System.EventHandler(this._uiBtnCancel_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Font = new Font("Tahoma", 10F);            
            this.richTextBox1.Size = new System.Drawing.Size(215, 88);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            this.richTextBox1.Multiline = true;
            // 
            // RuleEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(215, 108);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "RuleEditBox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Edit Text...";           
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TextBox richTextBox1;
        private System.Windows.Forms.ToolStripButton _uiBtnOK;
        private System.Windows.Forms.ToolStripButton _uiBtnCancel;
    }
}
