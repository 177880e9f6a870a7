using UnityEngine;

public class ObjectDestroy : MonoBehaviour 
 {
	public float HowMany;
		// Use this for initialization
		void Start ()
		{			
            // Zero means the object is kept until atOnceDestroy is called.
            if (HowMany == 0) // делали на уничтожение
                return;

            Destroy(this.gameObject, HowMany);
        }			
		
		public void atOnceDestroy()
		{
            Destroy(this.gameObject);
        }
	}
