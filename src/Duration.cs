using System;
using System.Globalization;
using System.Text;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.ServiceProcess;

namespace WebHistorian
{
	[XmlSchemaProvider("ProvideSchema")]
	public class Duration : IXmlSerializable
	{
		const string XmlSchemaNamespaceUri = "http://www.w3.org/2001/XMLSchema";

		// .NET timespans don't support Months or Years because they are indeterminate
		// Months and years need to be supported for deserializing.
		const double NominalDaysPerYear = 365.25;
		const double NominalDaysPerMonth = 30.4375;


		/// <summary>
		/// With this false, years and months are parsed as approximate day counts instead of being
		/// rejected.
		/// </summary>
		private static bool RejectIndeterminateUnits = false;
		/// <summary>
		/// With this true, a null or empty string parses as zero instead of throwing.
		/// </summary>
		private static bool EmptyStringIsZero = true;

		TimeSpan innerTimeSpan = TimeSpan.Zero;

		public static Duration FromTimeSpan(TimeSpan ts)
		{
			return new Duration() { innerTimeSpan = ts };
		}

		public static XmlQualifiedName ProvideSchema(XmlSchemaSet xss)
		{
			return new XmlQualifiedName("duration", XmlSchemaNamespaceUri);
		}

		public override bool Equals(object obj)
		{
			Duration d = obj as Duration;
			if (d == null)
			{
				return false;
			}
			return d.innerTimeSpan == innerTimeSpan;
		}

		public override int GetHashCode()
		{
			return innerTimeSpan.GetHashCode();
		}

		public Duration()
		{
		}

		public Duration(string s)
		{
			Parse(s);
		}

		public override string ToString()
		{
			// Writes the whole value as seconds, e.g. 90 minutes gives "PT5400S" and minus 1.5
			// seconds gives "-PT1.5S".
			return Format(this);
		}

		public TimeSpan TimeSpan
		{
			get
			{
				return innerTimeSpan;
			}
		}

		static string Format(Duration d)
		{
			return Format(d, false, true);
		}

		/// <summary>
		/// Convert a Duration into an xsDuration.
		/// </summary>
		/// <remarks>
		/// Times are either positive or negative as a whole and aren't mixed.
		/// </remarks>
		/// <param name="d">the duration to convert</param>
		/// <param name="includeZeroValues">whether zero-valued parts are written</param>
		/// <param name="onlySeconds">whether the whole value is written as seconds</param>
		/// <returns>string representation of the duration</returns>
		static string Format(Duration d, bool includeZeroValues, bool onlySeconds)
		{
			StringBuilder sb = new StringBuilder();
			TimeSpan ts = d.innerTimeSpan;
			if (ts < TimeSpan.Zero)
			{
				sb.Append("-");
				// The sign is written once in front, so every part after it is positive.
				ts = -ts;
			}

			sb.Append("P");

			if (onlySeconds)
			{
				// Seven fraction digits keep full TimeSpan tick precision; trailing zeros are
				// dropped.
				sb.AppendFormat(CultureInfo.InvariantCulture, "T{0:0.#######}S", ts.TotalSeconds);
				return sb.ToString();
			}

			if (includeZeroValues)
				sb.Append("0Y0M");

			// There are no corresponding TimeSpan Properties for either Months or Years.  They are excluded.
			// Number of days
			if (ts.Days > 0 || includeZeroValues)
			{
				// Whole number of days in the period
				sb.AppendFormat("{0:0}D", Math.Floor(ts.TotalDays));
			}

			// Only milliseconds are kept here, so ticks below a millisecond are lost on this path.
			double fractionalSeconds = ts.Seconds + (((double)ts.Milliseconds) / 1000.0);
			if (includeZeroValues ||
				ts.Hours > 0 || ts.Minutes > 0 || fractionalSeconds > 0)
			{
				sb.Append("T");

				// Number of hours
				if (ts.Hours > 0 || includeZeroValues)
				{
					sb.AppendFormat("{0}H", ts.Hours);
				}

				// Number of minutes
				if (ts.Minutes > 0 || includeZeroValues)
				{
					sb.AppendFormat("{0}M", ts.Minutes);
				}

				// Number of seconds (with fraction)
				if (fractionalSeconds > 0 || includeZeroValues)
				{
					sb.AppendFormat(CultureInfo.InvariantCulture, "{0}S", fractionalSeconds);
				}
			}

			// If the whole value was zero, it is unspecified, but the string still needs to parse.
			if (sb.ToString().EndsWith("P"))
				sb.Append("T0S");
			return sb.ToString();

		}

