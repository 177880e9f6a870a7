using UnityEngine;
using System.Collections.Generic;
using MapCore;

/// <summary>
/// Builds the field's nodes and answers for the field and the three pieces: full lines, clearing,
/// game-over checks and rotation.
/// </summary>
public class GeneratorMap : MonoBehaviour {
	static GeneratorMap instance;
	public static GeneratorMap GetInstance(){
		return instance;
	}

	public GameObject nodePrefab;
	public FigureGroup figure_group_left;
	public FigureGroup figure_group_bottom;
	public FigureGroup figure_group_right;
	public int count_figure_candidate;
	// [x, y]: x to the right, y upward
	public NodeElement[,] mapNodes = new NodeElement[0, 0];

	// distance between two cells, the same as a dragged piece's
	const float cellSize = 0.519f;

	void Awake () {
		instance = this;
	}

	public void CreateMap(MapSize mapSize, List<FigurePos> listWalls, List<FigurePos> listFrozenBlocks){
		DestroyMap();

		int size = (int)mapSize;
		Vector2 offset = ManegerPlayingField.myAddress.GetOffsetCell(mapSize);
		mapNodes = new NodeElement[size, size];
		for (int x = 0; x < size; x++){
			for (int y = 0; y < size; y++){
				Vector3 pos = transform.position + new Vector3(offset.x + x * cellSize, offset.y + y * cellSize, 0);
				GameObject go = Instantiate(nodePrefab, pos, Quaternion.identity);
				go.transform.SetParent(transform);
				go.name = "Node " + x + " " + y;

				NodeElement node = go.GetComponent<NodeElement>();
				node.map_pos_x = x;
				node.map_pos_y = y;
				mapNodes[x, y] = node;
			}
		}

		// walls stay busy for the whole game
		foreach (FigurePos fp in listWalls){
			mapNodes[fp.x, fp.y].isBusy = true;
			mapNodes[fp.x, fp.y].gameObject.tag = "Walls";
		}
		foreach (FigurePos fp in listFrozenBlocks){
			mapNodes[fp.x, fp.y].isBusy = true;
			mapNodes[fp.x, fp.y].SetFrozen(true);
		}
	}

	public void DestroyMap(){
		foreach (NodeElement node in mapNodes)
			Destroy(node.gameObject);
		mapNodes = new NodeElement[0, 0];
	}

	/// <summary>
	/// 0 none, 1 the row through y is full, 2 the column through x is full, 3 both.
	/// Walls are busy, so they count as full.
	/// </summary>
	public int ChackLineOrRowComplete(int x, int y){
		bool isRow = true;
		bool isColumn = true;
		for (int i = 0; i < MapCore.MapCore.NumberCellsDiagonal; i++){
			if (!mapNodes[i, y].isBusy) isRow = false;
			if (!mapNodes[x, i].isBusy) isColumn = false;
		}

		int result = 0;
		if (isRow) result += 1;
		if (isColumn) result += 2;
		return result;
	}

	/// <summary>
	/// Clears the rows (by y) and columns (by x) named in the lists, each cell once, walls left.
	/// Returns true when something was cleared.
	/// </summary>
	public bool RowOrLineComplete(List<FigurePos> rows, List<FigurePos> columns){
		List<NodeElement> listClear = new List<NodeElement>();
		for (int i = 0; i < MapCore.MapCore.NumberCellsDiagonal; i++){
			foreach (FigurePos fp in rows)
				AddToClear(mapNodes[i, fp.y], listClear);
			foreach (FigurePos fp in columns)
				AddToClear(mapNodes[fp.x, i], listClear);
		}
		if (listClear.Count == 0)
			return false;

		int countFrozen = 0;
		foreach (NodeElement node in listClear){
			if (node.isFrozen) countFrozen++;
			ClearNode(node);
		}

		// the field is already cleared when the victory is checked
		bool isLevel = GameCore.curTypeGame == GameCore.TypeGame.PassingLevel;
		if (isLevel){
			for (int i = 0; i < countFrozen; i++)
				GameCore.myAddress.SmashedFrozenBlocks();
		}
		// one point a cell
		GameCore.myAddress.ScoreToAdd(listClear.Count);
		EffectsScore.myAddress.ScoreUpdate();
		if (isLevel){
			foreach (NodeElement node in listClear)
				GameCore.myAddress.NodeEffect(node.transform.position);
		}
		return true;
	}

	void AddToClear(NodeElement node, List<NodeElement> listClear){
		if (!node.CompareTag("Walls") && !listClear.Contains(node))
			listClear.Add(node);
	}

	void ClearNode(NodeElement node){
		node.isBusy = false;
		node.isFrozen = false;
		node.SetColor(ColorNode.NUll);
	}

	// True when no active piece fits anywhere as it is
	public bool VerifyIdentityToGameOver(){
		bool isAnyActive = false;
		foreach (FigureGroup group in GetFigureGroups()){
			if (!group.isActive) continue;
			isAnyActive = true;
			if (IsFigureFits(group.listPosFigureElements))
				return false;
		}
		return isAnyActive;
	}

	// True when no active piece fits in any of its other forms
	public bool VerifyRotateToGameOver(){
		bool isAnyActive = false;
		foreach (FigureGroup group in GetFigureGroups()){
			if (!group.isActive) continue;
			isAnyActive = true;
			FigureGroup.FigureForm form = group.nextRotateForm;
			for (int i = 0; i < group.currentFigureStruct.count_rotate_variants && form != FigureGroup.FigureForm.NONE; i++){
				FigureVariantStruct variant = FigureVariant.GetFigureAtForm(form);
				if (IsFigureFits(variant.listFP))
					return false;
				form = variant.nextRotateForm;
			}
		}
		return isAnyActive;
	}

	// The rule of FigureGroup.isFigureMagnite, from any start node but a wall
	bool IsFigureFits(List<FigurePos> listFP){
		int size = MapCore.MapCore.NumberCellsDiagonal;
		for (int x = 0; x < size; x++){
			for (int y = 0; y < size; y++){
				if (mapNodes[x, y].CompareTag("Walls")) continue;
				bool isFits = true;
				foreach (FigurePos fp in listFP){
					int cx = x + fp.x;
					int cy = y + fp.y;
					if (cx < 0 || cx > size - 1 || cy < 0 || cy > size - 1 || mapNodes[cx, cy].isBusy){
						isFits = false;
						break;
					}
				}
				if (isFits)
					return true;
			}
		}
		return false;
	}

	// Every piece still to place turns to its next form, keeping its colour
	public void RotateFigure(){
		foreach (FigureGroup group in GetFigureGroups()){
			if (group.isActive && group.nextRotateForm != FigureGroup.FigureForm.NONE){
				FigureGroup.FigureForm form = group.nextRotateForm;
				group.ClearForm();
				group.InitFigure(form);
			}
		}
	}

	// Walls too: the next game builds the field again
	public void ClearMap(){
		foreach (NodeElement node in mapNodes)
			ClearNode(node);
	}

	public void ClearAllFigure(){
		foreach (FigureGroup group in GetFigureGroups()){
			group.ClearForm();
			group.isActive = false;
			group.SetAnimInitTrue();
		}
		count_figure_candidate = 0;
	}

	FigureGroup[] GetFigureGroups(){
		return new FigureGroup[] { figure_group_left, figure_group_bottom, figure_group_right };
	}
}
