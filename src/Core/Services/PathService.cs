/*
 * Resolves per-application folders under the machine-wide common application data directory,
 * creating them on every lookup, and builds the settings database and license file paths inside
 * them.
 */
using System.IO;
using Core.Enums;

namespace Core.Services;

public static class PathService
{
    private const string CompanyName = "SampleVendor";
    public static string GetMachineDataFolder(string appName)
    {
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            CompanyName, appName);

        // CreateDirectory does nothing when the folder already exists, so callers always get a
        // path that exists.
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string GetDbPath(string appName, string dbName = "settings.db")
        => Path.Combine(GetMachineDataFolder(appName), dbName);

    /// <summary>
    /// The folder is the enum name, so Cassa's license resolves to a Cassa folder holding
    /// license.lic.
    /// </summary>
    public static string GetLicensePath(Core.Enums.Softwares software, string license = "license.lic")
        => Path.Combine(GetMachineDataFolder(software.ToString()), license);
}
