/*
 * Tests the WCF layer in three ways: a call to a flaky host is made again on a fresh channel; the
 * gzip encoder compresses a large message and reads it back; and a message that doesn't shrink is
 * returned in the inner encoder's own buffer. The encoder tests build their encoders directly,
 * without the harness. The last test uses a recording buffer manager and a noise encoding to see
 * which buffers are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
                // "flaky" refuses the delegates' channels and answers only on the factory's fresh
                // ones, so success here needs the second attempt.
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
            // Both the pool size and the largest buffer are 1 MiB.
            var bufferManager = BufferManager.CreateBufferManager(1 << 20, 1 << 20);
            // 5000 identical characters compress well, so the output must end up far below the
            // size of the text.
            var body = new string('x', 5000);
            var message = Message.CreateMessage(encoder.MessageVersion, "urn:test", body);

            var buffer = encoder.WriteMessage(message, 1 << 16, bufferManager, 0);

            // 31 and 139 are the gzip magic bytes and 8 is the deflate method byte. They are read
            // from buffer.Offset because the segment need not start at index 0.
            Assert.Equal(new byte[] { 31, 139, 8 }, buffer.Array.Skip(buffer.Offset).Take(3).ToArray());
            // 5000 characters plus the SOAP envelope must shrink below 1000 bytes.
            Assert.True(buffer.Count < 1000);
            // Reading decompresses the bytes and lets the inner text encoder parse the body back
            // to the same string.
            Assert.Equal(body, encoder.ReadMessage(buffer, bufferManager, encoder.ContentType).GetBody<string>());
        }

        [Fact]
        public void AMessageThatDoesNotShrinkIsSentInItsOwnBufferStillHeld()
        {
            var encoder = new GZipMessageEncodingBindingElement(new NoiseEncodingElement()).CreateMessageEncoderFactory().Encoder;
            var bufferManager = new RecordingBufferManager();

            var buffer = encoder.WriteMessage(Message.CreateMessage(encoder.MessageVersion, "urn:test"), 1 << 16, bufferManager, 0);

            // 5000 is the inner encoder's own output length, so the uncompressed bytes were sent
            // as they were.
            Assert.Equal(5000, buffer.Count);
            // That array must not be handed back to the pool, because the pool could reuse it
            // while the message is still being sent.
            Assert.DoesNotContain(bufferManager.Returned, returned => ReferenceEquals(returned, buffer.Array));
        }

        private sealed class RecordingBufferManager : BufferManager
        {
            public List<byte[]> Returned { get; } = new List<byte[]>();

            /// <summary>
            /// A new array on every take lets reference comparison tell buffers apart.
            /// </summary>
            public override byte[] TakeBuffer(int bufferSize) => new byte[bufferSize];

            public override void ReturnBuffer(byte[] buffer) => Returned.Add(buffer);

            public override void Clear()
            {
            }
        }

        /// <summary>
        /// An inner encoding that writes 5000 random bytes, which gzip cannot make smaller.
        /// </summary>
        private sealed class NoiseEncodingElement : MessageEncodingBindingElement
        {
            public override MessageVersion MessageVersion { get; set; } = MessageVersion.Soap12WSAddressing10;

            /// <summary>
            /// Returning this rather than a copy is enough for these tests.
            /// </summary>
            public override BindingElement Clone() => this;

            public override MessageEncoderFactory CreateMessageEncoderFactory() => new Factory();

            private sealed class Factory : MessageEncoderFactory
            {
                public override MessageEncoder Encoder { get; } = new Noise();

                public override MessageVersion MessageVersion => Encoder.MessageVersion;
            }

            private sealed class Noise : MessageEncoder
            {
                public override string ContentType => "application/octet-stream";

                public override string MediaType => ContentType;

                public override MessageVersion MessageVersion => MessageVersion.Soap12WSAddressing10;

                public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType) => throw new NotSupportedException();

                public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType) => throw new NotSupportedException();

                public override void WriteMessage(Message message, Stream stream) => throw new NotSupportedException();

                public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
                {
                    // The buffer is taken from the manager, so the outer encoder could return it;
                    // the test checks that it doesn't.
                    var bytes = bufferManager.TakeBuffer(5000);
                    // Seed 1 gives the same bytes on every run, so the result is the same each
                    // time.
                    new Random(1).NextBytes(bytes);
                    return new ArraySegment<byte>(bytes, 0, 5000);
                }
            }
        }
    }
}
