/*
 * Holds FormAccess, the reflection and dialog-answering helper the window tests share, and
 * ProfileTests, which saves, loads, merges, imports and exports recipient lists through the main
 * window's private methods. FormAccess reaches members by name, so a renamed field or method shows
 * up as a reflection failure at run time, not as a compile error. Dialogs the window opens are
 * handled by Answer, a Windows Forms timer that polls the open forms on the UI thread. It keeps
 * working during modal loops because those loops pump the same thread's messages. Each
 * ProfileTests instance gets its own window, fresh settings and temporary folder, all removed on
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmailSender;
using GalteDor;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>Reaches the main form's private members and answers the dialogs it opens.</summary>
    static class FormAccess
    {
        /// <summary>
        /// Matches instance members of either visibility. Static members are not matched, and
        /// private members declared on a base class are not found through GetType().
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object o, string name, params object[] args)
        {
            // GetMethod by name alone throws AmbiguousMatchException when the name is overloaded.
            // An exception thrown inside the method arrives wrapped in TargetInvocationException.
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }

        public static T Get<T>(object o, string name)
        {
            // An unknown name gives a null FieldInfo and so a NullReferenceException. A wrong T
            // throws InvalidCastException.
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        /// <summary>
        /// Static, so there is one trial file name per test process. The fresh GUID keeps runs from
        /// sharing the trial state of earlier runs.
        /// </summary>
        static readonly string trialFile = "tests-trial-" + Guid.NewGuid().ToString("N") + ".dat";

        /// <summary>
        /// A main window started as the program starts it: its Load shows the trial dialog first
        /// (a trial of its own file, answered with Try), then the demo window (with the command line's profile); other dialogs are closed.
        /// </summary>
        public static frmMainSMSMailEditor Window(string profile = "")
        {
            frmMainSMSMailEditor f = new frmMainSMSMailEditor();
            // Set before Show because the window's Load opens this profile, as it would one from
            // the command line.
            f.TheFileName = profile;
            // The trial maker is swapped in before Show too, so Load asks this 30-day trial backed
            // by trialFile.
            Set(f, "t", new SoftwareLocker.TrialMaker("VeltaRa Bulk SMS From PC", trialFile, 30));
            // The predicate clicks Try only when that button exists and is enabled; otherwise it
            // returns false and Answer closes the dialog. Show runs Load on this thread, and the
            // modal trial dialog's loop lets the timer deliver the click before Show returns.
            using (Answer(form => form.Controls["buttonTry"] is Button b && b.Enabled && Click(b)))
                f.Show();
            // The demo title confirms that Try was taken and Load went on to the main window.
            Xunit.Assert.Equal("VeltaRa Bulk SMS From PC Profesional DEMO", f.Text);
            return f;
        }

        static bool Click(Button b)
        {
            // Returns true so it can end the && chain in Window's predicate, which tells Answer
            // the dialog was handled and must not be closed.
            b.PerformClick();
            return true;
        }

        /// <summary>Clicks the button of that text among the control's children.</summary>
        public static void Click(Control root, string text)
        {
            // Only direct children are searched. Single throws when no button, or more than one,
            // has that text, so mnemonic ampersands must be part of the text.
            root.Controls.Cast<Control>().OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        /// <summary>The files a window writes when it closes (templates, recent files, settings), put back on Dispose.</summary>
        public static IDisposable KeepClosingFiles()
        {
            // Application.UserAppDataPath ends in a version folder; the three files are kept in
            // its parent.
            string data = Path.GetDirectoryName(Application.UserAppDataPath);
            string[] kept = { Path.Combine(data, "QUARITIXBulkSMSTemplates.xml"), Path.Combine(data, "QUARITIXBulkSMSRecentFiles.txt"), SMSClassSettings.FilePath };
            // The snapshot is taken now, and null marks a file that did not exist yet.
            string[] before = kept.Select(p => File.Exists(p) ? File.ReadAllText(p) : null).ToArray();
            return new Restore(delegate
            {
                for (int i = 0; i < kept.Length; i++)
                {
                    // Files that existed get their old text back. Files that did not exist are
                    // deleted, and File.Delete does nothing when the file is already absent.
                    if (before[i] != null) File.WriteAllText(kept[i], before[i]);
                    else File.Delete(kept[i]);
                }
            });
        }

        /// <summary>
        /// Turns a delegate into an IDisposable so callers can scope the restore with a using
        /// block.
        /// </summary>
        sealed class Restore : IDisposable
        {
            readonly Action restore;
            public Restore(Action restore) { this.restore = restore; }
            public void Dispose() { restore(); }
        }

        /// <summary>
        /// While it lives, each form other than the main one is handed once to answer (or closed),
        /// posted so that dialogs the answer opens are answered too.
        /// </summary>
        public static IDisposable Answer(Func<Form, bool> answer = null)
        {
            // Holds the forms already handed to the answer. The timer fires every 200 ms while a
            // dialog stays open, so without this set a form would be answered or closed again and
            // again.
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // ToList copies the open forms first, because closing a form inside the loop would
                // change Application.OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The order of the tests matters. A form that is not yet visible is skipped
                    // before seen.Add runs, so a later tick still picks it up once it is shown.
                    // HashSet.Add returns false for forms already handed over.
                    if (form is frmMainSMSMailEditor || !form.Visible || !seen.Add(form))
                        continue;
                    // BeginInvoke posts the answer instead of running it inside Tick. A dialog the
                    // answer opens then runs its modal loop outside this handler, and the next
                    // tick can answer that dialog too.
                    form.BeginInvoke((Action)delegate
                    {
                        if (answer == null || !answer(form))
                            form.Close();
                    });
                }
            };
            timer.Start();
            // The timer itself is returned; disposing it stops the polling, so answering ends with
            // the using block.
            return timer;
        }
    }

    public class ProfileTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the window is already shown and past
        /// its trial dialog when the constructor body runs.
        /// </summary>
        readonly frmMainSMSMailEditor f = FormAccess.Window();
        readonly string dir = Path.Combine(Path.GetTempPath(), "g2-" + Guid.NewGuid().ToString("N"));

        public ProfileTests()
        {
            Directory.CreateDirectory(dir);
            // Gives the window a newly constructed settings object, so options such as the
            // duplicate rules start from the constructor's values in every test.
            FormAccess.Set(f, "mySetting", new SMSClassSettings());
        }

        public void Dispose()
        {
            f.Dispose();
            Directory.Delete(dir, true);
        }

        ListView Rows(frmMainSMSMailEditor form) { return FormAccess.Get<ListView>(form, "listViewAddress"); }

        SMSClassSettings Settings { get { return FormAccess.Get<SMSClassSettings>(f, "mySetting"); } }

        static string Line(string address, string name)
        {
            string[] fields = Enumerable.Range(0, 24).Select(i => "f" + i).ToArray();
            fields[0] = address;
            fields[2] = name;
            fields[14] = "7";
            return string.Join(";", fields);
        }

        int ImportDelimited(params string[] lines)
        {
            string fn = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(fn, lines);
            // Imports with ';' as the only separator and returns the method's own count of the
            // rows it took in, which tests compare with the lines given.
            return (int)FormAccess.Call(f, "DoDelimitedImport", fn, new[] { ';' });
        }

        static string[] Cells(ListViewItem lvi)
        {
            // Adds the check state as a final text, so row comparisons also cover which recipients
            // are ticked.
            return lvi.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).Concat(new[] { lvi.Checked.ToString() }).ToArray();
        }

        string SaveProfile(params string[] addresses)
        {
            // A second window writes the profile, so the tested window f stays untouched; that
            // window is disposed once the file is written.
            using (frmMainSMSMailEditor other = FormAccess.Window())
            {
                string fn = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xml");
                foreach (string a in addresses)
                    Rows(other).Items.Add(new ListViewItem(new[] { a }.Concat(Enumerable.Repeat("", 23)).ToArray()));
                // With a path set, SaveFile writes straight to it; the cancelled-dialog test shows
                // that an empty path makes it ask for a name.
                FormAccess.Set(other, "_profilePath", fn);
                Assert.True((bool)FormAccess.Call(other, "SaveFile"));
                return fn;
            }
        }

        [Fact]
        public void SavedProfileLoadsBackIntoAnotherWindow()
        {
            FormAccess.Get<Control>(f, "txtFromName").Text = "Ann";
            FormAccess.Get<Control>(f, "txtSubject").Text = "Hello";
            FormAccess.Get<Control>(f, "TXTMessage").Text = "Hi <=Name>";
            FormAccess.Get<Control>(f, "TXTBCC").Text = "boss@example.com";
            Assert.Equal(2, ImportDelimited(Line("5551234567@gw.example", "Bob"), Line("5559876543@gw.example", "Cy")));
            // The second row is unticked, so the round trip must carry check states, which Cells
            // compares.
            Rows(f).Items[1].Checked = false;
            FormAccess.Get<ListView>(f, "listViewNote").Items.Add(new ListViewItem(new[] { "Call Bob", "today", "me", "Bob", "about the offer", "High", "Call" }));
            string fn = Path.Combine(dir, "profile.xml");
            FormAccess.Set(f, "_profilePath", fn);

            Assert.True((bool)FormAccess.Call(f, "SaveFile"));
            // A successful save clears the dirty flag.
            Assert.False(FormAccess.Get<bool>(f, "IfDirty"));

            using (frmMainSMSMailEditor g = FormAccess.Window())
            {
                // A separate window loads the file, so anything it then shows can only come from
                // the saved XML.
                FormAccess.Call(g, "LoadProfile", fn);
                foreach (string box in new[] { "txtFromName", "txtSubject", "TXTMessage", "TXTBCC" })
                    Assert.Equal(FormAccess.Get<Control>(f, box).Text, FormAccess.Get<Control>(g, box).Text);
                Assert.Equal(Rows(f).Items.Cast<ListViewItem>().Select(Cells), Rows(g).Items.Cast<ListViewItem>().Select(Cells));
                Assert.Equal("about the offer", FormAccess.Get<ListView>(g, "listViewNote").Items[0].SubItems[4].Text);
                Assert.Equal(fn, FormAccess.Get<string>(g, "_profilePath"));
            }
        }

        [Fact]
        public void SaveWithoutNameIsFalseWhenTheDialogIsCancelled()
        {
            // Answer without a predicate closes the name dialog. SaveFile reports that as false,
            // and the path stays empty.
            using (FormAccess.Answer())
                Assert.False((bool)FormAccess.Call(f, "SaveFile"));
            Assert.Equal("", FormAccess.Get<string>(f, "_profilePath"));
        }

        [Fact]
        public void MergeAppendsTheOtherProfilesRecipients()
        {
            ImportDelimited(Line("1@gw.example", "One"));
            // Cleared after the import, so the final check can only be met by the merge itself.
            FormAccess.Set(f, "IfDirty", false);

            FormAccess.Call(f, "MergeProfile", SaveProfile("2@gw.example", "3@gw.example"));

            // Merged rows follow the existing ones, in the order the other window saved them.
            Assert.Equal(new[] { "1@gw.example", "2@gw.example", "3@gw.example" }, Rows(f).Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.True(FormAccess.Get<bool>(f, "IfDirty"));
        }

        [Fact]
        public void RecentFilesAreKeptAcrossRunsAndOpenTheirProfile()
        {
            string a = SaveProfile("a@gw.example"), b = SaveProfile("b@gw.example");
            DevExpress.XtraBars.BarListItem list = FormAccess.Get<DevExpress.XtraBars.BarListItem>(f, "liMostRecentFiles");
            // Adding b, then a, then b again leaves b as the most recently added entry when the
            // list is saved.
            FormAccess.Call(f, "AddToMostRecentFiles", b, list);
            FormAccess.Call(f, "AddToMostRecentFiles", a, list);
            FormAccess.Call(f, "AddToMostRecentFiles", b, list);
            // Writes the list to disk, where the next window reads it when it starts.
            FormAccess.Call(f, "SaveMostRecentFiles", list);

            // The next run is started with a on its command line: a goes to the top, b stays.
            using (frmMainSMSMailEditor next = FormAccess.Window(a))
            {
                DevExpress.XtraBars.BarListItem nextList = FormAccess.Get<DevExpress.XtraBars.BarListItem>(next, "liMostRecentFiles");
                // The window's Load opened a, because Window set it as TheFileName before Show.
                Assert.Equal("a@gw.example", Rows(next).Items[0].Text);
                Assert.Equal(new[] { a, b }, nextList.Strings.Cast<string>().Take(2));

                // Index 1 of the restored list is b, so clicking it opens b and moves it ahead of
                // a.
                FormAccess.Call(next, "liMostRecentFiles_ListItemClick", nextList, new DevExpress.XtraBars.ListItemClickEventArgs(1));
                Assert.Equal("b@gw.example", Rows(next).Items[0].Text);
                Assert.Equal(b, nextList.Strings[0]);
            }
        }

        [Fact]
        public void DuplicateImportFollowsTheOptionsRule()
        {
            ImportDelimited(Line("1@gw.example", "Old"));

            // With the constructor's defaults, a second row with the same address is not imported:
            // the count is 0 and the old name stays.
            Assert.Equal(0, ImportDelimited(Line("1@gw.example", "New")));
            Assert.Equal("Old", Rows(f).Items[0].SubItems[2].Text);

            // Replacing: the existing row takes the new name, its status column (index 6) reads
            // Updated, and the count is 1.
            Settings._ifNoImportDup = false;
            Settings._ifReplaceDup = true;
            Assert.Equal(1, ImportDelimited(Line("1@gw.example", "New")));
            Assert.Equal(new[] { "New", "Updated" }, new[] { Rows(f).Items[0].SubItems[2].Text, Rows(f).Items[0].SubItems[6].Text });

            Settings._ifReplaceDup = false;
            // Creating: the duplicate is added as a row of its own, giving two rows.
            Settings._ifCreateDup = true;
            Assert.Equal(1, ImportDelimited(Line("1@gw.example", "Twin")));
            Assert.Equal(2, Rows(f).Items.Count);
        }

        [Fact]
        public void ShortLinesAreSkippedAndLogged()
        {
            // The first line has only three fields, so it is skipped with a log entry. The full
            // line is still imported, giving a count of 1.
            Assert.Equal(1, ImportDelimited("1@gw.example;Mr;Short", Line("2@gw.example", "Full")));
            Assert.Equal("2@gw.example", Rows(f).Items.Cast<ListViewItem>().Single().Text);
            Assert.Contains(FormAccess.Get<ListView>(f, "lvLog").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text.StartsWith("Not enough fields"));
        }

        [Fact]
        public void ImportStopsAtTheEditionContactLimit()
        {
            // Sets the edition field to 0 before the import; with it, the import below stops at
            // 100 of the 105 addresses.
            FormAccess.Set(f, "MASS_MAILING_NEWS_CURRENT_VERSION", 0);
            string fn = Path.Combine(dir, "many.txt");
            // One address per line, which is the layout DoVerticalEmailImport reads.
            File.WriteAllLines(fn, Enumerable.Range(0, 105).Select(i => i + "@gw.example"));
            string refused = null;

            // The ?? keeps only the title of the first dialog that opens. Returning false lets
            // Answer close it, so the import can return.
            using (FormAccess.Answer(form => { refused = refused ?? form.Text; return false; }))
                Assert.Equal(100, (int)FormAccess.Call(f, "DoVerticalEmailImport", fn));

            Assert.Equal(100, Rows(f).Items.Count);
            Assert.Equal("Maximum number of recipients reached", refused);
        }

        [Fact]
        public void XmlExportImportsBackUnchanged()
        {
            ImportDelimited(Line("1@gw.example", "One"), Line("2@gw.example", "Two"));
            string first = Path.Combine(dir, "first.xml"), second = Path.Combine(dir, "second.xml");
            // Makes the export write every row.
            FormAccess.Set(f, "_blnExportAll", true);
            Assert.Equal(2, (int)FormAccess.Call(f, "DoXMLExport", first));
            string[][] before = Rows(f).Items.Cast<ListViewItem>().Select(Cells).ToArray();
            // Cleared, so the rows after the import come only from the exported file.
            Rows(f).Items.Clear();

            Assert.Equal(2, (int)FormAccess.Call(f, "DoXMLImport", first));
            FormAccess.Call(f, "DoXMLExport", second);

            Assert.Equal(before, Rows(f).Items.Cast<ListViewItem>().Select(Cells).ToArray());
            // Exporting the re-imported rows gives the same text, so nothing is lost or reordered
            // on the way through.
            Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
        }

        [Fact]
        public void SelectSentReadsTheStatusColumn()
        {
            ImportDelimited(Line("1@gw.example", "One"), Line("2@gw.example", "Two"));
            // Only the second row's status column reads Send completed., so it is the only row the
            // handler should select.
            Rows(f).Items[1].SubItems[6].Text = "Send completed.";

            // The event handler is called directly, with null sender and arguments.
            FormAccess.Call(f, "menuRecipients_SelectSent_ItemClick", null, null);

            Assert.Equal(new[] { false, true }, Rows(f).Items.Cast<ListViewItem>().Select(i => i.Selected));
        }
    }
}
