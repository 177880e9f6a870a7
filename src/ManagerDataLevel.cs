using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the level packs of the scene, reads a level from its pack's text and fills the
/// level-selection pages; reached through the static myAddress set in Awake.
/// </summary>
public class ManagerDataLevel : MonoBehaviour {
	public static ManagerDataLevel myAddress;

	// текст пакетов уровней, индекс = id пакета
	public List<TextAsset> listLevelPack = new List<TextAsset>();

	int curIdPack;
	string[] namePack = {"RegularPack", "ManiaPack"};
	// Stars of the pack each page needs: pages 3, 4 and 5 open at 150, 225 and 300.
	int[] mustStarPage = {0, 0, 150, 225, 300};

	void Awake () {
		myAddress = this;
	}

	public void SetLevelPack(int id){
		curIdPack = id;
	}

	public string GetCurrentNameLPack(){
		return namePack[curIdPack];
	}

	// One line a level, "size|walls|frozen|one two three star scores", cells "x,y" split by
	// spaces, an empty part for none: "8|3,3 4,4|1,1 6,6|20 40 60".
	public Level GetLevel(int id){
		string[] part = listLevelPack[curIdPack].text.Split('\n')[id - 1].Split('|');
		string[] score = part[3].Split(' ');
		Level lv = new Level();
		lv.mapSize = (MapCore.MapSize)int.Parse(part[0]);
		lv.listWalls = ParseCells(part[1]);
		lv.listFrozenBlocks = ParseCells(part[2]);
		lv.scoreOneStar = int.Parse(score[0]);
		lv.scoreTwoStar = int.Parse(score[1]);
		lv.scoreThreeStar = int.Parse(score[2]);
		return lv;
	}

	List<FigurePos> ParseCells(string cells){
		List<FigurePos> list = new List<FigurePos>();
		foreach (string c in cells.Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries)){
			string[] xy = c.Split(',');
			list.Add(new FigurePos(int.Parse(xy[0]), int.Parse(xy[1])));
		}
		return list;
	}

	// заполняет страницу перед экраном и закрывает её, если не хватает звёзд
	public void UpdatePage(){
		ManagerSelectionLeve msl = MenuCore.myAddress.GetComponent<ManagerSelectionLeve>();
		int page = msl.GetCurPagination();
		int countStar = CountStarManager.GetTotalNumberAtPackStar(GetCurrentNameLPack());
		FillPage(msl.GetListButtonCurPege(), page, countStar);
		msl.pageCenter.closedPanel.SetActive(countStar < mustStarPage[page]);
		msl.pageCenter.closedPanelText.text = countStar + "/" + mustStarPage[page];
	}

	// заполняет страницу за экраном и закрывает её, если не хватает звёзд
	public void UpdateNextPage(int where = 1){
		ManagerSelectionLeve msl = MenuCore.myAddress.GetComponent<ManagerSelectionLeve>();
		int page = msl.GetNextPagination(where);
		int countStar = CountStarManager.GetTotalNumberAtPackStar(GetCurrentNameLPack());
		FillPage(msl.GetListButtonNextPege(), page, countStar);
		msl.WhetherNextPageIsClosed(countStar < mustStarPage[page], countStar, mustStarPage[page]);
	}

	// Page p holds levels p*25+1 .. p*25+25; a level is locked on a closed page (under its stars
	// of the pack, countStar) or while the level before it has no star.
	void FillPage(List<ButtonSelectionLeve> listButton, int page, int countStar){
		string pack = GetCurrentNameLPack();
		bool closed = countStar < mustStarPage[page];
		for (int i = 0; i < listButton.Count; i++){
			int id = page * 25 + i + 1;
			bool lockLevel = closed || (id > 1 && CountStarManager.GetCountStar(pack, id - 1) == 0);
			listButton[i].SetData(id, CountStarManager.GetCountStar(pack, id), lockLevel);
		}
	}

	// сохраняет звёзды уровня, если их больше сохранённых
	public void UpdateDataLevel(int id, int countStar){
		string pack = GetCurrentNameLPack();
		if (countStar > CountStarManager.GetCountStar(pack, id))
			CountStarManager.SetCountStar(pack, id, countStar);
	}
}
