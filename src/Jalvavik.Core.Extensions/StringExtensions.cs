namespace Jalvavik.Core.Extensions;

public static class StringExtensions
{
	/// <summary>
	/// IsValidStr method tells whether the string holds something: not null, not empty and not only white space.
	/// </summary>
	public static bool IsValidStr(this string? str) => !string.IsNullOrWhiteSpace(str);
}
