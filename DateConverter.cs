using System;

/// <summary>
/// Turns the server's timestamps (milliseconds since 1970, UTC) into local times.
/// </summary>
[Serializable]
public class DateConverter
{
	[NonSerialized]
	private static DateConverter s_instance;

	private DateConverter()
	{
	}

	public static DateConverter instance()
	{
		if (null == s_instance)
			s_instance = new DateConverter();
		return s_instance;
	}

	public virtual DateTime convertToDateTime(long p_timestamp)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(p_timestamp).LocalDateTime;
	}
}
