/*
 * Process-wide state shared by forms and helpers: the current well, lateral and user identity, the
 * license objects, the last dip, and the password and auth-token SecureStrings that login fills.
 */
using System;
using System.Security;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Transfer.Entity;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    public static class PublicDef
    {
        public const string CAPTIONSTR = "LatNavNET";
        public static Guid gLateralNumber;
        public static Guid gWellID;
        public static Guid gUserID;
        public static Guid gUserCompanyID;
        public static DRANEREL.Licensing.Entity.ClientLicense ClientLicense;
        public static LicenseHelper licenseHelper;
        public static LastDip goLastDip;
        private static DataState _dataState;
        public static DataState DataState
        {
            get
            {
                // DataState is loaded for gLateralNumber on first read and then cached. Setting it
                // to null makes the next read reload it, using whatever lateral is current then.
                return _dataState ?? (_dataState = new DataStateService().GetDataState(gLateralNumber));
            }
            set { _dataState = value; }
        }
        public static string gUserLogonID = string.Empty;
        public static string gUserName = string.Empty;
        public static bool IsOnline = true;
        public static bool CheckForOnline = true;
        /// <summary>
        /// Both SecureStrings are readonly references, so callers clear and refill them rather than
        /// assigning new ones.
        /// </summary>
        public static readonly SecureString UserPassword = new SecureString();
        public static readonly SecureString BasicAuthToken = new SecureString();
        public static bool UseNewDip = false;
    }
}
