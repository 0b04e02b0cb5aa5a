using System;
using System.Web.Mvc;
using Microsoft.ApplicationInsights;

namespace DRANEREL.Infrastructure.AppInsights
{
    /// <summary>
    /// Records all MVC unhandled exceptions using ApplicationInsights
    /// Note : Exceptions in try/catch handled from a catch don't count as unhandled ?
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class AiHandleErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            // Tracked only when custom errors are on. That is the case in which
            // HandleErrorAttribute handles the exception and stops it propagating further.
            if (filterContext?.HttpContext != null && filterContext.Exception != null &&
                filterContext.HttpContext.IsCustomErrorEnabled)
            {
                new TelemetryClient().TrackException(filterContext.Exception);
            }

            base.OnException(filterContext);
        }
    }
}
