using Player;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Status indicator that recolors three child sprites every frame, red when a condition holds and
/// white otherwise. Child 0 shows inverted controls. Child 1 shows a global light intensity of
/// exactly 0, as SenseController sets it. Child 2 shows an audio volume below 0.5, which
/// SenseController's 0.1 meets. The order of the children decides which icon shows which condition.
/// </summary>
public class UI : MonoBehaviour
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject audioSource;
    [SerializeField] private GameObject globalLight;

    // Update is called once per frame
    private void Update()
    {
        if(player.GetComponent<PlayerController>().Input.InvertedControl){
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
        }
        else{
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
        }

        // Exact compare to zero: a dimmed light such as 0.01 stays white.
        if (globalLight.GetComponent<Light2D>().intensity == 0){
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.red;
        }
        else{
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.white;
        }

        if (audioSource.GetComponent<AudioSource>().volume < 0.5){
            transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.red;
        }
        else{
            transform.GetChild(2).GetComponent<SpriteRenderer>().color = Color.white;
        }
    }
}
