/*
 * Enemy that watches along a fixed ray, lunges at the player and then re-aims. In Idle, each
 * Update raycasts along _direction for the player layer. A hit stores the player's position and
 * switches to Attack. An attack ends when the enemy reaches that stored position, by whole units,
 * or hits a wall. PrepareAgain then stops it and switches to Search. Search aims _direction at the
 * player's current position and returns to Idle, so the next ray uses the new aim. Touching the
 * player kills the player, and touching the melee-attack layer destroys this enemy.
 */
using UnityEngine;

public class Hunter : MonoBehaviour
{
    private enum State
    {
        Idle,
        Attack,
        Search
    }

    private Transform _playerTransform;
    private Vector2 _playerPosition;

    public AudioSource audioManager;
    public AudioClip heatcrab;
    public GameObject particleDestroyEffect;

    private Animator _anim;
    private Rigidbody2D _rb;
    private SpriteRenderer _sr;
    /// <summary>
    /// Holds a State value as int; the same numbers are also written to the animator's "state"
    /// parameter.
    /// </summary>
    private int _state;

    [SerializeField] private float jumpSpeed;
    /// <summary>
    /// Chooses the starting ray direction through SetDirection (0 down, 1 up, 2 left, 3 right). Any
    /// other value leaves _direction at zero.
    /// </summary>
    [SerializeField] private int _initialDirection;
    [SerializeField] private float distance;

    private Vector2 _direction;
    private int _layerMask;
    private int _playerLayer;
    private int _punchLayer;
    private int _wallLayer;

    // Start is called before the first frame update
    void Start()
    {
        SetDirection(_initialDirection);

        _playerPosition = Vector2.zero;

        _playerLayer = LayerMask.NameToLayer("Player");
        _wallLayer = LayerMask.NameToLayer("Walls");
        _punchLayer = LayerMask.NameToLayer("melee attack");
        // Bit mask that contains only the player layer, so the raycast ignores walls and every
        // other layer.
        _layerMask = 1 << _playerLayer;
        _anim = gameObject.GetComponent<Animator>();
        _rb = gameObject.GetComponent<Rigidbody2D>();
        _sr = gameObject.GetComponent<SpriteRenderer>();
        _state = (int)State.Idle;
    }

    void Update()
    {
        // The sprite is flipped for rightward aim (x > 0). Zero, vertical and leftward aim all
        // leave it unflipped.
        if(_direction.x > 0f){
            _sr.flipX = true;
        }
        else{
            _sr.flipX = false;
        }
        switch (_state)
        {
            case (int)State.Idle:
                FindPlayer(_direction);
                break;
            case (int)State.Search:
                SearchPlayer();
                break;
        }

        // Truncating to int compares whole units. Example: enemy (2.7, -0.3) and target (2.1, 0.9)
        // both give (2, 0), because truncation rounds toward zero, so the attack ends.
        if (_state == (int)State.Attack &&
            (int)transform.position.y == (int)_playerPosition.y &&
            (int)transform.position.x == (int)_playerPosition.x)
        {
            PrepareAgain();
        }
    }

    /// <summary>
    /// Only reached after a hit in FindPlayer, which is what sets _playerTransform.
    /// </summary>
    private void SearchPlayer()
    {
        _playerPosition = _playerTransform.position;
        // The aim is normalized so AttackPlayer's impulse size depends only on jumpSpeed, not on
        // the distance.
        _direction = (_playerTransform.position - transform.position).normalized;
        _state = (int)State.Idle;
    }

    private void SetDirection(int d)
    {
        switch (d)
        {
            // Down
            case 0:
                _direction = Vector2.down;
                break;
            // Up
            case 1:
                _direction = Vector2.up;
                break;
            // Left
            case 2:
                _direction = Vector2.left;
                break;
            // Right
            case 3:
                _direction = Vector2.right;
                break;
        }
    }
    

    /// <summary>
    /// Velocity is zeroed so the lunge stops. Search then re-aims on the next Update.
    /// </summary>
    private void PrepareAgain()
    {
        _rb.velocity = Vector2.zero;
        _state = (int)State.Search;
        _anim.SetInteger("state", (int)State.Idle);
    }

    /// <summary>
    /// Applies the lunge along the current aim and moves the animator's "state" to the Search
    /// value. Nothing in this class calls it.
    /// </summary>
    private void FinishPreparation()
    {
        AttackPlayer(_direction);
        _anim.SetInteger("state", (int)State.Search);
    }

    private void FindPlayer(Vector2 direction)
    {
        // TransformDirection rotates the aim by this object's rotation, so a rotated enemy looks
        // along its own axes.
        RaycastHit2D hit = Physics2D.Raycast(transform.position,
            transform.TransformDirection(direction), distance, _layerMask);

        if (hit)
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(direction) * hit.distance, Color.yellow);
            _playerTransform = hit.collider.gameObject.GetComponent<Transform>();
            _playerPosition = _playerTransform.position;
            print(heatcrab);
            audioManager.PlayOneShot(heatcrab);
            _anim.SetInteger("state", (int)State.Attack);
            // Leaving Idle stops further raycasts until the attack ends.
            _state = (int)State.Attack;
            return;
        }

        Debug.DrawRay(transform.position, transform.TransformDirection(direction) * distance, Color.white);
    }

    private void AttackPlayer(Vector2 direction)
    {
        // An impulse adds one velocity change at once. Example: aim (0, 1) with jumpSpeed 5 adds 5
        // units/s upward for a body of mass 1.
        _rb.AddForce(direction * jumpSpeed, ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.layer == _playerLayer){
            col.gameObject.GetComponent<Player.PlayerController>().KillMyself(true);
            print("f player");
        }
        // Wall hits end an attack only while attacking; walls are ignored in the other states.
        if(col.gameObject.layer == _wallLayer && _state == (int)State.Attack){
            PrepareAgain();
        }
        if(col.gameObject.layer == _punchLayer){
            KillMyself();
        }
    }

    private void KillMyself()
    {
        // Edits the main module of the referenced particle object before cloning it, so the
        // instance spawns with a red start color.
        var main = particleDestroyEffect.GetComponent<ParticleSystem>().main;
        main.startColor = new ParticleSystem.MinMaxGradient(Color.red);
        Instantiate(particleDestroyEffect, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
