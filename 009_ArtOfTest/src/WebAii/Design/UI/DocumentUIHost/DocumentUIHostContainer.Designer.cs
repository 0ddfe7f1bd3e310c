namespace ArtOfTest.WebAii.Design.UI.DocumentUIHost
{
    partial class DocumentUIHostContainer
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.loadingLabel = new System.Windows.Forms.Label();
            this._uiOKBtn = new System.Windows.Forms.Button();
            this._uiCancelBtn = new System.Windows.Forms.Button();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.loadingLabel);
            this.panel1.Controls.Add(this._uiOKBtn);
            this.panel1.Controls.Add(this._uiCancelBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 384);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(627, 35);
            this.panel1.TabIndex = 1;
            // 
            // loadingLabel
            // 
            this.loadingLabel.AutoSize = true;
            this.loadingLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLabel.Location = new System.Drawing.Point(10, 10);
            this.loadingLabel.Name = "loadingLabel";
            this.loadingLabel.Size = new System.Drawing.Size(150, 13);
            this.loadingLabel.TabIndex = 2;
            this.loadingLabel.Text = "Loading Verification Builder ...";
            this.loadingLabel.Visible = false;
            // 
            // _uiOKBtn
            // 
            this._uiOKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._uiOKBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this._uiOKBtn.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this._uiOKBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._uiOKBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._uiOKBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._uiOKBtn.Location = new System.Drawing.Point(467, 7);
            this._uiOKBtn.Name = "_uiOKBtn";
            this._uiOKBtn.Size = new System.Drawing.Size(72, 24);
            this._uiOKBtn.TabIndex = 1;
            this._uiOKBtn.Text = "OK";
            this._uiOKBtn.UseVisualStyleBackColor = false;
            this._uiOKBtn.Click += new System.EventHandler(this._uiOKBtn_Click);
            // 
            // _uiCancelBtn
            // 
            this._uiCancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._uiCancelBtn.BackColor = System.Drawing.Color.WhiteSmoke;
            this._uiCancelBtn.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this._uiCancelBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._uiCancelBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._uiCancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._uiCancelBtn.Location = new System.Drawing.Point(548, 7);
            this._uiCancelBtn.Name = "_uiCancelBtn";
            this._uiCancelBtn.Size = new System.Drawing.Size(72, 24);
            this._uiCancelBtn.TabIndex = 0;
            this._uiCancelBtn.Text = "Cancel";
            this._uiCancelBtn.UseVisualStyleBackColor = false;
            this._uiCancelBtn.Click += new System.EventHandler(this._uiCancelBtn_Click);
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(3, 3);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 35);
            this.elementHost1.Size = new System.Drawing.Size(627, 381);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // DocumentUIHostContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "DocumentUIHostContainer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(633, 422);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _uiOKBtn;
        private System.Windows.Forms.Button _uiCancelBtn;
        public System.Windows.Forms.Label loadingLabel;
    }
}
