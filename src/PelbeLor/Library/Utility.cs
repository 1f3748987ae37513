/*
 * Converts a DateTime to and from int seconds since the Unix epoch.
 */
using System;

namespace PelbeLor.Library
{
	public static class Utility
	{
		private static readonly DateTime m_kUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Whole seconds since 1970-01-01 UTC.
		/// </summary>
		public static int ConvertToUnixTimestamp(DateTime date)
		{
			// Local times move to UTC first; the cast drops fractional seconds.
			return (int)(date.ToUniversalTime() - m_kUnixEpoch).TotalSeconds;
		}

		public static DateTime ConvertFromUnixTimestamp(int timestamp)
		{
			return m_kUnixEpoch.AddSeconds(timestamp);
		}
	}
}
