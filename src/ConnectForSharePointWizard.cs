using System;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

using EPiServer.Install.UI.Wizards;
using EPiServer.Install.UI.Controls;
using EPiServer.Install.UI;
using EPiServer.Install;
using EPiServer.Install.Common;
using EPiServer.Install.WebServer;
using ConnectForSharePointSetup.Wizard.Properties;

namespace ConnectForSharePointSetup.Wizard
{
    /// <summary>
    /// Wizard for Connect For SharePoint
    /// </summary>
    public class ConnectForSharePointWizard : InstallModuleWizard
    {
        #region Fields

        private ResourceManager _resources;

        private VppConfigurationControl _vppControl;
        private SelectSiteControl _selectSiteControl;
        private SelectLicenseControl _selectLicenseControl;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the destination folder.
        /// </summary>
        /// <value>The destination folder.</value>
        [WizardSummaryItem(DescriptionResourceId = "DestinationFolder", CategoryResourceId = "VPPConfiguration")]
        public string DestinationFolder
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the EPi server version to display.
        /// </summary>
        /// <value>The EPi server version to display.</value>
        [WizardSummaryItem(DescriptionResourceId = "EPiServerVersionToDisplay", CategoryResourceId = "VPPConfiguration")]
        public VersionRange EPiServerVersionToDisplay 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the virtual path root.
        /// </summary>
        /// <value>The virtual path root.</value>
        [WizardSummaryItem(DescriptionResourceId = "VirtualRootPath", CategoryResourceId = "VPPConfiguration")]
        public string VirtualRootPath
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets if it is MOSS configuration
        /// </summary>
        /// <value>True if it's MOSS.</value>
        public bool IsMoss
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        [WizardSummaryItem(DescriptionResourceId = "SiteUrl", CategoryResourceId = "VPPConfiguration")]
        public string SiteUrl
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the name of the domain.
        /// </summary>
        /// <value>The name of the domain.</value>
        [WizardSummaryItem(DescriptionResourceId = "DomainName", CategoryResourceId = "VPPConfiguration")]
        public string DomainName
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        /// <value>The login.</value>
        [WizardSummaryItem(DescriptionResourceId = "Login", CategoryResourceId = "VPPConfiguration")]
        public string Login
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [WizardSummaryItem(DescriptionResourceId = "Password", CategoryResourceId = "VPPConfiguration", MaskInput = true)]
        public string Password
        { 
            // Marked MaskInput so the wizard summary does not show the password in clear text.
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the WSS root path.
        /// </summary>
        /// <value>The WSS root path.</value>
        [WizardSummaryItem(DescriptionResourceId = "WssRootPath", CategoryResourceId = "VPPConfiguration")]
        public string WssRootPath
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use impersonation.
        /// </summary>
        /// <value><c>true</c> if use impersonation; otherwise, <c>false</c>.</value>
        [WizardSummaryItem(DescriptionResourceId = "UseImpersonation", CategoryResourceId = "VPPConfiguration")]
        public bool UseImpersonation
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use cache.
        /// </summary>
        /// <value><c>true</c> if use cache; otherwise, <c>false</c>.</value>
        [WizardSummaryItem(DescriptionResourceId = "UseCache", CategoryResourceId = "VPPConfiguration")]
        public bool UseCache
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the cache expiration time.
        /// </summary>
        /// <value>The cache expiration time.</value>
        [WizardSummaryItem(DescriptionResourceId = "CacheExpirationTime", CategoryResourceId = "VPPConfiguration")]
        public ushort CacheExpirationTime
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the cached files temp folder.
        /// </summary>
        /// <value>The cached files temp folder.</value>
        [WizardSummaryItem(DescriptionResourceId = "CachedFilesTempFolder", CategoryResourceId = "VPPConfiguration")]
        public string CachedFilesTempFolder
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow get any file on server.
        /// </summary>
        /// <value><c>true</c> if allow get any file on server; otherwise, <c>false</c>.</value>
        [WizardSummaryItem(DescriptionResourceId = "AllowGetAnyFile", CategoryResourceId = "VPPConfiguration")]
        public bool AllowGetAnyFile
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the license file path.
        /// </summary>
        /// <value>The license file path.</value>
        [WizardSummaryItem(DescriptionResourceId = "LicenseFilePath", CategoryResourceId = "VPPConfiguration")]
        public string LicenseFilePath
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        /// <value>The resources.</value>
        public ResourceManager Resources
        {
            get
            {
                // Created on first use and kept for later calls; not guarded for concurrent first
                // access.
                if (_resources == null)
                {
                    _resources = new ResourceManager(typeof(Properties.Resources));
                }
                return _resources;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectForSharePointWizard"/> class.
        /// </summary>
        public ConnectForSharePointWizard()
            : base()
        {
            // Defaults used when nothing else is supplied before the wizard is shown; PreShow
            // passes them to the configuration page as starting values.
            VirtualRootPath = "~/SharePoint/";
            IsMoss = false;
            // Starts with only the scheme so the user types the rest of the address.
            SiteUrl = "http://";
            UseImpersonation = false;
            UseCache = true;
            // Default cache expiration time is 30; the property is a ushort, so any value from the
            // page must fit 0 to 65535.
            CacheExpirationTime = 30;
            AllowGetAnyFile = true;

            // The title is taken from the compiled resources at construction time, using the
            // current UI culture.
            Title = Properties.Resources.WizardTitle;
        }

        /// <summary>
        /// Prepares the UI before showing it
        /// </summary>
        protected override void PreShow()
        {
            base.PreShow();

            // The site page is added only when no destination folder was supplied beforehand; if
            // one was, the user is never asked for a site and PostShow leaves DestinationFolder as
            // given.
            if (String.IsNullOrEmpty(DestinationFolder))
            {
                _selectSiteControl = new SelectSiteControl(this);
                // Only applications recognised as EPiServer sites are offered, since the add-on
                // targets such a site.
                _selectSiteControl.ShouldListApplication = app => app.IsEPiServer();
                // The site page is used only to choose a physical folder, so no database
                // connection check is made.
                _selectSiteControl.ValidateDatabaseConnection = false;
                Pages.Add(_selectSiteControl);
            }

            // The configuration page is created on every show and seeded from the current property
            // values, so values set before showing (or left by an earlier run) appear as the
            // page's starting values.
            _vppControl = new VppConfigurationControl(this);
            _vppControl.VirtualRootPath = VirtualRootPath;
            _vppControl.IsMoss = IsMoss;
            _vppControl.SiteUrl = SiteUrl;
            _vppControl.DomainName = DomainName;
            _vppControl.Login = Login;
            _vppControl.Password = Password;
            _vppControl.WssRootPath = WssRootPath;
            _vppControl.UseImpersonation = UseImpersonation;
            _vppControl.UseCache = UseCache;
            _vppControl.CacheExpirationTime = CacheExpirationTime;
            _vppControl.CachedFilesTempFolder = CachedFilesTempFolder;
            _vppControl.AllowGetAnyFile = AllowGetAnyFile;
            // Pages appear in the order they are added: site selection (when present), then
            // configuration, then license.
            Pages.Add(_vppControl);

            _selectLicenseControl = new SelectLicenseControl(this);
            _selectLicenseControl.LicenseFilePath = LicenseFilePath;
            Pages.Add(_selectLicenseControl);
        }

        /// <summary>
        /// Get changes from UI
        /// </summary>
        protected override void PostShow()
        {
            // The null check mirrors PreShow: the site control exists only when the site page was
            // added, so the destination folder is overwritten only in that case.
            if (_selectSiteControl != null)
                DestinationFolder = _selectSiteControl.SelectedApplication.PhysicalPath;

            // Every value is copied back from the page even if the user changed nothing, so the
            // properties always reflect what the page held when the wizard closed.
            VirtualRootPath = _vppControl.VirtualRootPath;
            IsMoss = _vppControl.IsMoss;
            SiteUrl = _vppControl.SiteUrl;
            DomainName = _vppControl.DomainName;
            Login = _vppControl.Login;
            Password = _vppControl.Password;
            WssRootPath = _vppControl.WssRootPath;
            UseImpersonation = _vppControl.UseImpersonation;
            UseCache = _vppControl.UseCache;
            CacheExpirationTime = _vppControl.CacheExpirationTime;
            CachedFilesTempFolder = _vppControl.CachedFilesTempFolder;
            AllowGetAnyFile = _vppControl.AllowGetAnyFile;
            // The license path is read back last, from the license page created in PreShow;
            // PostShow relies on PreShow having run, since both page controls are created only
            // there.
            LicenseFilePath = _selectLicenseControl.LicenseFilePath;
        }
        #endregion
    }
}
