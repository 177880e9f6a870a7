/*
 * Shows objectLight while the pointer is held on this element; on release it hides the light again
 * and plays the shared button sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HeaderLightButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    public GameObject objectLight;

    public void OnPointerUp(PointerEventData eventData)
    {
        objectLight.SetActive(false);
        SoundController.myAddress.ButtonSound();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        objectLight.SetActive(true);
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
