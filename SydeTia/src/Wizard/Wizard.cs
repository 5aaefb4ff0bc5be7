/*
 * Hosts a sequence of WizardPage panels under a painted header band and above a row of Help, Back,
 * Next, Finish and Cancel buttons. Adding pages through Pages puts them into the panel's Controls,
 * shows the first one added and hides the rest. Every page change, whether from Back, Next or the
 * SelectedPage setter, goes through SwitchTo. SwitchTo raises BeforeSwitchPages, swaps page
 * visibility, resets Back and Next for the new position and then raises AfterSwitchPages. OnLayout
 * places the buttons and sizes each page to the area between header and button bar, while OnPaint
 * draws the selected page's Title, Description and HeaderImage in the header.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MWS.Wizard
{
    /// <summary>
    /// A wizard: a header with the current page's title, description and HeaderImage, the pages
    /// below it, and Help / Back / Next / Finish / Cancel buttons at the bottom. Page indexes are
    /// the order of Pages.
    /// </summary>
    public class Wizard : Panel
    {
        /// <summary>
        /// OnLayout and OnPaint both use these two heights, so pages fill exactly the space between
        /// the painted header and the button bar.
        /// </summary>
        private const int HeaderHeight = 64;
        private const int ButtonBarHeight = 44;

        /// <summary>
        /// Setting Cancel to true in a BeforeSwitchPages handler keeps the current page.
        /// </summary>
        public class BeforeSwitchPagesEventArgs : CancelEventArgs
        {
            private readonly int oldIndex;
            private int newIndex;
            public BeforeSwitchPagesEventArgs(int oldIndex, int newIndex) { this.oldIndex = oldIndex; this.newIndex = newIndex; }
            public int OldIndex { get { return oldIndex; } }
            /// <summary>The page that will be shown; a handler may point it at another page.</summary>
            public int NewIndex { get { return newIndex; } set { newIndex = value; } }
        }

        public class AfterSwitchPagesEventArgs : EventArgs
        {
            private readonly int oldIndex, newIndex;
            public AfterSwitchPagesEventArgs(int oldIndex, int newIndex) { this.oldIndex = oldIndex; this.newIndex = newIndex; }
            public int OldIndex { get { return oldIndex; } }
            public int NewIndex { get { return newIndex; } }
        }

        public delegate void BeforeSwitchPagesEventHandler(object sender, BeforeSwitchPagesEventArgs e);
        public delegate void AfterSwitchPagesEventHandler(object sender, AfterSwitchPagesEventArgs e);

        public event BeforeSwitchPagesEventHandler BeforeSwitchPages;
        public event AfterSwitchPagesEventHandler AfterSwitchPages;
        public event EventHandler Finish;
        public event EventHandler Help;
        public event CancelEventHandler Cancel;

        /// <summary>
        /// Pages added here also become child controls of the wizard, so a page needs no separate
        /// Controls.Add.
        /// </summary>
        public class PageCollection : Collection<WizardPage>
        {
            private readonly Wizard owner;
            internal PageCollection(Wizard owner) { this.owner = owner; }

            public void AddRange(WizardPage[] pages)
            {
                foreach (WizardPage page in pages)
                {
                    Add(page);
                }
            }

            protected override void InsertItem(int index, WizardPage item)
            {
                base.InsertItem(index, item);
                // A page that is already a child, as when a designer adds it to Controls first, is
                // not added a second time.
                if (!owner.Controls.Contains(item))
                {
                    owner.Controls.Add(item);
                }
                // The first page added is shown; the others wait hidden.
                if (owner.selectedPage == null)
                {
                    owner.selectedPage = item;
                }
                // With two pages added in order, the first stays visible and selected and the
                // second is hidden.
                item.Visible = item == owner.selectedPage;
                // After adding a second page while the first is selected, the index is 0 and Count
                // is 2, so Back is off and Next is on.
                owner.SetDefaultButtons(IndexOf(owner.selectedPage));
                owner.PerformLayout();
            }
        }

        private readonly PageCollection pages;
        private readonly Button btnHelp, btnBack, btnNext, btnFinish, btnCancel;
        private WizardPage selectedPage;
        private Image headerImage;
        private bool finishVisible = true, helpVisible;

        public Wizard()
        {
            // ResizeRedraw repaints the whole header on resize, so the right-aligned image and
            // clipped text do not leave stale pixels.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            pages = new PageCollection(this);
            btnHelp = AddButton("&Help", delegate { if (Help != null) Help(this, EventArgs.Empty); });
            btnBack = AddButton("< &Back", delegate { Step(-1); });
            btnNext = AddButton("&Next >", delegate { Step(1); });
            btnFinish = AddButton("&Finish", delegate { OnFinishClick(); });
            btnCancel = AddButton("Cancel", delegate { OnCancelClick(); });
            // Help starts hidden to match helpVisible, whose default is false.
            btnHelp.Visible = false;
        }

        public PageCollection Pages { get { return pages; } }

        /// <summary>
        /// A page that is not in Pages is ignored, and any other page goes through SwitchTo, so
        /// BeforeSwitchPages can still cancel or redirect the change.
        /// </summary>
        public WizardPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                int index = pages.IndexOf(value);
                if (index >= 0)
                {
                    SwitchTo(index);
                }
            }
        }

        public Image HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; Invalidate(); }
        }

        public bool NextEnabled { get { return btnNext.Enabled; } set { btnNext.Enabled = value; } }
        public bool BackEnabled { get { return btnBack.Enabled; } set { btnBack.Enabled = value; } }
        public bool FinishEnabled { get { return btnFinish.Enabled; } set { btnFinish.Enabled = value; } }

        public bool FinishVisible
        {
            get { return finishVisible; }
            set { finishVisible = value; btnFinish.Visible = value; PerformLayout(); }
        }

        public bool HelpVisible
        {
            get { return helpVisible; }
            set { helpVisible = value; btnHelp.Visible = value; }
        }

        private Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Size = new Size(75, 23);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void Step(int delta)
        {
            // With no page selected, IndexOf gives -1, so Next moves to page 0. Back on page 0
            // gives -1, which is out of range, so nothing happens.
            int index = pages.IndexOf(selectedPage) + delta;
            if (index >= 0 && index < pages.Count)
            {
                SwitchTo(index);
            }
        }

        /// <summary>
        /// Raises BeforeSwitchPages (a handler may cancel or change NewIndex), shows the page,
        /// sets Back / Next for its place, then raises AfterSwitchPages so handlers set their own.
        /// </summary>
        private void SwitchTo(int index)
        {
            int oldIndex = pages.IndexOf(selectedPage);
            BeforeSwitchPagesEventArgs before = new BeforeSwitchPagesEventArgs(oldIndex, index);
            // A handler may redirect the switch, for example by turning a Next from page 1 to page
            // 2 into a jump to page 4 by setting NewIndex.
            if (BeforeSwitchPages != null)
            {
                BeforeSwitchPages(this, before);
            }
            // A cancelled switch, or one whose NewIndex falls outside Pages, returns without any
            // change and without raising AfterSwitchPages.
            if (before.Cancel || before.NewIndex < 0 || before.NewIndex >= pages.Count)
            {
                return;
            }
            selectedPage = pages[before.NewIndex];
            foreach (WizardPage page in pages)
            {
                page.Visible = page == selectedPage;
            }
            // This resets Back and Next for the new position, overwriting any NextEnabled or
            // BackEnabled set earlier. AfterSwitchPages comes after it so its handlers get the
            // final say.
            SetDefaultButtons(before.NewIndex);
            // The header shows the selected page's Title and Description, so it has to be
            // repainted.
            Invalidate();
            if (AfterSwitchPages != null)
            {
                AfterSwitchPages(this, new AfterSwitchPagesEventArgs(oldIndex, before.NewIndex));
            }
        }

        private void SetDefaultButtons(int index)
        {
            btnBack.Enabled = index > 0;
            // On the last page Next is turned off. Finish keeps whatever FinishEnabled holds.
            btnNext.Enabled = index < pages.Count - 1;
        }

        /// <summary>
        /// A Finish handler closes a modal form by setting its DialogResult; a form that is not
        /// modal (a main window) is closed here once the handler has set one.
        /// </summary>
        private void OnFinishClick()
        {
            // For a modal form the handler's DialogResult alone closes it. A non-modal form is
            // closed below only when the handler set a result, so a handler that sets none keeps
            // the window open.
            if (Finish != null)
            {
                Finish(this, EventArgs.Empty);
            }
            Form form = FindForm();
            if (form != null && !form.Modal && form.DialogResult != DialogResult.None)
            {
                form.Close();
            }
        }

        private void OnCancelClick()
        {
            // A Cancel handler can set e.Cancel to keep the form open. Otherwise the result
            // becomes Cancel, which by itself ends a modal form.
            CancelEventArgs e = new CancelEventArgs();
            if (Cancel != null)
            {
                Cancel(this, e);
            }
            if (e.Cancel)
            {
                return;
            }
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = DialogResult.Cancel;
                if (!form.Modal)
                {
                    form.Close();
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout runs while the constructor is still adding buttons. btnCancel is the last one
            // assigned, so once it is set, all buttons exist.
            if (btnCancel == null)
            {
                return;
            }
            // The buttons are centred in the bottom bar. With Height 400 and 23-pixel buttons, y
            // is 400 - 44 + 10 = 366.
            int y = Height - ButtonBarHeight + (ButtonBarHeight - btnNext.Height) / 2;
            // Buttons are placed from right to left with 8-pixel gaps, and Back touches Next. With
            // Width 500 and 75-pixel buttons, Cancel is at 415, Finish at 332, Next at 249 and
            // Back at 174.
            int x = Width - 10 - btnCancel.Width;
            btnCancel.Location = new Point(x, y);
            if (finishVisible)
            {
                x -= btnFinish.Width + 8;
                btnFinish.Location = new Point(x, y);
            }
            x -= btnNext.Width + 8;
            btnNext.Location = new Point(x, y);
            x -= btnBack.Width;
            btnBack.Location = new Point(x, y);
            btnHelp.Location = new Point(10, y);
            foreach (WizardPage page in pages)
            {
                // Math.Max keeps the page height at 0 rather than negative when the wizard is
                // shorter than 108 pixels.
                page.SetBounds(0, HeaderHeight, Width, Math.Max(0, Height - HeaderHeight - ButtonBarHeight));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Window, 0, 0, Width, HeaderHeight);
            int textRight = Width - 10;
            if (headerImage != null)
            {
                // The image is drawn as a square no larger than 56 pixels. A 48x48 image keeps its
                // size, while a 100x40 one is stretched into 56x56.
                int side = Math.Min(HeaderHeight - 8, Math.Max(headerImage.Width, headerImage.Height));
                // The title and description are clipped short of the image so they never run under
                // it.
                textRight -= side + 8;
                g.DrawImage(headerImage, Width - side - 10, (HeaderHeight - side) / 2, side, side);
            }
            if (selectedPage != null)
            {
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    g.DrawString(selectedPage.Title, bold, SystemBrushes.WindowText, new RectangleF(12, 10, Math.Max(0, textRight - 12), 18));
                }
                g.DrawString(selectedPage.Description, Font, SystemBrushes.WindowText, new RectangleF(24, 30, Math.Max(0, textRight - 24), HeaderHeight - 32));
            }
            // Etched lines mark the bottom of the header and the top of the button bar.
            ControlPaint.DrawBorder3D(g, 0, HeaderHeight - 2, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
            ControlPaint.DrawBorder3D(g, 0, Height - ButtonBarHeight, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
        }
    }
}
