/*
 * Animates a boost effect by moving its scale back and forth between a wider and a narrower target
 * while spinning it about its own up axis. Each time a target is reached, the narrower target's
 * width is re-rolled, so the pulse varies.
 */
using UnityEngine;
public class NosEffect : MonoBehaviour 
{

    private enum  ScaleState
    {
        Mid,Top
    }
    public  Transform transform;
    Renderer rnd;
    Vector3 vScaleMid, vScaleTop;
    ScaleState scaleState;
    /// <summary>
    /// With a Lerp factor of deltaTime × 58, a 60 fps frame gives about 0.97, and any frame of 1/58
    /// s or longer clamps to 1. The scale therefore nearly snaps to each target within a frame or
    /// two.
    /// </summary>
    float smooth = 58f;

    // Use this for initialization
    void Start ()
    {
        transform = gameObject.transform;
        rnd = transform.GetComponent<Renderer>();
        // Both targets start at depth 1. The narrower one is 1.3 wide and tall, the wider one 1.7.
        vScaleMid = vScaleTop = new Vector3(1.0f, 1.0f, 1.0f);
	    vScaleMid.x = vScaleMid.y = 1.3f;
        vScaleTop.x = vScaleTop.y = 1.7f;
    }
	
	// Update is called once per frame
	void Update ()
	{
	    float deltaTime = Time.deltaTime;

        switch (scaleState)
        {
            case ScaleState.Mid:
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleTop, deltaTime * smooth);

                // Only x is tested, with a tolerance of 0.0001, before the state flips.
                if (Mathf.Abs(transform.localScale.x - vScaleTop.x) < 0.0001)
                {
                    scaleState = ScaleState.Top;
                    // Only x is re-rolled, so y stays at 1.3 and the shape stretches unevenly.
                    vScaleMid.x = Random.Range(1.1f, 1.3f);
                }
                break;
            case ScaleState.Top:
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleMid, deltaTime * smooth);

                if (Mathf.Abs(transform.localScale.x - vScaleMid.x) < 0.0001)
                {
                    scaleState = ScaleState.Mid;
                    vScaleMid.x = Random.Range(1.3f, 1.5f);
                }
                break;
        }
        // Spins at a rate proportional to frame time, about the object's current up axis.
        transform.RotateAround(transform.up, 50f * deltaTime);
	}

    void OnEnable()
    {
        // The renderer and scales are set in Start, which runs after the first OnEnable, so the
        // reset is skipped on that first enable.
        if (rnd)
        {
            transform.localScale = vScaleMid;
            rnd.enabled = true;
            scaleState = ScaleState.Mid;
        }
    }
    void OnDisable()
    {
        if (rnd)
        {
            // Only hides the renderer. The scale and state are restored on the next enable.
            rnd.enabled = false;
        }
    }

}
