/*
 * JSON shape of a license file: the product, its issue time, two hardware values checked against
 * the CPU and disk identifiers, and a Base64 RSA signature over the first four fields.
 */
using System.Text.Json.Serialization;
using Core.Enums;

namespace Core.Models;

public class LicenseFile
{
    [JsonPropertyName("product")]
    public Softwares Product { get; set; } = Softwares.Cassa;
    [JsonPropertyName("issued_at")]
    public string IssuedAt { get; set; } = string.Empty;
    [JsonPropertyName("h1")]
    public string H1 { get; set; } = string.Empty;
    [JsonPropertyName("h2")]
    public string H2 { get; set; } = string.Empty;
    [JsonPropertyName("signature")]
    public string Signature { get; set; } = string.Empty;
}
