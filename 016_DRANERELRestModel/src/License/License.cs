/*
 * Data shapes for licensing: a full License record, a check-out request, lookups for licensed
 * applications and limit types, the state of each user against a license, and a LicenseSeat
 * result. LicenseCheckOut and LicenseSeat both carry LicenseID, UserLogin and MachineProfileHash.
 * License and LicenseSeat share SerialNumber, LicenseXML, LicenseLimitTypeID and company fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;
namespace DRANEREL.Rest.Model.License { 
    public class License 
    {
        /// <summary>
        /// All IDs on License are nullable, so a record can be sent with any key left null. The
        /// LicenseID on LicenseCheckOut must hold a value.
        /// </summary>
        public Guid? LicenseID { get; set; }
        public Guid? ApplicationID { get; set; }
        public Guid? CompanyID { get; set; }
        public Guid? LicenseHolderID { get; set; }
        public Guid? LicenseLimitTypeID { get; set; }
        public string SerialNumber { get; set; }
        public string ApplicationName { get; set; }
        public string CompanyName { get; set; }
        public string CurrentUserName { get; set; }
        public string LicenseHolderName { get; set; }
        /// <summary>
        /// Only License's three nullable dates and its CreateDate use UTCDateTimeConverter. The
        /// DateTime fields on LicenseCheckOut and LicenseUser use the serializer's default date
        /// handling.
        /// </summary>
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? DateTimeCheckedOut { get; set; }
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? DateLicenseExpiration { get; set; }
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? DateTimeCheckIn { get; set; }
        public bool IsCheckedOut { get; set; }
        public bool IsInUse { get; set; }
        /// <summary>
        /// Nullable, so an absent value differs from an explicit false.
        /// </summary>
        public bool? Deactivate { get; set; }
        public string LicenseXML { get; set; }
        public bool IsValid { get; set; }
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime CreateDate { get; set; }
    }

    public class LicenseCheckOut
    {
        public Guid LicenseID { get; set; }
        public bool IsCheckedOut { get; set; }
        public DateTime? CheckInDate { get; set; }
        public string UserLogin { get; set; }
        public string MachineProfileHash { get; set; }

    }
    public class LicensedApplication
    {
        public Guid LicensedApplicationID { get; set; }
        public string ApplicationName { get; set; }

    }
    public class LicenseLimitType
    {
        public Guid LicenseLimitTypeID { get; set; }
        public string Name { get; set; }

    }
    /// <summary>
    /// One user's state against one license, linked back through LicenseID.
    /// </summary>
    public class LicenseUser
    {
        public Guid LicenseUserID { get; set; }
        public Guid LicenseID { get; set; }
        public string UserName { get; set; }
        public bool IsCurrentUser { get; set; }
        public bool IsInUse { get; set; }
        public bool IsCheckedOut { get; set; }
        public DateTime? CheckedOutDate { get; set; }
        public DateTime LastUpdate { get; set; }
        public double Age { get; set; }
    }
    /// <summary>
    /// LicenseID and CompanyID are nullable here, so a seat result can leave them unset.
    /// </summary>
    public class LicenseSeat
    {
        public Guid? LicenseID { get; set; }
        public string SerialNumber { get; set; }
        public string LicenseXML { get; set; }
        public Guid? LicenseLimitTypeID { get; set; }
        public bool IsInUse { get; set; }
        public Guid? CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string UserLogin { get; set; }
        public string MachineProfileHash { get; set; }
        public string Message { get; set; }
    }

}
