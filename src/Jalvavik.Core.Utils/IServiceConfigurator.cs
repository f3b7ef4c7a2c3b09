namespace Jalvavik.Core.Utils;

/// <summary>
/// IServiceConfigurator is implemented by the callers' configurators, which are registered with AddScopedServiceConfigurator or AddTransientServiceConfigurator and resolved through <see cref="ServiceConfiguratorProvider{T}"/>.
/// </summary>
public interface IServiceConfigurator
{
}
