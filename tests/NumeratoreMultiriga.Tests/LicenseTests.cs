/*
 * Tests licence refusal against the real licence path. Any existing licence file is backed up and
 * restored afterwards.
 */
using Core.Enums;
using Core.Services;
using UI.Shared.ViewModels;

namespace NumeratoreMultiriga.Tests;

public class LicenseTests
{
    [Fact]
    public void Text_that_is_no_licence_is_refused_and_a_missing_file_is_reported()
    {
        var path = PathService.GetLicensePath(Softwares.NumeratoreMultiriga);
        var existing = File.Exists(path) ? File.ReadAllBytes(path) : null;
        try
        {
            // The licence file is deleted so the validator has to report FileNotFound.
            File.Delete(path);
            Assert.Equal(LicenseStatus.FileNotFound, new LicenseValidator().Validate(Softwares.NumeratoreMultiriga));

            var vm = new LicenseViewModel { Product = Softwares.NumeratoreMultiriga, LicenseText = "abc" };
            var succeeded = false;
            vm.ActivationSucceeded += (_, _) => succeeded = true;
            // Activate writes "abc" as the licence file, so the status is no longer FileNotFound.
            // The test only asserts that activation is refused with some message.
            vm.ActivateCommand.Execute(null);

            Assert.False(succeeded);
            Assert.NotEmpty(vm.ErrorMessage);
        }
        finally
        {
            // Restores the file as it was: deleted if none existed before, otherwise written back
            // byte for byte.
            if (existing is null) File.Delete(path);
            else File.WriteAllBytes(path, existing);
        }
    }
}
