/*
 * Scales the object uniformly so its bounds width becomes XMaxSize percent of the screen width,
 * e.g. 108 for width 1080 and XMaxSize 10. This runs in Awake and, unless calulateStartOnly, every
 * FixedUpdate.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

  
    public bool scaleDownOnly;
    public bool calulateStartOnly;
    public float XMaxSize=10;

  
    void Awake()
    {
        Calculate();
    }

  
	void FixedUpdate(){

    
        if (!calulateStartOnly)
 		    {
        Calculate();
       }
      
			}

    public void Calculate()
    {
        Rect bounds = PreviewScreenUtil.getObjectBounds(gameObject);

        float newSize = (Screen.width / 100f) * XMaxSize;

        if (bounds.width < newSize && scaleDownOnly)
        {
            return;
        }

        float scaleFactor = newSize / bounds.width;

        transform.localScale = transform.localScale * scaleFactor;
        
       
    }
}
