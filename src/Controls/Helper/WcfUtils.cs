/*
 * Builds a WCF ChannelFactory for a contract over the given binding; a supplied endpoint behavior
 * replaces all default endpoint behaviors rather than being added alongside them.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
	public static class WcfUtils
	{
		public static ChannelFactory<T> GetChannelFactory<T>(Binding binding, IEndpointBehavior endpointBehavior = null)
		{
			var channelFactory = new ChannelFactory<T>(binding);

			if (endpointBehavior != null)
			{
				channelFactory.Endpoint.EndpointBehaviors.Clear();
				channelFactory.Endpoint.EndpointBehaviors.Add(endpointBehavior);
			}

			return channelFactory;
		}
	}
}
