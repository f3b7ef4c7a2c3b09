/*
 * Tests GetEnvValue for string, bool and int targets against real process environment variables,
 * each set under a fresh name that is removed afterwards.
 */
using Xunit;

namespace Jalvavik.Core.Utils.Tests;

public class EnvVarsUtilsTests
{
	private static void WithVariable(string envValue, Action<string> test)
	{
		// The GUID suffix keeps the name from clashing with existing variables or with parallel
		// tests.
		var name = "JALVAVIK_TEST_" + Guid.NewGuid().ToString("N");
		Environment.SetEnvironmentVariable(name, envValue);
		try { test(name); }
		finally { Environment.SetEnvironmentVariable(name, null); }
	}

	[Fact]
	public void StringIsKeptWhenValidElseReadOrEmpty() => WithVariable("env", name =>
	{
		// A white-space string counts as unset, so the variable is read; a missing variable then
		// yields an empty string.
		string given = "given", blank = " ", unset = " ";
		Assert.Equal("given", name.GetEnvValue(ref given));
		Assert.Equal("env", name.GetEnvValue(ref blank));
		Assert.Equal(string.Empty, (name + "_UNSET").GetEnvValue(ref unset));
	});

	[Fact]
	public void BoolParsesTrueTreatsGarbageAsFalseAndKeepsSetValue()
	{
		// kept starts as false rather than null, so it stays false although the variable says
		// true.
		bool? parsed = null, kept = false, garbage = null;
		WithVariable("true", name => Assert.Equal((true, false), (name.GetEnvValue(ref parsed), name.GetEnvValue(ref kept))));
		WithVariable("yes", name => Assert.False(name.GetEnvValue(ref garbage)));
	}

	[Fact]
	public void IntParsesNumberElseMinusOne()
	{
		int? number = null, garbage = null;
		WithVariable("8080", name => Assert.Equal(8080, name.GetEnvValue(ref number)));
		WithVariable("x", name => Assert.Equal(-1, name.GetEnvValue(ref garbage)));
	}
}
