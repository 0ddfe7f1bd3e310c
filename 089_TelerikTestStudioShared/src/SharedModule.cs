/*
 * Autofac module that registers the assembly's shared services: the HTTP client, the
 * status-code-to-exception mapper, file access, and the local and cloud storage sessions. Assembly
 * scanning also registers each ServiceExecutionException subclass as that base type. It registers
 * each BaseCommunicationLayer subclass under every interface it implements.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reflection;
using System.Web.Http.ExceptionHandling;
using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Serialization;
using Telerik.TestStudio.Shared.Serialization.Cloud;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.TestStudio.Shared.Storage.Local;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared
{
    public class SharedModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Scanning covers only the assembly holding this module, so types defined elsewhere
            // are not picked up.
            var thisAssembly = Assembly.GetExecutingAssembly();

			//Http Client
			builder.RegisterType<HttpClient>();



			// Register Status Code to Exception Mapper
			builder.RegisterType<StatusCodeToExceptionMapper>()
                .As<IStatusCodeToExceptionMapper>();

            // Register all server exceptions
            builder.RegisterAssemblyTypes(thisAssembly)
                .Where(type => type.IsSubclassOf(typeof(ServiceExecutionException)))
                .As<ServiceExecutionException>();

            // Because many exception types share the ServiceExecutionException service, resolving
            // IEnumerable of it yields one of each, while resolving a single instance returns the
            // last one registered.
            builder.RegisterAssemblyTypes(thisAssembly)
                .Where(type => type.IsSubclassOf(typeof(BaseCommunicationLayer)))
                .AsImplementedInterfaces();


			// No lifetime is given, so Autofac creates a new instance on each resolve.
			builder.RegisterType<FileReaderWriterSync>()
                .As<IFileReaderWriterSync>();

            builder.RegisterType<LocalStorageSession>()
                .As<IRepositorySession>();

			builder.RegisterType<CloudStorageSession>()
				.As<ICloudStorageSession>();
		}
    }
}
