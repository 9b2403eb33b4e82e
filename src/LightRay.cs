using UnityEngine;

/// <summary>
/// Fades a lens flare by camera direction: full when looking roughly along +X, fading out as the
/// view turns away or tilts.
/// </summary>
public class LightRay : MonoBehaviour {

    public Transform cameraTransform;

    public LensFlare flare;
    /// <summary>
    /// below this angle to the right, alpha is 1
    /// </summary>
    public float xLookAtEndAngle = 45f;

    /// <summary>
    /// when ray rotate to right to this angle, alpha is 0
    /// </summary>
    public float xAlphaLerpEndAngle = 75f;

    /// <summary>
    /// from this angle, alpha decrease when the ray rotate to up,alpha is 1
    /// </summary>
    public float yAlphaLerpStarAngle = 15f;

    /// <summary>
    /// when ray rotate to up to this angle, alpha is 0
    /// </summary>
    public float yAlphaLerpEndAngle = 30f;



    static Vector3 STANDARD_FOWARD = Vector3.right;

	// Use this for initialization
	void Start () {
        if (cameraTransform == null)
        {
            cameraTransform = Camera.main.transform;
        }
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 dir = -cameraTransform.forward;
        float xAngle = Vector3.Angle(dir, STANDARD_FOWARD);
        
        float alpha = 1;
        if (xAngle >= xLookAtEndAngle)
        {
            if (xAngle < xAlphaLerpEndAngle)
            {
                // Linear fade between the two angles, e.g. with 45 and 75, an angle of 60 gives
                // brightness 0.5.
                alpha = (xAngle - xLookAtEndAngle) / (xAlphaLerpEndAngle - xLookAtEndAngle);

                alpha = Mathf.Clamp01(1 - alpha);
               
                flare.brightness = alpha;
            }
            else
            {
                flare.brightness = 0;
            }
           
        }
        if (xAngle < xAlphaLerpEndAngle)
        {
            // eulerAngles.x is 0 to 360; getFixedAngle maps it to -180..180, and positive values
            // mean looking down.
            float yAngle = MathHelper.getFixedAngle(cameraTransform.eulerAngles.x);
            if ( yAngle > yAlphaLerpStarAngle)
            {
                // Vertical fade multiplies the horizontal one, e.g. tilt 22.5 with 15 and 30
                // halves it.
                flare.brightness = alpha * Mathf.Clamp01( 1 - (yAngle - yAlphaLerpStarAngle) / (yAlphaLerpEndAngle - yAlphaLerpStarAngle) );
            }
            else if (yAngle > yAlphaLerpEndAngle)
            {
                flare.brightness = 0f;
            }
            else
            {
                flare.brightness = alpha;
            }
        }
    }

   

    
}
