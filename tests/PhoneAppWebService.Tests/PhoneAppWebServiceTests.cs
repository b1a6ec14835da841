using System;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;
using Client = PhoneAppWebService.PhoneAppWebService;

namespace PhoneAppWebService.Tests {
    // Each call through the real client against the measuring service replacement that ServiceFixture starts
    public class PhoneAppWebServiceTests : IClassFixture<ServiceFixture> {
        private const string Serial = "BDX1-000030";
        /// <summary>
        /// xUnit creates the class fixture before this instance, so the Client is built after
        /// MEASURING_SERVICE_URL points at the service.
        /// </summary>
        private readonly Client client = new Client();

        private static string NewEmail() {
            // All tests here share one service and data file, so every user needs a unique e-mail.
            return Guid.NewGuid().ToString("N") + "@example.com";
        }
        private static int Status(JObject reply) {
            // A status of 1 means success and 0 means refused.
            return (int)reply["status"];
        }
        private int Register(string email, string password) {
            Assert.Equal(1, Status(client.RegisterUser(email, "Ann", "", "", "GB", "en-GB", password, "Android")));
            return (int)client.LoginUser(email, password)["result"]["user"]["id"];
        }

        [Fact]
        public void RegisterThenLogIn() {
            string email = NewEmail();
            Assert.Equal(1, Status(client.RegisterUser(email, "Ann", "", "", "GB", "en-GB", "secret1", "Android")));
            // An upper-cased e-mail still logs in, so the service compares e-mails without regard
            // to case.
            JObject login = client.LoginUser(email.ToUpperInvariant(), "secret1");
            Assert.Equal(1, Status(login));
            JToken user = login["result"]["user"];
            Assert.True((bool)user["is_verified"]);
            Assert.Equal("Ann", (string)user["name"]);
            Assert.False(login["result"]["modules"].HasValues);

            Assert.Equal(1, Status(client.UpdateUserDetail((int)user["id"], email, "secret2", "GB", "en-GB", "Anna")));
            // After the update the old password is refused.
            Assert.Equal(0, Status(client.LoginUser(email, "secret1")));
            Assert.Equal("Anna", (string)client.LoginUser(email, "secret2")["result"]["user"]["name"]);
        }

        [Fact]
        public void WrongPasswordOrUnknownEmailIsRefused() {
            string email = NewEmail();
            Register(email, "secret1");
            Assert.Equal(0, Status(client.LoginUser(email, "secret2")));
            Assert.Equal(0, Status(client.LoginUser(NewEmail(), "secret1")));
            // Reset and resend are refused for an e-mail that was never registered.
            Assert.Equal(0, Status(client.ResetPassword(NewEmail())));
            Assert.Equal(0, Status(client.ResendVerification(NewEmail())));
        }

        [Fact]
        public void ResetPasswordReplacesIt() {
            string email = NewEmail();
            Register(email, "secret1");
            Assert.Equal(1, Status(client.ResetPassword(email)));
            // A reset replaces the password, so the old one no longer logs in.
            Assert.Equal(0, Status(client.LoginUser(email, "secret1")));
        }

        [Fact]
        public void DuplicateRegistrationIsRefused() {
            string email = NewEmail();
            Register(email, "secret1");
            JObject reply = client.RegisterUser(email, "Bob", "", "", "GB", "en-GB", "other", "Android");
            Assert.Equal(0, Status(reply));
            Assert.Equal("E-mail already registered", (string)reply["warning"]);
            // The refused duplicate left the first registration and its password in place.
            Assert.Equal(1, Status(client.LoginUser(email, "secret1")));
        }

