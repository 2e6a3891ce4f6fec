/*
 * Supplies what a client needs to reach the service over net.tcp: a ClientCredentials endpoint
 * behavior, a SecureTcpBinding, and an EndpointAddress built from a named client endpoint in the
 * application configuration. The configured endpoint acts as a template. Its scheme and path are
 * kept, the caller's values replace its host and port, and its DNS identity is copied into the
 * address.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using Dalnolio.AntiVirus.Business.AdminLauncher.Constants;
using Binding = System.ServiceModel.Channels.Binding;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;

public class DefaultMmsEndpointConfig : IEndpointConfig
{
    public DefaultMmsEndpointConfig()
    {
        var credentials = new ClientCredentials();
        credentials.ServiceCertificate.Authentication.RevocationMode = X509RevocationMode.NoCheck;
        credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.None;

        EndpointBehavior = credentials;
    }

    public IEndpointBehavior EndpointBehavior { get; private set; }

    /// <summary>
    /// streamed selects the binding's streamed transfer mode; the timeout, five minutes by default,
    /// sets both the send and the receive timeout.
    /// </summary>
    public Binding CreateBinding(bool streamed = false, double sendReceiveTimeoutInMinutes = 5)
    {
        // net.tcp - client is connecting
        return new SecureTcpBinding(streamed, TimeSpan.FromMinutes(sendReceiveTimeoutInMinutes));
    }

    public EndpointAddress CreateEndpointAddressWithEndpointElementAsTemplate(string serviceHostNameOrIp, string endpointElementName, int port)
    {
        if (string.IsNullOrWhiteSpace(serviceHostNameOrIp))
        {
            throw new ArgumentNullException(nameof(serviceHostNameOrIp));
        }

        var channelEndpointElement = GetChannelEndPointElement(endpointElementName);

        return new EndpointAddress(GetHostUri(channelEndpointElement, serviceHostNameOrIp, port), EndpointIdentity.CreateDnsIdentity(channelEndpointElement.Identity.Dns.Value));
    }


    private static ChannelEndpointElement GetChannelEndPointElement(string endpointName)
    {
        if (System.Configuration.ConfigurationManager.GetSection("system.serviceModel/client") is not ClientSection clientSection)
        {
            return null;
        }

        // Single throws when no endpoint, or more than one, has exactly this name; the match is
        // ordinal and case-sensitive.
        return clientSection.Endpoints.Cast<ChannelEndpointElement>().Single(endpoint => endpoint.Name.Equals(endpointName, StringComparison.Ordinal));
    }

    private static Uri GetHostUri(ChannelEndpointElement channelEndpointElement, string hostNameOrAddress, int port)
    {
        // -1 means no port was chosen. For example, host "srv" with port -1 gets the default admin
        // port, while port 8000 replaces the configured port.
        if (port == -1)
        {
            port = MmsConstants.DefaultAdminPort;
        }

        return new UriBuilder(channelEndpointElement.Address.AbsoluteUri) { Host = hostNameOrAddress, Port = port }.Uri;
    }
}
