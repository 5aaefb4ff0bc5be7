using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SoftwareLocker
{
    /// <summary>
    /// The program's trial: the first-run date is kept in a file in the user's data folder and
    /// the trial lasts TrialDays days from it.
    /// </summary>
    public class TrialMaker
    {
        public enum RunTypes
        {
            Trial,
            Full,
            Expired
        }

        private string appName;
        private string dataFile;
        private int trialDays;
        private bool registerNow;
        private bool demoIsOver;

        public TrialMaker(string AppName, string DataFileName, int TrialDays)
        {
            appName = AppName;
            trialDays = TrialDays;
            dataFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DataFileName);
        }

        /// <summary>True when the user chose Register in the last ShowDialog.</summary>
        public bool RegisterNow
        {
            get { return registerNow; }
        }

        /// <summary>True when no trial day is left.</summary>
        public bool DemoIsOver
        {
            get { return demoIsOver; }
        }

        /// <summary>
        /// Days left from the first-run date in the file, which the first call writes. A file that
        /// cannot be read as a date, or holds a date after today, leaves no day.
        /// </summary>
        private int DaysLeft()
        {
            DateTime firstRun;
            if (!File.Exists(dataFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
                firstRun = DateTime.Today;
                File.WriteAllText(dataFile, firstRun.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            else if (!DateTime.TryParseExact(File.ReadAllText(dataFile).Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out firstRun))
            {
                return 0;
            }
            int left = trialDays - (DateTime.Today - firstRun).Days;
            return firstRun > DateTime.Today ? 0 : Math.Max(0, left);
        }

        /// <summary>
        /// Shows the days left with Try, Register and Exit. Try (off when no day is left) gives
        /// Trial; Register gives Trial with RegisterNow set, so the caller runs the key wizard;
        /// Exit or closing the window gives Expired.
        /// </summary>
        public RunTypes ShowDialog()
        {
            int left = DaysLeft();
            demoIsOver = left == 0;
            registerNow = false;

            using (Form form = new Form())
            {
                form.Text = appName;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new Size(380, 130);

                Label label = new Label();
                label.Name = "labelDaysLeft";
                label.SetBounds(12, 12, 356, 60);
                label.Text = demoIsOver
                    ? "Your trial period is over. Register the product to keep using it."
                    : "You have " + left + " day(s) left in your " + trialDays + "-day trial period.";

                Button buttonTry = new Button();
                buttonTry.Name = "buttonTry";
                buttonTry.Text = "Try";
                buttonTry.SetBounds(12, 90, 110, 28);
                buttonTry.DialogResult = DialogResult.OK;
                buttonTry.Enabled = !demoIsOver;

                Button buttonRegister = new Button();
                buttonRegister.Name = "buttonRegister";
                buttonRegister.Text = "Register";
                buttonRegister.SetBounds(135, 90, 110, 28);
                buttonRegister.DialogResult = DialogResult.Yes;

                Button buttonExit = new Button();
                buttonExit.Name = "buttonExit";
                buttonExit.Text = "Exit";
                buttonExit.SetBounds(258, 90, 110, 28);
                buttonExit.DialogResult = DialogResult.Cancel;

                form.Controls.AddRange(new Control[] { label, buttonTry, buttonRegister, buttonExit });
                form.AcceptButton = demoIsOver ? buttonRegister : buttonTry;
                form.CancelButton = buttonExit;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    registerNow = true;
                    return RunTypes.Trial;
                }
                if (result == DialogResult.OK && !demoIsOver)
                {
                    return RunTypes.Trial;
                }
                return RunTypes.Expired;
            }
        }
    }
}