        [Fact]
        public void CheckUseAndDeregisterAModule() {
            string email = NewEmail();
            int owner = Register(email, "secret1");
            int other = Register(NewEmail(), "secret1");
            Assert.Equal(1, Status(client.RegisterModuleForUser(owner, Serial, "modpw1", "Bravodex 030")));
            // A serial already held by one user cannot be registered by another.
            Assert.Equal(0, Status(client.RegisterModuleForUser(other, Serial, "modpw9", "Mine")));
            Assert.Equal(Serial, (string)client.LoginUser(email, "secret1")["result"]["modules"][0]["serial_no"]);

            JObject check = client.CheckModule(Serial, owner);
            Assert.Equal("", (string)check["warning"]);
            Assert.Equal(30, (int)check["result"]["id"]);
            Assert.False((bool)check["result"]["is_blocked"]);
            // The check warns a non-holder, while the holder gets an empty warning.
            Assert.Equal("Module connected to a User", (string)client.CheckModule(Serial, other)["warning"]);

            // Authentication goes by password, not by holder: another user with the right password
            // gets 1.
            Assert.Equal(1, Status(client.AuthenticateModule(Serial, "modpw1", other)));
            Assert.Equal(0, Status(client.AuthenticateModule(Serial, "wrong", other)));
            // Only the holder can reset the module password, and afterwards the old one fails.
            Assert.Equal(0, Status(client.ResetModulePassword(other, Serial, "modpw9")));
            Assert.Equal(1, Status(client.ResetModulePassword(owner, Serial, "modpw2")));
            Assert.Equal(0, Status(client.AuthenticateModule(Serial, "modpw1", other)));

            Assert.True(client.GetCalibrationForModule(Serial, "C8:4F:1A:30:00:30", owner)["result"]["calibration"].HasValues);
            // Calibration is returned only when the MAC matches the module's.
            Assert.Equal(0, Status(client.GetCalibrationForModule(Serial, "00:00:00:00:00:00", owner)));

            // Only the holder can deregister the module.
            Assert.Equal(0, Status(client.DeRegisterModuleForUser(other, Serial)));
            Assert.Equal(1, Status(client.DeRegisterModuleForUser(owner, Serial)));
            // Once deregistered, the module no longer warns other users.
            Assert.Equal("", (string)client.CheckModule(Serial, other)["warning"]);
        }

        [Fact]
        public void BlockedOrUnknownModuleFailsTheCheck() {
            int user = Register(NewEmail(), "secret1");
            // The seed has BDX1-000033 as a blocked module.
            JObject check = client.CheckModule("BDX1-000033", user);
            Assert.True((bool)check["result"]["is_blocked"]);
            Assert.NotEmpty((string)check["result"]["blocked_message"]);
            // A blocked module fails authentication and cannot be registered.
            Assert.Equal(0, Status(client.AuthenticateModule("BDX1-000033", "Rb6yMc2u", user)));
            Assert.Equal(0, Status(client.RegisterModuleForUser(user, "BDX1-000033", "pw", "Mine")));
            // An unknown serial gives a warning.
            Assert.NotEmpty((string)client.CheckModule("BDX1-999999", user)["warning"]);
        }

        [Fact]
        public void FeaturesAndFreeTrialAreRefused() {
            int user = Register(NewEmail(), "secret1");
            Assert.NotEqual(1, (int)client.RequestFreeTrial(user, "3d_points", 30)["result"]);
            Assert.Empty(client.GetUserFeatures(user)["result"]);
            Assert.Empty(client.GetModuleFeatures(30)["result"]);
        }

        [Fact]
        public void CallWhileServerIsDownReturnsNull() {
            // Binding to port 0 finds a free port, which is released at once so that nothing
            // listens on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = Environment.GetEnvironmentVariable("MEASURING_SERVICE_URL");
            Environment.SetEnvironmentVariable("MEASURING_SERVICE_URL", "http://127.0.0.1:" + port);
            Client down;
            try {
                // The Client takes the URL when it is built. The variable is restored in finally
                // so that the other tests keep the fixture's service.
                down = new Client();
            } finally {
                Environment.SetEnvironmentVariable("MEASURING_SERVICE_URL", url);
            }
            // When the server cannot be reached, calls return null rather than throw.
            Assert.Null(down.LoginUser(NewEmail(), "secret1"));
            Assert.Null(down.CheckModule(Serial, 1));
        }
    }
}
