// Stand-in for the Unity.Interception package (not served by the package registry): makes a real
// interface proxy (RealProxy) that passes every call through the behaviours to the target.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception;

namespace Unity.Interception
{
    public static class Intercept
    {
        /// <summary>
        /// This stub ignores the interceptor and wraps every behaviour in a RealProxy; Unity
        /// generates a proxy type and leaves out behaviours whose WillExecute is false.
        /// </summary>
        public static T ThroughProxy<T>(T target, InterfaceInterceptor interceptor,
            IEnumerable<IInterceptionBehavior> interceptionBehaviors)
            where T : class
        {
            return (T)new BehaviorProxy(typeof(T), target, interceptionBehaviors.ToArray()).GetTransparentProxy();
        }

        private sealed class BehaviorProxy : RealProxy
        {
            private readonly object _target;
            private readonly IInterceptionBehavior[] _behaviors;

            public BehaviorProxy(Type interfaceType, object target, IInterceptionBehavior[] behaviors)
                : base(interfaceType)
            {
                _target = target;
                _behaviors = behaviors;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    var result = Next(0, (MethodInfo)call.MethodBase, call.Args);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception ex)
                {
                    // The caller gets the exception itself, not a TargetInvocationException.
                    return new ReturnMessage(ex, call);
                }
            }

            private object Next(int index, MethodInfo method, object[] arguments)
            {
                if (index < _behaviors.Length)
                {
                    return _behaviors[index].Invoke(method, arguments, _target, () => Next(index + 1, method, arguments));
                }

                try
                {
                    return method.Invoke(_target, arguments);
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
