namespace UserControls
{
    partial class ListViewControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewControl));
            this.chk_Selectall = new System.Windows.Forms.CheckBox();
            this.imlSmall = new System.Windows.Forms.ImageList(this.components);
            this.m_ListViewControl = new UserControls.BufferdListView();
            this._Name = new System.Windows.Forms.ColumnHeader();
            this._Size = new System.Windows.Forms.ColumnHeader();
            this._ModifiedDate = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chk_Selectall
            // 
            this.chk_Selectall.AutoSize = true;
            this.chk_Selectall.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.chk_Selectall.Location = new System.Drawing.Point(54, 25);
            this.chk_Selectall.Name = "chk_Selectall";
            this.chk_Selectall.Size = new System.Drawing.Size(15, 14);
            this.chk_Selectall.TabIndex = 23;
            this.chk_Selectall.UseVisualStyleBackColor = true;
            this.chk_Selectall.Visible = false;
            this.chk_Selectall.Click += new System.EventHandler(this.chk_Selectall_Click);
            // 
            // imlSmall
            // 
            this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
            this.imlSmall.TransparentColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.imlSmall.Images.SetKeyName(0, "Down");
            this.imlSmall.Images.SetKeyName(1, "Up");
            this.imlSmall.Images.SetKeyName(2, "Empty");
            // 
            // m_ListViewControl
            // 
            this.m_ListViewControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_ListViewControl.CheckBoxes = true;
            this.m_ListViewControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._Name,
            this._Size,
            this._ModifiedDate});
            this.m_ListViewControl.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.m_ListViewControl.FullRowSelect = true;
            this.m_ListViewControl.Location = new System.Drawing.Point(50, 19);
            this.m_ListViewControl.Name = "m_ListViewControl";
            this.m_ListViewControl.OwnerDraw = true;
            this.m_ListViewControl.Size = new System.Drawing.Size(372, 111);
            this.m_ListViewControl.SmallImageList = this.imlSmall;
            this.m_ListViewControl.TabIndex = 0;
            this.m_ListViewControl.UseCompatibleStateImageBehavior = false;
            this.m_ListViewControl.View = System.Windows.Forms.View.Details;
            this.m_ListViewControl.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.m_ListViewControl_DrawColumnHeader);
            this.m_ListViewControl.Resize += new System.EventHandler(this.m_ListViewControl_Resize);
            this.m_ListViewControl.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_ListViewControl_ItemChecked);
            this.m_ListViewControl.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.m_ListViewControl_DrawItem);
            this.m_ListViewControl.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.m_ListViewControl_ColumnWidthChanged);
            this.m_ListViewControl.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_ListViewControl_ColumnClick);
            this.m_ListViewControl.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.m_ListViewControl_ColumnWidthChanging);
            // 
            // _Name
            // 
            this._Name.Tag = "string";
            this._Name.Text = "Name";
            this._Name.Width = 400;
            // 
            // _Size
            // 
            this._Size.Tag = "formattedsize";
            this._Size.Text = "Size";
            this._Size.Width = 150;
            // 
            // _ModifiedDate
            // 
            this._ModifiedDate.Tag = "DateTime";
            this._ModifiedDate.Text = "Date Modified";
            this._ModifiedDate.Width = 170;
            // 
            // ListViewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.chk_Selectall);
            this.Controls.Add(this.m_ListViewControl);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ListViewControl";
            this.Size = new System.Drawing.Size(561, 150);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ListViewControl_Paint);
            this.Resize += new System.EventHandler(this.ListViewControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmb;
        private System.Windows.Forms.ColumnHeader _Name;
        private System.Windows.Forms.ColumnHeader _Size;
        private System.Windows.Forms.ColumnHeader _ModifiedDate;
        public BufferdListView m_ListViewControl;
        public System.Windows.Forms.CheckBox chk_Selectall;
        private System.Windows.Forms.ImageList imlSmall;
    }
}
