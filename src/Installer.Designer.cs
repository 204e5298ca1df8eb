namespace ConfigurationWizard
{
    partial class Installer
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

        private void InitializeComponent()
        {
            this.warningImg = new System.Windows.Forms.Label();
            this.InstallerDescription = new System.Windows.Forms.Label();
            this.InstalledMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // warningImg
            // 
            this.warningImg.Image = global::ConfigurationWizard.Properties.Resources._000_SymphonyTickComplete_h32bit_48;
            this.warningImg.Location = new System.Drawing.Point(56, 115);
            this.warningImg.Name = "warningImg";
            this.warningImg.Size = new System.Drawing.Size(48, 48);
            this.warningImg.TabIndex = 23;
            // 
            // InstallerDescription
            // 
            this.InstallerDescription.AutoSize = true;
            this.InstallerDescription.BackColor = System.Drawing.Color.Transparent;
            this.InstallerDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(3)))), ((int)(((byte)(51)))));
            this.InstallerDescription.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.InstallerDescription.Location = new System.Drawing.Point(117, 171);
            this.InstallerDescription.Name = "InstallerDescription";
            this.InstallerDescription.Size = new System.Drawing.Size(0, 13);
            this.InstallerDescription.TabIndex = 24;
            // 
            // InstalledMessage
            // 
            this.InstalledMessage.AutoSize = true;
            this.InstalledMessage.BackColor = System.Drawing.Color.Transparent;
            this.InstalledMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(3)))), ((int)(((byte)(51)))));
            this.InstalledMessage.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.InstalledMessage.Location = new System.Drawing.Point(117, 131);
            this.InstalledMessage.Name = "InstalledMessage";
            this.InstalledMessage.Size = new System.Drawing.Size(0, 21);
            this.InstalledMessage.TabIndex = 25;
            // 
            // Installer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.BackColor = PanelBackCol;
            this.Controls.Add(this.InstalledMessage);
            this.Controls.Add(this.InstallerDescription);
            this.Controls.Add(this.warningImg);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximumSize = new System.Drawing.Size(485, 325);
            this.Name = "Installer";
            this.Controls.SetChildIndex(this.warningImg, 0);
            this.Controls.SetChildIndex(this.InstallerDescription, 0);
            this.Controls.SetChildIndex(this.InstalledMessage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label warningImg;
        private System.Windows.Forms.Label InstallerDescription;
        private System.Windows.Forms.Label InstalledMessage;
    }
}
