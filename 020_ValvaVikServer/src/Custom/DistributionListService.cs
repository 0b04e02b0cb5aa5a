/*
 * Reads and saves distribution lists through their repositories. A list's contacts are read
 * through its link rows. Saving marks the list and every link row as modified so the repository
 * writes them all, optionally inside a transaction the caller already holds.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using General.Utilities;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Messaging.Entity;
using DRANEREL.Organization.Entity;
using log4net;

namespace ValvaVik.Server.Custom
{
    public class DistributionListService
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DistributionList));

        public static ICollection<Contact> GetContactCollection(Guid distributionListID)
        {
            DranerelRepository<DistributionListContact> dlcRepository = new DranerelRepository<DistributionListContact>();
            // ToList runs the query while the session is still open; returning the bare query
            // would defer execution until after the using block disposes the session.
            using (IEntitySession innerContext = dlcRepository.CreateEntitySession(false))
            {
                return
                    dlcRepository.QueryAll(innerContext).Where(dlc => dlc.DistributionListID == distributionListID).Select(dlc=> dlc.Contact).ToList();
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the save fails, after logging the exception, so
        /// callers must check the result.
        /// </summary>
        public static bool DeepSave(DistributionList list, DbContextTransaction transaction = null)
        {
            try
            {
                list.ChangeState = ChangeState.Modified;
                foreach (var item in list.DistributionListContacts)
                {
                    item.ChangeState = ChangeState.Modified;
                }
                DranerelRepository<DistributionList> dlRepository = new DranerelRepository<DistributionList>();
                dlRepository.DbContextTransaction = transaction;
                dlRepository.Save(list);

                return true;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return false;
            }
        }
    }
}
