using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Applies sensory handicaps chosen in the inspector once at start. Vision problems turn the global
/// Light2D intensity to 0. Ear problems drop the audio source volume to 0.1. UI reads both values
/// every frame for its indicator icons.
/// </summary>
public class SenseController : MonoBehaviour
{
    [SerializeField] private GameObject audioSource;
    [SerializeField] private GameObject globalLight;

    [SerializeField] private bool visionProblems;
    [SerializeField] private bool earProblems;

    // Start is called before the first frame update
    private void Start()
    {
        if (visionProblems)
        {
            globalLight.GetComponent<Light2D>().intensity = 0f;
        }
        
        if (earProblems)
        {
            audioSource.GetComponent<AudioSource>().volume = 0.1f;
        }
    }
}
