using UnityEngine;

/// <summary>
/// One line of the debug console, coloured by its kind.
/// </summary>
public class TextConsol {
	public enum Type{Log, Warning, Error, doing}
	public string text;
	public Color color;

	public TextConsol(string text, Type type){
		this.text = text;
		if (type == Type.Warning)
			color = Color.yellow;
		else if (type == Type.Error)
			color = Color.red;
		else if (type == Type.doing)
			color = Color.green;
		else
			color = Color.white;
	}
}
