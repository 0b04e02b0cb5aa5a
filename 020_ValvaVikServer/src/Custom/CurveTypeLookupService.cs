/*
 * Builds a dictionary from curve-type mnemonic to curve type out of all lookup rows and keeps it
 * in a process-wide memory cache for five minutes, so calls in that window skip the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using ComponentArt.Web.UI;
using DRANEREL.DataAccess.Base;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace ValvaVik.Server.Custom
{
    public class CurveTypeLookupService
    {
        private static readonly MemoryCache CurveTypeMemoryCache = new MemoryCache("CurveTypes");

        public static Dictionary<string, CurveType> GetCurveTypeDictionary()
        {
            Dictionary<string, CurveType> curveTypes = new Dictionary<string, CurveType>();
            if (CurveTypeMemoryCache.Contains("curveTypes"))
            {
                return (Dictionary<string, CurveType>)CurveTypeMemoryCache.Get("curveTypes");
            }

            DranerelRepository<CurveTypeLookup> curveTypeLookupRepository = new DranerelRepository<CurveTypeLookup>();
            // The Where is evaluated lazily while the foreach adds entries, so when two rows share
            // a mnemonic the first one read wins and the later one is skipped instead of throwing
            // on Add.
            foreach (var ctl in curveTypeLookupRepository.FindAll().Where(c => !curveTypes.ContainsKey(c.Mnemonic)))
            {
                curveTypes.Add(ctl.Mnemonic, ctl.CurveType);
            }

            CurveTypeMemoryCache.Add("curveTypes", curveTypes, DateTime.Now.AddMinutes(5));

            return curveTypes;
        }
    }
}
