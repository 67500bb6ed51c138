/*
 * Drives the licence certification class through the calls its windows make: reading the machine's
 * lock code, checking a licence file, activating and revoking. Each test instance starts an
 * EmsServer and points the class's static EmsUrl at it in the constructor. Dispose shuts the
 * server and removes the temporary directory. Because the URL is static, every instance made in a
 * test reaches that test's server.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Talretec;
using Xunit;

namespace Licence.Tests
{
    /// <summary>
    /// The licence tools' jobs, through TalretecSentinelCertification as their windows call it,
    /// against the native stand-in and the refusing entitlement service on 127.0.0.1.
    /// </summary>
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// The same key is passed to every service call in these tests.
        /// </summary>
        private const string ProductKey = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private readonly EmsServer.EmsServer _ems = new EmsServer.EmsServer();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "licence-tests-" + Guid.NewGuid().ToString("N"));

        public LicenceTests()
        {
            // Set before any call that reaches the service, since every instance reads the same
            // static field.
            TalretecSentinelCertification.EmsUrl = _ems.Url;
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _ems.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void LockCode_AfterInit_IsThisMachinesCodeEachTime()
        {
            var certification = new TalretecSentinelCertification();
            // The expected lock selector, read before InitLicense is called.
            Assert.Equal(0x2004, certification.GetLockSelect());

            // The lock code is read after InitLicense. It must be non-empty, stable across calls,
            // and identical from a new instance, so it depends on the machine, not on the
            // instance.
            certification.InitLicense();
            string lockCode = certification.GetLockCode();

            Assert.NotEqual("", lockCode);
            Assert.Equal(lockCode, certification.GetLockCode());
            Assert.Equal(lockCode, new TalretecSentinelCertification().GetLockCode());
        }

        [Fact]
        public void CheckLicense_OnLicenseFile_IsRefusedWithTheStatusNameAndText()
        {
            string licenseFilePath = Path.Combine(_dir, "License");
            File.WriteAllText(licenseFilePath, "not a licence from the vendor");
            var certification = new TalretecSentinelCertification();

            // A file that holds no valid licence yields the invalid-licence status; deathTime is
            // not asserted.
            int status = certification.CheckLicense(licenseFilePath, "DRAMEZA_OFFICE_SDK", "120", "no-net", out int deathTime);

            Assert.Equal((int)TalretecSentinelCertification.sntl_status_codes.SNTL_INVALID_LICENSE, status);
            // The status code looks up a pair of symbolic name and readable text.
            var message = certification.sntl_status_code_dict[status];
            Assert.Equal("SNTL_INVALID_LICENSE", message.Item1);
            Assert.Equal("License string is invalid.", message.Item2);
        }

        [Fact]
        public async Task Activation_AgainstRefusingService_GivesNoLicence()
        {
            var certification = new TalretecSentinelCertification();
            certification.InitLicense();
            int lockSelect = certification.GetLockSelect();
            string lockCode = certification.GetLockCode();

            // The blocking registration surfaces the service's refusal as an HttpRequestException.
            // The async form returns an empty string instead, and the remaining activation count
            // reads 0.
            var refusal = Assert.Throws<HttpRequestException>(() => TalretecSentinelCertification.RegisterLicense(ProductKey, lockCode, lockSelect));
            Assert.Contains("Forbidden", refusal.Message);
            Assert.Equal("", await TalretecSentinelCertification.RegisterLicenseAsync(ProductKey, lockCode, lockSelect));
            Assert.Equal(0, TalretecSentinelCertification.RemainingActivationCount(ProductKey));
        }

        [Fact]
        public void Revocation_IsRefusedLocallyAndByService()
        {
            var certification = new TalretecSentinelCertification();
            certification.InitLicense();

            // The service refuses to create a permission ticket, local revocation throws
            // InvalidOperationException, and the revocation call returns false rather than
            // throwing.
            var refusal = Assert.Throws<HttpRequestException>(() => TalretecSentinelCertification.CreatePermissionTicketAPI(ProductKey, "1"));
            Assert.Contains("Forbidden", refusal.Message);
            Assert.Throws<InvalidOperationException>(() => certification.RevokeLicense(Path.Combine(_dir, "permission"), Path.Combine(_dir, "revocation")));
            Assert.False(TalretecSentinelCertification.RevocationTicketAPI(ProductKey, "1", "ticket"));
        }
    }
}
