/*
 * Class-only attribute without data, whose type PluginRegistry.Startup passes to plugin
 * registration.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class PluginAttribute : Attribute
{
	public PluginAttribute() {
	}
};
