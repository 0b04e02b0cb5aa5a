using System;
using System.IO;
using DRANEREL.Infrastructure.Db;

namespace DRANEREL.Tests
{
    /// <summary>
    /// A fresh data folder for one test: the seed databases copied in as the programs copy them,
    /// and |DataDirectory| pointed at it. The server's services take server.db as well.db.
    /// </summary>
    public sealed class DataFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dranerel-test-" + Guid.NewGuid().ToString("N"));

        public DataFolder(string wellSeed = "well.db")
        {
            Directory.CreateDirectory(Path);
            var binFolder = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(System.IO.Path.Combine(binFolder, "empty.db"), System.IO.Path.Combine(Path, "LatNavNet.db"));
            File.Copy(System.IO.Path.Combine(binFolder, wellSeed), System.IO.Path.Combine(Path, "well.db"));
            AppDomain.CurrentDomain.SetData("DataDirectory", Path);
            DbConnectionHelper.SetDbFile(null);
        }

        public void Dispose()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            Directory.Delete(Path, true);
        }
    }
}
