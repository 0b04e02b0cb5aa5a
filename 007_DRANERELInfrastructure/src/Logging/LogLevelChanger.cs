/*
 * Runs a delegate with the root log4net level set to a chosen level, then restores the earlier
 * level. The change applies to the whole repository, so any logging elsewhere in it while the
 * delegate runs sees the new level.
 */
using System;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace DRANEREL.Infrastructure.Logging
{
	public static class LogLevelChanger
	{
		public static T LogFunction<T>(Func<T> func, Level newLevel)
		{
			var oldLevel = ((Hierarchy)LogManager.GetRepository()).Root.Level;

			((Hierarchy)LogManager.GetRepository()).Root.Level = newLevel;
			// The finally block restores the old level even when the function throws, and the
			// exception still reaches the caller.
			try
			{
				return func();
			}
			finally
			{
				((Hierarchy)LogManager.GetRepository()).Root.Level = oldLevel;
			}
		}

		public static void LogAction(Action action, Level newLevel)
		{
			var oldLevel = ((Hierarchy)LogManager.GetRepository()).Root.Level;

			((Hierarchy)LogManager.GetRepository()).Root.Level = newLevel;
			try
			{
				action();
			}
			finally
			{
				((Hierarchy)LogManager.GetRepository()).Root.Level = oldLevel;
			}
		}
	}
}
