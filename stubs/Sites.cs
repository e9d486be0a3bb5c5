// Stand-in of the installer host framework's web server access and site and licence pages: only what the wizard plug-in calls.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EPiServer.Install.UI.Wizards;
using EPiServer.Install.WebServer;

namespace EPiServer.Install.WebServer
{
    public class WebApplication
    {
        public string Name { get; private set; }

        public string PhysicalPath { get; private set; }

        /// <summary>
        /// Lists this machine's web applications: in place of asking the web server, each folder directly
        /// under the folder that WEBSERVER_SITES names, in name order; none when it is unset or missing.
        /// </summary>
        public static WebApplication[] GetApplications()
        {
            var root = Environment.GetEnvironmentVariable("WEBSERVER_SITES");
            if (String.IsNullOrEmpty(root) || !Directory.Exists(root))
                return new WebApplication[0];
            return Directory.GetDirectories(root)
                .Select(path => new WebApplication { Name = Path.GetFileName(path), PhysicalPath = Path.GetFullPath(path) })
                .OrderBy(app => app.Name, StringComparer.Ordinal)
                .ToArray();
        }
    }
}

namespace EPiServer.Install.Common
{
    public static class WebApplicationExtensions
    {
        /// <summary>
        /// True when the application's bin folder holds EPiServer.dll.
        /// </summary>
        public static bool IsEPiServer(this WebApplication application)
        {
            return File.Exists(Path.Combine(application.PhysicalPath, "bin", "EPiServer.dll"));
        }
    }
}

namespace EPiServer.Install.UI.Controls
{
    /// <summary>
    /// Page that lists the web applications to choose a site from, the first one preselected.
    /// </summary>
    public class SelectSiteControl : UserControl
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public SelectSiteControl(InstallModuleWizard wizard)
        {
            Text = "Select the site";
            Controls.Add(_list);
        }

        public Func<WebApplication, bool> ShouldListApplication { get; set; } = app => true;

        public bool ValidateDatabaseConnection { get; set; }

        public WebApplication SelectedApplication
        {
            get { return (WebApplication)_list.SelectedItem; }
        }

        protected override void OnLoad(EventArgs e)
        {
            _list.Items.AddRange(WebApplication.GetApplications().Where(ShouldListApplication).ToArray());
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
            base.OnLoad(e);
        }
    }

    /// <summary>
    /// Page that collects the licence file's path; no licence is checked here.
    /// </summary>
    public class SelectLicenseControl : UserControl
    {
        private readonly TextBox _path = new TextBox { Dock = DockStyle.Top };

        public SelectLicenseControl(InstallModuleWizard wizard)
        {
            Text = "License file";
            Controls.Add(_path);
        }

        public string LicenseFilePath
        {
            get { return _path.Text; }
            set { _path.Text = value; }
        }
    }
}
