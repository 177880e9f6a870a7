/*
 * Data for one figure variant; InitFigure reads its offsets, collider size and rotation successor.
 */
using System.Collections.Generic;
using UnityEngine;

public class FigureVariantStruct
{
    public Vector2 scaleColl2D;
    public List<FigurePos> listFP = new List<FigurePos>();
    public MapCore.ColorNode colorFigure;
    public FigureGroup.FigureForm nextRotateForm = FigureGroup.FigureForm.NONE;
    public int count_rotate_variants = 0;

}
