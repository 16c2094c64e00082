using UnityEngine;

/// <summary>
/// Storm light that flashes for 2 s every 4 s with a thunder sound, resting at 0.3 intensity in
/// between.
/// </summary>
public class lightflicker : MonoBehaviour
{
    private float time = 4f;
    private float min = 0.1f;
    private float max = 2.5f;
    private float smoothTime = 10f;
    public AudioSource auThunder;
    private bool doFlicker;
    private bool isDisabled;

    // Use this for initialization
    void Start()
    {
        isDisabled = false;
        InvokeRepeating("startFlicker", 0.5f, time);
    }

    void startFlicker()
    {
        if (carscript.isGameOver == true || carscript.blnPause == true)
        {
            return;
        }

        // Timers keep running while the light is pooled and inactive, so they must check this
        // flag.
        if (isDisabled) return; //if for some sudden chance this light is from the pool

        auThunder.Play();
        doFlicker = true;
        Invoke("stopFlicker", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isDisabled) return; //if for some sudden chance this light is from the pool

        if (doFlicker)
        {
            // Moves toward a fresh random target between 0.1 and 2.5 every frame, giving an uneven
            // flicker.
            GetComponent<Light>().intensity = Mathf.Lerp(GetComponent<Light>().intensity, UnityEngine.Random.Range(min, max), Time.deltaTime * smoothTime);
        }
    }

    void stopFlicker()
    {
        doFlicker = false;
        //if for some sudden chance this light is from the pool
        if (!isDisabled)
            GetComponent<Light>().intensity = 0.3f;
    }

    void OnEnable()
    {
        isDisabled = false;
        GetComponent<Light>().intensity = 0.3f;
    }

    void OnDisable()
    {
        isDisabled = true;
        // The disabled light is left at 1.54 intensity; OnEnable sets it back to 0.3.
        GetComponent<Light>().intensity = 1.54f;
    }
}
