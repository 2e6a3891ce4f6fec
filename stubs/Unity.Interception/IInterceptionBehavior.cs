// Stand-in for the Unity.Interception package (not served by the package registry): a behaviour
// that a proxy from Intercept.ThroughProxy passes each call through.
using System;
using System.Reflection;

namespace Unity.Interception
{
    public interface IInterceptionBehavior
    {
        /// <summary>
        /// Handles one call; <paramref name="next" /> passes it on to the next behaviour or, after
        /// the last, to the target, and throws the target's own exception.
        /// </summary>
        object Invoke(MethodInfo method, object[] arguments, object target, Func<object> next);
    }
}
