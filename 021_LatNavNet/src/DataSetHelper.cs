using System.Data;
using System.Linq;

namespace LatNavNet
{
    /// <summary>
    /// Copies chosen columns of a table into a new table of the data set.
    /// </summary>
    public class DataSetHelper
    {
        private readonly DataSet _dataSet;

        public DataSetHelper(DataSet dataSet)
        {
            _dataSet = dataSet;
        }

        /// <summary>
        /// Creates tableName in the data set with the comma separated fields of sourceTable, in
        /// that order, and copies every row into it.
        /// </summary>
        public DataTable SelectJoinInto(string tableName, DataTable sourceTable, string fieldList)
        {
            var fields = fieldList.Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
            var table = new DataView(sourceTable).ToTable(tableName, false, fields);

            _dataSet?.Tables.Add(table);
            return table;
        }
    }
}
