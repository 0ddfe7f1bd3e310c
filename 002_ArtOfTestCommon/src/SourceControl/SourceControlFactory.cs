/*
 * Finds the TFS client plugin assembly in the Plugins folder under the registry's BinPath and
 * creates source control objects from it by reflection. GetServer and GetServerInfo both go
 * through LoadPlugin. Each returns null for None, for an unknown type, or when the assembly or
 * type is missing. GetServer also attaches an AssemblyResolve handler, but only while the plugin
 * is being loaded and instantiated.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace ArtOfTest.Common.SourceControl
{
	/// <summary>
	/// Creates plugin objects for source control
	/// </summary>
	internal static class SourceControlFactory
	{
		static readonly string s_tfsAssemblyName = "ArtOfTest.Common.TFSClient.dll";

		public static ISourceControl GetServer(SourceControlType serverType)
		{
			switch (serverType)
			{
				case SourceControlType.None:
					return null;
				case SourceControlType.TFS:
					try 
					{
						// The handler is attached before loading so that plugin dependencies which
						// fail to resolve can be retried by name; the finally block detaches it on
						// every exit path, including the early null returns.
						AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                        Assembly tfsAssembly = LoadPlugin(s_tfsAssemblyName);
						if (tfsAssembly == null)
							return null;

						Type tsfServerType = tfsAssembly.GetType("ArtOfTest.Common.TFSClient.TFSServer");

						if (tsfServerType == null)
							return null;

						try 
						{
							ISourceControl retVal = (ISourceControl) Activator.CreateInstance(tsfServerType);
							// Because IsConnected is read inside this try, any exception it throws
							// is traced and turns into a null result instead of escaping to the
							// caller.
							bool connected = retVal.IsConnected;
							return retVal;
						} 
						catch (Exception e)
						{
							TraceInfo.TraceException(e, "Error loading TFS server");
							return null;
						}
					}
					finally
					{
						AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
					}

				default:
					return null;
			}
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			try
			{
				// Detaching first keeps the Assembly.Load below from raising this same handler
				// again recursively; the finally block reattaches it whether the load succeeds or
				// throws.
				AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
				return Assembly.Load(args.Name);
			}
			catch (FileNotFoundException)
			{
				if (args.Name.Contains("Version=9.0.0.0"))
				{
					return Assembly.Load(args.Name.Replace("Version=9.0.0.0", "Version=10.0.0.0"));
				}
				else
				{
					throw;
				}
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			}
		}

		private static Assembly LoadPlugin(string assemblyFileName)
		{
			RegistryKey reg = RegistryConstants.GetRegistryRoot();

			if (reg == null)
				return null;

			string binLocation = reg.GetValue("BinPath") as string;

            if (binLocation == null)
                return null;

			// For example, a BinPath of C:\App gives C:\App\Plugins, and then
			// C:\App\Plugins\ArtOfTest.Common.TFSClient.dll.
			string pluginLocation = Path.Combine(binLocation, "Plugins");
			pluginLocation = Path.GetFullPath(pluginLocation);

			string assemblyLocation = Path.Combine(pluginLocation, assemblyFileName);

			try
			{
			    if(File.Exists(assemblyLocation))
				    return Assembly.LoadFrom(assemblyLocation);
			    else
			        return null;
			}
			catch (Exception e)
			{
                TraceInfo.TraceException(e, "Error loading TFS client");
				return null;
			}
		}		
		
		
		public static ServerInfo GetServerInfo(SourceControlType serverType, string serverString)
		{
			switch (serverType)
			{
				case SourceControlType.None:
					return null;
				case SourceControlType.TFS:
					Assembly tfsAssembly = LoadPlugin(s_tfsAssemblyName);
					if (tfsAssembly == null)
						return null;

					Type tfsServerInfoType = tfsAssembly.GetType("ArtOfTest.Common.TFSClient.TFSServerInfo");
					if (tfsServerInfoType == null)
						return null;

                    // The plugin type must expose a constructor taking one string, and
                    // serverString is passed to it unchanged.
                    ConstructorInfo ci = tfsServerInfoType.GetConstructor(new Type[] { typeof(string) });
					return (ServerInfo) ci.Invoke(new object[] { serverString }); 					

				default:
					return null;
			}
		}
	}
}
