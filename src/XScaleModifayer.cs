/*
 * Rescales the object so that the bounds width from PreviewScreenUtil.getObjectBounds matches
 * XMaxSize percent of Screen.width. It runs at Awake and, unless calulateStartOnly is set, on
 * every FixedUpdate.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour
{
    public bool scaleDownOnly;
    public bool calulateStartOnly;
    
    public float XMaxSize = 10;

    void Awake()
    {
        Calculate();

    }


    void FixedUpdate()
    {
        if (!calulateStartOnly)
        {
            Calculate();
        }
    }


    public void Calculate()
    {
        Rect bounds = PreviewScreenUtil.getObjectBounds(gameObject);
        
        // A screen width of 1000 with XMaxSize 10 gives 100; a bounds width of 200 then gives
        // scaleCoef 0.5, which halves localScale.
        float xInPX = (Screen.width / 100f) * XMaxSize;
        
        // With scaleDownOnly set, an object already narrower than the target is left unchanged.
        if(bounds.width < xInPX && scaleDownOnly) {
            return;
        }
            
        float scaleCoef = xInPX / bounds.width;
            
        transform.localScale = transform.localScale * scaleCoef;
    }
}
