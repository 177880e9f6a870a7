using System.Collections.Generic;

/// <summary>
/// One level of a pack: the field size, its walls and frozen blocks, and the score for each star.
/// </summary>
[System.Serializable]
public class Level {
	public MapCore.MapSize mapSize;
	public List<FigurePos> listWalls = new List<FigurePos>();
	public List<FigurePos> listFrozenBlocks = new List<FigurePos>();
	public int scoreOneStar;
	public int scoreTwoStar;
	public int scoreThreeStar;
}
