/*
 * WCF binding element that wraps another message encoding element, binary by default, and hands
 * out a GZipMessageEncoderFactory around the inner encoder's factory. MessageVersion and reader
 * quotas are read from and written to the inner element. When building channels, the element adds
 * itself to the binding parameters, and for client channel factories it raises the inner quotas to
 * int.MaxValue.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf
{
    using System;
    using System.ServiceModel.Channels;
    using System.Xml;

    public sealed class GZipMessageEncodingBindingElement : MessageEncodingBindingElement
    {
        public MessageEncodingBindingElement InnerMessageEncodingBindingElement { get; }

        public override MessageVersion MessageVersion
        {
            get
            {
                return InnerMessageEncodingBindingElement.MessageVersion;
            }

            set
            {
                InnerMessageEncodingBindingElement.MessageVersion = value;
            }
        }

        public GZipMessageEncodingBindingElement()
            : this(new BinaryMessageEncodingBindingElement())
        {
        }

        public GZipMessageEncodingBindingElement(MessageEncodingBindingElement messageEncoderBindingElement)
        {
            InnerMessageEncodingBindingElement = messageEncoderBindingElement;
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Adding this element to BindingParameters before building the inner factory is how
            // the transport element below locates the message encoder to use.
            context.BindingParameters.Add(this);

            // The quotas come from the inner element through GetProperty below. They are raised
            // only when a client factory is built, not when a listener is built.
            XmlDictionaryReaderQuotas quotas = GetProperty<XmlDictionaryReaderQuotas>(context);
            quotas.MaxStringContentLength = int.MaxValue;
            quotas.MaxArrayLength = int.MaxValue;
            quotas.MaxBytesPerRead = int.MaxValue;
            return context.BuildInnerChannelFactory<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            context.BindingParameters.Add(this);
            return context.CanBuildInnerChannelListener<TChannel>();
        }

        public override BindingElement Clone()
        {
            // The clone references the same inner element, so changing MessageVersion or quotas on
            // either copy affects both.
            return new GZipMessageEncodingBindingElement(InnerMessageEncodingBindingElement);
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new GZipMessageEncoderFactory(InnerMessageEncodingBindingElement.CreateMessageEncoderFactory());
        }

        public override T GetProperty<T>(BindingContext context)
        {
            if (typeof(T) == typeof(XmlDictionaryReaderQuotas))
            {
                return InnerMessageEncodingBindingElement.GetProperty<T>(context);
            }

            return base.GetProperty<T>(context);
        }
    }
}
