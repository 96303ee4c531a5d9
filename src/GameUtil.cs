/*
 * Small helpers for showing numbers and times and for reading the clock in whole Unix seconds,
 * which the energy countdown relies on.
 */
using System;
using System.Globalization;

public static class GameUtil
{
	public static string formatInteger(int value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static int currentTimestamp()
	{
		return (int) DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// "1d 02:03:04", or "02:03:04" under a day.
	/// </summary>
	public static string getTimeLeft(int seconds)
	{
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		// Hours, minutes and seconds are padded to two digits, and the days are shown only when
		// there is at least one. For example, 93784 seconds is 1 day and 7384 seconds, which gives
		// "1d 02:03:04".
		string time = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
		return t.Days > 0 ? t.Days + "d " + time : time;
	}
}
