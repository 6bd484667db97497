namespace EconConsole {
    partial class MainWnd {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWnd));
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusConnect = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolEnumerate = new System.Windows.Forms.ToolStripButton();
            this.toolSerialPort = new System.Windows.Forms.ToolStripComboBox();
            this.toolConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolSource = new System.Windows.Forms.ToolStripComboBox();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolDownload = new System.Windows.Forms.ToolStripButton();
            this.toolUpload = new System.Windows.Forms.ToolStripButton();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolClearConsole = new System.Windows.Forms.ToolStripButton();
            this.settingsButton = new System.Windows.Forms.ToolStripButton();
            this.toolAbout = new System.Windows.Forms.ToolStripButton();
            this.listFiles = new System.Windows.Forms.ListView();
            this.filename = new System.Windows.Forms.ColumnHeader();
            this.size = new System.Windows.Forms.ColumnHeader();
            this.textCommand = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textConsole = new System.Windows.Forms.RichTextBox();
            this.checkTimestamp = new System.Windows.Forms.CheckBox();
            this.checkLog = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.fontSize = new System.Windows.Forms.NumericUpDown();
            this.buttonSend = new System.Windows.Forms.Button();
            this.checkAutoscroll = new System.Windows.Forms.CheckBox();
            this.checkBoxHidden = new System.Windows.Forms.CheckBox();
            this.statusBar.SuspendLayout();
            this.toolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).BeginInit();
            this.SuspendLayout();
            //
            // statusBar
            //
            this.statusBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.statusConnect, this.statusProgLabel, this.statusFileName, this.statusProgress });
            this.statusBar.Location = new System.Drawing.Point(0, 477);
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new System.Windows.Forms.Padding(1, 0, 11, 0);
            this.statusBar.Size = new System.Drawing.Size(846, 25);
            this.statusBar.TabIndex = 0;
            this.statusBar.Text = "statusStrip1";
            //
            // statusConnect
            //
            this.statusConnect.AutoSize = false;
            this.statusConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusConnect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.statusConnect.Name = "statusConnect";
            this.statusConnect.Size = new System.Drawing.Size(200, 20);
            this.statusConnect.Text = "Disconnected";
            this.statusConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusConnect.ToolTipText = "Connection status";
            //
            // statusProgLabel
            //
            this.statusProgLabel.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
            this.statusProgLabel.Name = "statusProgLabel";
            this.statusProgLabel.Size = new System.Drawing.Size(51, 20);
            this.statusProgLabel.Text = "Transfer:";
            //
            // statusFileName
            //
            this.statusFileName.Name = "statusFileName";
            this.statusFileName.Size = new System.Drawing.Size(0, 20);
            //
            // statusProgress
            //
            this.statusProgress.Name = "statusProgress";
            this.statusProgress.Size = new System.Drawing.Size(80, 19);
            //
            // toolBar
            //
            this.toolBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolEnumerate, this.toolSerialPort, this.toolConnect, this.toolStripSeparator3, this.toolStripLabel1, this.toolSource, this.toolRefresh, this.toolStripSeparator1, this.toolDownload, this.toolUpload, this.toolDelete, this.toolStripSeparator2, this.toolStop, this.toolStripSeparator4, this.toolClearConsole, this.settingsButton, this.toolAbout });
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(846, 47);
            this.toolBar.TabIndex = 1;
            this.toolBar.Text = "toolStrip1";
            //
            // toolEnumerate
            //
            this.toolEnumerate.Image = ((System.Drawing.Image)(resources.GetObject("toolEnumerate.Image")));
            this.toolEnumerate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEnumerate.Name = "toolEnumerate";
            this.toolEnumerate.Size = new System.Drawing.Size(38, 44);
            this.toolEnumerate.Text = "Ports";
            this.toolEnumerate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolEnumerate.ToolTipText = "Enumerate ports and IP configurations";
            this.toolEnumerate.Click += new System.EventHandler(this.toolEnumerate_Click);
            //
            // toolSerialPort
            //
            this.toolSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolSerialPort.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolSerialPort.Name = "toolSerialPort";
            this.toolSerialPort.Size = new System.Drawing.Size(150, 47);
            this.toolSerialPort.ToolTipText = "Select connection type";
            //
            // toolConnect
            //
            this.toolConnect.AutoSize = false;
            this.toolConnect.Image = ((System.Drawing.Image)(resources.GetObject("toolConnect.Image")));
            this.toolConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolConnect.Name = "toolConnect";
            this.toolConnect.Size = new System.Drawing.Size(80, 44);
            this.toolConnect.Text = "Connect";
            this.toolConnect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolConnect.Click += new System.EventHandler(this.toolConnect_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 47);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(46, 44);
            this.toolStripLabel1.Text = "Source:";
            //
            // toolSource
            //
            this.toolSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolSource.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolSource.Items.AddRange(new object[] { "Flash", "SD" });
            this.toolSource.Name = "toolSource";
            this.toolSource.Size = new System.Drawing.Size(81, 47);
            this.toolSource.ToolTipText = "File list source SD card or Flash";
            this.toolSource.SelectedIndexChanged += new System.EventHandler(this.toolSource_SelectedIndexChanged);
            //
            // toolRefresh
            //
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(50, 44);
            this.toolRefresh.Text = "Refresh";
            this.toolRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolRefresh.ToolTipText = "Refresh file list";
            this.toolRefresh.Click += new System.EventHandler(this.toolRefresh_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            //
            // toolDownload
            //
            this.toolDownload.Image = ((System.Drawing.Image)(resources.GetObject("toolDownload.Image")));
            this.toolDownload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDownload.Name = "toolDownload";
            this.toolDownload.Size = new System.Drawing.Size(65, 44);
            this.toolDownload.Text = "Download";
            this.toolDownload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolDownload.ToolTipText = "Download selected file";
            this.toolDownload.Click += new System.EventHandler(this.toolDownload_Click);
            //
            // toolUpload
            //
            this.toolUpload.Image = ((System.Drawing.Image)(resources.GetObject("toolUpload.Image")));
            this.toolUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolUpload.Name = "toolUpload";
            this.toolUpload.Size = new System.Drawing.Size(49, 44);
            this.toolUpload.Text = "Upload";
            this.toolUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolUpload.ToolTipText = "Upload file to Flash";
            this.toolUpload.Click += new System.EventHandler(this.toolUpload_Click);
            //
            // toolDelete
            //
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(44, 44);
            this.toolDelete.Text = "Delete";
            this.toolDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolDelete.ToolTipText = "Delete selected files";
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 47);
            //
            // toolStop
            //
            this.toolStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStop.Image")));
            this.toolStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStop.Name = "toolStop";
            this.toolStop.Size = new System.Drawing.Size(35, 44);
            this.toolStop.Text = "Stop";
            this.toolStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStop.ToolTipText = "Terminate download/upload";
            this.toolStop.Click += new System.EventHandler(this.toolStop_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 47);
            //
            // toolClearConsole
            //
            this.toolClearConsole.Image = ((System.Drawing.Image)(resources.GetObject("toolClearConsole.Image")));
            this.toolClearConsole.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolClearConsole.Name = "toolClearConsole";
            this.toolClearConsole.Size = new System.Drawing.Size(38, 44);
            this.toolClearConsole.Text = "Clear";
            this.toolClearConsole.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolClearConsole.ToolTipText = "Clear console history";
            this.toolClearConsole.Click += new System.EventHandler(this.toolClearConsole_Click);
            //
            // settingsButton
            //
            this.settingsButton.Image = ((System.Drawing.Image)(resources.GetObject("settingsButton.Image")));
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(53, 44);
            this.settingsButton.Text = "Settings";
            this.settingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.settingsButton.Click += new System.EventHandler(this.settings_Click);
            //
            // toolAbout
            //
            this.toolAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolAbout.Image")));
            this.toolAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAbout.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolAbout.Name = "toolAbout";
            this.toolAbout.Size = new System.Drawing.Size(44, 44);
            this.toolAbout.Text = "About";
            this.toolAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAbout.ToolTipText = "About box";
            this.toolAbout.Click += new System.EventHandler(this.toolAbout_Click);
            //
            // listFiles
            //
            this.listFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.filename, this.size });
            this.listFiles.FullRowSelect = true;
            this.listFiles.GridLines = true;
            this.listFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listFiles.HideSelection = false;
            this.listFiles.Location = new System.Drawing.Point(10, 40);
            this.listFiles.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(322, 430);
            this.listFiles.TabIndex = 2;
            this.listFiles.UseCompatibleStateImageBehavior = false;
            this.listFiles.View = System.Windows.Forms.View.Details;
            this.listFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listFiles_MouseDoubleClick);
            //
            // filename
            //
            this.filename.Text = "Filename";
            this.filename.Width = 250;
            //
            // size
            //
            this.size.Text = "Size";
            this.size.Width = 114;
            //
            // textCommand
            //
            this.textCommand.AcceptsReturn = true;
            this.textCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textCommand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textCommand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textCommand.BackColor = System.Drawing.Color.MistyRose;
            this.textCommand.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textCommand.Location = new System.Drawing.Point(426, 446);
            this.textCommand.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textCommand.MaxLength = 32;
            this.textCommand.Name = "textCommand";
            this.textCommand.Size = new System.Drawing.Size(345, 26);
            this.textCommand.TabIndex = 3;
            this.textCommand.TextChanged += new System.EventHandler(this.textCommand_TextChanged);
            this.textCommand.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textCommand_KeyUp);
            //
            // label1
            //
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(333, 448);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 18);
            this.label1.TabIndex = 4;
            this.label1.Text = "Command:";
            //
            // textConsole
            //
            this.textConsole.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textConsole.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.textConsole.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textConsole.ForeColor = System.Drawing.SystemColors.Window;
            this.textConsole.Location = new System.Drawing.Point(336, 40);
            this.textConsole.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textConsole.Name = "textConsole";
            this.textConsole.ReadOnly = true;
            this.textConsole.Size = new System.Drawing.Size(500, 380);
            this.textConsole.TabIndex = 5;
            this.textConsole.Text = "";
            this.textConsole.WordWrap = false;
            this.textConsole.GotFocus += new System.EventHandler(this.textConsole_Enter);
            //
            // checkTimestamp
            //
            this.checkTimestamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkTimestamp.AutoSize = true;
            this.checkTimestamp.Location = new System.Drawing.Point(336, 423);
            this.checkTimestamp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkTimestamp.Name = "checkTimestamp";
            this.checkTimestamp.Size = new System.Drawing.Size(103, 17);
            this.checkTimestamp.TabIndex = 6;
            this.checkTimestamp.Text = "Show timestamp";
            this.checkTimestamp.UseVisualStyleBackColor = true;
            this.checkTimestamp.CheckedChanged += new System.EventHandler(this.checkTimestamp_CheckedChanged);
            //
            // checkLog
            //
            this.checkLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkLog.AutoSize = true;
            this.checkLog.Location = new System.Drawing.Point(446, 423);
            this.checkLog.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkLog.Name = "checkLog";
            this.checkLog.Size = new System.Drawing.Size(72, 17);
            this.checkLog.TabIndex = 7;
            this.checkLog.Text = "Log to file";
            this.checkLog.UseVisualStyleBackColor = true;
            //
            // label2
            //
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(757, 425);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Font:";
            //
            // fontSize
            //
            this.fontSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fontSize.Location = new System.Drawing.Point(794, 423);
            this.fontSize.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.fontSize.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.fontSize.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.fontSize.Name = "fontSize";
            this.fontSize.ReadOnly = true;
            this.fontSize.Size = new System.Drawing.Size(41, 20);
            this.fontSize.TabIndex = 9;
            this.fontSize.Value = new decimal(new int[] { 12, 0, 0, 0 });
            this.fontSize.ValueChanged += new System.EventHandler(this.fontSize_ValueChanged);
            //
            // buttonSend
            //
            this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSend.Location = new System.Drawing.Point(774, 446);
            this.buttonSend.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(60, 24);
            this.buttonSend.TabIndex = 10;
            this.buttonSend.Text = "Send";
            this.buttonSend.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            //
            // checkAutoscroll
            //
            this.checkAutoscroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkAutoscroll.AutoSize = true;
            this.checkAutoscroll.Checked = true;
            this.checkAutoscroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAutoscroll.Location = new System.Drawing.Point(525, 423);
            this.checkAutoscroll.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkAutoscroll.Name = "checkAutoscroll";
            this.checkAutoscroll.Size = new System.Drawing.Size(72, 17);
            this.checkAutoscroll.TabIndex = 11;
            this.checkAutoscroll.Text = "Autoscroll";
            this.checkAutoscroll.UseVisualStyleBackColor = true;
            this.checkAutoscroll.CheckedChanged += new System.EventHandler(this.checkAutoscroll_CheckedChanged);
            //
            // checkBoxHidden
            //
            this.checkBoxHidden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxHidden.AutoSize = true;
            this.checkBoxHidden.Location = new System.Drawing.Point(603, 424);
            this.checkBoxHidden.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkBoxHidden.Name = "checkBoxHidden";
            this.checkBoxHidden.Size = new System.Drawing.Size(88, 17);
            this.checkBoxHidden.TabIndex = 12;
            this.checkBoxHidden.Text = "Show hidden";
            this.checkBoxHidden.UseVisualStyleBackColor = true;
            this.checkBoxHidden.CheckedChanged += new System.EventHandler(this.checkBoxHidden_CheckedChanged);
            //
            // MainWnd
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(846, 502);
            this.Controls.Add(this.checkBoxHidden);
            this.Controls.Add(this.checkAutoscroll);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.fontSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkLog);
            this.Controls.Add(this.checkTimestamp);
            this.Controls.Add(this.textConsole);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textCommand);
            this.Controls.Add(this.listFiles);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(806, 541);
            this.Name = "MainWnd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "E-Con console";
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ToolStripComboBox toolSource;
        private System.Windows.Forms.ToolStripButton toolEnumerate;
        private System.Windows.Forms.ToolStripComboBox toolSerialPort;
        private System.Windows.Forms.ToolStripButton toolConnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolDownload;
        private System.Windows.Forms.ToolStripButton toolUpload;
        private System.Windows.Forms.ToolStripButton toolDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStop;
        private System.Windows.Forms.ListView listFiles;
        private System.Windows.Forms.TextBox textCommand;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox textConsole;
        private System.Windows.Forms.CheckBox checkTimestamp;
        private System.Windows.Forms.CheckBox checkLog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown fontSize;
        private System.Windows.Forms.ColumnHeader filename;
        private System.Windows.Forms.ColumnHeader size;
        private System.Windows.Forms.ToolStripStatusLabel statusConnect;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolClearConsole;
        private System.Windows.Forms.ToolStripStatusLabel statusProgLabel;
        private System.Windows.Forms.ToolStripProgressBar statusProgress;
        private System.Windows.Forms.ToolStripButton toolAbout;
        private System.Windows.Forms.CheckBox checkAutoscroll;
        private System.Windows.Forms.ToolStripStatusLabel statusFileName;
        private System.Windows.Forms.CheckBox checkBoxHidden;
        private System.Windows.Forms.ToolStripButton settingsButton;

        private delegate System.Windows.Forms.ListView.ListViewItemCollection GetItems(System.Windows.Forms.ListView lstview);
    }
}
