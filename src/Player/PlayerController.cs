/*
 * Central player component that other scripts use to reach the IInput found on the same object. It
 * also handles death. Fall shrinks the player with a DOTween scale tween and then dies without
 * particles. KillMyself can spawn yellow particles, then asks LevelLoader to reset the level and
 * destroys the player.
 */
using Core.Input.Interfaces;
using DG.Tweening;
using Levels;
using UnityEngine;

namespace Player
{
    public class PlayerController : MonoBehaviour
    {
        public IInput Input { get; private set; }
        public float MoveVelocity
        {
            get
            {
                return moveVelocity;
            }
        }

        [Header("Player Stats")]
        [SerializeField]
        private float moveVelocity = 3f;

        [SerializeField]
        private Vector3 targetScale = Vector3.one;

        public GameObject destroyParticles;

        private void Awake()
        {
            // Set in Awake so PlayerMovement, PlayerMeleeAttack and the other scripts can read it
            // from their own Start, FixedUpdate or Update.
            Input = GetComponent<IInput>();
        }

        public void Fall()
        {
            // Tweens toward targetScale over 0.75 seconds; the death only happens in the
            // completion callback.
            transform.DOScale(targetScale, 0.75f).OnComplete(() => { KillMyself(false); });
        }

        public void KillMyself(bool canExplode)
        {
            if (canExplode)
            {
                // Tints the referenced particle object before cloning, so the instance starts
                // yellow.
                var main = destroyParticles.GetComponent<ParticleSystem>().main;
                main.startColor = new ParticleSystem.MinMaxGradient(Color.yellow);
                Instantiate(destroyParticles, transform.position, Quaternion.identity);
            }

            LevelLoader.Instance.ResetLevel();
            Destroy(gameObject);
        }
    }
}
