/*
 * Registers a WCF client for contract T in Unity: a ChannelFactory<T> built by WcfUtils from the
 * given binding and endpoint behavior, one per container unless another lifetime manager is
 * passed.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Extensions
{
    using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using Unity;
    using Unity.Lifetime;

    public static class UnityExtensions
    {
        public static void RegisterWcfClient<T>(this IUnityContainer container, Binding binding, IEndpointBehavior endpointBehavior, IFactoryLifetimeManager lm = null) where T : class
        {
            if (lm == null)
            {
                lm = new ContainerControlledLifetimeManager();
            }

            container.RegisterFactory<ChannelFactory<T>>((c) => WcfUtils.GetChannelFactory<T>(binding, endpointBehavior), lm);
            // The Func resolves the ChannelFactory<T> when the Func itself is resolved, and each
            // call opens a new channel to the given address.
            container.RegisterFactory<Func<EndpointAddress, T>>((c) => new Func<EndpointAddress, T>(c.Resolve<ChannelFactory<T>>().CreateChannel), null);
        }
    }
}
