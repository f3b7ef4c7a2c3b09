using System;
using System.Linq;

namespace Jalvavik.Core.Utils;
public static class ActivatorUtils
{
	/// <summary>
	/// CreateInstanceWithDefaultParams method creates an instance of the specified type using the constructor with the fewest parameters, initializing the parameters with default values if the type is a value type.
	/// </summary>
	/// <typeparam name="TClass">The specified type for which to create an instance</typeparam>
	/// <returns>An instance of <typeparamref name="TClass"/></returns>
	/// <exception cref="System.InvalidOperationException">No constructors found for the type</exception>
	public static TClass CreateInstanceWithDefaultParams<TClass>()
	{
		// Only public constructors are considered. On equal parameter counts the first one
		// returned wins, since OrderBy keeps the original order.
		var constructorInfo = typeof(TClass).GetConstructors().OrderBy(c => c.GetParameters().Length).FirstOrDefault() 
			?? throw new InvalidOperationException("No constructors found for the type.");
		var parameterInstances = constructorInfo.GetParameters().Select(p =>
		{
			// Value-type parameters get their zeroed default. Every other parameter gets null.
			return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
		}).ToArray();
		return (TClass) constructorInfo.Invoke(parameterInstances);
	}
}
