using System.ServiceModel;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;

/// <summary>
/// Builds the endpoint address of a server from a configured client endpoint.
/// </summary>
public interface IEndpointConfig
{
    EndpointAddress CreateEndpointAddressWithEndpointElementAsTemplate(string serviceHostNameOrIp, string endpointElementName, int port);
}
