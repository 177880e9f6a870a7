using UnityEngine;

/// <summary>
/// No members.
/// </summary>
public class OtherUi
{

}
/// <summary>
/// Pairs a normal and a small sprite under one name.
/// </summary>
[System.Serializable]
public class SpriteFragmentFigure
{
    public string Name;         // имя обьекта спрайта
    public Sprite Big_Sprite;         // спрайта обычного размера размер обьекта
    public Sprite Small_Sprite;       // спрайта малого размера обьекта
}
