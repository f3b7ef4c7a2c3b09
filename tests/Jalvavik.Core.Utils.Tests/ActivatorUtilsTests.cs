/*
 * Checks that CreateInstanceWithDefaultParams calls the public constructor with the fewest
 * parameters, passing default values. It also checks that a type with only a private constructor
 * throws InvalidOperationException.
 */
using Xunit;

namespace Jalvavik.Core.Utils.Tests;

public class ActivatorUtilsTests
{
	public class Sample
	{
		public Sample(int number, string? text, object? more) { }
		/// <summary>
		/// Only this constructor replaces the initial -1 and "unset", so (0, null) proves it ran.
		/// </summary>
		public Sample(int number, string? text) => (Number, Text) = (number, text);
		public int Number { get; } = -1;
		public string? Text { get; } = "unset";
	}

	public class Hidden
	{
		private Hidden() { }
	}

	[Fact]
	public void UsesFewestParametersWithDefaultsAndThrowsWithoutPublicConstructor()
	{
		var sample = ActivatorUtils.CreateInstanceWithDefaultParams<Sample>();
		Assert.Equal((0, null), (sample.Number, sample.Text));
		Assert.Throws<InvalidOperationException>(ActivatorUtils.CreateInstanceWithDefaultParams<Hidden>);
	}
}
