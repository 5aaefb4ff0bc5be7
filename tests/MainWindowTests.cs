/*
 * Checks the main window as the program opens it, and the compose tab's merged preview, using
 * FormAccess to reach private fields and methods by name. Each test builds a window through
 * FormAccess.Window, which answers the trial dialog, and disposes it at the end. The program's
 * settings file is read when the test class is built and written back on Dispose. The shared xUnit
 * collection keeps these tests from running alongside other classes that write the same file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using EmailSender;
using GalteDor;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>The main window: its start behind the trial dialog, and the compose tab's preview.</summary>
    [Collection("settings file")]
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is built, and xUnit builds a new instance for each test. It is
        /// null when no settings file exists, and then Dispose leaves whatever the test wrote.
        /// </summary>
        readonly string savedSettings = File.Exists(SMSClassSettings.FilePath) ? File.ReadAllText(SMSClassSettings.FilePath) : null;

        public void Dispose()
        {
            if (savedSettings != null)
                File.WriteAllText(SMSClassSettings.FilePath, savedSettings);
        }

        [Fact]
        public void StartShowsTheTrialThenTheDemoWindowWithItsMenusAndThreeTabs()
        {
            // As the program starts: the trial dialog, answered with Try, then the demo window.
            using (frmMainSMSMailEditor f = FormAccess.Window())
            {
                Assert.True(f.Visible);
                // Ampersands are removed because they mark mnemonic letters in menu text, so the
                // nine top-level menus compare as plain words.
                Assert.Equal("File Edit View Compose Insert Recipients Send Tools Help",
                    string.Join(" ", f.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", ""))));
                Assert.Equal(new[] { "Mail content", "Recipients", "Log" },
                    FormAccess.Get<XtraTabControl>(f, "xtraTabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        }

        [Fact]
        public void PreviewMergesTheFirstSelectedRecipientAndCountsTheMessage()
        {
            using (frmMainSMSMailEditor f = FormAccess.Window())
            {
                // Replaces the window's settings object with a newly constructed one before the
                // compose fields are filled.
                FormAccess.Set(f, "mySetting", new SMSClassSettings());
                FormAccess.Get<TextBox>(f, "txtFromName").Text = "Corner Shop";
                FormAccess.Get<TextBox>(f, "txtFromEmail").Text = "shop@example.com";
                FormAccess.Get<TextBox>(f, "txtSubject").Text = "Hi <=FirstName>";
                TextBox message = FormAccess.Get<TextBox>(f, "TXTMessage");
                message.Text = "Dear <=Name>, call <=Phone>.";

                // The list and the tabs keep their selection once their windows exist, as on the shown form.
                ListView rows = FormAccess.Get<ListView>(f, "listViewAddress");
                XtraTabControl editor = FormAccess.Get<XtraTabControl>(f, "xtraTabControlEditor");
                IntPtr listHandle = rows.Handle, tabsHandle = editor.Handle;
                FormAccess.Call(f, "LoadAddressIndex");
                foreach (string[] r in new[] { new[] { "5551234567@gateway.example", "Alice Smith", "Alice", "555-0001" },
                    new[] { "5559876543@other.example", "Bob Jones", "Bob", "555-0002" } })
                {
                    // ImportAddr takes 22 positional strings: the address in the first, the full
                    // name in the third, the first name in the seventh and the phone in the
                    // twelfth. The asserts show <=Name>, <=FirstName> and <=Phone> reading them.
                    FormAccess.Call(f, "ImportAddr", r[0], "", r[1], "", "", "", r[2], "", "", "", "", r[3], "", "", "", "", "", "", "", "", "", "");
                }
                // Only the second row is selected, so the preview must merge that row rather than
                // the first one in the list.
                rows.Items[1].Selected = true;

                // Selecting page 2 of the editor tabs builds the preview from the current boxes
                // and selection.
                editor.SelectedTabPageIndex = 2;

                Assert.Equal("Sender Name:Corner Shop\r\nFrom:shop@example.com\r\nReply address:shop@example.com\r\nCC:\r\nBCC:\r\n"
                    + "Subject:Hi Bob\r\n\r\n----------------------------------------------------------\r\n\r\nDear Bob Jones, call 555-0002.",
                    FormAccess.Get<TextBox>(f, "TXTMessagePreview").Text);
                // The count is taken on the merged body: "Dear " (5) + 9-character full name + ",
                // call " (7) + 8-character phone + "." (1) = 30. The unmerged template would give
                // 28.
                Assert.Equal("Message preview [30 Characters]", FormAccess.Get<Control>(f, "groupControlMSGPreview").Text);

                // Past 160 characters the preview says the message is too long.
                message.Text += new string('x', 140);
                // Leaving page 2 and selecting it again makes the tab change once more. The
                // preview is then rebuilt from the 170-character merged body (30 + 140).
                editor.SelectedTabPageIndex = 0;
                editor.SelectedTabPageIndex = 2;
                Assert.Equal("Your message is too long...", FormAccess.Get<Label>(f, "labelMessage").Text);
            }
        }
    }
}
