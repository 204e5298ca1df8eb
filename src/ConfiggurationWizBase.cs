/*
 * Hosts a chain of wizard pages inside pagePanel, drives them with the Next, Back and Cancel
 * buttons, and reacts to window messages that Receiver posts once the constructor has registered
 * the form's handle. Wizard_Load adds five pages and shows the first one. After that, messages
 * move the Start page forward or report its failure, feed account data and progress, or close the
 * form. The selected account, the discovered accounts and the reboot and updater flags are shared
 * state that pages can read. handleClose is the common exit: it cancels configuration,
 * unregisters, writes EnableFTU as 0 and closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ConfigurationWizard;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text;
using ConfigurationWizard.Resource;

namespace ConfigurationWizard
{
    public partial class ConfiggurationWizBase : Form
    {
        /// <summary>
        /// Created in the constructor with this form as its owner, but it holds no pages until
        /// Wizard_Load adds them.
        /// </summary>
        private WizardPageChain m_pageChain = null;
        /// <summary>
        /// Only increases, once for each page passed to PageCreated.
        /// </summary>
        private int m_pageCount = 0;
        /// <summary>
        /// Set only by SetFirstTime; it decides whether result 11 on message 1227 advances the
        /// wizard or closes it.
        /// </summary>
        private bool startedByReceiver = false;
        public bool startedBySSP = false;
        /// <summary>
        /// Holds the UseWaitCursor value while the pointer is over Cancel, so
        /// CancelButton_MouseLeave can restore it.
        /// </summary>
        private bool iswaitCursor = false;

        public int PageCount
        {
            get
            {
                return this.m_pageCount;
            }
        }
        /// <summary>
        /// Set to true by message 1230 when LParam is 1, and reset to false in
        /// handleAccountConfigInfo.
        /// </summary>
        public bool m_isRebootRequired;
        /// <summary>
        /// Set only when message 1232 arrives while the Progress page is current; reset in
        /// handleAccountConfigInfo.
        /// </summary>
        public bool m_isUpdaterError;
        public string m_accountsInfo;
        /// <summary>
        /// Filled from message 1231, whose LParam points at a UTF-16 string.
        /// </summary>
        public string CtxCompanyName = "";
        public string CertCommonName = "";
        /// <summary>
        /// Set by handleAccountInfo when exactly one account is known; handleAccountConfigInfo does
        /// nothing while it is null.
        /// </summary>
        public Account selectedAccount = null;

        public WizardPageChain PageChain
        {
            get
            {
                return this.m_pageChain;
            }
        }

        public bool isRebootRequired
        {
            get
            {
                return m_isRebootRequired;
            }
        }

        /// <summary>
        /// parseAccountInfo appends to this list and nothing here clears it, so a second 1229
        /// message adds to the entries already there.
        /// </summary>
        public List<Account> discoveredAccounts = new List<Account>();
        public ConfiggurationWizBase()
        {
            InitializeComponent();

            m_pageChain = new WizardPageChain(this);

            NextButton.Text = FTUResource.AddButtonText;
            Cancelbutton.Text = FTUResource.CancelButtonText;
            BackButton.Text = FTUResource.BackButtonText;

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            BrandingHelperUI.BrandingHelperUI.ApplyBranding(this, false, true);

            this.Text = FTUResource.tittle;
            // Registering the handle lets Receiver post the messages handled in DefWndProc;
            // message 1225 registers it again.
            Receiver.Register(this.Handle);

            MaximizeBox = false;
            MinimizeBox = false;

            bottompanel.Dock = DockStyle.Bottom;
            BackButton.Visible = false;
            // The front timer fires once, after 500 ms, to bring the window forward (see
            // front_Tick).
            this.front.Start();
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            donotShowCheckbox.Text = FTUResource.DoNotShowText;
            // The checkbox stays visible when the key or the value is missing; it is hidden only
            // when HideAddAccountOnRestart equals 1.
            using (RegistryKey regKeyReceiver = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Receiver"))
            {
                if (regKeyReceiver != null)
                {
                    object hideAddAccount = regKeyReceiver.GetValue("HideAddAccountOnRestart");
                    if (hideAddAccount != null && (int)hideAddAccount == 1)
                    {
                        donotShowCheckbox.Visible = false; 
                    }
                    regKeyReceiver.Close();
                }
            }

        }

        /// <summary>
        /// Adds the page control to pagePanel and counts it in PageCount.
        /// </summary>
        public void PageCreated(BasePage page)
        {
            this.pagePanel.Controls.Add(page);
            m_pageCount++;
        }

        /// <summary>
        /// When GoNext returns false the chain has no page to move to, and the wizard closes.
        /// </summary>
        public void NextPage()
        {
            if (!PageChain.GoNext())
            {
                Close();
            }
        }

        /// <summary>
        /// The marquee bar and bottomSeprator share the same spot, so one replaces the other. While
        /// waiting, Next is disabled and waittimer runs; if Enablewait(false) does not follow
        /// within 120000 ms, waittimer_Tick reports failure code 0.
        /// </summary>
        public void Enablewait(bool enable)
        {
            this.UseWaitCursor = enable;
            this.waitBar.Enabled = enable;
            this.waitBar.Visible = enable;
            bottomSeprator.Visible = !enable;
            this.NextButton.Enabled = !enable;
            if (enable)
            {
                waittimer.Start();
            }
            else
            {
                waittimer.Stop();
            }
        }

        /// <summary>
        /// Always leaves wait mode, but only a Start page receives the error code.
        /// </summary>
        private void handleConfigFailure(int error)
        {
            Enablewait(false);
            if (this.PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                this.PageChain.GetCurrentPage().updateProgress(error);
            }
        }

        /// <summary>
        /// Success is acted on only while the Start page is current; it applies the selected
        /// account and then advances.
        /// </summary>
        private void handleConfigSuccess()
        {
            if (this.PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                Trace.WriteLine("Got account information from auth manager");
                Enablewait(false);
                handleAccountConfigInfo();
                NextPage();
            }
        }




        /// <summary>
        /// It reads the account's ';'-separated plugin list and its updater type, then trusts the
        /// account. Comparing the primary store name before and after the trust, ignoring case,
        /// shows whether trusting added a new primary, and the result is traced. Finally it marks
        /// Progress for skipping, clears both flags and hides Back.
        /// </summary>
        public void handleAccountConfigInfo()
        {
            if (selectedAccount != null)
            {
                Trace.WriteLine(" Selected account is " + selectedAccount?.ToString() + " id is " + selectedAccount.id);
                string plugins = "";
                Receiver.GetPluginsForAccount(selectedAccount.id, ref plugins);
                updaterType = (CtxAccountUpdaterType)Receiver.GetUpdaterServiceTypeForAccount(selectedAccount.id);
                CurrentPlugins = plugins.Split(';');

                // 256 is passed as the buffer size, matching the StringBuilder capacity.
                StringBuilder primaryBefore = new StringBuilder(256);
                Receiver.GetPrimaryStore(primaryBefore, 256);
                bool primaryChanged = false;
                Receiver.TrustAccount(selectedAccount.id, true);

                StringBuilder primaryStoreAfter = new StringBuilder(256);
                Receiver.GetPrimaryStore(primaryStoreAfter, 256);

                primaryChanged = string.Compare(primaryStoreAfter.ToString(), primaryBefore.ToString(), true) != 0;
                Trace.WriteLine("Primary account added is " + primaryChanged.ToString());
                if (!primaryChanged)
                {
                    StringBuilder primaryAccountId = new StringBuilder(256);
                    Receiver.GetPrimaryAccount(primaryAccountId, 256);

                    Trace.WriteLine("Primary account id is " + primaryAccountId);
                    // The primary's updater type is only traced, never stored.
                    var primaryUpdaterType = CtxAccountUpdaterType.none;
                    if (!string.IsNullOrEmpty(primaryAccountId.ToString()))
                    {
                        primaryUpdaterType = (CtxAccountUpdaterType)Receiver.GetUpdaterServiceTypeForPrimaryAccount();
                    }
                    Trace.WriteLine("Primary account updater type is " + primaryUpdaterType.ToString());

                }

                PageChain.PageTobeskiped(WizardPageType.Progress);
                m_isRebootRequired = false;
                m_isUpdaterError = false;
                enableBackButton(false);
            }
        }

        /// <summary>
        /// Returns true only when EnableFTU is a nonzero int; a missing key or value, or a value of
        /// another type, throws, and the catch turns that into false.
        /// </summary>
        private bool CheckEnableFTU()
        {
            try
            {
                using (RegistryKey regKeyReceiver = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Receiver"))
                {
                    regKeyReceiver.GetValueKind("EnableFTU");
                    int regValue = (int)regKeyReceiver.GetValue("EnableFTU");

                    return regValue != 0;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, "CheckEnableFTU throws exception");
                return false;
            }
        }

        private string[] CurrentPlugins;
        private CtxAccountUpdaterType updaterType;
        /// <summary>
        /// The order of the Add calls sets the page order: Installer, Start, AccountInfo, Progress,
        /// Finish. The GoNext call then shows the first page.
        /// </summary>
        private void Wizard_Load(object sender, EventArgs e)
        {
            BasePage page = null;
            page = new Installer(this, WizardPageType.Installer);
            m_pageChain.Add(page);

            page = new FirstPage(this, WizardPageType.Start);
            m_pageChain.Add(page);

            page = new AccountList(this, WizardPageType.AccountInfo);
            m_pageChain.Add(page);

            page = new Progress(this, WizardPageType.Progress);
            m_pageChain.Add(page);

            page = new FinishPage(this, WizardPageType.Finish);
            m_pageChain.Add(page);

            m_pageChain.GoNext();

            Trace.WriteLine((DateTime.UtcNow.ToString("HH:mm:ss:fff")) + ": " + "AddAccount_Render");
        }

        /// <summary>
        /// Custom message ids are handled before default processing. Any exception is traced and
        /// swallowed, so base.DefWndProc always runs.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 1224)
                {
                    handleClose();
                }
                else if (m.Msg == 1225)
                {
                    Receiver.Register(Handle);
                }
                else if (m.Msg == 1226)
                {
                    handleClose();
                }
                else if (m.Msg == 1227)
                {
                    // LParam points at a ConfigCRStatusParams structure. Result 0 counts as
                    // success, 11 takes its own branch, and any other value goes to
                    // handleConfigFailure.
                    ConfigCRStatusParams parameters = (ConfigCRStatusParams)Marshal.PtrToStructure(m.LParam, typeof(ConfigCRStatusParams));
                    int retVal = parameters.result;
                    if (retVal == 0)
                        handleConfigSuccess();
                    else if (retVal == 11)
                    {
                        // If SetFirstTime was called, the finish path is shown; otherwise Receiver
                        // notifies its clients and the form closes.
                        if (startedByReceiver)
                        {
                            showFinishDialog();
                        }

                        else
                        {
                            Receiver.SendNotificationToClients();
                            handleClose();
                        }
                    }

                    else
                        handleConfigFailure(retVal);
                }
                else if (m.Msg == 1229)
                {
                    // LParam is a UTF-16 account list in the format parsed by parseAccountInfo.
                    handleAccountInfo(Marshal.PtrToStringUni(m.LParam));

                }
                else if (m.Msg == 1231)
                {
                    CtxCompanyName = Marshal.PtrToStringUni(m.LParam);
                }
                else if (m.Msg == 1233)
                {
                    CertCommonName = Marshal.PtrToStringUni(m.LParam);
                }
                else if (m.Msg == 1228)
                {
                    // Only values 1 to 99 are forwarded as progress, and 100 completes the step;
                    // 0, negative values and values above 100 are ignored.
                    int status = m.LParam.ToInt32();
                    if (status > 0 && status < 100)
                    {
                        updateProgress(status);
                    }

                    if (status == 100)
                    {
                        updateProgressOnComplete();
                    }
                }
                else if (m.Msg == 1232)
                {
                    if (m.LParam.ToInt32() == 1)
                    {
                        showUpdaterError();
                    }
                }

                else if (m.Msg == 1230)
                {
                    if (m.LParam.ToInt32() == 1)
                    {
                        m_isRebootRequired = true;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, "Configruration Wizard DefWndProc");
            }
            base.DefWndProc(ref m);
        }

        /// <summary>
        /// An updater error counts only while the Progress page is current; it sets the flag before
        /// advancing, so the next page can read it.
        /// </summary>
        private void showUpdaterError()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Progress)
            {
                m_isUpdaterError = true;
                NextPage();
            }
        }
        private void updateProgressOnComplete()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Progress)
            {
                updateProgress(100);
                NextPage();
            }
        }
        /// <summary>
        /// Runs only from the Start page: it marks AccountInfo and Progress as skipped, leaves wait
        /// mode and advances.
        /// </summary>
        private void showFinishDialog()
        {
            if (PageChain.GetCurrentPage().pageType == WizardPageType.Start)
            {
                PageChain.PageTobeskiped(WizardPageType.AccountInfo);
                PageChain.PageTobeskiped(WizardPageType.Progress);
                Enablewait(false);
                NextPage();
            }

        }
        /// <summary>
        /// When the total comes to exactly one account, that account is selected and AccountInfo is
        /// marked as skipped.
        /// </summary>
        private void handleAccountInfo(string param)
        {
            parseAccountInfo(param);
            if (discoveredAccounts.Count == 1)
            {
                selectedAccount = discoveredAccounts[0];
                PageChain.PageTobeskiped(WizardPageType.AccountInfo);
            }
        }
        /// <summary>
        /// Entries are separated by ';' and each is "id:name:description". For example,
        /// "a1:Work:Main;a2:Home:Test" adds two accounts. Fields after the third are ignored. An
        /// entry with fewer than three fields throws; DefWndProc traces the exception, and accounts
        /// parsed before that entry stay in the list.
        /// </summary>
        private void parseAccountInfo(string param)
        {
            string[] splits = param.Split(';');
            foreach (string split in splits)
            {
                string[] account = split.Split(':');
                Account customerAccount = new Account();
                customerAccount.id = account[0];
                customerAccount.name = account[1];
                customerAccount.description = account[2];
                discoveredAccounts.Add(customerAccount);
            }
        }
        /// <summary>
        /// Forwards the value to whichever page is current.
        /// </summary>
        private void updateProgress(int status)
        {
            PageChain.GetCurrentPage().updateProgress(status);
        }

        /// <summary>
        /// Writes EnableFTU as 0. Any exception, including one caused by a missing key, is traced
        /// and ignored.
        /// </summary>
        private void DisableFTU()
        {
            try
            {
                RegistryKey Key = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Receiver", true);
                Key.SetValue("EnableFTU", 0);
                Key.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e, "while disabling FTU");
            }
        }
        /// <summary>
        /// The steps run in order: cancel the configuration, stop receiving messages, disable FTU,
        /// set closedByApp, then close.
        /// </summary>
        public void handleClose()
        {
            Receiver.CancelConfigureCR();
            Receiver.UnRegister();
            DisableFTU();
            closedByApp = true;
            Close();
        }

        /// <summary>
        /// Fires when a wait lasts longer than waittimer's interval, and reports it as failure code
        /// 0.
        /// </summary>
        private void waittimer_Tick(object sender, EventArgs e)
        {
            handleConfigFailure(0);
        }

        /// <summary>
        /// The timestamp is traced only while Next shows the add text; the current page decides
        /// what Next actually does.
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            if (this.NextButton.Text == FTUResource.AddButtonText)
            {
                Trace.WriteLine((DateTime.UtcNow.ToString("HH:mm:ss:fff")) + ": " + "AddAccount_Start");
            }
            PageChain.GetCurrentPage().processNext();
        }

        /// <summary>
        /// The current page can keep the wizard open by returning false from processCancel.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (PageChain.GetCurrentPage().processCancel())
            {
                handleClose();
            }
        }

        /// <summary>
        /// Shows the normal cursor over Cancel even during a wait, after saving the wait state for
        /// MouseLeave.
        /// </summary>
        private void CancelButton_MouseEnter(object sender, EventArgs e)
        {
            if (this.iswaitCursor != this.UseWaitCursor)
                this.iswaitCursor = this.UseWaitCursor;
            this.UseWaitCursor = false;
        }

        private void CancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.UseWaitCursor = this.iswaitCursor;
        }

        bool closedByApp = false;

        /// <summary>
        /// Also makes Next visible, undoing HideNextButton.
        /// </summary>
        internal void ChangeNextButtonName(String name)
        {
            this.NextButton.Visible = true;
            this.NextButton.Text = name;
        }

        internal void HideNextButton()
        {
            this.NextButton.Visible = false;
        }

        internal void EnableNextButton(bool enable)
        {
            this.NextButton.Enabled = enable;
        }

        internal void focusNextButton()
        {
            this.NextButton.Focus();
        }

        internal void focusFinish()
        {
            this.Cancelbutton.Focus();
        }
        internal void ChangeCancelButtonName(String name)
        {
            this.Cancelbutton.Visible = true;
            this.Cancelbutton.Text = name;
        }
        /// <summary>
        /// Toggles the button's visibility, not Enabled.
        /// </summary>
        internal void enableBackButton(bool enable)
        {
            this.BackButton.Visible = enable;
        }
        private void BackButton_Click(object sender, EventArgs e)
        {
            PageChain.GoBack();
        }
        /// <summary>
        /// Sets the flag that sends result 11 on message 1227 to showFinishDialog instead of
        /// closing.
        /// </summary>
        internal void SetFirstTime()
        {
            startedByReceiver = true;

        }

        internal void HideCheckBox()
        {
            donotShowCheckbox.Visible = false;
        }
        public void refreshDialogHieght(int height)
        {
            // The client area is the page height plus the bottom panel. For example, 325 + 48 gives
            // 373.
            this.ClientSize = new Size(this.ClientSize.Width, height + bottompanel.Height);
            // The page panel takes the full requested height; the bottom panel sits below it,
            // docked.
            pagePanel.Size = new Size(pagePanel.Width, height);
            pagePanel.Refresh();
        }
        public bool isPreviosPageSkiped()
        {
            return PageChain.isPreviosPageSkiped();
        }

        /// <summary>
        /// Flag values passed as dwFlags to mouse_event.
        /// </summary>
        [Flags]
        public enum MouseEventFlags
        {
            LEFTDOWN = 0x00000002,
            LEFTUP = 0x00000004,
        }

        /// <summary>
        /// Native user32 call that synthesizes mouse input at the current cursor position.
        /// </summary>
        [DllImport("user32.dll")]
        static extern void mouse_event(
            int dwFlags, int dx, int dy,
            int dwData, int dwExtraInfo);


        /// <summary>
        /// Raises the form to TopMost, clicks its centre and lowers it again. Stopping the timer
        /// makes this a one-time action.
        /// </summary>
        private void front_Tick(object sender, EventArgs e)
        {
            this.TopMost = true;
            DoMouseClick();
            this.TopMost = false;
            front.Stop();
        }
        public void setSSPTitle()
        {
            startedBySSP = true;
            this.Text = FTUResource.Add_Account;
        }
        /// <summary>
        /// Integer division finds the centre. For example, Location (100, 50) and size 491×395 give
        /// (100+245, 50+197) = (345, 247). dx and dy are 0, so the down and up events land on the
        /// position just set.
        /// </summary>
        public void DoMouseClick()
        {
            int X = Location.X + Width / 2;
            int Y = Location.Y + Height / 2;
            Cursor.Position = new Point(X, Y);
            mouse_event((int)MouseEventFlags.LEFTDOWN, 0, 0, 0, 0);
            mouse_event((int)MouseEventFlags.LEFTUP, 0, 0, 0, 0);
        }

        /// <summary>
        /// Checking the box writes the value 1; unchecking deletes it, and passing false means a
        /// missing value does not throw. If the key is missing, nothing is written.
        /// </summary>
        private void donotShowCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            using (RegistryKey regKeyReceiver = Registry.CurrentUser.OpenSubKey(@"Software\Obrotro\Receiver", true))
            {
                if (regKeyReceiver != null)
                {
                    if (donotShowCheckbox.Checked)
                    {
                        regKeyReceiver.SetValue("HideAddAccountOnRestart", 1);
                    }
                    else
                    {
                        regKeyReceiver.DeleteValue("HideAddAccountOnRestart", false);
                    }
                    regKeyReceiver.Close();
                }
            }
        }
    }
}
