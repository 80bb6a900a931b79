/*
 * Builds a machine identifier from a CPU-like value and a disk value, each obtained per operating
 * system: WMI queries run through PowerShell on Windows, shell commands on macOS and Linux, and a
 * DMI file read on Linux. GetCpuId normalizes its value to exactly 16 characters, while GetDiskId
 * returns the trimmed output as is, so the disk part varies in length. GetLicenseCode joins both
 * into dash-separated groups of four for the user to hand over, and the license validator compares
 * the same two values separately against a license file. A failure to start a process or read a
 * file yields an empty string instead of an exception.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Core.Helpers;

public static class HardwareFingerprint
{
    /// <summary>
    /// Codice licenza da fornire al produttore: [CPU16][Disco] con trattini ogni 4 caratteri.
    /// </summary>
    public static string GetLicenseCode()
    {
        var cpu  = GetCpuId();
        var disk = GetDiskId();
        var combined = cpu + disk;
        // Only whole groups of four are emitted: a 16-character CPU part plus a 10-character disk
        // serial gives 26 characters, so six groups are produced and the last two characters are
        // dropped.
        return string.Join("-",
            Enumerable.Range(0, combined.Length / 4)
                .Select(i => combined.Substring(i * 4, 4).ToUpperInvariant()));
    }

    public static string GetCpuId()
    {
        var cpuId = string.Empty;

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            cpuId = RunWmiQuery("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            cpuId = RunCommand("sysctl", "-n hw.cpufamily");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            // /sys/class/dmi/id/product_uuid è stabile finché resta lo stesso hardware
            cpuId = ReadFile("/sys/class/dmi/id/product_uuid");
        }

        // Assicuriamo che sia esattamente 16 caratteri
        var padded = cpuId.PadLeft(16, 'B');
        // Short values are left-padded with 'B' and long ones keep only their last 16 characters,
        // so an empty result becomes sixteen 'B's and a 36-character UUID keeps just its final 16.
        return padded[^16..];
    }

    public static string GetDiskId()
    {
        var diskId = string.Empty;

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            diskId = RunWmiQuery("SELECT SerialNumber FROM Win32_DiskDrive", "SerialNumber");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            diskId = RunCommand("diskutil", "info / | grep 'Volume UUID'");
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            diskId = RunCommand("bash", "-c \"ls -la /dev/disk/by-id/ | head -2 | awk '{print $NF}'\"");
        }

        // The value is neither padded nor truncated, so its length depends on the command output
        // and it may be empty.
        return diskId;
    }

    private static string RunWmiQuery(string query, string property)
    {
        try
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "powershell",
                    Arguments = $"-Command \"Get-WmiObject -Query '{query}' | Select-Object -ExpandProperty {property}\"",
                    RedirectStandardOutput = true,
                    UseShellExecute        = false,
                    CreateNoWindow         = true
                }
            };
            process.Start();
            // Output is read to the end before waiting for exit, so the child cannot block on a
            // full redirected stdout buffer.
            var result = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return result;
        }
        catch { return string.Empty; }
    }

    private static string RunCommand(string fileName, string arguments)
    {
        try
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName               = fileName,
                    Arguments              = arguments,
                    RedirectStandardOutput = true,
                    UseShellExecute        = false,
                    CreateNoWindow         = true
                }
            };
            process.Start();
            var result = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return result;
        }
        catch { return string.Empty; }
    }

    /// <summary>
    /// A missing or unreadable file gives an empty string, the same result the process helpers
    /// return on failure.
    /// </summary>
    private static string ReadFile(string path)
    {
        try { return File.ReadAllText(path).Trim(); }
        catch { return string.Empty; }
    }
}
