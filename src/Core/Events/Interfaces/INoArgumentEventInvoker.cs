/*
 * Describes a source of a parameterless event that lets observers attach and detach actions.
 */
using UnityEngine.Events;

namespace Core.Events.Interfaces
{
    public interface INoArgumentEventInvoker
    {
        void RegisterObserver(UnityAction action);
        void RemoveObserver(UnityAction action);
        UnityEvent OnEventActive { get; }
    }
    
}
