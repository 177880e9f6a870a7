using UnityEngine;
using MapCore;

/// <summary>
/// One cell of the field: its place in mapNodes, whether it is taken or frozen, and its colour.
/// </summary>
public class NodeElement : MonoBehaviour {
	public int map_pos_x;
	public int map_pos_y;
	public bool isBusy;
	public bool isFrozen;
	public ColorNode colorNode = ColorNode.NUll;

	// sprites of an empty and a frozen cell, wired on the prefab
	public Sprite emptySprite;
	public Sprite frozenSprite;

	SpriteRenderer spriteRenderer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void SetColor(ColorNode color){
		colorNode = color;
		if (color == ColorNode.NUll)
			spriteRenderer.sprite = emptySprite;
		else
			spriteRenderer.sprite = MapCore.MapCore.myAddress.GetSpriteByColor(color);
	}

	public void SetFrozen(bool frozen){
		isFrozen = frozen;
		if (frozen)
			spriteRenderer.sprite = frozenSprite;
		else
			SetColor(colorNode);
	}

	// iter runs 0 to 1
	public void SetAlphaTransparent(float iter){
		SetAlpha(1 - iter);
	}

	public void SetAlphaNotTransparent(float iter){
		SetAlpha(iter);
	}

	void SetAlpha(float alpha){
		Color color = spriteRenderer.color;
		color.a = alpha;
		spriteRenderer.color = color;
	}
}
