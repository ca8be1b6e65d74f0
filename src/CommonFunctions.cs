/*
 * Pulls a host name out of a string that is either a URL or contains one after a prefix ending in
 * an @ sign.
 */
using System;
using System.Text.RegularExpressions;

namespace WebHistorian
{
	public static class CommonFunctions
	{
		public static string urlregex = "((Visited: [a-zA-Z]*@)?(:[0-9a-zA-Z]*: [a-zA-Z]*@)?" +
				"(https?|ftp|gopher|telnet|file|notes|ms-help|" +
				"((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\." +
				"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\." +
				"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\." +
				"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)))" +
				"|([a-zA-Z0-9.-]+.[a-zA-Z]{2,4}))" +
				"(:((//)|(\\\\\\\\)|(///))+[\\w\\d:#@%/;$()~_?\\+-=\\\\\\.&]*)?";

		/// <summary>
		/// result starts as the input and keeps it when no host is found. The method returns false
		/// only when neither Uri nor the pattern accepts the string, so a true result may still
		/// leave the input in result.
		/// </summary>
		public static bool ParseHostFromUrl(string str, ref string result)
		{
			result = str;
			Uri u = null;
			try
			{
				u = new Uri(str);
				result = u.Host;
				if (string.IsNullOrEmpty(result))
				{
					result = str;
				}
				return true;
			}
			catch (Exception)
			{
			}

			Regex reg = new Regex(urlregex);
			if (!reg.IsMatch(str))
			{
				return false;
			}

			MatchCollection colMatch = reg.Matches(str);
			string strURL = colMatch[0].Value;

			try
			{
				u = new Uri(strURL);
				result = u.Host;
				if (string.IsNullOrEmpty(result))
				{
					result = str;
				}
				return true;
			}
			catch (Exception)
			{
				// A match that starts with a colon carries a prefix up to its first @, and only
				// the rest is tried as a URI.
				if (strURL.Substring(0, 1) == ":")
				{
					int index = strURL.IndexOf("@");
					if (index == -1)
					{
						return true;
					}
					string tempstr = strURL.Substring(index + 1, strURL.Length - (index + 1));
					try
					{
						u = new Uri(tempstr);
						result = u.Host;
						if (string.IsNullOrEmpty(result))
						{
							result = str;
						}
						return true;
					}
					catch (Exception)
					{
						return true;
					}
				}
				return true;
			}
		}
	}
}
