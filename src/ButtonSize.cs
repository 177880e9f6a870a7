using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Press feedback: shrinks while held and restores on release, with an optional click sound.
/// </summary>
public class ButtonSize : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    RectTransform rTransform; // Позиция кнопки
    Image imageButton; // ссылка на картинку
    public bool eventAlphaThreshold; // если эсть прозрачность, то на какой альфе триггерим кнопку?
    public float minSize = 0.9f; // минимальный размер кнопки при нажатии
    float normSize = 1; // нормальный размер кнопки
    public bool PlaySound = true; // Нужно ли издавать звук при нажатии на кнопку?
    void Awake()
    {
        rTransform = GetComponent<RectTransform>();
        imageButton = GetComponent<Image>();
        // The rest size is taken from the initial x scale, so pre-scaled buttons restore
        // correctly. minSize is absolute, not relative.
        normSize = rTransform.localScale.x;
    }
	void Start () {
	    if (eventAlphaThreshold == true)
        {
            // Touches on pixels with alpha below 0.5 are ignored. Unity needs the sprite texture
            // to be readable for this.
            imageButton.eventAlphaThreshold = 0.5f;
        }
	}
    // Кнопка нажата
    public void OnPointerUp(PointerEventData eventData)
    {
        rTransform.localScale = new Vector3(normSize, normSize, normSize);
        if (PlaySound == true)
        {
            SoundController.myAddress.ButtonSound(); 
        }
    }
    // кнока зажата
    public void OnPointerDown(PointerEventData eventData)
    {
        rTransform.localScale = new Vector3(minSize, minSize, minSize);
    }
}
