// Stand-in for the Android native plugin: screen anchors and object bounds in screen pixels.
using UnityEngine;

public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }

public static class PreviewScreenUtil
{
    public static Rect getObjectBounds(GameObject go)
    {
        Transform t = go.transform;
        Vector3 s = t.lossyScale;
        Camera cam = Camera.main;
        float w, h;
        RectTransform rt = go.GetComponent<RectTransform>();
        if (rt != null)
        {
            w = System.Math.Abs(rt.sizeDelta.x * s.x);
            h = System.Math.Abs(rt.sizeDelta.y * s.y);
        }
        else
        {
            BoxCollider2D box = go.GetComponent<BoxCollider2D>();
            Vector2 size = box != null ? box.size : Vector2.zero;
            float ppu = Screen.height / (2f * cam.orthographicSize);
            w = System.Math.Abs(size.x * s.x * ppu);
            h = System.Math.Abs(size.y * s.y * ppu);
        }
        Vector3 c = cam != null ? cam.WorldToScreenPoint(t.position) : t.position;
        return new Rect(c.x - w / 2f, c.y - h / 2f, w, h);
    }
}
