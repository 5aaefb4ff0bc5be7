/*
 * Tests the main window by calling its private event handlers and reading its private fields
 * through FormAccess. Each test gets a new window with fresh settings and its own temporary
 * folder, and Dispose drops both. Dialogs opened by a handler are met by a FormAccess.Answer
 * callback, which fills a form it recognises, presses a button and returns true, or returns false
 * for any other form; Yes is such a callback for confirmation boxes. The class shares the settings
 * file collection with EmailSenderTests.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraVerticalGrid.Rows;
using EmailSender;
using GalteDor;
using SydeTia;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>Recipients, the CSV wizard, help links, paint style, log and templates, run through the main window's own handlers.</summary>
    [Collection("settings file")]
    public class JobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test drives its own window.
        /// </summary>
        readonly frmMainSMSMailEditor f = FormAccess.Window();
        readonly string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));

        public JobTests()
        {
            Directory.CreateDirectory(dir);
            // Puts a fresh settings object into the window's private field, so the tests do not
            // depend on what the settings file holds.
            FormAccess.Set(f, "mySetting", new SMSClassSettings());
        }

        public void Dispose()
        {
            f.Dispose();
            Directory.Delete(dir, true);
        }

        ListView Rows { get { return FormAccess.Get<ListView>(f, "listViewAddress"); } }

        /// <summary>
        /// Gives the texts of subitem c for every row in display order; the tests read the address
        /// from 0, the name from 2, the status from 6 and the city from 19.
        /// </summary>
        string[] Column(int c) { return Rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray(); }

        /// <summary>Clicks the Yes button of a message box.</summary>
        internal static bool Yes(Form box)
        {
            // The & of a mnemonic is ignored; a form with no Yes button gives false and is left to
            // other handling.
            Button yes = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes");
            if (yes == null)
                return false;
            yes.PerformClick();
            return true;
        }

        [Fact]
        public void RecipientsAddedThroughThePropertiesDialogSortAndDelete()
        {
            // Reading Handle creates the list's native window before rows are added, selected and
            // sorted.
            IntPtr handle = Rows.Handle;
            foreach (string[] r in new[] { new[] { "5551230001", "Bob" }, new[] { "5551230002", "Ann" }, new[] { "5551230003", "Cy" } })
            {
                // Each pass answers the dialog that the add handler opens; the row's address is
                // the number followed by the carrier text, as in 5551230001 plus @gw.example.
                using (FormAccess.Answer(form =>
                {
                    FrmPropertiesSMS p = form as FrmPropertiesSMS;
                    if (p == null) return false;
                    p.textBoxCellNumber.Text = r[0];
                    p.textBoxEmail.Text = "@gw.example";
                    p.textBoxName.Text = r[1];
                    ((Button)p.Controls.Find("btnOK", true)[0]).PerformClick();
                    return true;
                }))
                    FormAccess.Call(f, "menuRecipients_AddNewEmail_ItemClick", null, null);
            }
            Assert.Equal(new[] { "5551230001@gw.example", "5551230002@gw.example", "5551230003@gw.example" }, Column(0));
            // Every added row carries 24 subitems.
            Assert.Equal(24, Rows.Items[0].SubItems.Count);

            // The first click on a column sorts it ascending, and a second click on the same
            // column reverses the order.
            FormAccess.Call(f, "listViewAddress_ColumnClick", Rows, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "Ann", "Bob", "Cy" }, Column(2));
            FormAccess.Call(f, "listViewAddress_ColumnClick", Rows, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "Cy", "Bob", "Ann" }, Column(2));

            // The properties dialog keeps a sent row as it is: Cancel changes nothing, OK keeps its status.
            ListViewItem sent = Rows.Items[0];
            sent.SubItems[6].Text = "Send completed.";
            sent.Checked = false;
            sent.ImageIndex = (int)SendingStatus.OK;
            sent.Selected = true;
            // With no callback the dialog ends without OK, so the row must stay unchecked and keep
            // its OK image.
            using (FormAccess.Answer())
                FormAccess.Call(f, "RecipientProperties");
            Assert.False(sent.Checked);
            Assert.Equal((int)SendingStatus.OK, sent.ImageIndex);
            using (FormAccess.Answer(form =>
            {
                if (!(form is FrmPropertiesSMS)) return false;
                ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick();
                return true;
            }))
                FormAccess.Call(f, "RecipientProperties");
            Assert.Equal("Send completed.", sent.SubItems[6].Text);
            sent.Selected = false;

            // Reset here so the assert below shows that the deletion itself marks the list as
            // changed.
            FormAccess.Set(f, "IfDirty", false);
            Rows.Items[1].Selected = true;
            // After the descending sort, row 1 is Bob; the Delete key asks for confirmation, which
            // is answered Yes.
            using (FormAccess.Answer(Yes))
                FormAccess.Call(f, "listViewAddress_KeyDown", Rows, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new[] { "Cy", "Ann" }, Column(2));
            Assert.True(FormAccess.Get<bool>(f, "IfDirty"));
        }

        [Fact]
        public void CsvWizardFromTheMainWindowImportsTheMappedColumns()
        {
            string csv = Path.Combine(dir, "people.txt");
            // Semicolon-separated, with a header row and a .txt name.
            File.WriteAllText(csv, "Name;Number;City\nAnn Lee;5551230001@gw.example;Oslo\nBob Ray;5551230002@gw.example;Rome\n");
            OpenFileDialog open = FormAccess.Get<OpenFileDialog>(f, "openFileDialog2");
            // Reads private fields of FileDialog so the test can recognise the open dialog's own
            // form and type the path into it.
            Func<string, object> part = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open);
            Form openForm = (Form)part("form");

            using (FormAccess.Answer(form =>
            {
                if (form == openForm)
                {
                    ((ComboBox)part("fileNameComboBox")).Text = csv;
                    ((Button)part("openSaveButton")).PerformClick();
                    return true;
                }
                FrmTextDataProvider wizard = form as FrmTextDataProvider;
                if (wizard == null) return false;
                // The wizard must open with the path chosen in the file dialog.
                Assert.Equal(csv, wizard.txtCSVFilePath.Text);
                // Picks format entry 1 with a semicolon delimiter, and Import loads the file
                // before the column pages.
                FormAccess.Get<ComboBox>(wizard, "cmbFormats").SelectedIndex = 1;
                FormAccess.Get<TextBox>(wizard, "txtDelimiter").Text = ";";
                FormAccess.Get<Button>(wizard, "btnImport").PerformClick();
                MWS.Wizard.Wizard pages = FormAccess.Get<MWS.Wizard.Wizard>(wizard, "wizard1");
                FormAccess.Click(pages, "&Next >");
                // Maps the address, name and city fields to the header names of the CSV.
                FormAccess.Get<EditorRow>(wizard, "rowColumnEmail").Properties.Value = "Number";
                FormAccess.Get<EditorRow>(wizard, "rowColumnName").Properties.Value = "Name";
                FormAccess.Get<EditorRow>(wizard, "rowColumnCity").Properties.Value = "City";
                FormAccess.Click(pages, "&Finish");
                return true;
            }))
                FormAccess.Call(f, "menuRecipients_ImportFile_ItemClick", null, null);

            Assert.Equal(new[] { "5551230001@gw.example", "5551230002@gw.example" }, Column(0));
            Assert.Equal(new[] { "Ann Lee", "Bob Ray" }, Column(2));
            Assert.Equal(new[] { "Oslo", "Rome" }, Column(19));
            // The status text must match exactly, including the two trailing spaces.
            Assert.Equal("2 record(s) imported.  ", FormAccess.Get<StatusBarPanel>(f, "statusBarPanelMsg").Text);
        }

        [Fact]
        public void HelpLinkHandsItsPageToTheBrowser()
        {
            // A browser stand-in first in PATH records the page.
            string url = Path.Combine(dir, "url"), browser = Path.Combine(dir, "xdg-open"), path = Environment.GetEnvironmentVariable("PATH");
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + url + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            // With dir first in PATH, the handler's launch finds this xdg-open; PATH is restored
            // right after the call.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            FormAccess.Call(f, "iHelpFAQ_ItemClick", null, null);
            Environment.SetEnvironmentVariable("PATH", path);

            // The launch can finish after the call returns, so the test waits up to five seconds,
            // in 50 checks 100 ms apart; Trim drops the newline that echo adds.
            for (int i = 0; i < 50 && !File.Exists(url); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("http://www.productsite.example/FAQ/", File.ReadAllText(url).Trim());
        }

        [Fact]
        public void PaintStyleRenamesTheMenuAndSwitchesTheBarImages()
        {
            BarManager bars = FormAccess.Get<BarManager>(f, "barManager1");
            BarItem office2000 = FormAccess.Get<BarItem>(f, "ipsOffice2000"), office2003 = FormAccess.Get<BarItem>(f, "ipsOffice2003");

            // The handler gets the clicked item: the Office 2000 item renames iPaintStyle and
            // gives the bars imageList2, while the 2003 item gives them imageList1.
            FormAccess.Call(f, "ips_ItemClick", office2000, new ItemClickEventArgs(office2000));
            Assert.Equal("Office 2000", FormAccess.Get<BarItem>(f, "iPaintStyle").Caption);
            Assert.Same(FormAccess.Get<ImageList>(f, "imageList2"), bars.Images);

            FormAccess.Call(f, "ips_ItemClick", office2003, new ItemClickEventArgs(office2003));
            Assert.Equal("Office 2003", FormAccess.Get<BarItem>(f, "iPaintStyle").Caption);
            Assert.Same(FormAccess.Get<ImageList>(f, "imageList1"), bars.Images);
        }

        [Fact]
        public void LogDeleteSelectedThenDeleteAll()
        {
            ListView log = FormAccess.Get<ListView>(f, "lvLog");
            // Reading Handle creates the log list's native window before items are added and
            // selected.
            IntPtr handle = log.Handle;
            foreach (string s in new[] { "one", "two", "three" })
                log.Items.Add(new ListViewItem(new[] { "now", s }));
            log.Items[1].Selected = true;

            // Only the selected middle entry is removed.
            FormAccess.Call(f, "menuSend_DeleteSelectedLog_ItemClick", null, null);
            Assert.Equal(new[] { "one", "three" }, log.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            // Deleting all asks first: without Yes both entries stay, and once Yes is answered the
            // list empties.
            using (FormAccess.Answer())
                FormAccess.Call(f, "menuSend_DeleteLog_ItemClick", null, null);
            Assert.Equal(2, log.Items.Count);

            using (FormAccess.Answer(Yes))
                FormAccess.Call(f, "menuSend_DeleteLog_ItemClick", null, null);
            Assert.Empty(log.Items);
        }

        [Fact]
        public void TemplatesSavedOnExitAreLoadedByTheNextWindow()
        {
            using (FormAccess.KeepClosingFiles())
            {
                FormAccess.Get<ListView>(f, "listViewMessageTemplate").Items.Add(new ListViewItem(new[] { "Promo", "Sale today <=Name>" }));
                // The window's handle is created before its closing handler runs.
                IntPtr handle = f.Handle;
                CancelEventArgs close = new CancelEventArgs();
                // Closing must not be cancelled, and it must store the templates where the next
                // window's LoadTemplateList finds them.
                FormAccess.Call(f, "frmMain_Closing", f, close);
                Assert.False(close.Cancel);

                using (frmMainSMSMailEditor next = FormAccess.Window())
                {
                    FormAccess.Call(next, "LoadTemplateList");
                    // Exactly one template comes back, with its name and its text, and the <=Name>
                    // placeholder is kept as written.
                    ListViewItem t = FormAccess.Get<ListView>(next, "listViewMessageTemplate").Items.Cast<ListViewItem>().Single();
                    Assert.Equal(new[] { "Promo", "Sale today <=Name>" }, t.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                }
            }
        }
    }
}
