/*
 * Resolves PDF form field titles to values by walking property paths through the data objects, and
 * reads or writes the paired Overflow properties. A title is split into alternating letter and
 * digit runs, grouped into name and optional 1-based index pairs, and each pair is applied in turn
 * starting from a data object. The first data object that yields a non-null value wins. Any
 * exception is logged and results in null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using log4net;

namespace DRANEREL.Infrastructure.PDF
{
	public class StamperFieldHelper
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(StamperFieldHelper));

		public object GetValue(string fieldName, params object[] data)
		{
			try
			{
				var props = SplitFieldName(fieldName);
				var pairs = CreatePairs(props).ToList();

				foreach (var item in data)
				{
					// For "Items2Name" the pairs are ("Items", "2") and ("Name"), so the value is
					// the Name of the second element of the Items property.
					var value = pairs.Aggregate(item, (current, pair) => GetValue(current, pair.ElementAt(0), pair.ElementAtOrDefault(1)));

					if(value != null)
					{
						return value;
					}
				}

				Logger.WarnFormat("Field {0} was not found.", fieldName);
				return null;
			}
			catch(Exception e)
			{
				Logger.ErrorFormat("Error when trying field {0}.", fieldName);
				Logger.Error(e);

				return null;
			}
		}

		public IEnumerable<IGrouping<int, string>> CreatePairs(IEnumerable<string> props)
		{
			return props
				.Select((x, index) => new { x, index })
				.GroupBy(x => x.index / 2, y => y.x);
		}

		private object GetValue(object data, string propertyName, string indexString)
		{
			// A null object or a null property value gives an empty string, which counts as found,
			// while a missing property gives null.
			if(data == null)
				return string.Empty;

			if(data is string)
			{
				return data;
			}

			var property = data.GetType().GetProperty(propertyName);
			if(property == null)
				return null;

			var value = property.GetValue(data);

			if(value == null)
				return string.Empty;

			var enumerable = value as IEnumerable;
			if(enumerable == null)
			{
				return value;
			}

			int index;
			// A value without a numeric index is returned whole; strings, though enumerable, come
			// back intact because they have no index.
			if(indexString == null || !int.TryParse(indexString, out index))
				return value;

			var items = enumerable.OfType<object>().ToList();
			if(index <= items.Count)
				return items[index - 1];

			return string.Empty;
		}

		public IEnumerable<string> SplitFieldName(string fieldName)
		{
			// Splits wherever a letter meets a digit or a digit meets a letter, so "Line12Text"
			// becomes "Line", "12", "Text".
			return Regex.Split(fieldName, @"(?<=\p{L})(?=\p{N})|(?<=\p{N})(?=\p{L})");
		}

		public bool HasOverFlow(string propertyName, params object[] data)
		{
			var overflowPropName = $"{propertyName}Overflow";
			// Only the presence of the property is checked; its current value does not matter.
			return data.Select(d => new { Data = d, Property = d.GetType().GetProperty(overflowPropName) })
		   .Any(d => d.Property != null);
		}

		public void SetOverflowValue(string propertyName, object value, params object[] data)
		{
			var overflowPropName = $"{propertyName}Overflow";

			var first = data.Select(d => new { Data = d, Property = d.GetType().GetProperty(overflowPropName) })
				.FirstOrDefault(d => d.Property != null);

			first?.Property.SetValue(first.Data, value);
		}
	}
}
