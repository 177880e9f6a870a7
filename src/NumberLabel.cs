/*
 * Draws a non-negative integer as a row of digit images under this object. SetNumber turns the
 * value into characters, and SetLabel grows or shrinks the row of Image children to match the
 * digit count. Each child then gets the sprite in listSpriteNumber at its digit's value. The row
 * starts from the object's first child, captured in Awake, and extra digits are clones of it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NumberLabel : MonoBehaviour
{
    public List<Sprite> listSpriteNumber = new List<Sprite>();
    private List<Image> listImage = new List<Image>();
    
    
    private int curCountNumber = 1;    // текуший размер количества начночек
    
    public int valueNumber;// записаное значение
    
    // Use this for initialization
    void Awake()
    {                                                 		
        // Child 0 must exist and carry an Image, because every added digit is cloned from it.
        listImage.Add(this.transform.GetChild(0).GetComponent<Image>());
    }
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // только целое не отрицательное число    
    public void SetNumber(int n)
    {
        if(n < 0)
        {
            Debug.LogError("SetNumber < 0");
            return;
        }

        valueNumber = n;

        SetLabel(n.ToString().ToCharArray());
    }

    private void SetLabel(char[] arChNumber)
    {
        // вписываем символы в обьекты и если нужно меняем размер обьекта
        if (curCountNumber < arChNumber.Length)
        {
            IncreaseNumberSymbols(arChNumber.Length - curCountNumber);
        }
        else if (curCountNumber > arChNumber.Length)
        {
            ReduceNumberSymbols(curCountNumber - arChNumber.Length);
        }

        curCountNumber = arChNumber.Length;

        for (int i = 0; i < curCountNumber; i++)
        {
            listImage[i].gameObject.name = arChNumber[i].ToString();
            // Example: 305 uses the sprites at indices 3, 0 and 5, so listSpriteNumber needs an
            // entry for every digit value that can appear.
            listImage[i].sprite = listSpriteNumber[ int.Parse( arChNumber[i].ToString() ) ];          
        }   
    }

    private void IncreaseNumberSymbols(int on)
    {
        // создаем  on - объеков чтоб впистать символы
        for (int i = on; i > 0; i--)
        {
            GameObject buf = Instantiate(listImage[0].gameObject);
            buf.transform.SetParent(transform);
            buf.transform.localScale = Vector3.one;
            // добавляем обьеь в список
            listImage.Add(buf.GetComponent<Image>());
        }
    }

    private void ReduceNumberSymbols(int on)
    {
        for (int i = on; i > 0; i--)
        {
            // Removes entries from index on down to 1 and never index 0, so the template child
            // always survives; since on is at most the count minus one, every index is valid.
            Destroy(listImage[i].gameObject);
            listImage.RemoveAt(i);
        }
    }


}
