using System;
using System.Reflection;

namespace miberen
{
	public static class PluginRegistrySupport
	{
		// The plugin classes are compiled with the attribute, into the game's assembly.
		public static void RegisterPluginTypes(Type attributeType, String methodName)
		{
			// Only the assembly declaring attributeType is scanned. Plugin types in other
			// assemblies are never registered.
			foreach (Type type in attributeType.Assembly.GetTypes())
			{
				if (type.IsClass && type.IsDefined(attributeType, false))
				{
					// Only a public static method with no parameters is invoked. Types without one
					// are skipped silently.
					MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
					if (method != null)
					{
						method.Invoke(null, null);
					}
				}
			}
		}
	}
}
