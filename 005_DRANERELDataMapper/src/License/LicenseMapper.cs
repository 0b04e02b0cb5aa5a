/*
 * Registers both AutoMapper maps for a license. Entity to model pulls the application and holder
 * names and reads the expiration date from LicenseCheckValue. It also asks three helpers for the
 * current user's name and timestamps; each helper takes the first LicenseUsers entry with
 * IsCurrentUser set as that user.
 */
using System;
using System.Linq;

using AutoMapper;
using DRANEREL.DataMapper.Notification;
using DRANEREL.Invoice.Entity;

namespace DRANEREL.DataMapper.License
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class LicenseMapper : BaseMapper<DRANEREL.Licensing.Entity.License, DRANEREL.Rest.Model.License.License>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper
                .CreateMap<DRANEREL.Licensing.Entity.License, DRANEREL.Rest.Model.License.License>()
                .ForMember(li => li.ApplicationName,
                    opt => opt.MapFrom(li => li.Application.Name))
                .ForMember(li => li.CompanyID,
                    opt => opt.MapFrom(li => li.LicenseHolder.CompanyID))
                .ForMember(li => li.CompanyName,
                    opt => opt.MapFrom(li => li.LicenseHolder.Name))
                .ForMember(li => li.CurrentUserName,
                    opt => opt.MapFrom(li => GetCurrentUserName(li)))
                .ForMember(li => li.DateLicenseExpiration,
                    opt => opt.MapFrom(li => Convert.ToDateTime(li.LicenseCheckValue)))
                .ForMember(li => li.DateTimeCheckedOut,
                    opt => opt.MapFrom(li => GetDateTimeCheckedOut(li)))
                .ForMember(li => li.DateTimeCheckIn,
                    opt => opt.MapFrom(li => GetDateTimeCheckIn(li)))
                .ForMember(li => li.LicenseHolderName,
                    opt => opt.MapFrom(li => li.LicenseHolder.Name))
                .ForMember(li => li.LicenseXML,
                    opt => opt.MapFrom(li => li.BaseLicenseXml))
                .IgnoreAllNonExisting();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.License.License, DRANEREL.Licensing.Entity.License>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes()
                .IgnoreAllNonExisting();

            #endregion
        }

        private static string GetCurrentUserName(Licensing.Entity.License li)
        {
            // A license that is neither checked out nor in use yields an empty string. One that
            // is, but has no current user or whose user has no User record, yields null.
            if (!li.IsCheckedOut && !li.IsInUse)
                return string.Empty;
            var lu = li.LicenseUsers.FirstOrDefault(l => l.IsCurrentUser);
            return lu?.User?.UserName;
        }

        private static DateTime? GetDateTimeCheckedOut(Licensing.Entity.License li)
        {
            // Unlike the user name, both dates depend on IsCheckedOut alone. A license that is in
            // use but not checked out therefore gets null dates.
            if (!li.IsCheckedOut)
                return null;
            var lu = li.LicenseUsers.FirstOrDefault(l => l.IsCurrentUser);
            return lu?.CreateDate;
        }

        private static DateTime? GetDateTimeCheckIn(Licensing.Entity.License li)
        {
            if (!li.IsCheckedOut)
                return null;
            var lu = li.LicenseUsers.FirstOrDefault(l => l.IsCurrentUser);
            // The current license user's TimeUsage is what the model receives as DateTimeCheckIn.
            var dt = lu?.TimeUsage;
            return dt;
        }
    }
}
