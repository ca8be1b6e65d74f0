/*
 * Formats DateTime values as UTC round-trip strings for string.Format. With format "u", a fraction
 * of seven zeros is dropped.
 */
using System;

namespace WebHistorian
{
	public class DateTimeFormatter : System.IFormatProvider, System.ICustomFormatter
	{
		#region IFormatProvider Members

		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return null;
		}

		#endregion

		#region ICustomFormatter Members

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			// Returning null for other providers or non-DateTime arguments leaves formatting to
			// the default path.
			if (!this.Equals(formatProvider)) return null;
			DateTime? dt = arg as DateTime?;
			if (dt == null) return null;

			string formatted = string.Format("{0:o}", dt.Value.ToUniversalTime());
			if (format == "u")
			{
				string firstSection = formatted.Substring(0, formatted.IndexOf("."));
				string rest = formatted.Substring(formatted.IndexOf("."));
				if (rest == ".0000000Z")
				{
					formatted = string.Format("{0}Z", firstSection);
				}
			}
			return formatted;
		}

		#endregion
	}
}
