/*
 * Type argument for ResHelper, so ResHelper<Res>.Get can look up message strings.
 */
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Resources
{
    public class Res : ResHelper<Res>
    {
        public Res()
        {
        }
    }
}
