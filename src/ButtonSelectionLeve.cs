/*
 * Shows one level button. SetData fills in the number, the locked or unlocked background and the
 * earned stars, using sprites held by MenuCore. A press shrinks the button to 0.9 scale; release
 * restores it, plays the button sound and starts that level only when it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;


public class ButtonSelectionLeve : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

    int idLevel; // ID уровня
    public Image BecButton; // Картинка заднего плана
    public Text NumberLeve;
    public List<Image> ListImageStar = new List<Image>();

    RectTransform rTransform;
    bool inLock = true;
    float minSize = 0.9f;
    float normSize = 1f;
    // Use this for initialization
    void Awake()
    {
        rTransform = GetComponent<RectTransform>();
    }
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // Установить крассоту ? :D
    public void SetAlphaColor(float alpha = 1)
    {
        // The background and stars become plain white with the given alpha, while the number keeps
        // its own colour and changes only alpha.
        Color cWhite = Color.white; cWhite.a = alpha;
        Color cText = NumberLeve.color; cText.a = alpha;
        BecButton.color = cWhite;
        NumberLeve.color = cText;

        foreach (Image imgStar in ListImageStar)
        {
            imgStar.color = cWhite;
        }
    }

    /// <summary>
    /// Установить данные для кнополчки
    /// </summary>
    /// <param name="nLeve">ID уровня</param>
    /// <param name="counStar">Количество звезд.</param>
    /// <param name="lockLevel">Наличие замка.</param>
    public void SetData(int nLeve, int counStar, bool lockLevel)
    {

        idLevel = nLeve;
        NumberLeve.text = nLeve.ToString();
        inLock = lockLevel;

        if (lockLevel == true)
        {
            BecButton.sprite = MenuCore.myAddress.dataButtonSelectionLeve.BeckLockLevel;
        }
        else
        {
            BecButton.sprite = MenuCore.myAddress.dataButtonSelectionLeve.BeckLevel;
        }

        // очищам от прошлых звезд
        foreach (Image img in ListImageStar)
        {
            img.sprite = MenuCore.myAddress.dataButtonSelectionLeve.StarEmpty;
        }

        // заполняем новыми
        for (int i = 0; i < counStar; i++)
        {
            ListImageStar[i].sprite = MenuCore.myAddress.dataButtonSelectionLeve.StarCompleted;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (inLock == false)
        {
            MenuCore.myAddress.GoToGame(idLevel);
        }
        rTransform.localScale = new Vector3(normSize, normSize, normSize);
        SoundController.myAddress.ButtonSound();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        rTransform.localScale = new Vector3(minSize, minSize, minSize);
    }
}
