/*
 * Keeps the recipient profile, the recent-files list, the settings and the message templates
 * between runs. A profile is an XML-serialized ClassFile: LoadProfile and MergeProfile turn its
 * Address entries into listViewAddress rows through AddProfileRow, and SaveFile reads the rows
 * back through Cells in the same column order. _profilePath and IfDirty are shared by these
 * methods: a load or save sets the path and clears IfDirty, a merge sets IfDirty, and opening a
 * recent file asks to save first while IfDirty is set. The recent-files list, the templates and
 * the settings live in the parent of UserAppDataPath, found with DataFilePath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using EmailSender;

namespace GalteDor
{
    public partial class frmMainSMSMailEditor : System.Windows.Forms.Form
    {
        #region Profile, settings and licence state

        /// <summary>
        /// Cleared by LoadProfile and SaveFile and set by MergeProfile;
        /// liMostRecentFiles_ListItemClick asks to save while it is true.
        /// </summary>
        private bool IfDirty;
        /// <summary>
        /// Empty means the profile has no file yet, so SaveFile asks for a name.
        /// </summary>
        private string _profilePath = "";
        public string TheFileName = "";
        /// <summary>
        /// LoadProfile clears it after its first use, so the recent files are initialized from disk
        /// only for that load.
        /// </summary>
        private bool OpenFileWhenOnLoad;
        private SMSClassSettings mySetting;
        private int MASS_MAILING_NEWS_CURRENT_VERSION;
        private bool AppsTrialIsOver;
        private bool AppIsInTrialMode;
        private bool IsAlreadyInstalled;
        private bool IsAlreadyLicenced;
        private Hashtable _addressIndex = new Hashtable();
        private bool _blnExportAll;
        private bool CancelImport;
        private string m_FindWhat = "";

        /// <summary>
        /// Enforced both when the list is read from disk and when a file is added.
        /// </summary>
        private const int MaxRecentFiles = 10;

        /// <summary>
        /// A registered copy goes on without the trial dialog; nothing else skips it.
        /// </summary>
        private bool MyContinueFlag
        {
            get { return CheckIsGoodKey(); }
        }

        /// <summary>
        /// The files kept across runs sit in the parent of UserAppDataPath, beside the settings,
        /// because UserAppDataPath itself is deleted when the form closes.
        /// </summary>
        private static string DataFilePath(string fileName)
        {
            // GetDirectoryName drops the last folder of UserAppDataPath, so the file sits one
            // level above it.
            return Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), fileName);
        }

        #endregion

        #region Profile

        /// <summary>
        /// Errors from opening or deserializing are not caught here; LoadProfile and MergeProfile
        /// catch them and show a message.
        /// </summary>
        private static ClassFile ReadProfile(string fn)
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(ClassFile));
            using (TextReader reader = new StreamReader(fn))
            {
                return (ClassFile)deserializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Adds one recipient row in the column order used everywhere else (0 address, 1 to 6,
        /// 7 carrier, 8 to 23).
        /// </summary>
        private void AddProfileRow(Address a)
        {
            // Column 0 is the item text and the 23 fields below become sub-items 1 to 23, so every
            // row has 24 cells; SaveFile reads them back by these same indexes.
            ListViewItem lvi = new ListViewItem(a._email ?? "");
            foreach (string s in new string[] { a._title, a._name, a._jobTitle, a._company, a._memo, a._status, a._carrier,
                a._firsName, a._lastName, a._nickName, a._groupClassification, a._homePhone, a._workPhone, a._workPhoneExt,
                a._workFax, a._mobile, a._otherPhone, a._workAddress, a._workCity, a._workState, a._workZipCode,
                a._workCountry, a._workWebSite })
            {
                lvi.SubItems.Add(s ?? "");
            }
            lvi.Checked = a._checked;
            // The image index is the same one the sending code sets to show a row's sending state,
            // so it survives a save and reload.
            lvi.ImageIndex = a._image;
            listViewAddress.Items.Add(lvi);
        }

        /// <summary>
        /// On a read error the message is shown and the form is left as it was, including
        /// _profilePath.
        /// </summary>
        private void LoadProfile(string fn)
        {
            ClassFile p;
            try
            {
                p = ReadProfile(fn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error opening profile. " + ex.Message, "Load Profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            txtFromEmail.Text = p._fromEmail;
            txtFromName.Text = p._fromName;
            txtReply.Text = p._reply;
            txtSubject.Text = p._subject;
            TXTMessage.Text = p._message;
            TXTCC.Text = p._cc;
            TXTBCC.Text = p._bcc;

            // BeginUpdate and EndUpdate keep the list from redrawing once per added row.
            listViewAddress.BeginUpdate();
            listViewAddress.Items.Clear();
            // A profile with no recipients can come back with a null array; the list then just
            // stays empty.
            if (p._addresses != null)
            {
                foreach (Address a in p._addresses)
                {
                    AddProfileRow(a);
                }
            }
            listViewAddress.EndUpdate();

            listViewNote.Items.Clear();
            if (p._notes != null)
            {
                foreach (NotesList n in p._notes)
                {
                    listViewNote.Items.Add(new ListViewItem(new string[] { n._noteTitle ?? "", n._noteDate ?? "", n._byWho ?? "",
                        n._toWho ?? "", n._noteMessage ?? "", n._NotePriority ?? "", n._noteType ?? "" }));
                }
            }

            // Later calls to SaveFile write back to this file without asking.
            _profilePath = fn;
            // A profile named on the command line joins the recent files like one opened from
            // the menu; the start has not read them yet.
            if (OpenFileWhenOnLoad)
            {
                OpenFileWhenOnLoad = false;
                InitMostRecentFiles(liMostRecentFiles);
                AddToMostRecentFiles(fn, liMostRecentFiles);
            }
            statusBarPanelTotal.Text = "Total: " + listViewAddress.Items.Count.ToString();
            // A freshly loaded profile counts as unchanged, even though setting the text boxes
            // above may raise change events.
            IfDirty = false;
        }

        /// <summary>The texts of a row's first count cells, "" where the row has fewer.</summary>
        private static string[] Cells(ListViewItem lvi, int count)
        {
            // For example, a row with 3 cells and count 7 gives its 3 texts followed by 4 empty
            // strings, so SaveFile never indexes past a short row.
            string[] c = new string[count];
            for (int i = 0; i < count; i++)
                c[i] = i < lvi.SubItems.Count ? lvi.SubItems[i].Text : "";
            return c;
        }

        /// <summary>
        /// Saves to _profilePath, asking for a name when there is none. False when the dialog is
        /// cancelled or the file cannot be written.
        /// </summary>
        private bool SaveFile()
        {
            // The name picked in the dialog is kept in _profilePath, so later saves do not ask
            // again.
            if (_profilePath == "")
            {
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return false;
                _profilePath = saveFileDialog1.FileName;
            }

            ClassFile p = new ClassFile();
            p._fromEmail = txtFromEmail.Text;
            p._fromName = txtFromName.Text;
            p._reply = txtReply.Text;
            p._subject = txtSubject.Text;
            p._message = TXTMessage.Text;
            p._cc = TXTCC.Text;
            p._bcc = TXTBCC.Text;

            List<Address> addresses = new List<Address>();
            foreach (ListViewItem lvi in listViewAddress.Items)
            {
                // All 24 columns are read; rows that have fewer cells are padded with "".
                string[] c = Cells(lvi, 24);
                // The checked state and image index are passed between cells 7 and 8, the same
                // split AddProfileRow uses when it fills the row.
                addresses.Add(new Address(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], lvi.Checked, lvi.ImageIndex,
                    c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15], c[16], c[17], c[18], c[19], c[20], c[21], c[22], c[23]));
            }
            p._addresses = addresses.ToArray();

            List<NotesList> notes = new List<NotesList>();
            foreach (ListViewItem lvi in listViewNote.Items)
            {
                string[] c = Cells(lvi, 7);
                notes.Add(new NotesList(c[0], c[1], c[2], c[3], c[4], c[5], c[6]));
            }
            p._notes = notes.ToArray();

            // If writing fails, _profilePath keeps the chosen name and IfDirty is not cleared.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ClassFile));
                using (TextWriter writer = new StreamWriter(_profilePath))
                {
                    serializer.Serialize(writer, p);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error saving profile. " + ex.Message, "Save Profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            IfDirty = false;
            return true;
        }

        /// <summary>
        /// Appends the other profile's recipients, within the edition's contact limit.
        /// </summary>
        private void MergeProfile(string fn)
        {
            // Only recipients are taken from the other profile; the sender fields, the notes and
            // _profilePath stay as they are.
            ClassFile p;
            try
            {
                p = ReadProfile(fn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error opening profile. " + ex.Message, "Merge Profile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (p._addresses != null)
            {
                foreach (Address a in p._addresses)
                {
                    // The limit is tested before each row, so once it is reached the remaining
                    // rows of the other profile are dropped without a message.
                    if (MaximunContactPerVersion())
                        break;
                    AddProfileRow(a);
                }
            }
            statusBarPanelTotal.Text = "Total: " + listViewAddress.Items.Count.ToString();
            // Merged rows mark the profile as changed, so the save prompt appears before another
            // profile is opened.
            IfDirty = true;
        }

        #endregion

        #region Most recent files

        /// <summary>
        /// A missing file gives an empty list; blank lines are skipped and reading stops adding
        /// after MaxRecentFiles entries.
        /// </summary>
        private void InitMostRecentFiles(BarListItem item)
        {
            item.Strings.Clear();
            string fn = DataFilePath("QUARITIXBulkSMSRecentFiles.txt");
            if (File.Exists(fn))
            {
                foreach (string s in File.ReadAllLines(fn))
                {
                    if (s != "" && item.Strings.Count < MaxRecentFiles)
                        item.Strings.Add(s);
                }
            }
        }

        /// <summary>
        /// Puts the file at the top of the list (once) and keeps the list on disk.
        /// </summary>
        private void AddToMostRecentFiles(string fn, BarListItem item)
        {
            // For example, with the list B, A, C, opening A gives A, B, C: the file goes first and
            // its older entry is skipped.
            List<string> files = new List<string>();
            files.Add(fn);
            // The loop stops once the new list holds MaxRecentFiles entries, so the oldest entry
            // drops off when the list is full.
            for (int i = 0; i < item.Strings.Count && files.Count < MaxRecentFiles; i++)
            {
                if (item.Strings[i] != fn)
                    files.Add(item.Strings[i]);
            }
            item.Strings.Clear();
            foreach (string s in files)
                item.Strings.Add(s);
            SaveMostRecentFiles(item);
        }

        private void SaveMostRecentFiles(BarListItem item)
        {
            // Write errors are ignored; the list in memory is still updated and the next
            // successful save writes it out.
            try
            {
                string[] lines = new string[item.Strings.Count];
                for (int i = 0; i < lines.Length; i++)
                    lines[i] = item.Strings[i];
                File.WriteAllLines(DataFilePath("QUARITIXBulkSMSRecentFiles.txt"), lines);
            }
            catch (Exception)
            {
            }
        }

        private void liMostRecentFiles_ListItemClick(object sender, ListItemClickEventArgs e)
        {
            string fn = liMostRecentFiles.Strings[e.Index];

            // Cancel stops the open; Yes saves first and stops if the save fails or its dialog is
            // cancelled; No drops the changes.
            if (IfDirty)
            {
                DialogResult _dr = MessageBox.Show("Do you want to save the changes to the profile?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (_dr == DialogResult.Cancel)
                    return;
                if (_dr == DialogResult.Yes && !SaveFile())
                    return;
            }

            LoadProfile(fn);
            AddToMostRecentFiles(fn, liMostRecentFiles);
        }

        #endregion

        #region Settings and templates

        /// <summary>
        /// Reads QUARITIXBulkSMSsettings.xml from the parent of UserAppDataPath into mySetting;
        /// the defaults when there is none or it cannot be read.
        /// </summary>
        private void LoadSettings()
        {
            // Any exception from SMSClassSettings.Load falls back to the default settings.
            try
            {
                mySetting = SMSClassSettings.Load();
            }
            catch (Exception)
            {
                mySetting = new SMSClassSettings();
            }
        }

        /// <summary>
        /// The message templates: one row each, its text and sub-items kept as they are.
        /// </summary>
        private void LoadTemplateList()
        {
            // The list is cleared first, so a missing or unreadable file leaves it empty; read
            // errors are ignored.
            listViewMessageTemplate.Items.Clear();
            string fn = DataFilePath("QUARITIXBulkSMSTemplates.xml");
            if (!File.Exists(fn))
                return;
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(List<string[]>));
                using (TextReader reader = new StreamReader(fn))
                {
                    // Each string array becomes one row: its first element is the item text and
                    // the rest become sub-items.
                    foreach (string[] row in (List<string[]>)deserializer.Deserialize(reader))
                        listViewMessageTemplate.Items.Add(new ListViewItem(row));
                }
            }
            catch (Exception)
            {
            }
        }

        private void SaveTemplateFile()
        {
            List<string[]> rows = new List<string[]>();
            foreach (ListViewItem lvi in listViewMessageTemplate.Items)
            {
                // SubItems includes the item text at index 0, so every cell of the row is stored,
                // the form LoadTemplateList reads back.
                rows.Add(Cells(lvi, lvi.SubItems.Count));
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<string[]>));
                // Write errors are ignored, so a template list that cannot be saved is lost when
                // the program ends.
                using (TextWriter writer = new StreamWriter(DataFilePath("QUARITIXBulkSMSTemplates.xml")))
                {
                    serializer.Serialize(writer, rows);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
