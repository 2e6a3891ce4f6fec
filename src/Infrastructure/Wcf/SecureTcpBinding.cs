/*
 * Builds a custom binding from a NetTcpBinding template with encrypted and signed transport and no
 * client credentials. Buffered mode uses message security and 1 GB quotas, and swaps the binary
 * encoder for a gzip-wrapping element. Streamed mode uses transport security, an unlimited message
 * size and no compression. The template's elements, adjusted in place, are then copied into this
 * binding in order. Send and receive use the caller's timeout; open and close use 30 seconds.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security.Tokens;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;

public class SecureTcpBinding : CustomBinding
{
    public SecureTcpBinding(bool streamed, TimeSpan sendReceiveTimeout)
    {
        var tcpBinding = new NetTcpBinding();
        tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
        tcpBinding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
        tcpBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;

        // buffered or streamed
        if (streamed)
        {

            // Streaming needs transport security, because message-level security has to buffer the
            // whole message to sign it.
            tcpBinding.Security.Mode = SecurityMode.Transport;
            tcpBinding.TransferMode = TransferMode.Streamed;

            tcpBinding.MaxBufferSize = 1024 * 1024 * 100; // 100MB Max Buffer
            tcpBinding.MaxReceivedMessageSize = long.MaxValue; // Maximum message size
            tcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            tcpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        }
        else
        {
            tcpBinding.Security.Mode = SecurityMode.Message;
            tcpBinding.TransferMode = TransferMode.Buffered;
            // 1 GB
            tcpBinding.MaxBufferSize = 1024 * 1024 * 1024;
            tcpBinding.MaxReceivedMessageSize = 1024 * 1024 * 1024;
            tcpBinding.ReaderQuotas.MaxArrayLength = 1024 * 1024 * 1024;
            tcpBinding.ReaderQuotas.MaxBytesPerRead = 1024 * 1024 * 1024;
            tcpBinding.ReaderQuotas.MaxStringContentLength = 1024 * 1024 * 1024;

        }

        this.SendTimeout = sendReceiveTimeout;
        this.ReceiveTimeout = sendReceiveTimeout;
        this.CloseTimeout = TimeSpan.FromSeconds(30);
        this.OpenTimeout = TimeSpan.FromSeconds(30);

        // Default: TcpClientCredentialType.None, TcpProtectionLevel.EncryptAndSign, TransportDefaults & MessageEncoderBindingElement
        var elements = tcpBinding.CreateBindingElements();
        if (!streamed)
        {
            // zip encoding for large responses
            MessageEncodingBindingElement? binaryEncodingElement = elements.Find<BinaryMessageEncodingBindingElement>();
            if (binaryEncodingElement != null)
            {
                // Inserting at the same index keeps the encoder's position in the stack; the
                // wrapper receives the original binary element.
                int index = elements.IndexOf(binaryEncodingElement);
                elements.Remove(binaryEncodingElement);
                elements.Insert(index, new GZipMessageEncodingBindingElement(binaryEncodingElement));
            }


            // client service secure tcp session elements setup
            var securityBindingElement = elements.Find<SymmetricSecurityBindingElement>();
            if (securityBindingElement != null)
            {
                var skew = TimeSpan.FromDays(1);
                securityBindingElement.LocalClientSettings.MaxClockSkew = skew;
                securityBindingElement.LocalServiceSettings.MaxClockSkew = skew;
                securityBindingElement.LocalClientSettings.SessionKeyRenewalInterval = skew;
                securityBindingElement.LocalServiceSettings.SessionKeyRenewalInterval = skew;
                securityBindingElement.LocalClientSettings.CookieRenewalThresholdPercentage = 100;

                // With secure conversation, the bootstrap element that establishes the session has
                // its own local settings, so it gets the same values as the outer element.
                if (securityBindingElement.ProtectionTokenParameters is SecureConversationSecurityTokenParameters conversationTokenParameters)
                {
                    var bindingElement = conversationTokenParameters.BootstrapSecurityBindingElement;
                    bindingElement.LocalClientSettings.MaxClockSkew = skew;
                    bindingElement.LocalServiceSettings.MaxClockSkew = skew;
                    bindingElement.LocalClientSettings.SessionKeyRenewalInterval = skew;
                    bindingElement.LocalServiceSettings.SessionKeyRenewalInterval = skew;
                    bindingElement.LocalClientSettings.CookieRenewalThresholdPercentage = 100;
                }
            }
        }

        // Elements are added in the order CreateBindingElements returned them, with the transport
        // last, as a custom binding requires.
        foreach (var bindingElement in elements)
        {
            Elements.Add(bindingElement);
        }
    }
}
