/*
 * Drives the registration wizard, the encrypted registration record and the trial dialog through
 * their own forms, answering them with FormAccess.Answer. Each instance owns a temporary folder
 * for records, which Dispose deletes. The trial test instead writes under the user's application
 * data folder with a unique name and deletes that file in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalteDor;
using SoftwareLocker;
using Xunit;

namespace BulkSMS.Tests
{
    public class RegistrationTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "g2r-" + Guid.NewGuid().ToString("N"));

        public RegistrationTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void TypedKeyIsRefusedAndNoRecordIsWritten()
        {
            SMSREGISTRATION reg = new SMSREGISTRATION();
            string record = Path.Combine(dir, "record.enc");
            // Points the form at a record inside the temporary folder, so the final check can see
            // whether anything was written.
            FormAccess.Set(reg, "MyEncryptedFileName", record);
            MWS.Wizard.Wizard wizard = FormAccess.Get<MWS.Wizard.Wizard>(reg, "wizard1");
            List<string> seen = new List<string>();

            using (FormAccess.Answer(form =>
            {
                // Any other form, such as the one the rejected key opens, has its title recorded
                // and is closed by returning false.
                if (form != reg)
                {
                    seen.Add(form.Text);
                    return false;
                }
                FormAccess.Click(wizard, "&Next >");
                // The contract checkbox is still clear here, so Next must stay disabled on the
                // licence page.
                seen.Add("licence next " + wizard.NextEnabled);
                FormAccess.Get<CheckBox>(reg, "CheckEditAcceptContract").Checked = true;
                FormAccess.Click(wizard, "&Next >");
                FormAccess.Get<ComboBox>(reg, "comboBoxEditJobboxVersion").SelectedIndex = 1;
                string[] parts = { "AB12C", "DE34F", "GH56I", "JK78" };
                for (int i = 0; i < 4; i++)
                    FormAccess.Get<Control>(reg, "textEditKey" + (i + 1)).Text = parts[i];
                // The fourth part has four characters against five in the others, so Next must
                // stay disabled.
                seen.Add("short key next " + wizard.NextEnabled);
                FormAccess.Get<Control>(reg, "textEditKey4").Text = "JK78L";
                // The rejected key opens another form during this click. Answer records its title
                // before the click returns, which is why that title comes before the page entry in
                // the expected list.
                FormAccess.Click(wizard, "&Next >");
                seen.Add("back on page " + wizard.Pages.IndexOf(wizard.SelectedPage));
                // Closing from inside the answer ends ShowDialog without an OK result.
                reg.Close();
                return true;
            }))
                Assert.NotEqual(DialogResult.OK, reg.ShowDialog());

            Assert.Equal(new[] { "licence next False", "short key next False", "Wrong Serial Number", "back on page 2" }, seen);
            Assert.False(File.Exists(record));
        }

        [Fact]
        public void LicencedRecordWithAnUnlistedKeyIsNotRegistered()
        {
            SMSREGISTRATION reg = new SMSREGISTRATION();
            DataSet ds = FormAccess.Get<DataSet>(reg, "DataSetRegistration");
            DataRow row = ds.Tables["MWS_KEY"].NewRow();
            // The same characters the wizard test types, stored here as a licensed key.
            row["Key"] = "AB12CDE34FGH56IJK78L";
            row["IsLicenced"] = true;
            row["BulkSMSFromPCVersion"] = 2;
            row["DateActivation"] = DateTime.Today;
            ds.Tables["MWS_KEY"].Rows.Add(row);
            string record = Path.Combine(dir, "record.enc");

            // Written through the form's own encryptor, so the read-back uses the same format the
            // form uses.
            FormAccess.Get<SMSMWSCryptoXML>(reg, "MyEncryptor").WriteEncryptedXML(ds, record);

            FormAccess.Set(reg, "MyEncryptedFileName", record);
            bool installed = false, licenced = false;
            // The record's licence flag comes back true through the ref argument, yet the method
            // reports the product as not registered, so the flag alone does not register it.
            Assert.False(reg.IsAlreadyRegister(ref installed, ref licenced));
            Assert.True(licenced);
        }

        static TrialMaker.RunTypes Run(TrialMaker trial, string button, List<string> seen)
        {
            using (FormAccess.Answer(form =>
            {
                // Records the days-left text and whether Try is enabled, then clicks the chosen
                // button. Returning true keeps Answer from closing the dialog itself.
                seen.Add(form.Controls["labelDaysLeft"].Text);
                seen.Add("try " + form.Controls["buttonTry"].Enabled);
                ((Button)form.Controls[button]).PerformClick();
                return true;
            }))
                return trial.ShowDialog();
        }

        [Fact]
        public void TrialExpiresAfterThirtyDaysFromTheFirstRunInItsFile()
        {
            string name = "g2-trial-" + Guid.NewGuid().ToString("N") + ".dat";
            // The trial file sits in the roaming application data folder under the name handed to
            // TrialMaker, as the existence check shows.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
            try
            {
                List<string> seen = new List<string>();
                TrialMaker trial = new TrialMaker("Trial test", name, 30);
                // The first run creates the file and starts the full 30 days.
                Assert.Equal(TrialMaker.RunTypes.Trial, Run(trial, "buttonTry", seen));
                Assert.Equal(new[] { "You have 30 day(s) left in your 30-day trial period.", "try True" }, seen);
                Assert.True(File.Exists(file));

                // Past its 30 days, and a first-run date after today: no day left, Exit gives Expired.
                foreach (int days in new[] { -31, 1 })
                {
                    // The stored first-run date is written as yyyy-MM-dd text, which is what the
                    // trial reads back.
                    File.WriteAllText(file, DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"));
                    seen.Clear();
                    Assert.Equal(TrialMaker.RunTypes.Expired, Run(trial, "buttonExit", seen));
                    Assert.Equal(new[] { "Your trial period is over. Register the product to keep using it.", "try False" }, seen);
                    Assert.True(trial.DemoIsOver);
                }

                // Register is still offered on an expired trial; it returns Trial and sets
                // RegisterNow.
                Assert.Equal(TrialMaker.RunTypes.Trial, Run(trial, "buttonRegister", seen));
                Assert.True(trial.RegisterNow);
            }
            finally
            {
                // Runs even when an assert fails, because the file lives outside the test's
                // temporary folder.
                File.Delete(file);
            }
        }
    }
}