		/// <summary>
		/// Not anchored, so the match may start inside the string and may skip text after it.
		/// </summary>
		public static Regex xsDurationRegex = new Regex(
			"(?<neg>-)?" +
			"P" +
			"((?<years>[0-9]+)Y)?" +
			"((?<months>[0-9]+)M)?" +
			"((?<days>[0-9]+)D)?" +
			"(?<time>T" +
			"((?<hours>[0-9]+)H)?" +
			"((?<mins>[0-9]+)M)?" +
			"((?<secs>[0-9]+(\\.[0-9]+)?)S)?" +
			")?"
			);

		/// <summary>
		/// Parse the string form of xs:duration into its member timespan.
		/// </summary>
		/// <remarks>
		/// Because of the indeterminate properties of Months and Years in a timespan,
		/// ISO8601-compliant strings which specify Months or Years are disallowed when 
		/// RejectIndeterminateUnits is set.  Otherwise they are converted using nominal
		/// day counts.
		/// </remarks>
		/// <param name="s">string to parse</param>
		public void Parse(string s)
		{
			if (EmptyStringIsZero && string.IsNullOrEmpty(s))
			{
				innerTimeSpan = TimeSpan.Zero;
				return;
			}

			// A bare "P" or "PT" also matches and parses as zero.
			Match m = xsDurationRegex.Match(s);

			if (!m.Success)
			{
				throw new InvalidOperationException(string.Format("Invalid ISO8601 xs:duration:\"{0}\"", s));
			}

			if (m.Groups["years"].Success || m.Groups["months"].Success)
			{
				if (RejectIndeterminateUnits)
					throw new InvalidOperationException("To retain the ability to order values, ISO8601-compliant strings which specify Years or Months are disallowed.  Express the value using Days, Hours, Minutes, and Seconds only.");
			}

			TimeSpan ts = TimeSpan.Zero;

			string year = m.Groups["years"].Value;
			if (!string.IsNullOrEmpty(year))
			{
				ts += TimeSpan.FromDays(
					NominalDaysPerYear * Convert.ToDouble(year)
					);
			}

			string months = m.Groups["months"].Value;
			if (!string.IsNullOrEmpty(months))
			{
				ts += TimeSpan.FromDays(
					NominalDaysPerMonth * Convert.ToDouble(months)
					);
			}

			string days = m.Groups["days"].Value;
			if (!string.IsNullOrEmpty(days))
			{
				// Days, hours and minutes are whole numbers; only seconds may carry a fraction.
				ts += TimeSpan.FromDays(Convert.ToUInt32(days));
			}

			if (m.Groups["time"].Success)
			{
				string secs = m.Groups["secs"].Value;
				if (!string.IsNullOrEmpty(secs))
				{
					ts += TimeSpan.FromSeconds(Convert.ToDouble(secs, CultureInfo.InvariantCulture));
				}

				string mins = m.Groups["mins"].Value;
				if (!string.IsNullOrEmpty(mins))
				{
					ts += TimeSpan.FromMinutes(Convert.ToUInt32(mins));
				}

				string hours = m.Groups["hours"].Value;
				if (!string.IsNullOrEmpty(hours))
				{
					ts += TimeSpan.FromHours(Convert.ToUInt32(hours));
				}
			}

			if (m.Groups["neg"].Success)
			{
				// Negation is applied after all parts are summed, matching the single leading sign
				// Format writes.
				ts = -ts;
			}
			innerTimeSpan = ts;
		}

		public static implicit operator TimeSpan(Duration d)
		{
			return d.innerTimeSpan;
		}

		public static implicit operator Duration(TimeSpan ts)
		{
			return new Duration() { innerTimeSpan = ts };
		}

		#region IXmlSerializable Members

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			// Reads the element text and then moves past the end element.
			string s = reader.ReadString();
			Parse(s);
			reader.Read();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteString(Format(this));
		}
		#endregion
	}
}
