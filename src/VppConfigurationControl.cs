using System.Resources;
using System.Windows.Forms;

namespace ConnectForSharePointSetup.Wizard
{
    /// <summary>
    /// Wizard page for the virtual path provider configuration
    /// </summary>
    public class VppConfigurationControl : UserControl
    {
        #region Fields

        private readonly ResourceManager _resources;
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        private readonly TextBox _virtualRootPath, _siteUrl, _domainName, _login, _password, _wssRootPath, _cachedFilesTempFolder;
        private readonly CheckBox _isMoss, _useImpersonation, _useCache, _allowGetAnyFile;
        private readonly NumericUpDown _cacheExpirationTime;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the virtual path root.
        /// </summary>
        public string VirtualRootPath
        {
            get { return _virtualRootPath.Text; }
            set { _virtualRootPath.Text = value; }
        }

        /// <summary>
        /// Gets or sets if it is MOSS configuration
        /// </summary>
        public bool IsMoss
        {
            get { return _isMoss.Checked; }
            set { _isMoss.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        public string SiteUrl
        {
            get { return _siteUrl.Text; }
            set { _siteUrl.Text = value; }
        }

        /// <summary>
        /// Gets or sets the name of the domain.
        /// </summary>
        public string DomainName
        {
            get { return _domainName.Text; }
            set { _domainName.Text = value; }
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        public string Login
        {
            get { return _login.Text; }
            set { _login.Text = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password
        {
            get { return _password.Text; }
            set { _password.Text = value; }
        }

        /// <summary>
        /// Gets or sets the WSS root path.
        /// </summary>
        public string WssRootPath
        {
            get { return _wssRootPath.Text; }
            set { _wssRootPath.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use impersonation.
        /// </summary>
        public bool UseImpersonation
        {
            get { return _useImpersonation.Checked; }
            set { _useImpersonation.Checked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use cache.
        /// </summary>
        public bool UseCache
        {
            get { return _useCache.Checked; }
            set { _useCache.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the cache expiration time.
        /// </summary>
        public ushort CacheExpirationTime
        {
            get { return (ushort)_cacheExpirationTime.Value; }
            set { _cacheExpirationTime.Value = value; }
        }

        /// <summary>
        /// Gets or sets the cached files temp folder.
        /// </summary>
        public string CachedFilesTempFolder
        {
            get { return _cachedFilesTempFolder.Text; }
            set { _cachedFilesTempFolder.Text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow get any file on server.
        /// </summary>
        public bool AllowGetAnyFile
        {
            get { return _allowGetAnyFile.Checked; }
            set { _allowGetAnyFile.Checked = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VppConfigurationControl"/> class, its labels
        /// taken from the wizard's resources.
        /// </summary>
        public VppConfigurationControl(ConnectForSharePointWizard wizard)
        {
            _resources = wizard.Resources;
            Text = _resources.GetString("VPPConfiguration");
            _virtualRootPath = Add(new TextBox(), "VirtualRootPath");
            _isMoss = Add(new CheckBox(), "IsMoss");
            _siteUrl = Add(new TextBox(), "SiteUrl");
            _domainName = Add(new TextBox(), "DomainName");
            _login = Add(new TextBox(), "Login");
            _password = Add(new TextBox { UseSystemPasswordChar = true }, "Password");
            _wssRootPath = Add(new TextBox(), "WssRootPath");
            _useImpersonation = Add(new CheckBox(), "UseImpersonation");
            _useCache = Add(new CheckBox(), "UseCache");
            _cacheExpirationTime = Add(new NumericUpDown { Maximum = ushort.MaxValue }, "CacheExpirationTime");
            _cachedFilesTempFolder = Add(new TextBox(), "CachedFilesTempFolder");
            _allowGetAnyFile = Add(new CheckBox(), "AllowGetAnyFile");
            Controls.Add(_table);
        }

        /// <summary>
        /// Adds a row: the label, then the control.
        /// </summary>
        private T Add<T>(T control, string resourceId) where T : Control
        {
            control.Width = 250;
            _table.Controls.Add(new Label { Text = _resources.GetString(resourceId), AutoSize = true });
            _table.Controls.Add(control);
            return control;
        }

        #endregion
    }
}
