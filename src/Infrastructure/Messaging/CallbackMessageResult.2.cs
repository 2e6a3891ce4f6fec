/*
 * Result of a two-value callback message: Success is true for CallSuccessCallback and false for
 * CallFailCallback, plus the two values passed in, in order.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    public class CallbackMessageResult<TFirst, TSecond>
    {
        public CallbackMessageResult(bool success, TFirst result1, TSecond result2)
        {
            Success = success;
            Result1 = result1;
            Result2 = result2;
        }

        public bool Success { get; private set; }

        public TFirst Result1 { get; private set; }

        public TSecond Result2 { get; private set; }
    }
}
