/*
 * Runs the options, recipient properties and welcome dialogs as real modal forms and checks what
 * they save or refuse. ShowAndRun shows a form, runs the test's steps from its Shown event and
 * lets a timer close every other modal form it finds, returning how many it closed, so a test can
 * count refusals shown as message boxes. Click presses a button held in a private field, and Find
 * locates controls by caption. The constructor keeps the settings file's text and Dispose puts it
 * back or deletes the file, since the dialogs write into it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmailSender;
using EmailSender.HelpForms;
using SMSSenderCore.Utilities;
using Xunit;

namespace BulkSMS.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel; JobTests uses the same name, so the
    /// two classes do not race over the one settings file.
    /// </summary>
    [Collection("settings file")]
    public class EmailSenderTests : IDisposable
    {
        /// <summary>
        /// Text of the settings file from before the test, or null when there was no file; Dispose
        /// uses it to put the file back as it was.
        /// </summary>
        private readonly string _saved;

        public EmailSenderTests()
        {
            _saved = File.Exists(SMSClassSettings.FilePath) ? File.ReadAllText(SMSClassSettings.FilePath) : null;
        }

        public void Dispose()
        {
            if (_saved != null)
                File.WriteAllText(SMSClassSettings.FilePath, _saved);
            else
                File.Delete(SMSClassSettings.FilePath);
        }

        /// <summary>
        /// Depth-first search of nested child controls for the first control of type T whose Text
        /// equals text exactly; a child's children are searched before its next sibling, and null
        /// comes back when nothing matches.
        /// </summary>
        private static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && c.Text == text)
                    return (T)c;
                T inner = Find<T>(c, text);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>
        /// Finds the button by the name of the form's private instance field, not by caption, so a
        /// renamed field makes GetField return null and the call fail with a
        /// NullReferenceException.
        /// </summary>
        private static void Click(Form form, string button)
        {
            ((Button)form.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
        }

        /// <summary>
        /// Shows the form modally, runs the steps once it is shown, and closes every message box
        /// the steps open, counting them.
        /// </summary>
        private static int ShowAndRun(Form form, Action steps)
        {
            int boxes = 0;
            // A Windows Forms timer ticks through the message loop, which keeps running inside a
            // message box's own modal loop, so it can close boxes while the steps that opened them
            // still wait.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The open forms are copied first because closing one changes
                // Application.OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Any other modal form counts, so a dialog opened by the steps is closed and
                    // counted just like a message box.
                    if (open != form && open.Modal)
                    {
                        boxes++;
                        open.Close();
                    }
                }
            };
            form.Shown += delegate
            {
                timer.Start();
                steps();
                // If the steps did not close the form, it is closed here so that ShowDialog
                // returns.
                if (form.Visible)
                    form.Close();
            };
            // Blocks until the form closes; the Shown handler above runs inside this call.
            form.ShowDialog();
            timer.Dispose();
            return boxes;
        }

        [Fact]
        public void OptionsSaveTheChosenMethodAndKeepListsAndPasswords()
        {
            // Seeds the file with an encrypted server password and a blacklisted address, which
            // the dialog does not edit, to check that saving keeps both.
            SMSClassSettings before = new SMSClassSettings();
            before.SMTPServers[0].Password = SMSMWSStringAndFileCrypto.Encrypt("s3cret", "YOUR_CRYPTO_KEY");
            before.emailBlackList.Add("5551230000@vtext.com");
            before.Save();

            smsFrmOptions options = new smsFrmOptions(3);
            ShowAndRun(options, delegate
            {
                // Radio buttons are found by caption, so changed wording makes Find return null.
                Find<RadioButton>(options, "Direct to the recipient's mail server").Checked = true;
                Find<RadioButton>(options, "Replace the existing recipient").Checked = true;
                Click(options, "btnOK");
            });

            Assert.Equal(DialogResult.OK, options.DialogResult);
            SMSClassSettings after = SMSClassSettings.Load();
            Assert.True(after._ifSendDirect);
            Assert.False(after._ifSMTP);
            // Exactly one duplicate policy is set afterwards: replace on, skip-import and create
            // off.
            Assert.True(after._ifReplaceDup && !after._ifNoImportDup && !after._ifCreateDup);
            Assert.Equal(new[] { "5551230000@vtext.com" }, after.emailBlackList);
            Assert.Equal("s3cret", SMSMWSStringAndFileCrypto.Decrypt(after.SMTPServers[0].Password, "YOUR_CRYPTO_KEY"));
        }

        [Fact]
        public void OptionsRefuseSmtpWithoutAServer()
        {
            // With no file the dialog starts from default settings, and these must list at least
            // one server, because Items[0] is selected and removed.
            File.Delete(SMSClassSettings.FilePath);
            smsFrmOptions options = new smsFrmOptions(3);
            int boxes = ShowAndRun(options, delegate
            {
                // The server list is the ListView whose Text is empty.
                Find<ListView>(options, "").Items[0].Selected = true;
                Find<Button>(options, "Remove").PerformClick();
                Click(options, "btnOK");
            });

            // Pressing OK with no server left gives one message box, no OK result and no settings
            // file.
            Assert.Equal(1, boxes);
            Assert.NotEqual(DialogResult.OK, options.DialogResult);
            Assert.False(File.Exists(SMSClassSettings.FilePath));
        }

        [Fact]
        public void PropertiesRefuseAMissingCellNumberOrCarrier()
        {
            FrmPropertiesSMS properties = new FrmPropertiesSMS();
            DialogResult afterMissing = DialogResult.None;
            int boxes = ShowAndRun(properties, delegate
            {
                // The first OK has a carrier but no number and the second a number but a blank
                // carrier; each must show a box and leave DialogResult at None, and the third,
                // complete, ends with OK.
                properties.textBoxEmail.Text = "@vtext.com";
                Click(properties, "btnOK");
                properties.textBoxCellNumber.Text = "5551234567";
                properties.textBoxEmail.Text = " ";
                Click(properties, "btnOK");
                afterMissing = properties.DialogResult;
                properties.textBoxEmail.Text = "@vtext.com";
                Click(properties, "btnOK");
            });

            Assert.Equal(2, boxes);
            Assert.Equal(DialogResult.None, afterMissing);
            Assert.Equal(DialogResult.OK, properties.DialogResult);
            Assert.Equal("@fido.ca", properties.textBoxEmail.Items[0]);
        }

        [Fact]
        public void WelcomeScreenKeepsItsShowAtStartChoice()
        {
            File.Delete(SMSClassSettings.FilePath);
            frmWelcomeSMS welcome = new frmWelcomeSMS(1);
            ShowAndRun(welcome, delegate
            {
                // No button is pressed, so the choice reaches the file only through the check
                // change or the closing done by ShowAndRun.
                Find<CheckBox>(welcome, "Show this screen at start").Checked = false;
            });

            Assert.False(SMSClassSettings.Load()._showWelcomeScreen);
        }
    }
}
