/*
 * Wraps a WCF message encoder factory so buffered messages are gzip-compressed on write and
 * decompressed on read; content type, media type and message version come from the inner encoder.
 * Writing compresses only messages over 1000 bytes and keeps the result only if it is smaller.
 * Reading decompresses only when the buffer starts with the gzip header, so uncompressed input is
 * still accepted. Stream-based reads and writes pass straight through, and each buffer swapped out
 * along the way goes back to the BufferManager.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;
using Ionic.Zlib;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;

public sealed class GZipMessageEncoderFactory : MessageEncoderFactory
{
    private readonly MessageEncoderFactory _innerFactory;

    public override MessageEncoder Encoder { get; }

    public override MessageVersion MessageVersion => Encoder.MessageVersion;

    public GZipMessageEncoderFactory(MessageEncoderFactory messageEncoderFactory)
    {
        if (messageEncoderFactory == null)
        {
            throw new ArgumentNullException("messageEncoderFactory", "A valid message encoder factory must be passed to the GZipEncoder");
        }

        // The shared encoder and each session encoder are separate wrappers around the matching
        // inner encoder.
        Encoder = new GZipMessageEncoder(messageEncoderFactory.Encoder);
        _innerFactory = messageEncoderFactory;
    }

    public override MessageEncoder CreateSessionEncoder()
    {
        return new GZipMessageEncoder(_innerFactory.CreateSessionEncoder());
    }

    private sealed class GZipMessageEncoder : MessageEncoder
    {
        private readonly MessageEncoder _innerEncoder;

        // The GZIP magic number
        private static readonly byte[] MagicZip = { 31, 139, 8 };

        public override string ContentType => _innerEncoder.ContentType;

        public override string MediaType => _innerEncoder.MediaType;

        public override MessageVersion MessageVersion => _innerEncoder.MessageVersion;

        internal GZipMessageEncoder(MessageEncoder messageEncoder)
        {
            _innerEncoder = messageEncoder ?? throw new ArgumentNullException("messageEncoder", "A valid message encoder must be passed to the GZipEncoder");
        }

        public override bool IsContentTypeSupported(string contentType)
        {
            return _innerEncoder.IsContentTypeSupported(contentType);
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            // Count > 2 ensures the three header bytes at Offset, Offset+1 and Offset+2 exist
            // before they are read.
            if (buffer.Array != null && buffer.Count > 2 && (buffer.Array[buffer.Offset] == MagicZip[0] && buffer.Array[buffer.Offset + 1] == MagicZip[1] && buffer.Array[buffer.Offset + 2] == MagicZip[2]))
            {
                var decompressedBuffer = DecompressBuffer(buffer, bufferManager);

                var message = _innerEncoder.ReadMessage(decompressedBuffer, bufferManager, contentType);
                // Records the wrapper, not the inner encoder, as the encoder of the decoded
                // message.
                message.Properties.Encoder = this;
                return message;
            }

            return _innerEncoder.ReadMessage(buffer, bufferManager, contentType);
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            return _innerEncoder.ReadMessage(stream, maxSizeOfHeaders, contentType);
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            var buffer = _innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);

            // Messages of 1000 bytes or less skip compression; for example, 800 bytes go out
            // unchanged, while 5000 bytes are compressed.
            if (buffer.Count > 1000)
            {
                var compressedBuffer = CompressBuffer(buffer, bufferManager, messageOffset);

                // Exactly one of the two buffers goes back to the pool. If gzip shrank the
                // message, the original is returned and the compressed copy is sent; otherwise the
                // compressed copy is returned and the original is sent.
                if (compressedBuffer.Count < buffer.Count)
                {
                    bufferManager.ReturnBuffer(buffer.Array ?? Array.Empty<byte>());
                    return compressedBuffer;
                }
                else
                {
                    bufferManager.ReturnBuffer(compressedBuffer.Array ?? Array.Empty<byte>());
                }
            }

            return buffer;
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            _innerEncoder.WriteMessage(message, stream);
        }

        private static ArraySegment<byte> CompressBuffer(ArraySegment<byte> buffer, BufferManager bufferManager, int messageOffset)
        {
            byte[] compressedBytes;
            using (var memoryStream = new MemoryStream())
            {
                // Uses Level1 under 4096 bytes and Level5 otherwise, so 2000 bytes use Level1 and
                // 10000 use Level5. The last argument leaves memoryStream open, so ToArray still
                // works after the gzip stream is disposed and flushed.
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, buffer.Count < 4096 ? CompressionLevel.Level1 : CompressionLevel.Level5, true))
                {
                    gZipStream.Write(buffer.Array ?? Array.Empty<byte>(), buffer.Offset, buffer.Count);
                }

                compressedBytes = memoryStream.ToArray();
            }

            // The compressed bytes start at messageOffset, keeping the same leading space the
            // caller reserved in the original buffer.
            var bufferedArray = bufferManager.TakeBuffer(compressedBytes.Length + messageOffset);
            Array.Copy(compressedBytes, 0, bufferedArray, messageOffset, compressedBytes.Length);

            return new ArraySegment<byte>(bufferedArray, messageOffset, compressedBytes.Length);
        }

        private static ArraySegment<byte> DecompressBuffer(ArraySegment<byte> buffer, BufferManager bufferManager)
        {
            byte[] decompressedBytes;
            using (var memoryStream = new MemoryStream())
            {
                var memStream = new MemoryStream(buffer.Array ?? Array.Empty<byte>(), buffer.Offset, buffer.Count);
                // Decompresses through a pooled 1024-byte chunk into a growing MemoryStream, since
                // the output size is not known in advance.
                var newBuff = bufferManager.TakeBuffer(1024);
                using (var gZipStream = new GZipStream(memStream, CompressionMode.Decompress, false))
                {
                    int nRead;
                    while ((nRead = gZipStream.Read(newBuff, 0, newBuff.Length)) > 0)
                    {
                        memoryStream.Write(newBuff, 0, nRead);
                    }
                }
                bufferManager.ReturnBuffer(newBuff);
                decompressedBytes = memoryStream.ToArray();
            }

            var bufferedArray = bufferManager.TakeBuffer(decompressedBytes.Length + buffer.Offset);

            // Copies the bytes before Offset from the original buffer, so any leading data placed
            // there survives in the new buffer.
            Array.Copy(buffer.Array ?? Array.Empty<byte>(), 0, bufferedArray, 0, buffer.Offset);
            Array.Copy(decompressedBytes, 0, bufferedArray, buffer.Offset, decompressedBytes.Length);

            var decompressedBuffer = new ArraySegment<byte>(bufferedArray, buffer.Offset, decompressedBytes.Length);
            // The compressed input buffer is returned to the pool here, so the caller must not use
            // it afterwards.
            bufferManager.ReturnBuffer(buffer.Array ?? Array.Empty<byte>());
            return decompressedBuffer;
        }

    }
}
