using System;
using System.Net.Http;
using System.Threading.Tasks;
using DeployLX.Licensing.v5;
using DRANEREL.Application.Rest;
using DRANEREL.Licensing.DataAccess;
using DRANEREL.Licensing.Entity;
using DRANEREL.Rest.Model.License;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// The licence seat of this client. Seats are taken from and given back to the WDMS server; the
    /// local ClientLicenses table keeps the seat in use and a checked-out (offline) licence.
    /// </summary>
    public class LicenseHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LicenseHelper));

        private readonly LicensingRepository<ClientLicense> _repository = new LicensingRepository<ClientLicense>();

        /// <summary>
        /// Drops the local licences whose expiration date has passed and loads the checked-out one.
        /// Without one, PublicDef.ClientLicense is an empty licence (not checked out, no seat).
        /// </summary>
        public void CleanLicensesAndLoadCheckOutLicense()
        {
            var now = DateTime.Now;
            _repository.DeleteAllByPredicate(cl => cl.ClientLicenseExpirationDate != null && cl.ClientLicenseExpirationDate < now);

            PublicDef.ClientLicense = _repository.FindByPredicate(cl => cl.IsCheckedOut && !cl.Deleted) ?? new ClientLicense();
        }

        /// <summary>
        /// Asks the server for a seat for this user and machine. True when the server grants one;
        /// the seat is then kept locally and becomes PublicDef.ClientLicense.
        /// </summary>
        public async Task<bool> GetLicenseAsync()
        {
            var request = new LicenseSeat
            {
                IsInUse = true,
                CompanyID = PublicDef.gUserCompanyID,
                UserLogin = PublicDef.gUserLogonID,
                MachineProfileHash = MachineProfile.Profile.Hash
            };

            try
            {
                LicenseSeat seat;
                using (var client = new RestClientService().GetHttpClient(PublicDef.BasicAuthToken))
                {
                    var response = await client.PostAsJsonAsync("api/v1/licenseseats", request);
                    if (!response.IsSuccessStatusCode)
                    {
                        var refusal = await response.Content.ReadAsStringAsync();
                        Logger.WarnFormat("The server refused a licence seat ({0}): {1}", response.StatusCode, refusal);
                        return false;
                    }
                    seat = await response.Content.ReadAsAsync<LicenseSeat>();
                }

                if (seat?.LicenseID == null)
                {
                    Logger.WarnFormat("The server granted no licence seat: {0}", seat?.Message);
                    return false;
                }

                var license = new LicensingFactory<ClientLicense>().Create();
                license.LicenseID = seat.LicenseID.Value;
                license.LicenseTypeID = seat.LicenseLimitTypeID ?? Guid.Empty;
                license.SerialNumber = seat.SerialNumber;
                license.LicenseXML = seat.LicenseXML;
                license.UserID = PublicDef.gUserID;
                license.IsActive = true;
                _repository.Save(license);

                PublicDef.ClientLicense = license;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn("No licence seat could be taken.", ex);
                return false;
            }
        }

        /// <summary>
        /// Gives the seat of PublicDef.ClientLicense back to the server. A refusal throws
        /// RestDataException.
        /// </summary>
        public async Task ReleaseLicenseSeatAsync()
        {
            var seat = new LicenseSeat
            {
                IsInUse = false,
                LicenseID = PublicDef.ClientLicense.LicenseID,
                SerialNumber = PublicDef.ClientLicense.SerialNumber,
                UserLogin = PublicDef.gUserLogonID,
                MachineProfileHash = MachineProfile.Profile.Hash
            };

            using (var rest = new RestData(PublicDef.BasicAuthToken))
            {
                await rest.PutAsync("api/v1/licenseseats/{0}", seat, PublicDef.ClientLicense.LicenseID);
            }
        }
    }
}
