/*
 * Runs each utility once and writes its result to the console. It builds a Point from default
 * arguments, reads three environment variables into nullable locals and prints the dependency
 * graphs of a small service collection. It then resolves a configurator through its provider
 * inside a scope.
 */
using Jalvavik.Core.Utils;
using Microsoft.Extensions.DependencyInjection;

Console.WriteLine(ActivatorUtils.CreateInstanceWithDefaultParams<Point>());

string name = "";
bool? verbose = null;
int? port = null;
Console.WriteLine($"name: {"EXAMPLE_NAME".GetEnvValue(ref name)}, verbose: {"EXAMPLE_VERBOSE".GetEnvValue(ref verbose)}, port: {"EXAMPLE_PORT".GetEnvValue(ref port)}");

var services = new ServiceCollection()
    .AddSingleton<Clock>()
    .AddScopedServiceConfigurator<IGreeter, Greeter>()
    .AddTransientServiceConfigurator<IMailer, Mailer>();
services.PrintAllDependencyGraphs();

using var scope = services.BuildServiceProvider().CreateScope();
Console.WriteLine(scope.ServiceProvider.GetRequiredService<ServiceConfiguratorProvider<IGreeter>>().GetInstance().GetType().Name);

/// <summary>
/// CreateInstanceWithDefaultParams takes the constructor with the fewest parameters, so Point is
/// built as (0, null).
/// </summary>
record Point(int X, string? Label)
{
    public Point(int x, string? label, bool visible) : this(x, label) { }
}

record Clock;
record Smtp;
interface IGreeter : IServiceConfigurator;
interface IMailer : IServiceConfigurator;
record Greeter(Clock Clock) : IGreeter;
/// <summary>
/// Smtp has no registration, so Mailer's dependency on it is printed as unregistered.
/// </summary>
record Mailer(Smtp Smtp) : IMailer;
