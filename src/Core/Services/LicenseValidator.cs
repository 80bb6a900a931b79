/*
 * Checks a product's license file in a fixed order (existence, signature, hardware, then product)
 * and returns the first failing LicenseStatus. The file is parsed once for the signature and
 * hardware checks, while the product check reads and parses it again from disk. Any exception
 * during validation, including malformed JSON, is reported as InvalidSignature.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;
using Core.Enums;
using Core.Helpers;
using Core.Models;

namespace Core.Services;

public class LicenseValidator
{
    private const string PublicKey = """
        -----BEGIN PUBLIC KEY-----
        MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCDbYQX4ShgVJMXdRo8+KxI9kpj
        /GairBN2hyUUcnOL9b958tnVfp6o14hiUK9KPG3+ve9FfHhzwB+rf1NoYjQ69rME
        3SlhidOp3wYMR5ZJjzMJQqyjCaHMjXtr2yEkrGLPRvUc7bt1D739Kn4sVCKcUO6W
        lCbhDktWQ1GU8of8vwIDAQAB
        -----END PUBLIC KEY-----
        """;

    public LicenseStatus Validate(Softwares software)
    {
        try
        {
            var licensePath = PathService.GetLicensePath(software);

            if (!File.Exists(licensePath))
                return LicenseStatus.FileNotFound;

            var json    = File.ReadAllText(licensePath);
            var license = JsonSerializer.Deserialize<LicenseFile>(json);

            // A JSON literal null deserializes to null and is reported as a bad signature.
            if (license is null)
                return LicenseStatus.InvalidSignature;

            if (!VerifySignature(license))
                return LicenseStatus.InvalidSignature;

            // Hardware is compared only after the signature passes, so H1 and H2 here are the
            // signed values.
            if (!IsHardwareMatch(software, license))
                return LicenseStatus.HardwareMismatch;

            if (!IsSoftwareMatch(software))
                return LicenseStatus.SoftwareMismatch;

            return LicenseStatus.Valid;
        }
        catch
        {
            return LicenseStatus.InvalidSignature;
        }
    }

    private static bool IsHardwareMatch(Softwares software, LicenseFile? license = null)
    {
        try
        {
            // Validate passes in the license it already loaded; the file is read here only when no
            // license is given.
            license ??= JsonSerializer.Deserialize<LicenseFile>(
                File.ReadAllText(PathService.GetLicensePath(software)));
            if (license is null) return false;

            var currentCpuId  = HardwareFingerprint.GetCpuId();
            var currentDiskId = HardwareFingerprint.GetDiskId();

            // Vale se CPU O Disco corrispondono (non tutti e due)
            return license.H1 == currentCpuId || license.H2 == currentDiskId;
        }
        catch
        {
            return false;
        }
    }

    private static bool IsSoftwareMatch(Softwares software)
    {
        try
        {
            var license = JsonSerializer.Deserialize<LicenseFile>(
                File.ReadAllText(PathService.GetLicensePath(software)));
            return license?.Product == software;
        }
        catch
        {
            return false;
        }
    }

    private static bool VerifySignature(LicenseFile license)
    {
        try
        {
            var rsa = RSA.Create();
            rsa.ImportFromPem(PublicKey);

            // Fields are joined with no separator and Product appears as its enum name, e.g.
            // "Cassa" followed by the issue string, H1 and H2; the signer must sign exactly this
            // UTF-8 string.
            var dataToVerify = $"{license.Product}{license.IssuedAt}{license.H1}{license.H2}";
            var dataBytes    = System.Text.Encoding.UTF8.GetBytes(dataToVerify);
            // A signature that is not valid Base64 throws here and is caught as a failed
            // verification.
            var signature    = Convert.FromBase64String(license.Signature);

            return rsa.VerifyData(dataBytes, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
        catch
        {
            return false;
        }
    }
}
