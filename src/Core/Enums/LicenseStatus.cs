/*
 * Outcomes a license check can report: valid, or one failure reason.
 */
namespace Core.Enums;

public enum LicenseStatus
{
    Valid,
    FileNotFound,
    InvalidSignature,
    HardwareMismatch,
    SoftwareMismatch
}
