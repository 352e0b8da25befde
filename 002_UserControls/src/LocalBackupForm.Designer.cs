namespace UserControls
{
    partial class LocalBackupForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalBackupForm));
            ExtendedList<string> extendedList1 = new ExtendedList<string>();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.customTreeView1 = new CustomTreeView();
            this.lblSelectFilesForBkp = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnOk = new CustomButton();
            this.btnCancel_LocalBkp = new CustomButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(625, 16);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 43;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // customTreeView1
            // 
            this.customTreeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.customTreeView1.CancelExpandThreads = false;
            this.customTreeView1.Items = extendedList1;
            this.customTreeView1.Location = new System.Drawing.Point(20, 75);
            this.customTreeView1.Name = "customTreeView1";
            this.customTreeView1.Size = new System.Drawing.Size(607, 379);
            this.customTreeView1.TabIndex = 50;
            // 
            // lblSelectFilesForBkp
            // 
            this.lblSelectFilesForBkp.AutoSize = true;
            this.lblSelectFilesForBkp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFilesForBkp.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblSelectFilesForBkp.Location = new System.Drawing.Point(50, 20);
            this.lblSelectFilesForBkp.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectFilesForBkp.Name = "lblSelectFilesForBkp";
            this.lblSelectFilesForBkp.Size = new System.Drawing.Size(227, 20);
            this.lblSelectFilesForBkp.TabIndex = 51;
            this.lblSelectFilesForBkp.Text = "Select files / folders for Backup";
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox1.Image = global::UserControls.Properties.Resources.popup_screen_logo1;
            this.PictureBox1.Location = new System.Drawing.Point(18, 9);
            this.PictureBox1.Name = "pictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(33, 44);
            this.PictureBox1.TabIndex = 137;
            this.PictureBox1.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.CornerRadius.All = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(437, 463);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 27);
            this.btnOk.TabIndex = 52;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnOk.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnOk.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(0, 53, 96);
            this.btnOk.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnOk.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnOk.Enter += new System.EventHandler(this.btnEnter);
            this.btnOk.Leave += new System.EventHandler(this.btnLeave);
            // 
            // btnCancel_LocalBkp
            // 
            this.btnCancel_LocalBkp.AutoSize = true;
            this.btnCancel_LocalBkp.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel_LocalBkp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel_LocalBkp.FlatAppearance.BorderSize = 0;
            this.btnCancel_LocalBkp.CornerRadius.All = 0;
            this.btnCancel_LocalBkp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel_LocalBkp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel_LocalBkp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel_LocalBkp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnCancel_LocalBkp.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnCancel_LocalBkp.Location = new System.Drawing.Point(539, 463);
            this.btnCancel_LocalBkp.Name = "btnCancel_LocalBkp";
            this.btnCancel_LocalBkp.Size = new System.Drawing.Size(88, 27);
            this.btnCancel_LocalBkp.TabIndex = 52;
            this.btnCancel_LocalBkp.Text = "&Cancel";
            this.btnCancel_LocalBkp.UseVisualStyleBackColor = false;
            this.btnCancel_LocalBkp.BorderThicknes = 1;
            this.btnCancel_LocalBkp.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnCancel_LocalBkp.CustomStyle.NormalColor = System.Drawing.Color.White;
            this.btnCancel_LocalBkp.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.btnCancel_LocalBkp.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnCancel_LocalBkp.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(220, 241, 255);
            this.btnCancel_LocalBkp.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(169, 214, 244);
            this.btnCancel_LocalBkp.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnCancel_LocalBkp.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel_LocalBkp.Enter += new System.EventHandler(this.btnEnter);
            this.btnCancel_LocalBkp.Leave += new System.EventHandler(this.btnLeave);
            // 
            // LocalBackupForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel_LocalBkp;
            this.ClientSize = new System.Drawing.Size(646, 510);
            this.Controls.Add(this.btnCancel_LocalBkp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblSelectFilesForBkp);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.customTreeView1);
            this.Controls.Add(this.pic_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalBackupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LocalBackupForm_FormClosing);
            this.Load += new System.EventHandler(this.LocalBackupForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.LocalBackupForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LocalBackupForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pic_Close;
        private CustomTreeView customTreeView1;
        private System.Windows.Forms.Label lblSelectFilesForBkp;
        private CustomButton btnOk;
        private CustomButton btnCancel_LocalBkp;
        private System.Windows.Forms.PictureBox PictureBox1;
    }
}
