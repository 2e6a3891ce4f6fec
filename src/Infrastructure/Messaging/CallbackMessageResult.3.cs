/*
 * Result of a three-value callback message, read-only outside the class. Success is true when
 * CallSuccessCallback completed the message and false for CallFailCallback, and Result1 to Result3
 * hold the passed values in order.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    public class CallbackMessageResult<TFirst, TSecond, TThird>
    {
        public CallbackMessageResult(bool success, TFirst result1, TSecond result2, TThird result3)
        {
            Success = success;
            Result1 = result1;
            Result2 = result2;
            Result3 = result3;
        }

        public bool Success { get; private set; }

        public TFirst Result1 { get; private set; }

        public TSecond Result2 { get; private set; }

        public TThird Result3 { get; private set; }
    }
}
