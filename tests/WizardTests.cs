/*
 * Runs the wizard with no user. Each test gets its own temporary sites folder, named in
 * WEBSERVER_SITES, whose subfolders become the listed web applications, and Show clicks through
 * every page. The tests check the chosen site and defaults, that host-set values survive, and that
 * summary and title resources resolve.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConnectForSharePointSetup.Wizard;
using EPiServer.Install.UI.Wizards;
using Xunit;

public class WizardTests : IDisposable
{
    private readonly string _sites = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public WizardTests()
    {
        Directory.CreateDirectory(_sites);
        Environment.SetEnvironmentVariable("WEBSERVER_SITES", _sites);
    }

    public void Dispose()
    {
        Directory.Delete(_sites, true);
    }

    private string AddSite(string name, bool isEPiServer)
    {
        // Creating bin also creates the site folder, so the parent's full path is the site's
        // PhysicalPath and the expected destination.
        var bin = Directory.CreateDirectory(Path.Combine(_sites, name, "bin"));
        if (isEPiServer)
            File.WriteAllText(Path.Combine(bin.FullName, "EPiServer.dll"), "");
        return bin.Parent.FullName;
    }

    // Shows the wizard as the host does, pressing the dialog's AcceptButton until it closes.
    private static bool Show(ConnectForSharePointWizard wizard)
    {
        // On each idle turn of the dialog's message loop, this clicks every open form's
        // AcceptButton (Next, then Finish) until the dialog closes. The array copy keeps
        // enumeration valid if a click closes a form.
        EventHandler press = (sender, e) =>
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                ((Button)form.AcceptButton).PerformClick();
        };
        Application.Idle += press;
        try
        {
            return wizard.Show();
        }
        finally
        {
            // Unhooked so that later tests get no stray clicks.
            Application.Idle -= press;
        }
    }

    private static object[] Values(ConnectForSharePointWizard wizard)
    {
        // Takes every public property value in GetProperties order, so two snapshots compare
        // element by element.
        return typeof(ConnectForSharePointWizard).GetProperties().Select(p => p.GetValue(wizard)).ToArray();
    }

    [Fact]
    public void ChoosesTheEPiServerSiteAndKeepsTheDefaults()
    {
        AddSite("a", false);
        // Only b holds EPiServer.dll, and the destination is expected to become b's folder rather
        // than a's.
        var site = AddSite("b", true);
        var wizard = new ConnectForSharePointWizard { DestinationFolder = "" };

        Assert.True(Show(wizard));
        Assert.Equal(site, wizard.DestinationFolder);
        Assert.Equal("~/SharePoint/", wizard.VirtualRootPath);
        Assert.False(wizard.IsMoss);
        Assert.Equal("http://", wizard.SiteUrl);
        Assert.False(wizard.UseImpersonation);
        Assert.True(wizard.UseCache);
        Assert.Equal(30, wizard.CacheExpirationTime);
        Assert.True(wizard.AllowGetAnyFile);
    }

    [Fact]
    public void KeepsTheValuesTheHostSet()
    {
        AddSite("site", true);
        // Every property is set, with CacheExpirationTime at 65535, the top of its NumericUpDown
        // range, so any clamping or reset would show.
        var wizard = new ConnectForSharePointWizard
        {
            DestinationFolder = "/given",
            VirtualRootPath = "~/docs/",
            IsMoss = true,
            SiteUrl = "http://docs.example/",
            DomainName = "domain",
            Login = "login",
            Password = "secret",
            WssRootPath = "/root",
            UseImpersonation = true,
            UseCache = false,
            CacheExpirationTime = 65535,
            CachedFilesTempFolder = "/cache",
            AllowGetAnyFile = false,
            LicenseFilePath = "/license.xml",
        };
        var set = Values(wizard);

        Assert.True(Show(wizard));
        Assert.Equal(set, Values(wizard));
    }

    [Fact]
    public void SummaryTextsResolve()
    {
        var wizard = new ConnectForSharePointWizard();
        var ids = typeof(ConnectForSharePointWizard).GetProperties()
            .Select(p => p.GetCustomAttribute<WizardSummaryItemAttribute>())
            .Where(a => a != null)
            .SelectMany(a => new[] { a.DescriptionResourceId, a.CategoryResourceId });

        // Both ids of each summary attribute, plus the title id, must give non-empty text; the id
        // serves as the failure message.
        foreach (var id in ids.Concat(new[] { "WizardTitle" }))
            Assert.False(String.IsNullOrEmpty(wizard.Resources.GetString(id)), id);
        Assert.Equal(wizard.Resources.GetString("WizardTitle"), wizard.Title);
    }
}
