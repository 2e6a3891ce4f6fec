/*
 * Creates a client proxy for a WCF contract at a given host and port. IEndpointConfig builds the
 * endpoint address from a configured endpoint template, and the channel comes from the Func
 * registered in Unity. The result is wrapped in a Unity interface-interception proxy that runs
 * WcfProxyInterceptor. The parameterless constructor leaves both fields null, so CreateChannel
 * needs the two-argument constructor.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf
{
    using System;
    using System.ServiceModel;
    using Unity;
    using Unity.Interception;
    using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;

    /// <summary>
    /// Builds client proxies for a contract. The endpoint element name is the contract type name
    /// plus "_Endpoint", e.g. MmsServiceAdmin gives "MmsServiceAdmin_Endpoint".
    /// </summary>
    public class WcfFactory
    {
        private readonly IUnityContainer _unityContainer;
        private readonly IEndpointConfig _endpointConfig;

        public WcfFactory()
        {
        }

        public WcfFactory(
            IUnityContainer unityContainer,
            IEndpointConfig defaultMmsEndpointConfig)
        {
            _unityContainer = unityContainer;
            _endpointConfig = defaultMmsEndpointConfig;
        }

        internal TContract CreateChannel<TContract>(string serviceHostNameOrIp, int port)
            where TContract : class
        {
            var channel = _unityContainer.Resolve<Func<EndpointAddress, TContract>>().Invoke(
                    _endpointConfig.CreateEndpointAddressWithEndpointElementAsTemplate(
                    serviceHostNameOrIp,
                    typeof(TContract).Name + "_Endpoint",
                    port));

            // Each call also registers a named "NoProxyResolving" factory for the contract. That
            // factory builds a plain, unintercepted channel to the same address, and the latest
            // call's host and port replace any earlier registration for that contract.
            _unityContainer.RegisterFactory<TContract>("NoProxyResolving", (IUnityContainer c) =>
            {
                return c.Resolve<ChannelFactory<TContract>>().CreateChannel(
                    _endpointConfig.CreateEndpointAddressWithEndpointElementAsTemplate(
                    serviceHostNameOrIp,
                    typeof(TContract).Name + "_Endpoint",
                    port));
            }, null);

            var interceptor = new WcfProxyInterceptor(_unityContainer);
            var interceptorHost = new InterfaceInterceptor();

            return Intercept.ThroughProxy(channel, interceptorHost, new[] { interceptor });
        }
    }
}
