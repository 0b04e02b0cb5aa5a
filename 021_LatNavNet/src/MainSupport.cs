/*
 * Handles user login and session setup. CheckUserPasswordAsync first fills the PublicDef logon ID,
 * password and basic-auth token. When the client license is checked out, it checks the password
 * against a locally cached salted hash. Otherwise it calls the server's current-user endpoint
 * through GetUserInfoAsync and, on success, caches a fresh salt and hash that the checked-out
 * branch reads later. The token it stores is what ProcessClientCommands sends when fetching
 * pending commands for a well. The class also opens the assigned-wells window and rejects users
 * holding a specific role.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using log4net;
using DRANEREL.Application.Well.Service;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.UserSetting;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Infrastructure;
using DRANEREL.Rest.Model;
using DRANEREL.Application.Well.Service;
using DRANEREL.Application.Rest;
using DRANEREL.DataMapper;
using DRANEREL.Infrastructure;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Application.Well;
using DRANEREL.Application.Well.Service;
using DRANEREL.Rest.Model;
using DRANEREL.Rest.Model.Notification;
using DRANEREL.Rest.Model.User;
using DRANEREL.Transfer.Entity;
using LatNavNet.Properties;
using Newtonsoft.Json;
using C1.Win.C1TrueDBGrid;
using C1.Win.C1Input.Localization;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Rest.Model.Notification;
using DRANEREL.Well.Entity;


namespace LatNavNet
{
    internal class MainSupport
    {
        /// <summary>
        /// One logger shared by every static method in the class; failures are logged here instead
        /// of being rethrown.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MainSupport));

        public static void CheckAssignedWells()
        {
            // Reuses an already open assigned-wells window if one exists, so repeated calls bring
            // up the same form instead of stacking copies.
            var frm = System.Windows.Forms.Application.OpenForms.Cast<Form>().OfType<frmAssignedWells>().FirstOrDefault() ??
                      new frmAssignedWells();

            modMain.FrmMainForm.ShowForm(frm);
        }

        /// <summary>
        /// Returns the login form's Ok flag, read after the form is closed. When exitOnFailure is
        /// true and Ok is false, the process ends with exit code 0 before the welcome text is set.
        /// </summary>
        public static bool UserLogIn(bool exitOnFailure = true)
        {
            var loginForm = new frmLogin();
            modMain.FrmMainForm.ShowForm(loginForm, true);

            // Both conditions are evaluated; the exit happens only when login failed and the
            // caller asked to exit on failure.
            if (!loginForm.Ok & exitOnFailure)
            {
                System.Environment.Exit(0);
            }

            modMain.FrmMainForm.SetSbText("Welcome " + PublicDef.gUserName);

            loginForm.Close();

            return loginForm.Ok;
        }

        /// <summary>
        /// Returns immediately when PublicDef.IsOnline is false. Otherwise it fetches commands for
        /// the single well using the stored basic-auth token and shows them in frmProcessCommands.
        /// It reloads memory and redraws charts only if at least one chart window is open. Any
        /// exception is logged and swallowed.
        /// </summary>
        public static void ProcessClientCommands(Guid wellId)
        {
            if (!PublicDef.IsOnline)
            {
                return;
            }

            using (var loader = new RestData(PublicDef.BasicAuthToken))
            {
                try
                {
                    var commands = new List<ClientCommand>();

                    // The query runs inside Task.Run, so its continuation does not need the UI
                    // thread and Wait can finish on it. The list is filled before Wait returns.
                    Task.Run(async () => commands.AddRange(await loader.GetByQueryAsync<ClientCommand>("api/v1/clientcommands?wellIDs={0}", new List<Guid>() { wellId }))).Wait();

                    // With no pending commands, neither the dialog nor the chart refresh happens.
                    if (!commands.Any()) return;

                    var form = new frmProcessCommands { Commands = commands };
                    form.ShowDialog();

                    // After the dialog closes, memory is reinitialised for
                    // PublicDef.gLateralNumber and charts are redrawn only when chart windows
                    // exist to show the changes.
                    if (!modMain.FrmChartsDisplayList.Any()) return;

                    if(modMain.MemoryManager != null)
                        modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
                    
                    modMain.FrmMainForm?.CallUpdateCharts(false);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Prepends the decoded salt bytes to the UTF-16 bytes of the password, hashes the result
        /// with SHA1 and returns it as Base64. Example: a 64-byte salt and "ab" (4 bytes) give a
        /// 68-byte input, a 20-byte hash and a 28-character string. It returns an empty string if
        /// the algorithm cannot be created. saltBase64 must be valid Base64, or the decode throws.
        /// </summary>
        private static string EncodePassword(string pass, string saltBase64)
        {
            var unicode =
                System.Text.Encoding.Unicode.GetBytes(pass);

            var salt =
                Convert.FromBase64String(saltBase64);

            var src = new byte[salt.Length + unicode.Length];

            // The order is salt first, then password. The saving and checking branches both call
            // this method, so their hashes match only because they share this order.
            Buffer.BlockCopy(salt, 0, src, 0, salt.Length);
            Buffer.BlockCopy(unicode, 0, src, salt.Length, unicode.Length);

            var alg = HashAlgorithm.Create("SHA1");

            return alg == null ? "" : Convert.ToBase64String(alg.ComputeHash(src));
        }

        /// <summary>
        /// Loads the logon ID, password and basic-auth token into PublicDef before any check, and
        /// clears them again on an invalid login. It returns the user's info on success and null on
        /// any failure, after showing a message. The checked-out branch never contacts the server.
        /// The online branch handles a forced password reset by calling itself again with the new
        /// password.
        /// </summary>
        public static async Task<UserInfo> CheckUserPasswordAsync(string pUserName, string pPassword)
        {
            PublicDef.gUserLogonID = pUserName;

            PublicDef.UserPassword.Clear();

            foreach (var c in pPassword)
            {
                PublicDef.UserPassword.AppendChar(c);
            }

            // The token is Base64 of "user:password" in ASCII; for example, "bob:pw" becomes
            // "Ym9iOnB3".
            var plainTextBytes = Encoding.ASCII.GetBytes(string.Format("{0}:{1}", pUserName, pPassword));

            // BasicAuthToken and UserPassword are readonly SecureStrings, so they are cleared and
            // refilled in place rather than replaced.
            PublicDef.BasicAuthToken.Clear();
            foreach (var c in Convert.ToBase64String(plainTextBytes))
            {
                PublicDef.BasicAuthToken.AppendChar(c);
            }

            var isCheckedOut = PublicDef.ClientLicense.IsCheckedOut;

            try
            {
                if (isCheckedOut)
                {
                    var service = new UserSettingService();
                    // Finds the cached record that the online branch saves under UseServerUrl for
                    // this server URL and logon name. Its UserID then keys the password, salt,
                    // name and company lookups below.
                    var userSetting = service.GetUserSettingByValue(UserSettingKey.UseServerUrl, RestClientService.WDMSUrl, pUserName);

                    var pass = service.GetUserSetting(userSetting.UserID, UserSettingKey.UserPassword, "");

                    var storedSalt = service.GetUserSetting(userSetting.UserID, UserSettingKey.SecurityToken,"");

                    // The entered password is rehashed with the stored salt; only an exact string
                    // match with the stored hash counts as a valid login.
                    var hashedPassword = EncodePassword(pPassword, storedSalt);

                    if (hashedPassword != pass)
                    {
                        PublicDef.gUserLogonID = "";

                        PublicDef.UserPassword.Clear();

                        PublicDef.BasicAuthToken.Clear();

                        MessageBox.Show(@"Invalid login.

Please try again.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return null;
                    }

                    PublicDef.gUserName = service.GetUserSetting(userSetting.UserID, UserSettingKey.FullUserName,"");
                    PublicDef.gUserLogonID = userSetting.Value;
                    PublicDef.gUserID = userSetting.UserID;
                    PublicDef.gUserCompanyID = new Guid(service.GetUserSetting(userSetting.UserID, UserSettingKey.UserCompanyID, ""));

                    // The cached path returns an empty role list, so SetUserLevel always accepts a
                    // user who logs in this way.
                    return new UserInfo
                    {
                        EmailAddress = userSetting.Value,
                        Roles = new string[0],
                        CompanyID = PublicDef.gUserCompanyID,
                        UserID = PublicDef.gUserID
                    };

                }

                var response = await GetUserInfoAsync(pUserName, pPassword);

                var info = response.Item1;

                // A null user info means the server rejected the request or could not be reached;
                // the status code picks the message shown.
                if (info == null)
                {
                    PublicDef.gUserLogonID = "";

                    PublicDef.UserPassword.Clear();

                    PublicDef.BasicAuthToken.Clear();

                    var message = "";
                    var icon = MessageBoxIcon.Hand;
                    switch (response.Item2)
                    {
                        // GetUserInfoAsync also reports NotFound when an exception occurs, so
                        // connection failures end up here with the network message.
                        case HttpStatusCode.NotFound:
                            message = "A network error occurred.  Please check internet connection and try again.";
                            icon = MessageBoxIcon.Hand;
                            break;
                        case HttpStatusCode.Unauthorized:
                            message = "Invalid user name or password.  Please try again.";
                            icon = MessageBoxIcon.Asterisk;
                            break;
                        case HttpStatusCode.Forbidden:
                            message = "Invalid user name or password.  Please try again.";
                            icon = MessageBoxIcon.Asterisk;
                            break;
                        default:
                            message = "An error occurred.  Please try again.";
                            icon = MessageBoxIcon.Hand;
                            break;
                    }

                    MessageBox.Show($"{message}", Application.ProductName, MessageBoxButtons.OK, icon);

                    return null;
                }

                // The login form's TopMost is turned off so the reset dialog can appear above it.
                // The new password is then checked against the server from the start.
                if (info.ResetPassword)
                {
                    if (Application.OpenForms["frmLogin"] != null)
                        Application.OpenForms["frmLogin"].TopMost = false;

                    var reset = new frmResetPassword(pPassword);

                    modMain.FrmMainForm.ShowForm(reset, true);

                    var newPassword = reset.NewPassword;

                    return await CheckUserPasswordAsync(pUserName, newPassword);

                }

                PublicDef.gUserName = info.FirstName + " " + info.LastName;
                PublicDef.gUserID = info.UserID;
                PublicDef.gUserCompanyID = info.CompanyID;

                var userSettingService = new UserSettingService();
                var userSettingArray = userSettingService.GetUserSettings(PublicDef.gUserID).ToList();

                // Each successful online login creates a new random 64-byte salt and rehashes the
                // password. This replaces the cached values the checked-out branch compares
                // against.
                var rnd = RandomNumberGenerator.Create();

                var saltBuffer = new byte[64];

                rnd.GetBytes(saltBuffer);

                var salt = Convert.ToBase64String(saltBuffer);

                var hashed = EncodePassword(pPassword, salt);

                // Saves the record the checked-out branch looks up, followed by the salt, hash,
                // full name and company ID keyed by the same user ID.
                userSettingService.SaveUserSetting(userSettingArray, PublicDef.gUserID, UserSettingKey.UseServerUrl, RestClientService.WDMSUrl, PublicDef.gUserLogonID, true);
                userSettingService.SaveUserSetting(userSettingArray, PublicDef.gUserID, UserSettingKey.SecurityToken, salt, false);
                userSettingService.SaveUserSetting(userSettingArray, PublicDef.gUserID, UserSettingKey.UserPassword, hashed, false);
                userSettingService.SaveUserSetting(userSettingArray, PublicDef.gUserID, UserSettingKey.FullUserName, info.FirstName + " " + info.LastName, false);
                userSettingService.SaveUserSetting(userSettingArray, PublicDef.gUserID, UserSettingKey.UserCompanyID, info.CompanyID.ToString(), false);

                return info;

            }
            catch (Exception e)
            {
                Logger.Error(e);
                MessageBox.Show("An unexpected error occurred while trying to communicate to the server to verify your login. Please check your internet connection.");
                return null;
            }
        }

        /// <summary>
        /// Returns false after a message if the roles include "WDMSOnly", and true otherwise. Roles
        /// must not be null, since the List constructor throws on a null source.
        /// </summary>
        public static bool SetUserLevel(UserInfo userInfo)
        {
            var roles = new List<string>(userInfo.Roles);

            if (roles.Contains("WDMSOnly"))
            {
                MessageBox.Show(@"Your user ID cannot be used to access the LatNavNet client application.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pairs the server's user info with the HTTP status. A non-success response gives a null
        /// user with the actual status and logs a warning unless the status is 401. Any exception
        /// gives a null user with NotFound.
        /// </summary>
        private static async Task<Tuple<UserInfo, HttpStatusCode>> GetUserInfoAsync(string userName, string password)
        {
            try
            {
                using (var client = new RestClientService().GetHttpClient(userName, password))
                {
                    var response = await client.GetAsync("api/v1/users/current/info");

                    if (!response.IsSuccessStatusCode)
                    {
                        if (response.StatusCode != HttpStatusCode.Unauthorized)
                            Logger.WarnFormat("GetUserInfo returned status {0}", response.StatusCode);

                        return new Tuple<UserInfo, HttpStatusCode>(null, response.StatusCode);
                    }

                    return new Tuple<UserInfo, HttpStatusCode>(await response.Content.ReadAsAsync<UserInfo>(), response.StatusCode);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new Tuple<UserInfo, HttpStatusCode>(null, HttpStatusCode.NotFound);
            }
        }
    }
}
