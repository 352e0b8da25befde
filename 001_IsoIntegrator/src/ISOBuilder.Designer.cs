namespace IsoIntegrator
{
    partial class ISOBuilder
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
            this.components = new System.ComponentModel.Container();
            this.lblUSBInfo2 = new System.Windows.Forms.Label();
            this.lblUSBInfo1 = new System.Windows.Forms.Label();
            this.disksComboBox = new System.Windows.Forms.ComboBox();
            this.lblPartitionStyle = new System.Windows.Forms.Label();
            this.lblChoseDisk = new System.Windows.Forms.Label();
            this.partitionStyleCombobox = new System.Windows.Forms.ComboBox();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.progressCreatingIso = new UserControls.ProgressBar();
            this.btnStop = new UserControls.CustomButton();
            this.lblProgressTitle = new System.Windows.Forms.Label();
            this.btnBack = new UserControls.CustomButton();
            this.btnCreateBootableUSB = new UserControls.CustomButton();
            this.pnlCompleted = new System.Windows.Forms.Panel();
            this.lblCompletedMsg = new System.Windows.Forms.Label();
            this.lblCompletedMsg3 = new System.Windows.Forms.Label();
            this.lblCompletedMsg2 = new System.Windows.Forms.Label();
            this.lblCompletedMsg1 = new System.Windows.Forms.Label();
            this.btnDone = new UserControls.CustomButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictCompleted = new System.Windows.Forms.PictureBox();
            this.pictRefresh = new System.Windows.Forms.PictureBox();
            this.chkUpdatedISO = new System.Windows.Forms.CheckBox();
            this.txtUpdatedISO = new System.Windows.Forms.TextBox();
            this.btnBrowseUpdatedISO = new UserControls.CustomButton();
            this.pnlCreateUSB = new System.Windows.Forms.Panel();
            this.pnlError = new System.Windows.Forms.Panel();
            this.lblErrorMsg1 = new System.Windows.Forms.LinkLabel();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.btnDoneError = new UserControls.CustomButton();
            this.pictErrorIcon = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlProgress.SuspendLayout();
            this.pnlCompleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCompleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefresh)).BeginInit();
            this.pnlCreateUSB.SuspendLayout();
            this.pnlError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictErrorIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUSBInfo2
            // 
            this.lblUSBInfo2.AutoSize = true;
            this.lblUSBInfo2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUSBInfo2.Location = new System.Drawing.Point(167, 45);
            this.lblUSBInfo2.Name = "lblUSBInfo2";
            this.lblUSBInfo2.Size = new System.Drawing.Size(255, 16);
            this.lblUSBInfo2.TabIndex = 152;
            this.lblUSBInfo2.Text = "Create an ISO or make a bootable USB";
            // 
            // lblUSBInfo1
            // 
            this.lblUSBInfo1.AutoSize = true;
            this.lblUSBInfo1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUSBInfo1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblUSBInfo1.Location = new System.Drawing.Point(202, 15);
            this.lblUSBInfo1.Name = "lblUSBInfo1";
            this.lblUSBInfo1.Size = new System.Drawing.Size(182, 19);
            this.lblUSBInfo1.TabIndex = 153;
            this.lblUSBInfo1.Text = "Create a bootable USB";
            // 
            // disksComboBox
            // 
            this.disksComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.disksComboBox.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.disksComboBox.FormattingEnabled = true;
            this.disksComboBox.Items.AddRange(new object[] {
            "Disk 1",
            "Disk 2"});
            this.disksComboBox.Location = new System.Drawing.Point(78, 108);
            this.disksComboBox.Name = "disksComboBox";
            this.disksComboBox.Size = new System.Drawing.Size(432, 24);
            this.disksComboBox.TabIndex = 0;
            // 
            // lblPartitionStyle
            // 
            this.lblPartitionStyle.AutoSize = true;
            this.lblPartitionStyle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPartitionStyle.Location = new System.Drawing.Point(75, 155);
            this.lblPartitionStyle.Name = "lblPartitionStyle";
            this.lblPartitionStyle.Size = new System.Drawing.Size(93, 16);
            this.lblPartitionStyle.TabIndex = 155;
            this.lblPartitionStyle.Text = "Partition style";
            // 
            // lblChoseDisk
            // 
            this.lblChoseDisk.AutoSize = true;
            this.lblChoseDisk.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblChoseDisk.Location = new System.Drawing.Point(75, 85);
            this.lblChoseDisk.Name = "lblChoseDisk";
            this.lblChoseDisk.Size = new System.Drawing.Size(86, 16);
            this.lblChoseDisk.TabIndex = 156;
            this.lblChoseDisk.Text = "Choose disk";
            // 
            // partitionStyleCombobox
            // 
            this.partitionStyleCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.partitionStyleCombobox.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.partitionStyleCombobox.FormattingEnabled = true;
            this.partitionStyleCombobox.Items.AddRange(new object[] {
            "UEFI",
            "MBR"});
            this.partitionStyleCombobox.Location = new System.Drawing.Point(78, 178);
            this.partitionStyleCombobox.Name = "partitionStyleCombobox";
            this.partitionStyleCombobox.Size = new System.Drawing.Size(432, 24);
            this.partitionStyleCombobox.TabIndex = 1;
            // 
            // pnlProgress
            // 
            this.pnlProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgress.Controls.Add(this.progressCreatingIso);
            this.pnlProgress.Controls.Add(this.btnStop);
            this.pnlProgress.Controls.Add(this.lblProgressTitle);
            this.pnlProgress.Location = new System.Drawing.Point(60, 309);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(520, 62);
            this.pnlProgress.TabIndex = 158;
            this.pnlProgress.Visible = false;
            // 
            // progressCreatingIso
            // 
            this.progressCreatingIso.BackColor = System.Drawing.Color.Transparent;
            this.progressCreatingIso.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressCreatingIso.Location = new System.Drawing.Point(18, 33);
            this.progressCreatingIso.Name = "progressCreatingIso";
            this.progressCreatingIso.ProgressTextLocation = new System.Drawing.Point(5, 2);
            this.progressCreatingIso.RedEnd = false;
            this.progressCreatingIso.Size = new System.Drawing.Size(432, 15);
            this.progressCreatingIso.TabIndex = 139;
            this.progressCreatingIso.Value = 2;
            // 
            // btnStop
            // 
            this.btnStop.AutoSize = true;
            this.btnStop.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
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
            this.btnStop.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnStop.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnStop.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnStop.ImageStyle.ShowImage = false;
            this.btnStop.Location = new System.Drawing.Point(456, 27);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(47, 26);
            this.btnStop.TabIndex = 7;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lblProgressTitle
            // 
            this.lblProgressTitle.AutoSize = true;
            this.lblProgressTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblProgressTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProgressTitle.Location = new System.Drawing.Point(15, 5);
            this.lblProgressTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblProgressTitle.Name = "lblProgressTitle";
            this.lblProgressTitle.Size = new System.Drawing.Size(84, 16);
            this.lblProgressTitle.TabIndex = 141;
            this.lblProgressTitle.Text = "Analyzing ...";

            // 
            // btnBack
            // 
            this.btnBack.AutoSize = true;
            this.btnBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBack.BackColor = System.Drawing.Color.Transparent;
            this.btnBack.BorderThicknes = 1;
            this.btnBack.CornerRadius.All = 0;
            this.btnBack.CornerRadius.BottomLeft = 0;
            this.btnBack.CornerRadius.BottomRight = 0;
            this.btnBack.CornerRadius.TopLeft = 0;
            this.btnBack.CornerRadius.TopRight = 0;
            this.btnBack.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBack.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnBack.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(214)))), ((int)(((byte)(244)))));
            this.btnBack.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBack.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBack.CustomStyle.EndPoint1 = 0;
            this.btnBack.CustomStyle.EndPoint2 = 0;
            this.btnBack.CustomStyle.HasMultiColor = false;
            this.btnBack.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnBack.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(241)))), ((int)(((byte)(255)))));
            this.btnBack.CustomStyle.NormalColor = System.Drawing.Color.White;
            this.btnBack.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBack.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBack.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBack.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBack.ImageStyle.ShowImage = false;
            this.btnBack.Location = new System.Drawing.Point(78, 275);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(49, 26);
            this.btnBack.TabIndex = 5;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCreateBootableUSB
            // 
            this.btnCreateBootableUSB.AutoSize = true;
            this.btnCreateBootableUSB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCreateBootableUSB.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateBootableUSB.BorderThicknes = 0;
            this.btnCreateBootableUSB.CornerRadius.All = 0;
            this.btnCreateBootableUSB.CornerRadius.BottomLeft = 0;
            this.btnCreateBootableUSB.CornerRadius.BottomRight = 0;
            this.btnCreateBootableUSB.CornerRadius.TopLeft = 0;
            this.btnCreateBootableUSB.CornerRadius.TopRight = 0;
            this.btnCreateBootableUSB.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnCreateBootableUSB.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnCreateBootableUSB.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnCreateBootableUSB.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnCreateBootableUSB.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnCreateBootableUSB.CustomStyle.EndPoint1 = 0;
            this.btnCreateBootableUSB.CustomStyle.EndPoint2 = 0;
            this.btnCreateBootableUSB.CustomStyle.HasMultiColor = false;
            this.btnCreateBootableUSB.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnCreateBootableUSB.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnCreateBootableUSB.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnCreateBootableUSB.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnCreateBootableUSB.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnCreateBootableUSB.FlatAppearance.BorderSize = 0;
            this.btnCreateBootableUSB.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCreateBootableUSB.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCreateBootableUSB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateBootableUSB.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnCreateBootableUSB.ForeColor = System.Drawing.SystemColors.Window;
            this.btnCreateBootableUSB.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnCreateBootableUSB.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnCreateBootableUSB.ImageStyle.ShowImage = false;
            this.btnCreateBootableUSB.Location = new System.Drawing.Point(345, 275);
            this.btnCreateBootableUSB.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnCreateBootableUSB.Name = "btnCreateBootableUSB";
            this.btnCreateBootableUSB.Size = new System.Drawing.Size(165, 26);
            this.btnCreateBootableUSB.TabIndex = 6;
            this.btnCreateBootableUSB.Text = "&Create Bootable USB";
            this.btnCreateBootableUSB.UseVisualStyleBackColor = false;
            this.btnCreateBootableUSB.Click += new System.EventHandler(this.btnCreateBootableUSB_Click);
            // 
            // pnlCompleted
            // 
            this.pnlCompleted.BackColor = System.Drawing.Color.Transparent;
            this.pnlCompleted.Controls.Add(this.lblCompletedMsg);
            this.pnlCompleted.Controls.Add(this.lblCompletedMsg3);
            this.pnlCompleted.Controls.Add(this.lblCompletedMsg2);
            this.pnlCompleted.Controls.Add(this.lblCompletedMsg1);
            this.pnlCompleted.Controls.Add(this.btnDone);
            this.pnlCompleted.Controls.Add(this.pictureBox3);
            this.pnlCompleted.Controls.Add(this.pictureBox2);
            this.pnlCompleted.Controls.Add(this.pictureBox1);
            this.pnlCompleted.Controls.Add(this.pictCompleted);
            this.pnlCompleted.Location = new System.Drawing.Point(2, 390);
            this.pnlCompleted.Name = "pnlCompleted";
            this.pnlCompleted.Size = new System.Drawing.Size(591, 353);
            this.pnlCompleted.TabIndex = 161;
            this.pnlCompleted.Visible = false;
            // 
            // lblCompletedMsg
            // 
            this.lblCompletedMsg.AutoSize = true;
            this.lblCompletedMsg.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCompletedMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblCompletedMsg.Location = new System.Drawing.Point(170, 95);
            this.lblCompletedMsg.Name = "lblCompletedMsg";
            this.lblCompletedMsg.Size = new System.Drawing.Size(252, 19);
            this.lblCompletedMsg.TabIndex = 154;
            this.lblCompletedMsg.Text = "Rescue media has been created";
            // 
            // lblCompletedMsg3
            // 
            this.lblCompletedMsg3.AutoSize = true;
            this.lblCompletedMsg3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCompletedMsg3.Location = new System.Drawing.Point(59, 236);
            this.lblCompletedMsg3.Name = "lblCompletedMsg3";
            this.lblCompletedMsg3.Size = new System.Drawing.Size(302, 16);
            this.lblCompletedMsg3.TabIndex = 8;
            this.lblCompletedMsg3.Text = "Minimum 1 GB RAM is needed to boot the ISO.";
            // 
            // lblCompletedMsg2
            // 
            this.lblCompletedMsg2.AutoSize = true;
            this.lblCompletedMsg2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCompletedMsg2.Location = new System.Drawing.Point(59, 191);
            this.lblCompletedMsg2.Name = "lblCompletedMsg2";
            this.lblCompletedMsg2.Size = new System.Drawing.Size(347, 16);
            this.lblCompletedMsg2.TabIndex = 8;
            this.lblCompletedMsg2.Text = "Arrange the boot order in BIOS to boot from that USB.";
            // 
            // lblCompletedMsg1
            // 
            this.lblCompletedMsg1.AutoSize = true;
            this.lblCompletedMsg1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCompletedMsg1.Location = new System.Drawing.Point(59, 145);
            this.lblCompletedMsg1.Name = "lblCompletedMsg1";
            this.lblCompletedMsg1.Size = new System.Drawing.Size(471, 16);
            this.lblCompletedMsg1.TabIndex = 8;
            this.lblCompletedMsg1.Text = "Connect the rescue media to your computer by plugging in the USB drive.";
            // 
            // btnDone
            // 
            this.btnDone.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDone.BackColor = System.Drawing.Color.Transparent;
            this.btnDone.BorderThicknes = 0;
            this.btnDone.CornerRadius.All = 0;
            this.btnDone.CornerRadius.BottomLeft = 0;
            this.btnDone.CornerRadius.BottomRight = 0;
            this.btnDone.CornerRadius.TopLeft = 0;
            this.btnDone.CornerRadius.TopRight = 0;
            this.btnDone.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnDone.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnDone.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnDone.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDone.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDone.CustomStyle.EndPoint1 = 0;
            this.btnDone.CustomStyle.EndPoint2 = 0;
            this.btnDone.CustomStyle.HasMultiColor = false;
            this.btnDone.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnDone.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnDone.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnDone.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnDone.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnDone.FlatAppearance.BorderSize = 0;
            this.btnDone.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDone.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDone.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDone.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDone.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDone.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDone.ImageStyle.ShowImage = false;
            this.btnDone.Location = new System.Drawing.Point(245, 301);
            this.btnDone.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(99, 31);
            this.btnDone.TabIndex = 7;
            this.btnDone.Text = "&Done";
            this.btnDone.UseVisualStyleBackColor = false;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::IsoIntegrator.Properties.Resources.bullet_point;
            this.pictureBox3.Location = new System.Drawing.Point(47, 239);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(6, 8);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::IsoIntegrator.Properties.Resources.bullet_point;
            this.pictureBox2.Location = new System.Drawing.Point(47, 195);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(6, 8);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::IsoIntegrator.Properties.Resources.bullet_point;
            this.pictureBox1.Location = new System.Drawing.Point(47, 149);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(6, 8);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pictCompleted
            // 
            this.pictCompleted.Image = global::IsoIntegrator.Properties.Resources.tick_icon;
            this.pictCompleted.Location = new System.Drawing.Point(275, 36);
            this.pictCompleted.Name = "pictCompleted";
            this.pictCompleted.Size = new System.Drawing.Size(40, 39);
            this.pictCompleted.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCompleted.TabIndex = 0;
            this.pictCompleted.TabStop = false;
            // 
            // pictRefresh
            // 
            this.pictRefresh.Image = global::IsoIntegrator.Properties.Resources.Refresh_icon;
            this.pictRefresh.Location = new System.Drawing.Point(516, 112);
            this.pictRefresh.Name = "pictRefresh";
            this.pictRefresh.Size = new System.Drawing.Size(16, 16);
            this.pictRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRefresh.TabIndex = 157;
            this.pictRefresh.TabStop = false;
            this.pictRefresh.Click += new System.EventHandler(this.pictRefresh_Click);
            // 
            // chkUpdatedISO
            // 
            this.chkUpdatedISO.AutoSize = true;
            this.chkUpdatedISO.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkUpdatedISO.Location = new System.Drawing.Point(78, 233);
            this.chkUpdatedISO.Name = "chkUpdatedISO";
            this.chkUpdatedISO.Size = new System.Drawing.Size(149, 20);
            this.chkUpdatedISO.TabIndex = 2;
            this.chkUpdatedISO.Text = "Select updated ISO";
            this.chkUpdatedISO.UseVisualStyleBackColor = true;
            this.chkUpdatedISO.CheckedChanged += new System.EventHandler(this.chkUpdatedISO_CheckedChanged);
            // 
            // txtUpdatedISO
            // 
            this.txtUpdatedISO.BackColor = System.Drawing.Color.White;
            this.txtUpdatedISO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUpdatedISO.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtUpdatedISO.Location = new System.Drawing.Point(228, 228);
            this.txtUpdatedISO.Name = "txtUpdatedISO";
            this.txtUpdatedISO.ReadOnly = true;
            this.txtUpdatedISO.Size = new System.Drawing.Size(282, 24);
            this.txtUpdatedISO.TabIndex = 3;
            this.txtUpdatedISO.Visible = false;
            // 
            // btnBrowseUpdatedISO
            // 
            this.btnBrowseUpdatedISO.AutoSize = true;
            this.btnBrowseUpdatedISO.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBrowseUpdatedISO.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseUpdatedISO.BorderThicknes = 0;
            this.btnBrowseUpdatedISO.CornerRadius.All = 0;
            this.btnBrowseUpdatedISO.CornerRadius.BottomLeft = 0;
            this.btnBrowseUpdatedISO.CornerRadius.BottomRight = 0;
            this.btnBrowseUpdatedISO.CornerRadius.TopLeft = 0;
            this.btnBrowseUpdatedISO.CornerRadius.TopRight = 0;
            this.btnBrowseUpdatedISO.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseUpdatedISO.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnBrowseUpdatedISO.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBrowseUpdatedISO.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseUpdatedISO.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseUpdatedISO.CustomStyle.EndPoint1 = 0;
            this.btnBrowseUpdatedISO.CustomStyle.EndPoint2 = 0;
            this.btnBrowseUpdatedISO.CustomStyle.HasMultiColor = false;
            this.btnBrowseUpdatedISO.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnBrowseUpdatedISO.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnBrowseUpdatedISO.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(147)))), ((int)(((byte)(177)))));
            this.btnBrowseUpdatedISO.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBrowseUpdatedISO.FlatAppearance.BorderSize = 0;
            this.btnBrowseUpdatedISO.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseUpdatedISO.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseUpdatedISO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseUpdatedISO.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseUpdatedISO.ForeColor = System.Drawing.Color.White;
            this.btnBrowseUpdatedISO.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseUpdatedISO.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseUpdatedISO.ImageStyle.ShowImage = false;
            this.btnBrowseUpdatedISO.Location = new System.Drawing.Point(516, 228);
            this.btnBrowseUpdatedISO.Name = "btnBrowseUpdatedISO";
            this.btnBrowseUpdatedISO.Size = new System.Drawing.Size(32, 25);
            this.btnBrowseUpdatedISO.TabIndex = 4;
            this.btnBrowseUpdatedISO.Text = ". . .";
            this.btnBrowseUpdatedISO.UseVisualStyleBackColor = false;
            this.btnBrowseUpdatedISO.Visible = false;
            this.btnBrowseUpdatedISO.Click += new System.EventHandler(this.btnBrowseUpdatedISO_Click);
            // 
            // pnlCreateUSB
            // 
            this.pnlCreateUSB.BackColor = System.Drawing.Color.Transparent;
            this.pnlCreateUSB.Controls.Add(this.lblUSBInfo1);
            this.pnlCreateUSB.Controls.Add(this.pnlProgress);
            this.pnlCreateUSB.Controls.Add(this.btnCreateBootableUSB);
            this.pnlCreateUSB.Controls.Add(this.btnBrowseUpdatedISO);
            this.pnlCreateUSB.Controls.Add(this.btnBack);
            this.pnlCreateUSB.Controls.Add(this.lblUSBInfo2);
            this.pnlCreateUSB.Controls.Add(this.txtUpdatedISO);
            this.pnlCreateUSB.Controls.Add(this.lblChoseDisk);
            this.pnlCreateUSB.Controls.Add(this.chkUpdatedISO);
            this.pnlCreateUSB.Controls.Add(this.disksComboBox);
            this.pnlCreateUSB.Controls.Add(this.pictRefresh);
            this.pnlCreateUSB.Controls.Add(this.lblPartitionStyle);
            this.pnlCreateUSB.Controls.Add(this.partitionStyleCombobox);
            this.pnlCreateUSB.Location = new System.Drawing.Point(2, 2);
            this.pnlCreateUSB.Name = "pnlCreateUSB";
            this.pnlCreateUSB.Size = new System.Drawing.Size(591, 382);
            this.pnlCreateUSB.TabIndex = 165;
            // 
            // pnlError
            // 
            this.pnlError.Controls.Add(this.lblErrorMsg1);
            this.pnlError.Controls.Add(this.lblErrorMsg);
            this.pnlError.Controls.Add(this.btnDoneError);
            this.pnlError.Controls.Add(this.pictErrorIcon);
            this.pnlError.Location = new System.Drawing.Point(599, 2);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(591, 353);
            this.pnlError.TabIndex = 166;
            this.pnlError.Visible = false;
            // 
            // lblErrorMsg1
            // 
            this.lblErrorMsg1.AutoSize = true;
            this.lblErrorMsg1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblErrorMsg1.LinkArea = new System.Windows.Forms.LinkArea(36, 16);
            this.lblErrorMsg1.Location = new System.Drawing.Point(110, 178);
            this.lblErrorMsg1.Name = "lblErrorMsg1";
            this.lblErrorMsg1.Size = new System.Drawing.Size(357, 21);
            this.lblErrorMsg1.TabIndex = 160;
            this.lblErrorMsg1.TabStop = true;
            this.lblErrorMsg1.Text = "Try again or download a generalized BriveDor WinRE ISO";
            this.lblErrorMsg1.UseCompatibleTextRendering = true;
            this.lblErrorMsg1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblErrorMsg1_LinkClicked);
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.AutoSize = true;
            this.lblErrorMsg.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Location = new System.Drawing.Point(171, 87);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(227, 19);
            this.lblErrorMsg.TabIndex = 159;
            this.lblErrorMsg.Text = "Failed creating rescue media";
            // 
            // btnDoneError
            // 
            this.btnDoneError.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDoneError.BackColor = System.Drawing.Color.Transparent;
            this.btnDoneError.BorderThicknes = 0;
            this.btnDoneError.CornerRadius.All = 0;
            this.btnDoneError.CornerRadius.BottomLeft = 0;
            this.btnDoneError.CornerRadius.BottomRight = 0;
            this.btnDoneError.CornerRadius.TopLeft = 0;
            this.btnDoneError.CornerRadius.TopRight = 0;
            this.btnDoneError.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnDoneError.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnDoneError.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnDoneError.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDoneError.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDoneError.CustomStyle.EndPoint1 = 0;
            this.btnDoneError.CustomStyle.EndPoint2 = 0;
            this.btnDoneError.CustomStyle.HasMultiColor = false;
            this.btnDoneError.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnDoneError.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnDoneError.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnDoneError.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnDoneError.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnDoneError.FlatAppearance.BorderSize = 0;
            this.btnDoneError.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDoneError.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDoneError.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDoneError.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDoneError.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDoneError.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDoneError.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDoneError.ImageStyle.ShowImage = false;
            this.btnDoneError.Location = new System.Drawing.Point(245, 301);
            this.btnDoneError.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDoneError.Name = "btnDoneError";
            this.btnDoneError.Size = new System.Drawing.Size(99, 31);
            this.btnDoneError.TabIndex = 156;
            this.btnDoneError.Text = "&Retry";
            this.btnDoneError.UseVisualStyleBackColor = false;
            this.btnDoneError.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // pictErrorIcon
            // 
            this.pictErrorIcon.Image = global::IsoIntegrator.Properties.Resources.error_icon;
            this.pictErrorIcon.Location = new System.Drawing.Point(275, 36);
            this.pictErrorIcon.Name = "pictErrorIcon";
            this.pictErrorIcon.Size = new System.Drawing.Size(41, 41);
            this.pictErrorIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictErrorIcon.TabIndex = 155;
            this.pictErrorIcon.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ISOBuilder
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlError);
            this.Controls.Add(this.pnlCreateUSB);
            this.Controls.Add(this.pnlCompleted);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ISOBuilder";
            this.Size = new System.Drawing.Size(1200, 777);
            this.Load += new System.EventHandler(this.ISOBuilder_Load);
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.pnlCompleted.ResumeLayout(false);
            this.pnlCompleted.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCompleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefresh)).EndInit();
            this.pnlCreateUSB.ResumeLayout(false);
            this.pnlCreateUSB.PerformLayout();
            this.pnlError.ResumeLayout(false);
            this.pnlError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictErrorIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblUSBInfo2;
        private System.Windows.Forms.Label lblUSBInfo1;
        private System.Windows.Forms.ComboBox disksComboBox;
        private System.Windows.Forms.Label lblPartitionStyle;
        private System.Windows.Forms.Label lblChoseDisk;
        private System.Windows.Forms.ComboBox partitionStyleCombobox;
        private System.Windows.Forms.PictureBox pictRefresh;
        private System.Windows.Forms.Panel pnlProgress;
        private UserControls.ProgressBar progressCreatingIso;
        private UserControls.CustomButton btnStop;
        private System.Windows.Forms.Label lblProgressTitle;
        private UserControls.CustomButton btnBack;
        private UserControls.CustomButton btnCreateBootableUSB;
        private System.Windows.Forms.Panel pnlCompleted;
        private System.Windows.Forms.PictureBox pictCompleted;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private UserControls.CustomButton btnDone;
        private System.Windows.Forms.Label lblCompletedMsg3;
        private System.Windows.Forms.Label lblCompletedMsg2;
        private System.Windows.Forms.Label lblCompletedMsg1;
        private System.Windows.Forms.Label lblCompletedMsg;
        private System.Windows.Forms.CheckBox chkUpdatedISO;
        private System.Windows.Forms.TextBox txtUpdatedISO;
        private UserControls.CustomButton btnBrowseUpdatedISO;
        private System.Windows.Forms.Panel pnlCreateUSB;
        private System.Windows.Forms.Panel pnlError;
        private System.Windows.Forms.Label lblErrorMsg;
        private UserControls.CustomButton btnDoneError;
        private System.Windows.Forms.PictureBox pictErrorIcon;
        private System.Windows.Forms.LinkLabel lblErrorMsg1;
        private System.Windows.Forms.Timer timer1;
    }
}
