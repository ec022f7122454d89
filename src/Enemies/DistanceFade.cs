using UnityEngine;

namespace Enemies
{
    /// <summary>
    /// Changes the alpha of this sprite from how far the player is, while the player stays inside
    /// this object's trigger. On enter, the current distance is stored as the reference for the
    /// visit. Each stay frame sets alpha to one minus the current-to-reference ratio, so alpha
    /// grows as the player gets closer. Exit and Start both fall back to the lowest alpha. Every
    /// change goes through SetColor, which clamps the value.
    /// </summary>
    public class DistanceFade : MonoBehaviour
    {
        [SerializeField] private string playerLayerName = "Player";
        [SerializeField] private string enemyLayerName = "Enemies";
        /// <summary>
        /// Lower bound for SetColor's clamp, so the sprite never becomes fully invisible.
        /// </summary>
        [SerializeField, Range(0.1f, 0.5f)] private float minimumAlpha = 0.2f;
        private int _playerLayer;
        private int _enemiesLayer;

        private float _alphaChannel;
        /// <summary>
        /// Reference distance measured on trigger entry; stay frames divide by it.
        /// </summary>
        private float _distanceToPlayer;
        private float _currentDistance;

        private SpriteRenderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
        }

        // Start is called before the first frame update
        private void Start()
        {
            _playerLayer = LayerMask.NameToLayer(playerLayerName);
            _enemiesLayer = LayerMask.NameToLayer(enemyLayerName);
            SetColor();
        }

        private void SetColor()
        {
            // Clamps into [minimumAlpha, 1]. Exit stores 0, and Start runs before any alpha is
            // set, so both show minimumAlpha. Example: -0.3 becomes 0.2, and 1.4 becomes 1.
            _alphaChannel = Mathf.Clamp(_alphaChannel, minimumAlpha, 1f);
            // Color is a struct, so it is copied, edited and assigned back for the change to take
            // effect.
            var color = _renderer.color;
            color.a = _alphaChannel;
            _renderer.color = color;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer != _playerLayer || gameObject.layer != _enemiesLayer)
                return;

            _distanceToPlayer = Vector2.Distance(other.transform.position, transform.position);
            _currentDistance = _distanceToPlayer;
            // Both values are equal at this point, so the ratio is 1 and the sprite starts fully
            // opaque.
            _alphaChannel = _currentDistance / _distanceToPlayer;
            SetColor();
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            if (other.gameObject.layer != _playerLayer || gameObject.layer != _enemiesLayer)
                return;

            _currentDistance = Vector2.Distance(other.transform.position, transform.position);
            // Example: reference 4 and current 1 give 1 - 0.25 = 0.75. Current 4 gives 0, which is
            // clamped to minimumAlpha.
            _alphaChannel = 1f - (_currentDistance / _distanceToPlayer);
            SetColor();
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.layer != _playerLayer || gameObject.layer != _enemiesLayer)
                return;

            _alphaChannel = 0f;
            SetColor();
        }
    }
}
