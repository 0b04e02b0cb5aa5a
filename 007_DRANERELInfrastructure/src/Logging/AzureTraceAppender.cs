/*
 * A log4net trace appender that routes each event to the Trace method matching its severity.
 */
using System.Diagnostics;
using log4net.Appender;
using log4net.Core;

namespace DRANEREL.Infrastructure.Logging
{
	public class AzureTraceAppender : TraceAppender
	{
		protected override void Append(LoggingEvent loggingEvent)
		{
			var level = loggingEvent.Level;
			var message = RenderLoggingEvent(loggingEvent);

			if( level >= Level.Error )
			{
				Trace.TraceError(message);
			}
			else if( level >= Level.Warn )
			{
				Trace.TraceWarning(message);
			}
			else if( level >= Level.Info )
			{
				Trace.TraceInformation(message);
			}
			else
			{
				// Levels below Info, such as Debug, go through plain Trace.Write and carry no
				// trace event type.
				Trace.Write(message);
			}

			if( ImmediateFlush )
			{
				Trace.Flush();
			}
		}
	}
}
