/*
 * Drives the CSV import wizard form through reflection: it sets the form's private controls,
 * invokes its private click and finish handlers directly, then checks the imported Stocks table,
 * the bound grid, the mapping choices and the values the wizard exposes. Each test writes its
 * input files into a fresh temporary folder, and Dispose deletes that folder. A Windows Forms
 * timer started in the constructor closes every other visible form and records its caption in
 * boxes. That lets a test assert which message boxes, if any, a handler raised, with no person
 * there to dismiss them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;
using SydeTia;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>
    /// The CSV import wizard driven through its own handlers; files are read by the ODBC text
    /// driver registered by scripts/odbc-setup.sh (ODBCSYSINI).
    /// </summary>
    public class SydeTiaTests : IDisposable
    {
        /// <summary>
        /// Instance members only, public or not, so Get and Call can reach private controls and
        /// event handlers.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sydetia-" + Guid.NewGuid().ToString("N"));
        private readonly FrmTextDataProvider form = new FrmTextDataProvider();
        /// <summary>
        /// Captions of the forms the timer closed, in the order they were closed; an empty list
        /// means no box appeared.
        /// </summary>
        private readonly List<string> boxes = new List<string>();
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and only while a message
        /// loop pumps, including the modal loop of a box a handler shows; closing the box lets that
        /// handler call return.
        /// </summary>
        private readonly Timer closer = new Timer { Interval = 100 };

        public SydeTiaTests()
        {
            Directory.CreateDirectory(dir);
            // Every message box the form opens is noted by its caption and closed.
            closer.Tick += delegate
            {
                // The open forms are copied into a list first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open != form && open.Visible)
                    {
                        boxes.Add(open.Text);
                        open.Close();
                    }
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            // The timer is stopped before the form is disposed, and the folder is deleted
            // recursively together with whatever the tests and the form wrote into it.
            closer.Dispose();
            form.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Reads a private field of the form by name; an unknown name makes GetField return null,
        /// so the call throws.
        /// </summary>
        private T Get<T>(string name) { return (T)typeof(FrmTextDataProvider).GetField(name, All).GetValue(form); }
        /// <summary>
        /// Invokes a handler the way an event would, with a null sender and EventArgs.Empty.
        /// </summary>
        private void Call(string name) { typeof(FrmTextDataProvider).GetMethod(name, All).Invoke(form, new object[] { null, EventArgs.Empty }); }

        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Sets the file path, the cmbFormats index and the delimiter, then runs the import click;
        /// the returned Stocks table is null when no table of that name was built, as after a
        /// refused path.
        /// </summary>
        private DataTable Import(string path, int format, string delimiter)
        {
            form.txtCSVFilePath.Text = path;
            Get<ComboBox>("cmbFormats").SelectedIndex = format;
            Get<TextBox>("txtDelimiter").Text = delimiter;
            Call("btnImport_Click");
            return form.DataSetFileImport.Tables["Stocks"];
        }

        [Fact]
        public void SemicolonFileWithHeader_FillsPreviewAndMappingChoices()
        {
            string path = Write("list.txt", "Name;Email;Mobile\nAnn Lee;ann@example.com;5551230001\nBob Ray;bob@example.com;5551230002\n");

            DataTable stocks = Import(path, 1, ";");

            Assert.Empty(boxes);
            // Names are compared trimmed, so only the words of the header line matter.
            Assert.Equal(new[] { "Name", "Email", "Mobile" }, stocks.Columns.Cast<DataColumn>().Select(c => c.ColumnName.Trim()));
            Assert.Equal(2, stocks.Rows.Count);
            Assert.Equal("bob@example.com", stocks.Rows[1]["Email"].ToString());
            Assert.Same(form.DataSetFileImport, form.gridControl1.DataSource);
            // The mapping editor offers exactly the header names, in file order.
            Assert.Equal(new object[] { "Name", "Email", "Mobile" }, Get<RepositoryItemComboBox>("repositoryItemComboBox1").Items.Cast<object>());
            Assert.True(Get<Button>("btnUpload").Enabled);
            // The import leaves no schema.ini beside the source file.
            Assert.False(File.Exists(Path.Combine(dir, "schema.ini")));
        }

        [Fact]
        public void TabFileWithoutHeader_ReadsFirstLineAsData()
        {
            string path = Write("tabs.txt", "Name\tEmail\nCid Tan\tcid@example.com\n");
            CheckBox header = Get<CheckBox>("cbColNameHeader");
            header.Checked = false;
            // Setting Checked raises CheckedChanged, not Click, so the click handler is called by
            // hand to let the form see the change.
            Call("cbColNameHeader_Click");

            // Index 0 is used with ';' still in the delimiter box, yet the assertions expect the
            // line split on the tab, so with this index the box does not choose the separator.
            DataTable stocks = Import(path, 0, ";");

            Assert.Empty(boxes);
            Assert.Equal(2, stocks.Columns.Count);
            Assert.Equal(2, stocks.Rows.Count);
            // With no header, the first line becomes row 0, so two lines give two rows.
            Assert.Equal("Name", stocks.Rows[0][0].ToString());
            Assert.Equal("cid@example.com", stocks.Rows[1][1].ToString());
        }

        [Fact]
        public void CommaFile_IsReadThroughASemicolonCopy()
        {
            // The wizard creates the working copy's folder itself.
            string copy = Get<string>("fullFilePath").Replace('\\', '/');
            // Removing the folder first means the test fails unless the import recreates it.
            if (Directory.Exists(Path.GetDirectoryName(copy)))
                Directory.Delete(Path.GetDirectoryName(copy), true);
            string path = Write("list.csv", "Name,Email\nEve Kim,eve@example.com\n");

            DataTable stocks = Import(path, 1, ",");

            Assert.Empty(boxes);
            Assert.Equal("eve@example.com", stocks.Rows[0]["Email"].ToString());
            // Only the commas change, so "Name,Email" becomes "Name;Email", and the line ends stay
            // '\n'.
            Assert.Equal("Name;Email\nEve Kim;eve@example.com\n", File.ReadAllText(copy));
            // After the copy is read, the delimiter box still shows the comma that was entered.
            Assert.Equal(",", Get<TextBox>("txtDelimiter").Text);
            Directory.Delete(Path.GetDirectoryName(copy), true);
        }

        [Fact]
        public void Upload_RereadsTheFileAsImported_AndSaysWhyItFailed()
        {
            // C:\conString.txt names a closed port, so the rows are read again and the connection then fails.
            string con = Path.GetFullPath(@"C:\conString.txt");
            // The folder is created so the write succeeds wherever this platform resolves the
            // path.
            Directory.CreateDirectory(Path.GetDirectoryName(con));
            // Port 1 on the loopback and a 2 s timeout make the connection fail quickly.
            File.WriteAllText(con, "Server=127.0.0.1,1;Database=db;User Id=u;Password=p;Connect Timeout=2");
            Import(Write("list.txt", "Name;Email;Mobile\nAnn Lee;ann@example.com;5551230001\n"), 1, ";");

            // The finally removes the connection file even when the handler throws through Invoke.
            try { Call("btnUpload_Click"); }
            finally { File.Delete(con); Directory.Delete(Path.GetDirectoryName(con)); }

            // Re-reading leaves the three columns of the imported file in Stocks.
            Assert.Equal(3, form.DataSetFileImport.Tables["Stocks"].Columns.Count);
            // Exactly one box appears: the one that reports the failed connection.
            Assert.Single(boxes);
        }

        [Fact]
        public void SenderTally_TakesAnAddressEndingAtTheAt()
        {
            Write("a.eml", "From: Ann <ann@>\r\n\r\nHello\r\n");

            // ProcessDirectory is static, so Invoke gets a null target along with the folder to
            // scan.
            typeof(FrmTextDataProvider).Assembly.GetType("SydeTia.OutlookExpressAddressBookImport")
                .GetMethod("ProcessDirectory").Invoke(null, new object[] { dir });

            // One message from ann@ gives the line "ann@;1": the address, a semicolon and its
            // count, ended by CRLF.
            Assert.Equal("ann@;1\r\n", File.ReadAllText(Path.Combine(dir, "resultat.csv")));
        }

        [Fact]
        public void EmptyPath_IsRefused()
        {
            DataTable stocks = Import("", 1, ";");

            // Only the single Warning box appears, and no table is built.
            Assert.Equal(new[] { "Warning" }, boxes);
            Assert.Null(stocks);
            Assert.False(Get<Button>("btnUpload").Enabled);
        }

        [Fact]
        public void Finish_OnMappingPage_GivesTheChosenColumnNames()
        {
            Import(Write("list.txt", "Name;Email;Mobile\nAnn Lee;ann@example.com;5551230001\n"), 1, ";");
            MWS.Wizard.Wizard wizard = Get<MWS.Wizard.Wizard>("wizard1");
            // Going to the mapping page must enable Finish and disable Next.
            wizard.SelectedPage = Get<MWS.Wizard.WizardPage>("wizardPage2");
            Assert.True(wizard.FinishEnabled);
            Assert.False(wizard.NextEnabled);
            Get<EditorRow>("rowColumnEmail").Properties.Value = "Email";
            Get<EditorRow>("rowColumnMobile").Properties.Value = "Mobile";

            // Finish runs with the email and mobile rows chosen and the contact-name row left
            // untouched.
            Call("wizard1_Finish");

            Assert.Empty(boxes);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("Email", form.Email);
            Assert.Equal("Mobile", form.Mobile);
            Assert.Null(form.ContactName);
        }

        [Fact]
        public void Finish_WithAnEmptyRow_KeepsTheWizardOpen()
        {
            // No import runs here; clearing the company row alone is enough for Finish to refuse.
            Get<EditorRow>("rowColumnCompany").Properties.Value = null;

            Call("wizard1_Finish");

            Assert.Equal(new[] { "Import Error" }, boxes);
            // DialogResult stays None, so the form is not closed.
            Assert.Equal(DialogResult.None, form.DialogResult);
        }
    }
}
