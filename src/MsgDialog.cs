/*
 * Gives the wizard a modal message box. Its constructor is private, so every instance comes from
 * one of the three static helpers. Each helper builds the dialog with its message, copies the
 * parent's title, centres it on the parent and shows it modally. The dialog is disposed once it
 * returns. The right button always returns Cancel. The left button returns OK and appears only in
 * the two-choice helpers, so callers test for OK to detect Yes or Continue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ConfigurationWizard.Resource;
using BrandingHelper;
using BrandingHelperUI;

namespace ConfigurationWizard
{
    public class MsgDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonRight;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label MsgLabel;
        private System.Windows.Forms.Label bottomSeprator;
        private Button buttonLeft;
        private System.Windows.Forms.Label img;

        /// <summary>
        /// Only the right button, labelled Ok, is shown, so closing this dialog gives Cancel.
        /// </summary>
        public static DialogResult ShowDialog(ConfiggurationWizBase parent, string Msg)
        {
            using (MsgDialog dlg = new MsgDialog(Msg))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Text = parent.Text;
                return dlg.ShowDialog(parent);
            }
        }

        public static DialogResult ShowCancelDialog(ConfiggurationWizBase parent)
        {
            string message;
            // When startedBySSP is true, a fixed text is used; otherwise the brand name fills the
            // confirmation format.
            if (parent.startedBySSP)
            {
                message = FTUResource.ExitConfirmationForAddAccount;
            }
            else 
            {
                message = String.Format(FTUResource.ExitConfirmation, BrandingHelper.BrandingHelper.BrandName);
            }
            
            using (MsgDialog dlg = new MsgDialog(message))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Text = parent.Text;
                // Yes maps to OK and No maps to Cancel.
                dlg.buttonLeft.Visible = true;
                dlg.buttonLeft.Text = FTUResource.Yesbutton;
                dlg.buttonRight.Text = FTUResource.NoButton;
                return dlg.ShowDialog(parent);
            }
        }
        public static DialogResult ShowWarningDialog(ConfiggurationWizBase parent, string Msg)
        {
            using (MsgDialog dlg = new MsgDialog(Msg))
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Text = parent.Text;
                // Continue maps to OK and Cancel maps to Cancel.
                dlg.buttonLeft.Visible = true;
                dlg.buttonLeft.Text = FTUResource.ContinueButtonText;
                dlg.buttonRight.Text = FTUResource.CancelButtonText;
                return dlg.ShowDialog(parent);
            }
        }
        private MsgDialog(string msg)
        {
            this.Font = SystemFonts.MessageBoxFont;
            this.ForeColor = SystemColors.WindowText;
            InitializeComponent();

            Width = 450;
            Height = 165;
            // A null message becomes empty label text.
            MsgLabel.Text = String.IsNullOrEmpty(msg) ? string.Empty : msg;
            // Enter picks the right button. Escape picks it too, through CancelButton, so both
            // keys give the non-committing answer.
            AcceptButton = buttonRight;

            // Hidden by default; the two-choice helpers show it again after construction.
            buttonLeft.Visible = false;
            buttonRight.Text = FTUResource.Ok;
            AccessibleDescription = msg;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sizes and positions come from the form's resources. AutoScaleMode None stops them being
        /// rescaled, and branding is applied last, after layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgDialog));
            this.buttonRight = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.img = new System.Windows.Forms.Label();
            this.MsgLabel = new System.Windows.Forms.Label();
            this.bottomSeprator = new System.Windows.Forms.Label();
            this.buttonLeft = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRight
            // 
            resources.ApplyResources(this.buttonRight, "buttonRight");
            this.buttonRight.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.img);
            this.panel1.Controls.Add(this.MsgLabel);
            this.panel1.Controls.Add(this.bottomSeprator);
            this.panel1.Name = "panel1";
            // 
            // img
            // 
            resources.ApplyResources(this.img, "img");
            this.img.BackColor = System.Drawing.Color.Transparent;
            this.img.Image = ConfigurationWizard.Properties.Resources._001_Alert_h32bit_48;
            this.img.Name = "img";
            // 
            // MsgLabel
            // 
            resources.ApplyResources(this.MsgLabel, "MsgLabel");
            this.MsgLabel.Name = "MsgLabel";
            // 
            // bottomSeprator
            // 
            this.bottomSeprator.BackColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.bottomSeprator, "bottomSeprator");
            this.bottomSeprator.ForeColor = System.Drawing.Color.Transparent;
            this.bottomSeprator.Name = "bottomSeprator";
           
            // 
            // buttonLeft
            // 

            resources.ApplyResources(this.buttonLeft, "buttonLeft");
            this.buttonLeft.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.UseVisualStyleBackColor = true;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonRight;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonLeft);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonRight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
          
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            BrandingHelperUI.BrandingHelperUI.ApplyBranding(this, false, false);
        }
    }
}
