// Stand-in of the installer host framework's wizard base and dialog: only what the wizard plug-in calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EPiServer.Install.UI;
using EPiServer.Install.UI.Controls;

namespace EPiServer.Install
{
    public class VersionRange
    {
    }
}

namespace EPiServer.Install.UI.Wizards
{
    [AttributeUsage(AttributeTargets.Property)]
    public class WizardSummaryItemAttribute : Attribute
    {
        public string DescriptionResourceId { get; set; }
        public string CategoryResourceId { get; set; }
        public bool MaskInput { get; set; }
    }

    /// <summary>
    /// Base of an install module's wizard: shows its pages in a dialog.
    /// </summary>
    public class InstallModuleWizard
    {
        public string Title { get; set; }

        public List<Control> Pages { get; } = new List<Control>();

        protected virtual void PreShow()
        {
            Pages.Clear();
        }

        protected virtual void PostShow()
        {
        }

        public bool Show()
        {
            PreShow();
            using (var form = new WizardForm(Title, Pages))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
            }
            PostShow();
            return true;
        }
    }
}

namespace EPiServer.Install.UI
{
    /// <summary>
    /// The wizard's dialog: one page at a time under its Text, with Next (Finish on the last page) and Cancel.
    /// </summary>
    public class WizardForm : Form
    {
        private readonly IList<Control> _pages;
        private readonly Label _heading = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly Panel _page = new Panel { Dock = DockStyle.Fill };
        private readonly Button _next = new Button();
        private int _index;

        public WizardForm(string title, IList<Control> pages)
        {
            _pages = pages;
            Text = title;
            Width = 500;
            Height = 450;
            _heading.Font = new System.Drawing.Font(Font.FontFamily, 12);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            buttons.Controls.AddRange(new Control[] { cancel, _next });
            _next.Click += (sender, e) => Next();
            Controls.AddRange(new Control[] { _page, _heading, buttons });
            AcceptButton = _next;
            CancelButton = cancel;
            ShowPage();
        }

        private void Next()
        {
            var site = _pages[_index] as SelectSiteControl;
            if (site != null && site.SelectedApplication == null)
                return;
            if (++_index == _pages.Count)
                DialogResult = DialogResult.OK;
            else
                ShowPage();
        }

        private void ShowPage()
        {
            var page = _pages[_index];
            page.Dock = DockStyle.Fill;
            _page.Controls.Clear();
            _page.Controls.Add(page);
            _heading.Text = page.Text;
            _next.Text = _index == _pages.Count - 1 ? "Finish" : "Next";
        }
    }
}
