/*
 * Parses text to enum T by name, case-sensitively; unknown names throw.
 */
using System;

public static class Utils
{
	public static T ToEnum<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value);
	}
}
