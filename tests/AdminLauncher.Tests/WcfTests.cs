using System.Linq;
using System.ServiceModel.Channels;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Xunit;

namespace AdminLauncher.Tests
{
    public class WcfTests
    {
        [Fact]
        public void ACallThatFailsOnItsChannelIsMadeOnceMoreOnAFreshOne()
        {
            using (var launcher = new Launcher())
            {
                launcher.Server.FlakyHosts.Add("flaky");

                var serverInfo = launcher.Resolve<IServerInfoService>().ReadServerInfoFromServer("flaky", 7182);

                Assert.True(serverInfo.IsConnectedSuccessFully);
                Assert.Equal("4.2.1.0", serverInfo.LastAdminClientVersion.ToString());
            }
        }

        // Mono's binary encoder cannot write to a buffer, so the text encoder is wrapped here.
        [Fact]
        public void TheGZipEncoderRoundTripsALargeMessageCompressed()
        {
            var encoder = new GZipMessageEncodingBindingElement(new TextMessageEncodingBindingElement()).CreateMessageEncoderFactory().Encoder;
            var bufferManager = BufferManager.CreateBufferManager(1 << 20, 1 << 20);
            var body = new string('x', 5000);
            var message = Message.CreateMessage(encoder.MessageVersion, "urn:test", body);

            var buffer = encoder.WriteMessage(message, 1 << 16, bufferManager, 0);

            Assert.Equal(new byte[] { 31, 139, 8 }, buffer.Array.Skip(buffer.Offset).Take(3).ToArray());
            Assert.True(buffer.Count < 1000);
            Assert.Equal(body, encoder.ReadMessage(buffer, bufferManager, encoder.ContentType).GetBody<string>());
        }
    }
}
