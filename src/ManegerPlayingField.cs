/*
 * Resizes and shifts the playing-field RectTransform to the settings listed for each map size. The
 * change is animated by coroutines that overshoot by 20 units and then settle on the target. A map
 * size with no entry falls back to size 560 and a zero offset. GetOffsetCell returns the same
 * per-size offset, unscaled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class ManegerPlayingField : MonoBehaviour {


    [Serializable]
    public struct DPlayingField
    {
        public MapCore.MapSize MapSize;
        public float SizeField;
        public Vector2 OffsetCell;
    }

    public static ManegerPlayingField myAddress;

    public Animator ma_Animator;

    public RectTransform rectTr_PlayingField;
    // для каждого размера поля, свои настройки :3
    public List<DPlayingField> listDPlayingField;
    float sizeField;
    Vector2 offsetField;
    void Awake()
    {
        myAddress = this;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SetDefault()
    {
        SetSizeField(560, Vector2.zero);
    }
    public void SetSizeField(MapCore.MapSize mapSize)
    {
        ma_Animator.enabled = false;

        float size = 560;
        Vector2 offset = Vector2.zero;
        // There is no break, so when several entries share a map size the last one wins;
        // GetOffsetCell returns the first match instead.
        foreach (DPlayingField f in listDPlayingField)
        {
            if (f.MapSize == mapSize)
            {
                size = f.SizeField;
                offset = f.OffsetCell;
            }
        }

        SetSizeField(size, offset);
    }

    void SetSizeField(float size, Vector2 offset)
    {
        sizeField = size;
        // The stored offset is the cell offset times 100, negated: OffsetCell (0.5, -1) becomes
        // anchoredPosition (-50, 100).
        offsetField.x = offset.x * 100; 
        offsetField.y = offset.y * 100;
        offsetField.x *= -1; offsetField.y *= -1;

        // Nothing animates when both the width and the position already match the target.
        if (sizeField != rectTr_PlayingField.sizeDelta.x || offsetField != rectTr_PlayingField.anchoredPosition)
        {
            StartCoroutine(SetSizeOffset());
        }
    }
    IEnumerator SetSizeOffset()
    {
        float curSize = rectTr_PlayingField.sizeDelta.x;
        Vector2 curOffset = rectTr_PlayingField.anchoredPosition;
        int addSize = 20;
        // The first pass overshoots the target by 20 in the direction of travel: growing from 560
        // to 600 lerps toward 620, then CloserSize pulls back to 600. Mathf.Lerp clamps an iter
        // above 1, so the last step lands exactly.
        if (sizeField < curSize) addSize *= -1;

        float iter = 0f;

        while (iter <= 1f)
        {
            iter += 0.1f;
            float size = Mathf.Lerp(curSize, sizeField + addSize, iter);
            Vector2 offset = new Vector2(Mathf.Lerp(curOffset.x, offsetField.x, iter), Mathf.Lerp(curOffset.y, offsetField.y, iter));

            rectTr_PlayingField.sizeDelta = new Vector2(size, size);
            rectTr_PlayingField.anchoredPosition = offset;
            yield return new WaitForSeconds(0.01f);
        }

        StartCoroutine(CloserSize());
    }
    IEnumerator CloserSize()
    {
        float curSize = rectTr_PlayingField.sizeDelta.x;

        float iter = 0f;

        while (iter <= 1f)
        {
            iter += 0.1f;
            float size = Mathf.Lerp(curSize, sizeField, iter);

            rectTr_PlayingField.sizeDelta = new Vector2(size, size);
            yield return new WaitForSeconds(0.01f);
        }

    }

    public Vector2 GetOffsetCell(MapCore.MapSize mapSize)
    {
        foreach (DPlayingField f in listDPlayingField)
        {
            if (f.MapSize == mapSize)
            {
                return f.OffsetCell;
            }
        }

        return new Vector2(0,0);
    }

}
