using System;

namespace DRANEREL.Infrastructure.Double
{
    /// <summary>
    /// Compares doubles within a small tolerance, and recognises a log's hole (null) value.
    /// </summary>
    public class DoubleUtility
    {
        private const double Epsilon = 1e-9;
        private static readonly DoubleUtility DefaultInstance = new DoubleUtility();

        public static DoubleUtility Instance()
        {
            return DefaultInstance;
        }

        public bool IsZero(double value)
        {
            return Math.Abs(value) < Epsilon;
        }

        public bool Equals(double first, double second)
        {
            return Math.Abs(first - second) < Epsilon;
        }

        /// <summary>
        /// Two nulls are equal; a null never equals a value.
        /// </summary>
        public bool AreEqual(double? first, double? second)
        {
            if (!first.HasValue || !second.HasValue)
            {
                return !first.HasValue && !second.HasValue;
            }
            return Equals(first.Value, second.Value);
        }

        public bool IsHoleValue(double? value, double? holeValue)
        {
            return value.HasValue && holeValue.HasValue && Equals(value.Value, holeValue.Value);
        }

        public bool IsNullOrHoleValue(double? value, double? holeValue)
        {
            return !value.HasValue || IsHoleValue(value, holeValue);
        }

        /// <summary>
        /// A null or DBNull value gives the hole value.
        /// </summary>
        public double GetDoubleOrHoleIfNull(object value, double? holeValue)
        {
            return value == null || value == DBNull.Value ? holeValue.GetValueOrDefault() : Convert.ToDouble(value);
        }

        public double GetDoubleOrZeroIfNull(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToDouble(value);
        }

        /// <summary>
        /// A null or DBNull value, or the hole value, gives 0.
        /// </summary>
        public double GetDoubleOrZeroIfNull(object value, double? holeValue)
        {
            var result = GetDoubleOrZeroIfNull(value);
            return IsHoleValue(result, holeValue) ? 0 : result;
        }
    }
}
