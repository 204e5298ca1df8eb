namespace ConfigurationWizard
{
    partial class ConfiggurationWizBase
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
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfiggurationWizBase));
            this.labelTopSeparatorLine = new System.Windows.Forms.Label();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.donotShowCheckbox = new System.Windows.Forms.CheckBox();
            this.waittimer = new System.Windows.Forms.Timer(this.components);
            this.bottompanel = new System.Windows.Forms.Panel();
            this.bottomSeprator = new System.Windows.Forms.Label();
            this.waitBar = new System.Windows.Forms.ProgressBar();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.BackButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.front = new System.Windows.Forms.Timer(this.components);
            this.pagePanel.SuspendLayout();
            this.bottompanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTopSeparatorLine
            // 
            this.labelTopSeparatorLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTopSeparatorLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTopSeparatorLine.Location = new System.Drawing.Point(0, 0);
            this.labelTopSeparatorLine.Name = "labelTopSeparatorLine";
            this.labelTopSeparatorLine.Size = new System.Drawing.Size(485, 2);
            this.labelTopSeparatorLine.TabIndex = 15;
            // 
            // pagePanel
            // 
            this.pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pagePanel.BackColor = System.Drawing.SystemColors.HighlightText;
            this.pagePanel.Controls.Add(this.donotShowCheckbox);
            this.pagePanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pagePanel.Location = new System.Drawing.Point(0, 0);
            this.pagePanel.MinimumSize = new System.Drawing.Size(485, 325);
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Size = new System.Drawing.Size(485, 325);
            this.pagePanel.TabIndex = 0;
            // 
            // donotShowCheckbox
            // 
            this.donotShowCheckbox.AutoSize = true;
            this.donotShowCheckbox.Location = new System.Drawing.Point(62, 300);
            this.donotShowCheckbox.Name = "donotShowCheckbox";
            this.donotShowCheckbox.Size = new System.Drawing.Size(125, 17);
            this.donotShowCheckbox.TabIndex = 0;
            this.donotShowCheckbox.Text = "checkBox2";
            this.donotShowCheckbox.UseVisualStyleBackColor = true;
            this.donotShowCheckbox.CheckedChanged += new System.EventHandler(this.donotShowCheckbox_CheckedChanged);
            // 
            // waittimer
            // 
            this.waittimer.Interval = 120000;
            this.waittimer.Tick += new System.EventHandler(this.waittimer_Tick);
            // 
            // bottompanel
            // 
            this.bottompanel.Controls.Add(this.bottomSeprator);
            this.bottompanel.Controls.Add(this.waitBar);
            this.bottompanel.Controls.Add(this.buttonTableLayoutPanel);
            this.bottompanel.Location = new System.Drawing.Point(0, 323);
            this.bottompanel.Name = "bottompanel";
            this.bottompanel.Size = new System.Drawing.Size(485, 48);
            this.bottompanel.TabIndex = 1;
            // 
            // bottomSeprator
            // 
            this.bottomSeprator.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.bottomSeprator.ForeColor = System.Drawing.Color.Transparent;
            this.bottomSeprator.Location = new System.Drawing.Point(0, 1);
            this.bottomSeprator.Name = "bottomSeprator";
            this.bottomSeprator.Size = new System.Drawing.Size(485, 2);
            this.bottomSeprator.TabIndex = 3;
            this.bottomSeprator.Text = "label1";
            // 
            // waitBar
            // 
            this.waitBar.BackColor = System.Drawing.SystemColors.Window;
            this.waitBar.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.waitBar.Enabled = false;
            this.waitBar.ForeColor = System.Drawing.Color.DodgerBlue;
            this.waitBar.Location = new System.Drawing.Point(0, 1);
            this.waitBar.MarqueeAnimationSpeed = 20;
            this.waitBar.Maximum = 30;
            this.waitBar.Name = "waitBar";
            this.waitBar.Size = new System.Drawing.Size(485, 2);
            this.waitBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.waitBar.TabIndex = 25;
            this.waitBar.UseWaitCursor = true;
            this.waitBar.Value = 6;
            this.waitBar.Visible = false;
            // 
            // buttonTableLayoutPanel
            // 
            this.buttonTableLayoutPanel.ColumnCount = 3;
            this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.buttonTableLayoutPanel.Controls.Add(this.BackButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.NextButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.Cancelbutton, 2, 0);
            this.buttonTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            this.buttonTableLayoutPanel.RowCount = 1;
            this.buttonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.buttonTableLayoutPanel.Size = new System.Drawing.Size(485, 48);
            this.buttonTableLayoutPanel.TabIndex = 26;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BackButton.AutoSize = true;
            this.BackButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackButton.Location = new System.Drawing.Point(186, 14);
            this.BackButton.Margin = new System.Windows.Forms.Padding(3, 14, 3, 3);
            this.BackButton.MinimumSize = new System.Drawing.Size(90, 23);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(90, 23);
            this.BackButton.TabIndex = 2;
            this.BackButton.Text = "Back";
            this.BackButton.UseVisualStyleBackColor = true;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.AutoSize = true;
            this.NextButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.NextButton.Location = new System.Drawing.Point(282, 14);
            this.NextButton.Margin = new System.Windows.Forms.Padding(3, 14, 3, 3);
            this.NextButton.MinimumSize = new System.Drawing.Size(90, 23);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(90, 23);
            this.NextButton.TabIndex = 0;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Cancelbutton.AutoSize = true;
            this.Cancelbutton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(378, 14);
            this.Cancelbutton.Margin = new System.Windows.Forms.Padding(3, 14, 17, 3);
            this.Cancelbutton.MinimumSize = new System.Drawing.Size(90, 23);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(90, 23);
            this.Cancelbutton.TabIndex = 1;
            this.Cancelbutton.Text = "cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.MouseLeave += new System.EventHandler(this.CancelButton_MouseLeave);
            this.Cancelbutton.Click += new System.EventHandler(this.CancelButton_Click);
            this.Cancelbutton.MouseEnter += new System.EventHandler(this.CancelButton_MouseEnter);
            // 
            // front
            // 
            this.front.Interval = 500;
            this.front.Tick += new System.EventHandler(this.front_Tick);
            // 
            // ConfiggurationWizBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(485, 370);
            this.Controls.Add(this.bottompanel);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.labelTopSeparatorLine);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ConfigurationWizard.Resource.FTUResource.dazzleSmall;
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(491, 395);
            this.Name = "ConfiggurationWizBase";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Wizard_Load);
            this.pagePanel.ResumeLayout(false);
            this.pagePanel.PerformLayout();
            this.bottompanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label labelTopSeparatorLine;
        protected System.Windows.Forms.Panel pagePanel;
        private System.Windows.Forms.Timer waittimer;
        private System.Windows.Forms.Panel bottompanel;
        private System.Windows.Forms.Button BackButton;
        private System.Windows.Forms.Label bottomSeprator;
        private System.Windows.Forms.ProgressBar waitBar;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.Timer front;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.CheckBox donotShowCheckbox;
    }
}
