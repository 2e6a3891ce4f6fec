/*
 * Holds the default admin port number as a compile-time constant.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Constants
{
    public class MmsConstants
    {
        public const int DefaultAdminPort = 7182;

    }
}
