/*
 * Registers a configurator interface with its implementation, plus a provider that resolves it
 * lazily from the container and caches it. The provider gets the same lifetime as the
 * configurator, so a scoped provider hands out its scope's configurator once and then reuses it.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Jalvavik.Core.Utils;

public class ServiceConfiguratorProvider<T> where T : IServiceConfigurator
{
    private readonly IServiceProvider _provider;
    /// <summary>
    /// Stays null until the first successful GetInstance call.
    /// </summary>
    private T? _cached;

    public ServiceConfiguratorProvider(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// GetRequiredService throws if T is not registered, nothing is cached then, and a later call
    /// tries again.
    /// </summary>
    public T GetInstance() => _cached ??= _provider.GetRequiredService<T>();
}

public static class ServiceConfiguratorProviderExtensions
{
    public static IServiceCollection AddScopedServiceConfigurator<TInterface, TImplementation>(
        this IServiceCollection services)
        where TInterface : class, IServiceConfigurator
        where TImplementation : class, TInterface
    {
        services.AddScoped<TInterface, TImplementation>();
        services.AddScoped<ServiceConfiguratorProvider<TInterface>>();

        return services;
    }
    public static IServiceCollection AddTransientServiceConfigurator<TInterface, TImplementation>(
        this IServiceCollection services)
        where TInterface : class, IServiceConfigurator
        where TImplementation : class, TInterface
    {
        services.AddTransient<TInterface, TImplementation>();
        // Each transient provider resolves and caches its own configurator instance.
        services.AddTransient<ServiceConfiguratorProvider<TInterface>>();

        return services;
    }
}
