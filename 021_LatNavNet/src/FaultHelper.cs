/*
 * Copies the faults held by MemoryManager into an array and adds vertical section and TVD values
 * looked up from the curve cache at each fault's depth. The rows are read through a cursor.
 * FillFaultData must run first; the read properties then return the row at the current index,
 * which MoveNext, MoveTo and MoveFirst move.
 */
using System;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    class FaultHelper
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (FaultHelper));

        private struct FaultType
        {
            public Guid FaultID;
            public string  FaultName;
            public double WbMDFault;
            public double WbVSFault;
            public double WbTVDFault;
            public float ThrowRenamed;
            public float Direction;
        }

        private FaultType[] _rows;
        private int _index;

        ~FaultHelper()
        {
            if(_rows != null)    Array.Clear(_rows,0,_rows.Length);
        }

        public void FillFaultData(Guid lLatID)
        {
            if (lLatID == Guid.Empty)
            {
                Logger.Debug("uninitialized lLatID in FillFaultData");
                // Returning here keeps any rows from an earlier fill.
                return;
            }

            var iRec = modMain.MemoryManager.Faults.Count;
            _rows = new FaultType[iRec];

            var i = 0;
            foreach (var fault in modMain.MemoryManager.Faults)
            {
                _rows[i].FaultID = fault.FaultID;
                _rows[i].FaultName = fault.Name.Trim();
                _rows[i].WbMDFault = fault.MeasureDepth;
                var cd = modMain.MemoryManager.GetCurveDataRowFromCache(fault.MeasureDepth, CurveType.WB_VS_Gamma);
                if (cd != null)
                {
                    // TVD is looked up only when a VS value exists; otherwise both stay at the
                    // struct default of 0.
                    if (cd.Value != null)
                    {
                        _rows[i].WbVSFault = cd.Value.Value;
                        _rows[i].WbTVDFault = modMain.MemoryManager.GetCurveDataRowFromCache(fault.MeasureDepth, CurveType.WB_TVD_Gamma)?.Value ?? 0;
                    }
                }
                _rows[i].ThrowRenamed = fault.ThrowValue;
                _rows[i].Direction = fault.Direction;
                i++;
            }
            _index = 0;
        }

        public int Count => _rows.Length;

        public Guid FaultID => _rows[_index].FaultID;

        public string Name => _rows[_index].FaultName;

        public double MD => _rows[_index].WbMDFault;

        public double VS => _rows[_index].WbVSFault;

        public double TVD => _rows[_index].WbTVDFault;

        /// <summary>
        /// Gives a signed throw: a throw of 5 with Direction -1 gives -5.
        /// </summary>
        public float ThrowRenamed => _rows[_index].ThrowRenamed * _rows[_index].Direction;

        public float Direction => _rows[_index].Direction;

        public bool MoveNext()
        {
            // Stops on the last row without advancing, so callers read the current row before
            // calling this. On an empty array, Length - 1 is -1 and this returns false.
            if (_index >= (_rows.Length - 1)) return false;

            _index++;
            return true;
        }
        public void MoveTo(int lVal)
        {
            // Clamps to the valid range: with 5 rows, 7 gives 4 and -2 gives 0.
            _index = Math.Max(0, Math.Min(_rows.Length - 1, lVal));
        }

        public void MoveFirst()
        {
            _index = 0;
        }
    }
}
