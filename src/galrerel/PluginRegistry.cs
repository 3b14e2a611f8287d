/*
 * Keeps a static list of plugin descriptors and creates a persistent GameObject whose Update
 * delivers queued native messages each frame. Startup creates that object and calls
 * PluginRegistrySupport.RegisterPluginTypes with the PluginAttribute type and the method name
 * "RegisterPlugin". RegisterPlugin appends descriptors, which GetRegisteredPlugins and
 * DumpRegistry expose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using miberen;

namespace galrerel
{
	public class PluginDescriptor
	{
		public PluginDescriptor(string pluginName, string pluginVersion, string disclaimerMacro)
		{
			Name = pluginName;
			Version = pluginVersion;
			DisclaimerMacro = disclaimerMacro;
		}

		public string Name { get; private set; }
		public string Version { get; private set; }
		public string DisclaimerMacro { get; private set; }
	}

	/// <summary>
	/// This per-frame call is what delivers messages queued by NativeMessageHandler.
	/// </summary>
	public class CoreFrameworkObject : MonoBehaviour
	{
		public void Update()
		{
			NativeMessageHandler.ProcessMessages();
		}
	}

	public class PluginRegistry
	{
		private static bool isInitialized = false;
		
		private PluginRegistry()
		{
		}

		private static List<PluginDescriptor> registeredPlugins = new List<PluginDescriptor>();

		/// <summary>
		/// Later calls do nothing, so the object is created and registration runs only once.
		/// </summary>
		public static void Startup()
		{
			if (!isInitialized)
			{
				GameObject coreFrameworkObject = new GameObject("galrerel::CoreFramework");
				coreFrameworkObject.AddComponent<CoreFrameworkObject>();
				GameObject.DontDestroyOnLoad(coreFrameworkObject);
				
				miberen.PluginRegistrySupport.RegisterPluginTypes(typeof(PluginAttribute), "RegisterPlugin");
				
				isInitialized = true;
			}
		}
		
		/// <summary>
		/// No duplicate check: registering the same descriptor twice lists it twice.
		/// </summary>
		public static void RegisterPlugin(PluginDescriptor pluginDescriptor)
		{
			registeredPlugins.Add(pluginDescriptor);
		}

		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public static List<PluginDescriptor> GetRegisteredPlugins()
		{
			return registeredPlugins;
		}
		
		public static void DumpRegistry()
		{
			StringBuilder sb = new StringBuilder();
			foreach (PluginDescriptor pd in registeredPlugins)
			{
				sb.Append(pd.Name + " Version: " + pd.Version + "\n");
			}
			Debug.Log(sb);
		}
	}

}
