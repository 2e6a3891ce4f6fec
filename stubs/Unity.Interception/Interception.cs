// Stand-in for the Unity.Interception package (not served by the package registry): the container
// extension that App registers. Proxies are made by Intercept.ThroughProxy alone, so it adds nothing.
using Unity.Extension;

namespace Unity.Interception
{
    public class Interception : UnityContainerExtension
    {
        protected override void Initialize()
        {
        }
    }
}
