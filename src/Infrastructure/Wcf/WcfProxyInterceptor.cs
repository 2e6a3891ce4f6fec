namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf
{
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.ServiceModel;
    using Unity;
    using Unity.Interception;

    /// <summary>
    /// Runs each call on the target channel. When it fails with a CommunicationException, that
    /// channel is aborted and the call is made once more on a fresh channel, resolved by the name
    /// "NoProxyResolving" that WcfFactory registers.
    /// </summary>
    public class WcfProxyInterceptor : IInterceptionBehavior
    {
        private readonly IUnityContainer _unityContainer;

        public WcfProxyInterceptor(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        public object Invoke(MethodInfo method, object[] arguments, object target, Func<object> next)
        {
            try
            {
                return next();
            }
            catch (CommunicationException)
            {
                (target as ICommunicationObject)?.Abort();
                var channel = _unityContainer.Resolve(method.DeclaringType, "NoProxyResolving");
                try
                {
                    return method.Invoke(channel, arguments);
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            }
        }
    }
}
