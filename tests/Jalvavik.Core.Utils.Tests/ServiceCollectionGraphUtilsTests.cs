/*
 * Captures what PrintAllDependencyGraphs writes by redirecting Console.Out to a StringWriter. It
 * checks the text for service-to-implementation lines, indented constructor dependencies,
 * unregistered markers and cycle marks.
 */
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalvavik.Core.Utils.Tests;

// The only tests that swap Console.Out: one class, so they never run beside each other.
public class ServiceCollectionGraphUtilsTests
{
	public record Dep;
	public record Missing;
	public record Service(Dep Dep, Missing Missing);
	public record A(B B);
	public record B(A A);

	private static string Print(IServiceCollection services)
	{
		var original = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Restoring in finally keeps a failing print from leaving the console redirected.
		try { services.PrintAllDependencyGraphs(); }
		finally { Console.SetOut(original); }
		return output.ToString();
	}

	[Fact]
	public void PrintsDependenciesOneLevelDeeperAndMarksUnregistered()
	{
		var output = Print(new ServiceCollection().AddSingleton<Dep>().AddTransient<Service>());
		var nl = Environment.NewLine;
		Assert.Contains($"- Service -> Service{nl}  - Dep -> Dep{nl}  - Missing (NOT REGISTERED)", output);
	}

	[Fact]
	public void PrintsKeyedRegistration()
	{
		var output = Print(new ServiceCollection().AddSingleton<Dep>().AddKeyedTransient<Service>("key"));
		Assert.Contains("- Service -> Service" + Environment.NewLine + "  - Dep -> Dep", output);
	}

	[Fact]
	public void MarksCycleAndStops()
	{
		var output = Print(new ServiceCollection().AddTransient<A>().AddTransient<B>());
		// Each level indents two more spaces: A, then B, then A again at the third level, where
		// the cycle mark replaces further descent.
		Assert.Contains("    - A -> A" + Environment.NewLine + "      * CYCLE DETECTED *", output);
	}
}
