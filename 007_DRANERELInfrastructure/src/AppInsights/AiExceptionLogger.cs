using System.Web.Http.ExceptionHandling;
using DRANEREL.Infrastructure.Exceptions;
using Microsoft.ApplicationInsights;
using log4net;

namespace DRANEREL.Infrastructure.AppInsights
{
    /// <summary>
    /// Records all unhandle exception in WebApi controllers using ApplicationInsights
    /// Note : Exceptions in try/catch handled from a catch don't count as unhandled ?
    /// </summary>
    public class AiExceptionLogger : ExceptionHandler
    {
        /// <summary>
        /// Entries are logged under GlobalExceptionHandler's logger name, not this class's.
        /// </summary>
        private static readonly ILog Logger = global::log4net.LogManager.GetLogger(typeof(GlobalExceptionHandler));

        public override void Handle(ExceptionHandlerContext context)
        {
            if (context?.Exception != null)
            {
                var exception = context.Exception;
                Logger.Error(exception);
            }

            // The parameterless TelemetryClient uses the active configuration, so the tracked
            // exception passes through the registered initializers.
            if (context?.Exception != null)
                new TelemetryClient().TrackException(context.Exception);

            base.Handle(context);
        }
    }
}
