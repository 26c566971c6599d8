namespace ColaUpdater
{
    partial class UpdaterForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.connectButton = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.statusText = new System.Windows.Forms.TextBox();
            this.portCombo = new System.Windows.Forms.ComboBox();
            this.fpgaUpdateButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.versionCheckButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // connectButton
            // 
            this.connectButton.Location = new System.Drawing.Point(12, 54);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(75, 37);
            this.connectButton.TabIndex = 0;
            this.connectButton.Text = "Software Update";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port:";
            // 
            // statusText
            // 
            this.statusText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusText.Location = new System.Drawing.Point(13, 97);
            this.statusText.Name = "statusText";
            this.statusText.ReadOnly = true;
            this.statusText.Size = new System.Drawing.Size(259, 20);
            this.statusText.TabIndex = 5;
            this.statusText.TabStop = false;
            // 
            // portCombo
            // 
            this.portCombo.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ColaUpdater.Properties.Settings.Default, "ComPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.portCombo.FormattingEnabled = true;
            this.portCombo.Location = new System.Drawing.Point(58, 12);
            this.portCombo.Name = "portCombo";
            this.portCombo.Size = new System.Drawing.Size(64, 21);
            this.portCombo.TabIndex = 2;
            this.portCombo.Text = global::ColaUpdater.Properties.Settings.Default.ComPort;
            // 
            // fpgaUpdateButton
            // 
            this.fpgaUpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fpgaUpdateButton.Enabled = false;
            this.fpgaUpdateButton.Location = new System.Drawing.Point(182, 54);
            this.fpgaUpdateButton.Name = "fpgaUpdateButton";
            this.fpgaUpdateButton.Size = new System.Drawing.Size(90, 37);
            this.fpgaUpdateButton.TabIndex = 4;
            this.fpgaUpdateButton.Text = "FPGA Update";
            this.fpgaUpdateButton.UseVisualStyleBackColor = true;
            this.fpgaUpdateButton.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 123);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(260, 23);
            this.progressBar.TabIndex = 6;
            // 
            // versionCheckButton
            // 
            this.versionCheckButton.Enabled = false;
            this.versionCheckButton.Location = new System.Drawing.Point(182, 10);
            this.versionCheckButton.Name = "versionCheckButton";
            this.versionCheckButton.Size = new System.Drawing.Size(90, 23);
            this.versionCheckButton.TabIndex = 3;
            this.versionCheckButton.Text = "Version Check";
            this.versionCheckButton.UseVisualStyleBackColor = true;
            this.versionCheckButton.Visible = false;
            this.versionCheckButton.Click += new System.EventHandler(this.versionCheckButton_Click);
            // 
            // UpdaterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 158);
            this.Controls.Add(this.versionCheckButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.portCombo);
            this.Controls.Add(this.fpgaUpdateButton);
            this.Controls.Add(this.connectButton);
            this.Name = "UpdaterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pcam Updater";
            this.Load += new System.EventHandler(this.UpdaterForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button connectButton;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ComboBox portCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox statusText;
        private System.Windows.Forms.Button fpgaUpdateButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button versionCheckButton;
    }
}
