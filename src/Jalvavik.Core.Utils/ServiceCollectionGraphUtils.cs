/*
 * Writes a dependency tree to the console for each service registration by recursing through the
 * constructor parameters of each resolved implementation type. The lookup map keeps only the first
 * descriptor per service type, so later registrations of the same type are listed at the top level
 * but never used to resolve dependencies. A visited set tracks only the current path, so a repeat
 * on that path prints a cycle marker instead of recursing forever.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Jalvavik.Core.Utils;

public static class ServiceCollectionGraphUtils
{
    public static void PrintAllDependencyGraphs(this IServiceCollection services)
    {
        var map = services
            .GroupBy(s => s.ServiceType)
            .ToDictionary(g => g.Key, g => g.First());

        foreach (var descriptor in services)
        {
            Console.WriteLine();
            Console.WriteLine($"### {descriptor.ServiceType.Name} ({descriptor.Lifetime})");

            // Each root starts with a fresh visited set, so cycle detection is per tree.
            Print(descriptor.ServiceType, map, indent: 0, visited: []);
        }
    }

    private static void Print(
        Type serviceType,
        Dictionary<Type, ServiceDescriptor> map,
        int indent,
        HashSet<Type> visited)
    {
        var pad = new string(' ', indent * 2);

        if (!map.TryGetValue(serviceType, out var descriptor))
        {
            Console.WriteLine($"{pad}- {serviceType.Name} (NOT REGISTERED)");
            return;
        }

        // For factory registrations this is the delegate's type, and the children printed come
        // from that type's constructors.
        var implType = descriptor.IsKeyedService
            ? descriptor.KeyedImplementationType
                ?? descriptor.KeyedImplementationInstance?.GetType()
                ?? descriptor.KeyedImplementationFactory?.GetType()
            : descriptor.ImplementationType
                ?? descriptor.ImplementationInstance?.GetType()
                ?? descriptor.ImplementationFactory?.GetType();

        if (implType is null)
        {
            Console.WriteLine($"{pad}- {serviceType.Name} (Unknown implementation)");
            return;
        }

        Console.WriteLine($"{pad}- {serviceType.Name} -> {implType.Name}");

        if (visited.Contains(implType))
        {
            Console.WriteLine($"{pad}  * CYCLE DETECTED *");
            return;
        }

        visited.Add(implType);

        // Uses the constructor with the most parameters, and ties keep the first one reflection
        // returns.
        var constructor = implType
            .GetConstructors()
            .OrderByDescending(c => c.GetParameters().Length)
            .FirstOrDefault();

        if (constructor is not null)
        {
            foreach (var param in constructor.GetParameters())
            {
                Print(param.ParameterType, map, indent + 1, visited);
            }
        }

        // Removing the type on the way out allows shared dependencies, e.g. A→B and A→C→B prints B
        // twice with no cycle marker.
        visited.Remove(implType);
    }
}
