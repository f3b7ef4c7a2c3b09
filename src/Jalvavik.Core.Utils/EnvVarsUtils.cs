/*
 * Extension methods that read a named environment variable into a caller-owned cache variable only
 * while that variable is still unset, then return the cached value so later calls skip the lookup.
 */
using Jalvavik.Core.Extensions;

namespace Jalvavik.Core.Utils;

public static class EnvVarsUtils
{
	public static string GetEnvValue(this string EnvName, ref string value)
	{
		if (!value.IsValidStr())
			value = Environment.GetEnvironmentVariable(EnvName) ?? string.Empty;
		return value;
	}
    public static bool GetEnvValue(this string EnvName, ref bool? value)
    {
        if (!value.HasValue)
        {
            string? envValue = Environment.GetEnvironmentVariable(EnvName);
            // A missing or unparseable value becomes false, and that false is cached.
            value = bool.TryParse(envValue, out bool parsedValue) && parsedValue;
        }
		return value.Value;
	}
    public static int GetEnvValue(this string EnvName, ref int? value)
    {
        if (!value.HasValue)
        {
            string? envValue = Environment.GetEnvironmentVariable(EnvName);
            // Missing or unparseable input, e.g. "abc", yields -1, which is then cached.
            value = int.TryParse(envValue, out int parsedValue) ? parsedValue : -1;
        }
		return value.Value;
	}
}
