/*
 * Stores series data as gzip-compressed text blobs with one row per line and values separated by
 * spaces. SaveData formats and compresses rows and writes them under the blob identifier kept as
 * JSON in the file entity's FilePath, and CreateBlobIdentifier makes a fresh identifier for such a
 * path. GetData reads back the index column and one data column as parallel arrays, and GetAllData
 * loads every row into a DataTable whose columns come from the file's column entities.
 */
using System;
using System.Data;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.SeriesData
{
    public class SeriesDataBlobRepository
    {
        private readonly IBlobStore _blobStore;
        private readonly IEntityRepository<SeriesDataColumn> _sdcRepository;

        public SeriesDataBlobRepository(IBlobStore blobStore, IEntityRepository<SeriesDataColumn> sdcRepository)
        {
            _blobStore = blobStore;
            _sdcRepository = sdcRepository;
        }

        public void SaveData(SeriesDataFile sdf, System.Collections.Generic.IEnumerable<double[]> data)
        {
            // "0.####" keeps at most four decimals and drops trailing zeros, so 1.23456 becomes
            // "1.2346" and 2.0 becomes "2". It uses the current culture, so the text can hold
            // commas as decimal separators.
            var txt = string.Join("\n", data.Select(r => string.Join(" ", r.Select(d => d.ToString("0.####")))));

            var txtBytes = Encoding.UTF8.GetBytes(txt);

            using (var ms = new MemoryStream())
            {
                // leaveOpen lets Close write the gzip footer while the memory stream stays usable,
                // and rewinding it makes the store read from the first byte.
                var gzipStream = new GZipStream(ms, CompressionMode.Compress, true);
                gzipStream.Write(txtBytes, 0, txtBytes.Length);
                gzipStream.Flush();
                gzipStream.Close();
                ms.Position = 0;

                // FilePath must hold a blob identifier serialized as JSON, such as one from
                // CreateBlobIdentifier.
                var bid = BlobIdentifier.FromJson(sdf.FilePath);
                _blobStore.AddBlobToStore(bid, ms);
            }
        }

        public void DeleteData(BlobIdentifier bid)
        {
            _blobStore.DeleteBlob(bid);
        }

        public BlobIdentifier CreateBlobIdentifier(Guid lateralID)
        {
            var folders = new[] { "lateral", lateralID.ToString(), "SeriesData" };
            // A new Guid on each call gives every file its own key, stored under lateral/<lateral
            // id>/SeriesData.
            var key = $"{Guid.NewGuid()}.sdf.gz";

            return new BlobIdentifier { Folders = folders, Key = key };
        }

        public Tuple<double[], double[]> GetData(SeriesDataColumn column)
        {
            var bid = BlobIdentifier.FromJson(column.SeriesDataFile.FilePath);

            using (var blobHandle = _blobStore.GetBlobHandle(bid))
            using (var data = blobHandle?.GetBlobStream())
            {
                if (data == null)
                    return new Tuple<double[], double[]>(new double[1], new double[1]);

                var reader = new StreamReader(new GZipStream(data, CompressionMode.Decompress));


                // RowCount sizes both arrays and stops the loop. If the blob has fewer lines, the
                // remaining entries stay 0.
                int count = column.SeriesDataFile.RowCount;

                var indexes = new double[count];
                var columns = new double[count];

                int j = 0;
                string line;
                while ((line = reader.ReadLine()) != null && j < count)
                {
                    var entries = line.Split(' ');
                    // Values have no group separators, so a comma can only be a decimal separator.
                    indexes[j] = double.Parse(entries[column.SeriesDataFile.IndexColumn].Replace(',', '.'), CultureInfo.InvariantCulture);
                    columns[j] = double.Parse(entries[column.ColumnNumber].Replace(',', '.'), CultureInfo.InvariantCulture);
                    j++;
                }

                return new Tuple<double[], double[]>(indexes, columns);
            }
        }

        /// <summary>
        /// Data is returned in a DataTable.
        /// </summary>
        /// <param name="sdf">The entity to refer to the SDF file.</param>
        /// <returns>A DataTable where each row holds one row of data and the columns are the SDF columns.</returns>
        public DataTable GetAllData(SeriesDataFile sdf)
        {
            // Only the column entities of this file are loaded.
            var columns = _sdcRepository.FindAllByPredicate(sdc => sdc.SeriesDataFileID == sdf.SeriesDataFileID);

            var data = new DataTable();
            // The index column is named after the series data type and stands at IndexColumn, as in the blob.
            data.Columns.Add(sdf.SeriesDataType.GetDescription());

            foreach (var col in columns.OrderBy(c => c.ColumnNumber))
            {
                data.Columns.Add(col.Name);
            }

            // The index column is added first and then moved. For example, with IndexColumn 2 and
            // columns A, B, C, the order Idx, A, B, C becomes A, B, Idx, C.
            data.Columns[0].SetOrdinal(sdf.IndexColumn);

            var bid = BlobIdentifier.FromJson(sdf.FilePath);

            using (var blobHandle = _blobStore.GetBlobHandle(bid))
            using (var dataStream = blobHandle?.GetBlobStream())
            {
                if (dataStream == null)
                    return data;

                var reader = new StreamReader(new GZipStream(dataStream, CompressionMode.Decompress));

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var entries = line.Split(' ');
                    // Values are added as strings, and a line with more entries than the table has
                    // columns makes Rows.Add throw.
                    data.Rows.Add(entries.Cast<object>().ToArray());
                }
            }

            return data;
        }
    }
}
