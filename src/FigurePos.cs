/// <summary>
/// A cell offset or field cell: x to the right, y upward.
/// </summary>
[System.Serializable]
public class FigurePos {
	public int x;
	public int y;

	public FigurePos(int x, int y){
		this.x = x;
		this.y = y;
	}
}
