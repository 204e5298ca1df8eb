namespace ConfigurationWizard
{
    partial class Progress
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
            this.PluginDownloadProgress = new System.Windows.Forms.ProgressBar();
            this.ProgressBarTittle = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();

            //
            // PluginDownloadProgress
            //
            this.PluginDownloadProgress.Location = new System.Drawing.Point(59, 146);
            this.PluginDownloadProgress.Name = "PluginDownloadProgress";
            this.PluginDownloadProgress.Size = new System.Drawing.Size(359, 19);
            this.PluginDownloadProgress.TabIndex = 0;
            //
            // ProgressBarTittle
            //
            this.ProgressBarTittle.AutoSize = true;
            if (!System.Windows.Forms.SystemInformation.HighContrast)
            {
               this.ProgressBarTittle.BackColor = System.Drawing.Color.Transparent;
            }
            this.ProgressBarTittle.Location = new System.Drawing.Point(60, 130);
            this.ProgressBarTittle.Name = "ProgressBarTittle";
            this.ProgressBarTittle.Size = new System.Drawing.Size(16, 13);
            this.ProgressBarTittle.TabIndex = 1;
            this.ProgressBarTittle.Text = "...";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);

            //
            // Progress
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PluginDownloadProgress);
            this.Controls.Add(this.ProgressBarTittle);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "Progress";
            this.Controls.SetChildIndex(this.ProgressBarTittle, 0);
            this.Controls.SetChildIndex(this.PluginDownloadProgress, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ProgressBar PluginDownloadProgress;
        private System.Windows.Forms.Label ProgressBarTittle;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        #endregion

    }
}
