using System;
using System.IO;
using AutoMapper;
using Dalnolio.AntiVirus.Business.AdminLauncher;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;
using Unity;
using Unity.Interception;
using Unity.Lifetime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AdminLauncher.Tests
{
    /// <summary>
    /// The services registered as App.OnStartup does (App itself needs WPF), with the server
    /// double in place of the WCF channels. Removes the server list and the downloads afterwards.
    /// </summary>
    internal sealed class Launcher : IDisposable
    {
        public IUnityContainer Container { get; } = new UnityContainer();
        public ManagementServerDouble Server { get; } = new ManagementServerDouble();

        public static string ServerInfoFile => Path.Combine(AppConfiguration.CurrentAppRootDirPath, AppConfiguration.ServerInfoFileName);

        public Launcher()
        {
            Container.AddNewExtension<Interception>();
            Container.RegisterType<WcfFactory>();
            Container.RegisterType<IAdminClientService, AdminClientService>();
            Container.RegisterType<IServerInfoService, ServerInfoService>();
            Container.RegisterInstance<IEndpointConfig>(new DefaultMmsEndpointConfig());
            Server.Register(Container);
            var mapperConfiguration = new MapperConfiguration(mc => { mc.AddProfile<ModelMapperProfile>(); });
            Container.RegisterInstance(mapperConfiguration.CreateMapper(), new SingletonLifetimeManager());
            Container.RegisterType<ILog, Log>();
            // Starts from no list file and no downloads, whatever an earlier run left.
            Dispose();
        }

        public T Resolve<T>() => Container.Resolve<T>();

        public void Dispose()
        {
            File.Delete(ServerInfoFile);
            if (Directory.Exists(AppConfiguration.AbsoluteAdminClientAppVersionsPath))
            {
                Directory.Delete(AppConfiguration.AbsoluteAdminClientAppVersionsPath, true);
            }
        }
    }
}
