/*
 * Enumerates a validator's two states, idle or busy, numbered zero and one.
 */
namespace Sunshine.Classes.Money.Helpers
{
    public enum EValidatorState
    {
        IDLE = 0,
        BUSY = 1
    }
}
