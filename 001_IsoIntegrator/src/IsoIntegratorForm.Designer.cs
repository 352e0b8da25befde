using System.Windows.Forms;
using UserControls;

namespace IsoIntegrator
{
    partial class IsoIntegratorForm
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox isotxtbox;
        private TextBox driverstxtbox;
        private Label label1;
        private Label label2;
        private CustomButton btnAddDriverToIso;
        private Label statusLabel;
        private CustomButton btnBrowseIsoFile;
        private CustomButton btnBrowseDriverDir;
        private PictureBox pictClose;
        private PictureBox pic_Logo;
        private Label isoUpdate;
        private UserControls.ProgressBar progressCreatingIso;
        private CustomButton btnStop;
        private Label lblProgressTitle;
        private Panel pnlProgress;
        /// <summary>
        /// No Interval is set, so timer1 ticks at the default of 100 ms.
        /// </summary>
        private Timer timer1;
        private Label lblTitle;
        private PictureBox pictHelp;
        /// <summary>
        /// components owns timer1, so disposing the form also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsoIntegratorForm));
            this.isotxtbox = new System.Windows.Forms.TextBox();
            this.driverstxtbox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.btnAddDriverToIso = new UserControls.CustomButton();
            this.btnBrowseIsoFile = new UserControls.CustomButton();
            this.btnBrowseDriverDir = new UserControls.CustomButton();
            this.isoUpdate = new System.Windows.Forms.Label();
            this.progressCreatingIso = new UserControls.ProgressBar();
            this.btnStop = new UserControls.CustomButton();
            this.lblProgressTitle = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictHelp = new System.Windows.Forms.PictureBox();
            this.pic_Logo = new System.Windows.Forms.PictureBox();
            this.pictClose = new System.Windows.Forms.PictureBox();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictClose)).BeginInit();
            this.SuspendLayout();
            // 
            // isotxtbox
            // 
            this.isotxtbox.Location = new System.Drawing.Point(184, 73);
            this.isotxtbox.Name = "isotxtbox";
            this.isotxtbox.Size = new System.Drawing.Size(246, 21);
            this.isotxtbox.TabIndex = 0;
            // 
            // driverstxtbox
            // 
            this.driverstxtbox.Location = new System.Drawing.Point(182, 116);
            this.driverstxtbox.Name = "driverstxtbox";
            this.driverstxtbox.Size = new System.Drawing.Size(246, 21);
            this.driverstxtbox.TabIndex = 2;
            this.driverstxtbox.TextChanged += new System.EventHandler(this.driverstxtbox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select BriveDor360 WinRE ISO";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "Select the drivers folder";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.Location = new System.Drawing.Point(16, 306);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 16);
            this.statusLabel.TabIndex = 10;
            // 
            // btnAddDriverToIso
            // 
            this.btnAddDriverToIso.AutoSize = true;
            this.btnAddDriverToIso.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddDriverToIso.BackColor = System.Drawing.Color.Transparent;
            this.btnAddDriverToIso.BorderThicknes = 0;
            this.btnAddDriverToIso.CornerRadius.All = 0;
            this.btnAddDriverToIso.CornerRadius.BottomLeft = 0;
            this.btnAddDriverToIso.CornerRadius.BottomRight = 0;
            this.btnAddDriverToIso.CornerRadius.TopLeft = 0;
            this.btnAddDriverToIso.CornerRadius.TopRight = 0;
            this.btnAddDriverToIso.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnAddDriverToIso.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnAddDriverToIso.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnAddDriverToIso.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnAddDriverToIso.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnAddDriverToIso.CustomStyle.EndPoint1 = 0;
            this.btnAddDriverToIso.CustomStyle.EndPoint2 = 0;
            this.btnAddDriverToIso.CustomStyle.HasMultiColor = false;
            this.btnAddDriverToIso.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnAddDriverToIso.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnAddDriverToIso.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnAddDriverToIso.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnAddDriverToIso.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnAddDriverToIso.FlatAppearance.BorderSize = 0;
            this.btnAddDriverToIso.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddDriverToIso.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddDriverToIso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddDriverToIso.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnAddDriverToIso.ForeColor = System.Drawing.SystemColors.Window;
            this.btnAddDriverToIso.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnAddDriverToIso.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnAddDriverToIso.ImageStyle.ShowImage = false;
            this.btnAddDriverToIso.Location = new System.Drawing.Point(331, 155);
            this.btnAddDriverToIso.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnAddDriverToIso.Name = "btnAddDriverToIso";
            this.btnAddDriverToIso.Size = new System.Drawing.Size(137, 26);
            this.btnAddDriverToIso.TabIndex = 6;
            this.btnAddDriverToIso.Text = "&Add Drivers To ISO";
            this.btnAddDriverToIso.UseVisualStyleBackColor = false;
            this.btnAddDriverToIso.Click += new System.EventHandler(this.btnAddDriverToIso_Click);
            // 
            // btnBrowseIsoFile
            // 
            this.btnBrowseIsoFile.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseIsoFile.BorderThicknes = 0;
            this.btnBrowseIsoFile.CornerRadius.All = 0;
            this.btnBrowseIsoFile.CornerRadius.BottomLeft = 0;
            this.btnBrowseIsoFile.CornerRadius.BottomRight = 0;
            this.btnBrowseIsoFile.CornerRadius.TopLeft = 0;
            this.btnBrowseIsoFile.CornerRadius.TopRight = 0;
            this.btnBrowseIsoFile.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseIsoFile.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnBrowseIsoFile.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBrowseIsoFile.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseIsoFile.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseIsoFile.CustomStyle.EndPoint1 = 0;
            this.btnBrowseIsoFile.CustomStyle.EndPoint2 = 0;
            this.btnBrowseIsoFile.CustomStyle.HasMultiColor = false;
            this.btnBrowseIsoFile.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnBrowseIsoFile.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnBrowseIsoFile.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(147)))), ((int)(((byte)(177)))));
            this.btnBrowseIsoFile.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBrowseIsoFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseIsoFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseIsoFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseIsoFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseIsoFile.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseIsoFile.ForeColor = System.Drawing.Color.White;
            this.btnBrowseIsoFile.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseIsoFile.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseIsoFile.ImageStyle.ShowImage = false;
            this.btnBrowseIsoFile.Location = new System.Drawing.Point(436, 73);
            this.btnBrowseIsoFile.Name = "btnBrowseIsoFile";
            this.btnBrowseIsoFile.Size = new System.Drawing.Size(32, 23);
            this.btnBrowseIsoFile.TabIndex = 1;
            this.btnBrowseIsoFile.Text = ". . .";
            this.btnBrowseIsoFile.UseVisualStyleBackColor = false;
            this.btnBrowseIsoFile.Click += new System.EventHandler(this.btnBrowseIsoFile_Click);
            // 
            // btnBrowseDriverDir
            // 
            this.btnBrowseDriverDir.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDriverDir.BorderThicknes = 0;
            this.btnBrowseDriverDir.CornerRadius.All = 0;
            this.btnBrowseDriverDir.CornerRadius.BottomLeft = 0;
            this.btnBrowseDriverDir.CornerRadius.BottomRight = 0;
            this.btnBrowseDriverDir.CornerRadius.TopLeft = 0;
            this.btnBrowseDriverDir.CornerRadius.TopRight = 0;
            this.btnBrowseDriverDir.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseDriverDir.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnBrowseDriverDir.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBrowseDriverDir.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseDriverDir.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseDriverDir.CustomStyle.EndPoint1 = 0;
            this.btnBrowseDriverDir.CustomStyle.EndPoint2 = 0;
            this.btnBrowseDriverDir.CustomStyle.HasMultiColor = false;
            this.btnBrowseDriverDir.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnBrowseDriverDir.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnBrowseDriverDir.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(147)))), ((int)(((byte)(177)))));
            this.btnBrowseDriverDir.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBrowseDriverDir.FlatAppearance.BorderSize = 0;
            this.btnBrowseDriverDir.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDriverDir.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDriverDir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseDriverDir.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseDriverDir.ForeColor = System.Drawing.Color.White;
            this.btnBrowseDriverDir.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseDriverDir.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseDriverDir.ImageStyle.ShowImage = false;
            this.btnBrowseDriverDir.Location = new System.Drawing.Point(436, 115);
            this.btnBrowseDriverDir.Name = "btnBrowseDriverDir";
            this.btnBrowseDriverDir.Size = new System.Drawing.Size(32, 23);
            this.btnBrowseDriverDir.TabIndex = 3;
            this.btnBrowseDriverDir.Text = ". . .";
            this.btnBrowseDriverDir.UseVisualStyleBackColor = false;
            this.btnBrowseDriverDir.Click += new System.EventHandler(this.btnBrowseDriverDir_Click);
            // 
            // isoUpdate
            // 
            this.isoUpdate.AutoSize = true;
            this.isoUpdate.Location = new System.Drawing.Point(22, 184);
            this.isoUpdate.Name = "isoUpdate";
            this.isoUpdate.Size = new System.Drawing.Size(0, 15);
            this.isoUpdate.TabIndex = 138;
            // 
            // progressCreatingIso
            // 
            this.progressCreatingIso.BackColor = System.Drawing.Color.Transparent;
            this.progressCreatingIso.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressCreatingIso.Location = new System.Drawing.Point(6, 27);
            this.progressCreatingIso.Name = "progressCreatingIso";
            this.progressCreatingIso.ProgressTextLocation = new System.Drawing.Point(5, 2);
            this.progressCreatingIso.RedEnd = false;
            this.progressCreatingIso.Size = new System.Drawing.Size(380, 13);
            this.progressCreatingIso.TabIndex = 139;
            this.progressCreatingIso.Value = 2;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.Transparent;
            this.btnStop.BorderThicknes = 1;
            this.btnStop.CornerRadius.All = 0;
            this.btnStop.CornerRadius.BottomLeft = 0;
            this.btnStop.CornerRadius.BottomRight = 0;
            this.btnStop.CornerRadius.TopLeft = 0;
            this.btnStop.CornerRadius.TopRight = 0;
            this.btnStop.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnStop.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnStop.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(214)))), ((int)(((byte)(244)))));
            this.btnStop.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnStop.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnStop.CustomStyle.EndPoint1 = 0;
            this.btnStop.CustomStyle.EndPoint2 = 0;
            this.btnStop.CustomStyle.HasMultiColor = false;
            this.btnStop.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnStop.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(241)))), ((int)(((byte)(255)))));
            this.btnStop.CustomStyle.NormalColor = System.Drawing.Color.White;
            this.btnStop.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnStop.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnStop.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnStop.ImageStyle.ShowImage = false;
            this.btnStop.Location = new System.Drawing.Point(400, 22);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(60, 23);
            this.btnStop.TabIndex = 140;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblProgressTitle
            // 
            this.lblProgressTitle.AutoSize = true;
            this.lblProgressTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblProgressTitle.Location = new System.Drawing.Point(4, 5);
            this.lblProgressTitle.Name = "lblProgressTitle";
            this.lblProgressTitle.Size = new System.Drawing.Size(86, 15);
            this.lblProgressTitle.TabIndex = 141;
            this.lblProgressTitle.Text = "Creating ISO...";
            // 
            // pnlProgress
            // 
            this.pnlProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgress.Controls.Add(this.progressCreatingIso);
            this.pnlProgress.Controls.Add(this.btnStop);
            this.pnlProgress.Controls.Add(this.lblProgressTitle);
            this.pnlProgress.Location = new System.Drawing.Point(8, 145);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(465, 51);
            this.pnlProgress.TabIndex = 142;
            this.pnlProgress.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitle.Location = new System.Drawing.Point(146, 23);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(124, 19);
            this.lblTitle.TabIndex = 144;
            this.lblTitle.Text = "Driver Injection";
            // 
            // pictHelp
            // 
            this.pictHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictHelp.Image = global::IsoIntegrator.Properties.Resources.login_help_icon;
            this.pictHelp.Location = new System.Drawing.Point(446, 2);
            this.pictHelp.Name = "pictHelp";
            this.pictHelp.Size = new System.Drawing.Size(16, 16);
            this.pictHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictHelp.TabIndex = 145;
            this.pictHelp.TabStop = false;
            this.pictHelp.Click += new System.EventHandler(this.pictHelp_Click);
            // 
            // pic_Logo
            // 
            this.pic_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pic_Logo.Image = global::IsoIntegrator.Properties.Resources.BriveDor360_DriverInjection_logo;
            this.pic_Logo.Location = new System.Drawing.Point(15, 10);
            this.pic_Logo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pic_Logo.Name = "pic_Logo";
            this.pic_Logo.Size = new System.Drawing.Size(124, 31);
            this.pic_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Logo.TabIndex = 136;
            this.pic_Logo.TabStop = false;
            this.pic_Logo.WaitOnLoad = true;
            // 
            // pictClose
            // 
            this.pictClose.BackColor = System.Drawing.Color.Transparent;
            this.pictClose.Image = global::IsoIntegrator.Properties.Resources.ide_pic_Close_nor;
            this.pictClose.Location = new System.Drawing.Point(469, 6);
            this.pictClose.Name = "pictClose";
            this.pictClose.Size = new System.Drawing.Size(9, 10);
            this.pictClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictClose.TabIndex = 28;
            this.pictClose.TabStop = false;
            this.pictClose.Click += new System.EventHandler(this.pictClose_Click);
            // 
            // IsoIntegratorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(484, 212);
            this.ControlBox = false;
            this.Controls.Add(this.pictHelp);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.isoUpdate);
            this.Controls.Add(this.btnBrowseDriverDir);
            this.Controls.Add(this.btnBrowseIsoFile);
            this.Controls.Add(this.btnAddDriverToIso);
            this.Controls.Add(this.pic_Logo);
            this.Controls.Add(this.pictClose);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.driverstxtbox);
            this.Controls.Add(this.isotxtbox);
            this.Controls.Add(this.pnlProgress);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "IsoIntegratorForm";
            this.ShowIcon = true;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.IsoIntegratorForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IsoIntegratorForm_MouseDown);
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
