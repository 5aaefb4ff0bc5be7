/*
 * Builds and runs the options dialog, which edits one settings object covering the delivery
 * method, the SMTP and secure SMTP server lists, sending limits, retry and duplicate handling on
 * import. The constructor loads the settings, and ShowSettings copies them into the controls and
 * into two working server lists. The Add, Edit and Remove buttons change only those working lists,
 * through the nested ServerDialog. btnOK_Click validates, writes every control back, saves, and
 * closes with DialogResult.OK only if saving succeeded. Cancel writes nothing back and does not
 * save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SMSSenderCore.Utilities;

namespace EmailSender
{
	/// <summary>
	/// Options: tab 0 delivery method and the SMTP / secure SMTP servers, tab 1 sending limits,
	/// retry and welcome screen, tab 2 what an import does with duplicates. It reads the settings
	/// file when it opens and writes it on OK; the caller then reloads it.
	/// </summary>
	public class smsFrmOptions : System.Windows.Forms.Form
	{
		// The key the send code decrypts the server passwords with.
		private const string CryptoKey = "YOUR_CRYPTO_KEY";

		public System.Windows.Forms.TabControl tabControlOptions;
		private TabPage tabPageDelivery, tabPageSending, tabPageImport;
		private RadioButton rbSMTP, rbSSL, rbMAPI, rbDirect, rbReplaceDup, rbNoImportDup, rbCreateDup;
		private TextBox txtDns1, txtDns2;
		private ListView listViewSMTP, listViewSSL;
		private CheckBox chkLimitPerConn, chkRetryFail, chkWelcome;
		private NumericUpDown numLimitPerConn, numPerConnDelay, numRetryFail;
		private Button btnOK, btnCancel;

		private SMSClassSettings m_settings;
		private List<SMTPServer> m_smtp;
		private List<SSLSMTPServer> m_ssl;

		public smsFrmOptions(int edition)
		{
			InitializeComponent();
			try
			{
				// If loading throws for any reason, the dialog opens on a fresh settings object,
				// and OK then saves over the file with the values shown.
				m_settings = SMSClassSettings.Load();
			}
			catch (Exception)
			{
				m_settings = new SMSClassSettings();
			}
			// This must run after InitializeComponent, because it writes into the controls created
			// there.
			ShowSettings();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Radio buttons are mutually exclusive per parent container, so the four delivery buttons
		/// share grpMethod and the three duplicate buttons share the import tab. The two sets never
		/// affect each other.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControlOptions = new TabControl();
			this.tabPageDelivery = new TabPage("Delivery");
			this.tabPageSending = new TabPage("Sending");
			this.tabPageImport = new TabPage("Import");
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.tabControlOptions.Location = new Point(8, 8);
			this.tabControlOptions.Size = new Size(544, 420);
			this.tabControlOptions.Name = "tabControlOptions";
			this.tabControlOptions.TabPages.AddRange(new TabPage[] { tabPageDelivery, tabPageSending, tabPageImport });

			// Tab 0: delivery method and servers
			GroupBox grpMethod = new GroupBox();
			grpMethod.Text = "Delivery method";
			grpMethod.Location = new Point(8, 6);
			grpMethod.Size = new Size(520, 100);
			this.rbSMTP = Radio(grpMethod, "SMTP servers", 12, 20, 230);
			this.rbSSL = Radio(grpMethod, "Secure SMTP servers (SSL)", 12, 44, 230);
			this.rbMAPI = Radio(grpMethod, "Mail client (MAPI)", 260, 20, 250);
			this.rbDirect = Radio(grpMethod, "Direct to the recipient's mail server", 260, 44, 250);
			Caption(grpMethod, "DNS servers:", 260, 73);
			this.txtDns1 = new TextBox();
			this.txtDns1.Location = new Point(340, 70);
			this.txtDns1.Size = new Size(85, 20);
			this.txtDns2 = new TextBox();
			this.txtDns2.Location = new Point(430, 70);
			this.txtDns2.Size = new Size(85, 20);
			grpMethod.Controls.Add(this.txtDns1);
			grpMethod.Controls.Add(this.txtDns2);
			this.rbDirect.CheckedChanged += new EventHandler(this.rbDirect_CheckedChanged);
			this.tabPageDelivery.Controls.Add(grpMethod);

			Caption(tabPageDelivery, "SMTP servers:", 8, 114);
			this.listViewSMTP = ServerList(tabPageDelivery, 132);
			Caption(tabPageDelivery, "Secure SMTP servers:", 8, 252);
			this.listViewSSL = ServerList(tabPageDelivery, 270);
			ListButton(tabPageDelivery, "Add...", 132, delegate { AddServer(false); });
			ListButton(tabPageDelivery, "Edit...", 162, delegate { EditServer(false); });
			ListButton(tabPageDelivery, "Remove", 192, delegate { RemoveServer(false); });
			ListButton(tabPageDelivery, "Add...", 270, delegate { AddServer(true); });
			ListButton(tabPageDelivery, "Edit...", 300, delegate { EditServer(true); });
			ListButton(tabPageDelivery, "Remove", 330, delegate { RemoveServer(true); });
			this.listViewSMTP.DoubleClick += delegate { EditServer(false); };
			this.listViewSSL.DoubleClick += delegate { EditServer(true); };

			// Tab 1: sending
			this.chkLimitPerConn = Check(tabPageSending, "Pause after this many SMS per connection:", 12, 16);
			this.numLimitPerConn = Number(tabPageSending, 300, 14, 1, 65520);
			Caption(tabPageSending, "Pause length (seconds):", 30, 48);
			this.numPerConnDelay = Number(tabPageSending, 300, 46, 0, 3600);
			this.chkRetryFail = Check(tabPageSending, "Retry failed recipients after (seconds):", 12, 80);
			this.numRetryFail = Number(tabPageSending, 300, 78, 1, 86400);
			this.chkWelcome = Check(tabPageSending, "Show the welcome screen at start", 12, 116);

			// Tab 2: import
			Caption(tabPageImport, "When an imported address is already in the list:", 12, 16);
			this.rbReplaceDup = Radio(tabPageImport, "Replace the existing recipient", 24, 40, 300);
			this.rbNoImportDup = Radio(tabPageImport, "Skip the imported one", 24, 64, 300);
			this.rbCreateDup = Radio(tabPageImport, "Add it as a new recipient", 24, 88, 300);

			this.btnOK.Location = new Point(396, 436);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new Point(477, 436);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(560, 468);
			this.Controls.Add(this.tabControlOptions);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "smsFrmOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
		}

		private static Label Caption(Control parent, string text, int x, int y)
		{
			Label l = new Label();
			l.AutoSize = true;
			l.Location = new Point(x, y);
			l.Text = text;
			parent.Controls.Add(l);
			return l;
		}

		private static RadioButton Radio(Control parent, string text, int x, int y, int width)
		{
			RadioButton r = new RadioButton();
			r.Location = new Point(x, y);
			r.Size = new Size(width, 22);
			r.Text = text;
			parent.Controls.Add(r);
			return r;
		}

		private static CheckBox Check(Control parent, string text, int x, int y)
		{
			CheckBox c = new CheckBox();
			c.Location = new Point(x, y);
			c.Size = new Size(280, 22);
			c.Text = text;
			parent.Controls.Add(c);
			return c;
		}

		private static NumericUpDown Number(Control parent, int x, int y, int min, int max)
		{
			NumericUpDown n = new NumericUpDown();
			n.Location = new Point(x, y);
			n.Size = new Size(80, 20);
			n.Minimum = min;
			n.Maximum = max;
			parent.Controls.Add(n);
			return n;
		}

		private static ListView ServerList(Control parent, int y)
		{
			ListView lv = new ListView();
			lv.Location = new Point(8, y);
			lv.Size = new Size(430, 110);
			lv.View = View.Details;
			lv.FullRowSelect = true;
			lv.HideSelection = false;
			lv.MultiSelect = false;
			lv.Columns.Add("Host", 150);
			lv.Columns.Add("Port", 50);
			lv.Columns.Add("User", 120);
			lv.Columns.Add("Enabled", 55);
			lv.Columns.Add("Limit", 50);
			parent.Controls.Add(lv);
			return lv;
		}

		private static void ListButton(Control parent, string text, int y, EventHandler click)
		{
			Button b = new Button();
			b.Location = new Point(446, y);
			b.Size = new Size(80, 23);
			b.Text = text;
			b.Click += click;
			parent.Controls.Add(b);
		}
		#endregion

		private void ShowSettings()
		{
			rbSMTP.Checked = m_settings._ifSMTP;
			rbSSL.Checked = m_settings._ifSendviaGMail;
			rbMAPI.Checked = m_settings._ifSendviaMAPI;
			rbDirect.Checked = m_settings._ifSendDirect;
			txtDns1.Text = m_settings._dnsServer1;
			txtDns2.Text = m_settings._dnsServer2;
			// Setting rbDirect.Checked to false when it is already false raises no CheckedChanged
			// event, so the handler is called directly to set the DNS boxes' enabled state.
			rbDirect_CheckedChanged(null, EventArgs.Empty);
			// These lists are new lists, so Add and Remove reach the settings only when OK assigns
			// them back as arrays. The server objects themselves are shared, so ServerDialog edits
			// them in place.
			m_smtp = new List<SMTPServer>(m_settings.SMTPServers);
			m_ssl = new List<SSLSMTPServer>(m_settings.SSSMTPServers);
			RefreshLists();

			chkLimitPerConn.Checked = m_settings._ifLimitPerConn;
			// NumericUpDown.Value throws when given a value outside Minimum..Maximum, so each
			// stored number is clamped first. For example, a stored limit of 0 shows as 1 and one
			// of 70000 as 65520.
			numLimitPerConn.Value = Math.Max(numLimitPerConn.Minimum, Math.Min(numLimitPerConn.Maximum, m_settings._limitPerConn));
			numPerConnDelay.Value = Math.Max(numPerConnDelay.Minimum, Math.Min(numPerConnDelay.Maximum, m_settings._perConnDelay));
			chkRetryFail.Checked = m_settings._ifRetryFail;
			numRetryFail.Value = Math.Max(numRetryFail.Minimum, Math.Min(numRetryFail.Maximum, m_settings._retryFail));
			chkWelcome.Checked = m_settings._showWelcomeScreen;

			rbReplaceDup.Checked = m_settings._ifReplaceDup;
			rbNoImportDup.Checked = m_settings._ifNoImportDup;
			rbCreateDup.Checked = m_settings._ifCreateDup;
		}

		/// <summary>
		/// Row i of the list view is servers[i], and EditServer and RemoveServer rely on this when
		/// they use the selected row index as the list index. The Limit column stays blank when the
		/// server has no limit.
		/// </summary>
		private static void FillList(ListView lv, List<SMTPServer> servers)
		{
			lv.Items.Clear();
			foreach (SMTPServer s in servers)
			{
				ListViewItem item = lv.Items.Add(s.Host);
				item.SubItems.Add(s.Port.ToString());
				item.SubItems.Add(s.User);
				item.SubItems.Add(s.Enabled ? "Yes" : "No");
				item.SubItems.Add(s.IfLimit ? s.NrPerSession.ToString() : "");
			}
		}

		private void RefreshLists()
		{
			FillList(listViewSMTP, m_smtp);
			// The secure list is wrapped as a List of the base type so FillList can take it, and
			// the row order stays the same as m_ssl.
			FillList(listViewSSL, new List<SMTPServer>(m_ssl));
		}

		/// <summary>
		/// The DNS boxes are editable only while direct delivery is chosen.
		/// </summary>
		private void rbDirect_CheckedChanged(object sender, EventArgs e)
		{
			txtDns1.Enabled = txtDns2.Enabled = rbDirect.Checked;
		}

		private void AddServer(bool secure)
		{
			// A new server object is created up front for the dialog to fill. If the dialog is
			// cancelled, it is dropped and neither list changes.
			SMTPServer s = secure ? new SSLSMTPServer() : new SMTPServer();
			if (new ServerDialog(s).ShowDialog(this) != DialogResult.OK)
				return;
			if (secure)
				m_ssl.Add((SSLSMTPServer)s);
			else
				m_smtp.Add(s);
			RefreshLists();
		}

		private void EditServer(bool secure)
		{
			ListView lv = secure ? listViewSSL : listViewSMTP;
			// The lists allow one selection at most, so index 0 is the selected row. With nothing
			// selected, the call does nothing.
			if (lv.SelectedIndices.Count == 0)
				return;
			SMTPServer s = secure ? m_ssl[lv.SelectedIndices[0]] : m_smtp[lv.SelectedIndices[0]];
			// The dialog changes the object only when it returns OK, so the lists are refreshed
			// only then.
			if (new ServerDialog(s).ShowDialog(this) == DialogResult.OK)
				RefreshLists();
		}

		private void RemoveServer(bool secure)
		{
			ListView lv = secure ? listViewSSL : listViewSMTP;
			if (lv.SelectedIndices.Count == 0)
				return;
			if (secure)
				m_ssl.RemoveAt(lv.SelectedIndices[0]);
			else
				m_smtp.RemoveAt(lv.SelectedIndices[0]);
			RefreshLists();
		}

		/// <summary>
		/// SMTP and secure SMTP sending read the first server of their list, so a method whose list
		/// is empty is refused.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// The dialog stays open and shows the delivery tab, so no setting is written or saved.
			if ((rbSMTP.Checked && m_smtp.Count == 0) || (rbSSL.Checked && m_ssl.Count == 0))
			{
				tabControlOptions.SelectedIndex = 0;
				MessageBox.Show(this, "Add a server to the list of the chosen delivery method first.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			m_settings._ifSMTP = rbSMTP.Checked;
			m_settings._ifSendviaGMail = rbSSL.Checked;
			m_settings._ifSendviaMAPI = rbMAPI.Checked;
			m_settings._ifSendDirect = rbDirect.Checked;
			m_settings._dnsServer1 = txtDns1.Text.Trim();
			m_settings._dnsServer2 = txtDns2.Text.Trim();
			// The working lists are copied into arrays here, so later edits in this dialog cannot
			// reach the saved settings.
			m_settings.SMTPServers = m_smtp.ToArray();
			m_settings.SSSMTPServers = m_ssl.ToArray();

			m_settings._ifLimitPerConn = chkLimitPerConn.Checked;
			m_settings._limitPerConn = (int)numLimitPerConn.Value;
			m_settings._perConnDelay = (int)numPerConnDelay.Value;
			m_settings._ifRetryFail = chkRetryFail.Checked;
			m_settings._retryFail = (int)numRetryFail.Value;
			m_settings._showWelcomeScreen = chkWelcome.Checked;

			m_settings._ifReplaceDup = rbReplaceDup.Checked;
			m_settings._ifNoImportDup = rbNoImportDup.Checked;
			m_settings._ifCreateDup = rbCreateDup.Checked;

			try
			{
				// If saving throws, the dialog stays open with its values, and DialogResult is
				// never set to OK.
				m_settings.Save();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "The settings could not be saved. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Edits one server of either list. The password is shown in clear here and stored
		/// encrypted.
		/// </summary>
		private class ServerDialog : Form
		{
			/// <summary>
			/// This is the object being edited. It is written only in ok_Click, so Cancel leaves it
			/// unchanged.
			/// </summary>
			private SMTPServer m_server;
			private TextBox txtHost, txtUser, txtPassword, txtSenderName, txtSenderEmail, txtReply;
			private NumericUpDown numPort, numPerSession;
			private CheckBox chkEnabled, chkLimit, chkSpecifySender;

			public ServerDialog(SMTPServer server)
			{
				m_server = server;
				txtHost = Field("Host:", 12, server.Host);
				Caption(this, "Port:", 12, 42);
				numPort = Number(this, 130, 39, 1, 65535);
				// The port is clamped to 1..65535 because setting Value out of range would throw.
				numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, server.Port));
				txtUser = Field("User:", 66, server.User);
				txtPassword = Field("Password:", 93, "");
				txtPassword.UseSystemPasswordChar = true;
				try
				{
					// If decryption throws, the password box stays empty. Pressing OK then stores
					// the encryption of whatever the box holds at that point.
					txtPassword.Text = SMSMWSStringAndFileCrypto.Decrypt(server.Password, CryptoKey);
				}
				catch (Exception)
				{
				}
				chkEnabled = Check(this, "Enabled", 12, 122);
				chkEnabled.Checked = server.Enabled;
				chkLimit = Check(this, "Limit SMS per session to:", 12, 148);
				chkLimit.Width = 200;
				chkLimit.Checked = server.IfLimit;
				numPerSession = Number(this, 230, 148, 0, 65520);
				// The per-session count is clamped to 0..65520 for the same reason as the port.
				numPerSession.Value = Math.Max(numPerSession.Minimum, Math.Min(numPerSession.Maximum, server.NrPerSession));
				chkSpecifySender = Check(this, "This server sends as:", 12, 176);
				chkSpecifySender.Checked = server.IfSpecifySender;
				txtSenderName = Field("Sender name:", 202, server.SenderName);
				txtSenderEmail = Field("Sender e-mail:", 229, server.SenderEmail);
				txtReply = Field("Reply e-mail:", 256, server.ReplyEmail);

				Button ok = new Button();
				ok.Text = "OK";
				ok.Location = new Point(174, 292);
				// The OK button has no DialogResult of its own, so the dialog closes only through
				// ok_Click, after the fields have been copied.
				ok.Click += new EventHandler(this.ok_Click);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.Location = new Point(255, 292);
				cancel.DialogResult = DialogResult.Cancel;
				Controls.Add(ok);
				Controls.Add(cancel);
				AcceptButton = ok;
				CancelButton = cancel;
				ClientSize = new Size(342, 326);
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = MinimizeBox = false;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
				// The title follows the object's runtime type, not the list it came from.
				Text = server is SSLSMTPServer ? "Secure SMTP server" : "SMTP server";
			}

			private TextBox Field(string caption, int y, string value)
			{
				// The caption is placed 3 pixels lower so its text lines up with the taller text
				// box.
				Caption(this, caption, 12, y + 3);
				TextBox t = new TextBox();
				t.Location = new Point(130, y);
				t.Size = new Size(200, 20);
				t.Text = value;
				Controls.Add(t);
				return t;
			}

			private void ok_Click(object sender, EventArgs e)
			{
				m_server.Host = txtHost.Text.Trim();
				m_server.Port = (int)numPort.Value;
				m_server.User = txtUser.Text.Trim();
				// The password is always re-encrypted from the box, even if it was not changed.
				m_server.Password = SMSMWSStringAndFileCrypto.Encrypt(txtPassword.Text, CryptoKey);
				m_server.Enabled = chkEnabled.Checked;
				m_server.IfLimit = chkLimit.Checked;
				m_server.NrPerSession = (int)numPerSession.Value;
				m_server.IfSpecifySender = chkSpecifySender.Checked;
				m_server.SenderName = txtSenderName.Text.Trim();
				m_server.SenderEmail = txtSenderEmail.Text.Trim();
				m_server.ReplyEmail = txtReply.Text.Trim();
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
