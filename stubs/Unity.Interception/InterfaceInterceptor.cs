// Stand-in for the Unity.Interception package (not served by the package registry): names the
// interface proxy kind that Intercept.ThroughProxy makes.
namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    public class InterfaceInterceptor
    {
    }
}
