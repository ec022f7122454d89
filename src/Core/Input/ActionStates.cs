/*
 * Names the phase of an input action that a callback should be attached to.
 */
namespace Core.Input
{
    public enum ActionStates
    {
        Started, Performed, Canceled
    }
}
