using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace DRANEREL.DataAccess.Db
{
    /// <summary>
    ///     Initializes SQLite database if one doesn't already exist. Based on solution from
    ///     https://stackoverflow.com/questions/32621823/sqlite-code-first-db-creation-in-local-app-data-folder.
    /// </summary>
    public static class Initializer
    {
        /// <summary>
        /// Checks if an existing database file exists at the location specified by the connection string defined by
        /// <para>connStringName</para>.  If a database doesn't exist then an empty file is copied into place.
        /// If the database folder under the user's documents folder doesn't already exist, this method will create it.
        /// </summary>
        /// <remarks>
        /// The schema will be created whenever the first access happens using EF migration as defined in configuration.
        /// </remarks>
        /// <param name="connStringName">Name of the connection string as defined in configuration file.</param>
        public static void InitializeSqliteDatabase(string connStringName)
        {
            // Throws NullReferenceException if connStringName is not in the configuration file.
            ConnectionStringSettings s = ConfigurationManager.ConnectionStrings[connStringName];
            var csBuilder = new DbConnectionStringBuilder {ConnectionString = s.ConnectionString};
            object path;
            csBuilder.TryGetValue("Data Source", out path);

            var sqliteFilePath = path as string;
            // Non-SQLite providers, or connection strings without a Data Source, are left
            // untouched.
            if (sqliteFilePath == null || !s.ProviderName.ToLower().Contains("sqlite"))
                return;

            var dbFolder =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "Example Corp\\LatNav .Net\\db");
            // CreateDirectory also builds any missing parent folders, so the vendor and product
            // levels need no separate step.
            if (!Directory.Exists(dbFolder))
            {
                Directory.CreateDirectory(dbFolder);
            }
            // Sets the |DataDirectory| substitution value for this AppDomain so that the provider
            // resolves the same folder used below.
            AppDomain.CurrentDomain.SetData("DataDirectory", dbFolder);

            // Only the |DataDirectory| token is replaced; an absolute Data Source path is used as
            // is.
            var newPath = sqliteFilePath.Replace("|DataDirectory|", dbFolder);
            // An existing file is never overwritten. A copied seed holds no schema yet; migrations
            // create it on first access.
            if (!File.Exists(newPath))
            {
                // The seed file is expected to be next to the executing assembly; File.Copy throws
                // if it is missing.
                var emptyDbfileName = Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "", "empty.db");
                File.Copy(emptyDbfileName, newPath);
            }
        }
    }
}
