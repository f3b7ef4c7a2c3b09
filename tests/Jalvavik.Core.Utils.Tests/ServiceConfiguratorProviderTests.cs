/*
 * Checks that both configurator registration methods add the interface and then its
 * ServiceConfiguratorProvider with the same lifetime. It also checks that the provider returns the
 * same instance on every GetInstance call, even when the interface itself is transient.
 */
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalvavik.Core.Utils.Tests;

public class ServiceConfiguratorProviderTests
{
	public interface IConfigurator : IServiceConfigurator;
	public class Configurator : IConfigurator;

	/// <summary>
	/// Comparing the whole sequence also asserts that exactly these two descriptors were added, in
	/// this order.
	/// </summary>
	private static void AssertRegistered(IServiceCollection services, ServiceLifetime lifetime) =>
		Assert.Equal(
			[(typeof(IConfigurator), lifetime), (typeof(ServiceConfiguratorProvider<IConfigurator>), lifetime)],
			services.Select(d => (d.ServiceType, d.Lifetime)));

	[Fact]
	public void TransientProviderResolvesOnceAndKeepsInstance()
	{
		var services = new ServiceCollection().AddTransientServiceConfigurator<IConfigurator, Configurator>();
		AssertRegistered(services, ServiceLifetime.Transient);
		using var provider = services.BuildServiceProvider();
		// Resolving the interface directly yields a new configurator each time, unlike the
		// provider's kept instance.
		Assert.NotSame(provider.GetRequiredService<IConfigurator>(), provider.GetRequiredService<IConfigurator>());
		var configurators = provider.GetRequiredService<ServiceConfiguratorProvider<IConfigurator>>();
		var first = Assert.IsType<Configurator>(configurators.GetInstance());
		Assert.Same(first, configurators.GetInstance());
	}

	[Fact]
	public void ScopedRegistersBothScoped() =>
		AssertRegistered(new ServiceCollection().AddScopedServiceConfigurator<IConfigurator, Configurator>(), ServiceLifetime.Scoped);
}
