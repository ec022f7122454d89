/*
 * Collectible that raises its event once when the player touches it. It registers itself with
 * EventManager as a key-grabbed source while enabled and removes itself when disabled. Invoke runs
 * before SetActive(false), so listeners are notified while the key is still registered. The
 * deactivation then triggers OnDisable, which unregisters it.
 */
using Core.Events;
using Core.Events.Interfaces;
using UnityEngine;
using UnityEngine.Events;

namespace Interactables
{
    public class Key : MonoBehaviour, INoArgumentEventInvoker
    {
        /// <summary>
        /// Get-only, so the same UnityEvent instance is kept for the object's whole lifetime.
        /// </summary>
        public UnityEvent OnEventActive { get; } = new UnityEvent();

        [SerializeField] private string playerLayerName = "Player";

        private int _playerLayer;

        private void Start()
        {
            _playerLayer = LayerMask.NameToLayer(playerLayerName);
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            if(col.gameObject.layer != _playerLayer)
                return;
            
            OnEventActive.Invoke();
            // Deactivating also stops any further trigger events, so the event fires only once per
            // activation.
            gameObject.SetActive(false);
        }

        public void RegisterObserver(UnityAction action)
        {
            OnEventActive.AddListener(action);
        }

        public void RemoveObserver(UnityAction action)
        {
            OnEventActive.RemoveListener(action);
        }
        
        private void OnEnable()
        {
            EventManager.RegisterKeyGrabbedInvoker(this);
        }
        
        private void OnDisable()
        {
            EventManager.RemoveKeyGrabbedInvoker(this);
        }
    }
}
