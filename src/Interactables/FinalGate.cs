/*
 * A level exit that plays its opening animation when a key-grabbed event fires and, once open,
 * loads the next level when a player-layer collider enters its trigger.
 */
using Core.Events;
using Levels;
using UnityEngine;

namespace Interactables
{
    public class FinalGate : MonoBehaviour
    {
        private static readonly int Open = Animator.StringToHash("open");
        [SerializeField] private string playerLayerName = "Player";

        private Animator _anim;
        private bool _isOpen;
        private int _playerLayer;

        private void Awake()
        {
            _anim = GetComponent<Animator>();
        }

        private void Start()
        {
            // If no layer has this name, NameToLayer returns -1, which no object's layer equals,
            // so the gate never triggers.
            _playerLayer = LayerMask.NameToLayer(playerLayerName);
        }

        private void OpenGate()
        {
            _anim.SetBool(Open, true);
            _isOpen = true;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // A player entering before the key is grabbed is ignored.
            if (other.gameObject.layer != _playerLayer || !_isOpen) return;
            
            LevelLoader.Instance.NextLevel();
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable so a disabled gate does not react to the event.
            EventManager.RegisterKeyGrabbedObserver(OpenGate);
        }

        private void OnDisable()
        {
            EventManager.RemoveKeyGrabbedObserver(OpenGate);
        }
    }
}
