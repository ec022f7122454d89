/*
 * Trigger that catches the player in a hole. It moves the player to this object's position minus
 * offsetPosition and turns off the player's input. It then starts PlayerController.Fall, whose
 * scale tween ends in a non-exploding death and a level reset.
 */
using Player;
using UnityEngine;

namespace Interactables
{
    public class DeathHole : MonoBehaviour
    {
        [SerializeField] private string playerLayerName = "Player";
        [SerializeField] private Vector2 offsetPosition;

        private int _playerLayer;

        private void Start()
        {
            _playerLayer = LayerMask.NameToLayer(playerLayerName);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer != _playerLayer)
                return;
        
            other.transform.position = transform.position - (Vector3)offsetPosition;
            var controller = other.GetComponent<PlayerController>();
            // Input is disabled before the fall so the player cannot move out during the 0.75 s
            // tween.
            controller.Input.DisableInput();
            controller.Fall();
        }
    }
}
