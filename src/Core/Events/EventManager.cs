/*
 * Acts as a static hub that pairs key-grabbed event sources with their listeners, so neither side
 * needs a reference to the other. It keeps one list of invokers and one list of observers.
 * Whenever either side is added or removed, it wires or unwires that entry against every entry in
 * the other list, so the order of registration does not matter.
 */
using System.Collections.Generic;
using Core.Events.Interfaces;

using UnityEngine;
using UnityEngine.Events;

namespace Core.Events
{
    public static class EventManager
    {
        private static readonly List<INoArgumentEventInvoker> KeyGrabbedInvokers = new List<INoArgumentEventInvoker>();
        private static readonly List<UnityAction> KeyGrabbedObservers = new List<UnityAction>();
        public static void RegisterKeyGrabbedInvoker(INoArgumentEventInvoker invoker)
        {
            // Duplicate registrations return early, so one invoker never hooks the same observers
            // twice.
            if(KeyGrabbedInvokers.Contains(invoker))
                return;
            KeyGrabbedInvokers.Add(invoker);
            // An invoker added late still gets every existing observer, e.g. two observers already
            // listed means two RegisterObserver calls.
            foreach (var observer in KeyGrabbedObservers)
                invoker.RegisterObserver(observer);
        }

        public static void RemoveKeyGrabbedInvoker(INoArgumentEventInvoker invoker)
        {
            if(!KeyGrabbedInvokers.Contains(invoker))
                return;
            KeyGrabbedInvokers.Remove(invoker);
            // Only the leaving invoker is unhooked; its observers stay listed for the remaining
            // invokers.
            foreach (var observer in KeyGrabbedObservers)
                invoker.RemoveObserver(observer);
        }
        
        public static void RegisterKeyGrabbedObserver(UnityAction observer)
        {
            if(KeyGrabbedObservers.Contains(observer))
                return;
            KeyGrabbedObservers.Add(observer);
            // An observer added late is attached to every invoker already listed.
            foreach (var invoker in KeyGrabbedInvokers)
                invoker.RegisterObserver(observer);
        }

        public static void RemoveKeyGrabbedObserver(UnityAction observer)
        {
            if(!KeyGrabbedObservers.Contains(observer))
                return;
            KeyGrabbedObservers.Remove(observer);
            foreach (var invoker in KeyGrabbedInvokers)
                invoker.RemoveObserver(observer);
        }
    }
}
