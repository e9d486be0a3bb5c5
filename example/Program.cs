/*
 * Plays an installer host. An optional first argument presets DestinationFolder. After Finish,
 * each public property with WizardSummaryItemAttribute is printed as category, description and
 * value; exit code 1 means cancelled, 0 finished.
 */
using System;
using System.Reflection;
using ConnectForSharePointSetup.Wizard;
using EPiServer.Install.UI.Wizards;

/// <summary>
/// Does an installer host's part: shows the wizard and prints its summary after Finish.
/// </summary>
public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        var wizard = new ConnectForSharePointWizard();
        if (args.Length > 0)
            wizard.DestinationFolder = args[0];
        if (!wizard.Show())
        {
            Console.WriteLine("Cancelled: nothing was changed.");
            return 1;
        }
        foreach (var property in typeof(ConnectForSharePointWizard).GetProperties())
        {
            var item = property.GetCustomAttribute<WizardSummaryItemAttribute>();
            if (item == null)
                continue;
            // Convert.ToString gives an empty string for null, so an unset value prints blank.
            var value = Convert.ToString(property.GetValue(wizard));
            // Only non-empty masked values become asterisks, so an empty password prints blank.
            Console.WriteLine("{0}: {1}: {2}",
                wizard.Resources.GetString(item.CategoryResourceId),
                wizard.Resources.GetString(item.DescriptionResourceId),
                item.MaskInput && !String.IsNullOrEmpty(value) ? "********" : value);
        }
        return 0;
    }
}
