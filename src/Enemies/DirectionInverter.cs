/*
 * Plays a scream and makes a player's movement input inverted for a set time when the player
 * enters this trigger. Start caches the two layer numbers so each trigger event compares plain
 * integers. Both the other object and this object must be on the expected layers before anything
 * happens. The sound plays before the PlayerController lookup, so a player-layer object without
 * that component still hears the scream but is not affected.
 */
using Player;
using UnityEngine;

namespace Enemies
{
    public class DirectionInverter : MonoBehaviour
    {
        [SerializeField] private string playerLayerName = "Player";
        [SerializeField] private string inverterLayerName = "DirectionInverter";
        /// <summary>
        /// Seconds passed to the input's InvertDirection; how the timing runs is up to the IInput
        /// implementation.
        /// </summary>
        [SerializeField] private float invertedDirectionTime = 3f;
        [SerializeField] private AudioClip scream;
        [SerializeField] private AudioSource audioSource;

        private int _playerLayer;
        private int _inverterLayer;

        // Start is called before the first frame update
        private void Start()
        {
            _playerLayer = LayerMask.NameToLayer(playerLayerName);
            _inverterLayer = LayerMask.NameToLayer(inverterLayerName);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Both checks are needed: this object may be moved off the inverter layer to switch
            // the effect off without removing the component.
            if (other.gameObject.layer != _playerLayer || gameObject.layer != _inverterLayer)
                return;
            print(scream);
            audioSource.PlayOneShot(scream);
            var controller = other.GetComponent<PlayerController>();
            if (!controller)
                return;

            controller.Input.InvertDirection(invertedDirectionTime);
        }
    }
}
