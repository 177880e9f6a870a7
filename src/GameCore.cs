/*
 * Runs one game session as a scene singleton reached through myAddress, which Awake sets. A
 * session is either Arcade, scored against a saved best score, or PassingLevel, where
 * ConditionsForVictory tracks progress and stars for a level loaded by id. Both start paths build
 * the map through MapCore, spawn figures and show a banner. Score and frozen-block events then
 * feed the victory check, and rotations are a saved counter spent by RotateFigure and topped up by
 * ProductsRotate.
 */
using UnityEngine;
using MapCore;
public class GameCore : MonoBehaviour {
	public static GameCore myAddress;
	public static GameCore.TypeGame curTypeGame;
	public enum TypeGame{
		Arcade,
		PassingLevel
	};

	
	int bestScore;
	int curScore;
	int curRotation;
	int curIdLevel;
	public int currentIdLevel{
		get{return curIdLevel;}
	}
	public int score{
		get{return curScore;}
	}
	
	public int rotation{
		get{return curRotation;}
		// Assigning adds to the count instead of replacing it, so rotation = 5 raises it by 5.
		set{curRotation += value;}
	}
	
	Level curLevel;
	ConditionsForVictory conditionsForVictory;
	
	public GameObject effect_1;
	public GameObject effect_2;
	public RectTransform ProgressBar;

	
	
	void Awake () {
		myAddress = this;
	}
	// Use this for initialization
	void Start () {
		bestScore = SaveLoadManager.GetBestScore();
		curRotation = SaveLoadManager.GetRotations();
	}
	void Update(){
		if (Input.GetKeyDown(KeyCode.Space)){
			ScoreToAdd(1000);
		}
		if (Input.GetKeyDown(KeyCode.Z)){
			ScoreToAdd(100);
		}
		if (Input.GetKeyDown(KeyCode.X)){
			GameOver();
		}
	}
	
	public void TestStartGame(Level level){
		curLevel = level;
		StartGame(curLevel);
	}
	
	public void StartGame(int idLevel){
		curIdLevel = idLevel;
		curLevel = ManagerDataLevel.myAddress.GetLevel(curIdLevel);
		StartGame(curLevel);
	}
	
	public void StartArcadeGame(){
		curScore = 0;
		
		MapCore.MapCore.myAddress.SetCreateLevelArcade();
		MapCore.MapCore.myAddress.GenerateFigureInGame();

		MenuCore.myAddress.LabelHeader.SetBestScore(0);
		
		curTypeGame = TypeGame.Arcade;
		
		BonusCheck();

		ManagerGoogle.myAddress.ShowBanner();
	}

	/// <summary>
	/// The map is built from the curLevel field but the win conditions from lv, so curLevel must be
	/// set first; every caller here passes curLevel itself.
	/// </summary>
	private void StartGame(Level lv){
		curScore = 0;
		MapCore.MapCore.myAddress.SetCreateLevel(curLevel);
		MapCore.MapCore.myAddress.GenerateFigureInGame();

		conditionsForVictory = new ConditionsForVictory(lv);
		
		curTypeGame = TypeGame.PassingLevel;
		
		BonusCheck();

		ManagerGoogle.myAddress.ShowBanner();
	}
	
	// Начать сначала
	public void RestartGame(){
		// Clears the map first; a PassingLevel restart with no curLevel stops the game without
		// starting another.
		StopGame();
		
		if (curTypeGame == TypeGame.Arcade)
			StartArcadeGame();
		else if (curLevel != null)
			StartGame(curLevel);
	}
	
	public void StopGame(){
		
		GeneratorMap.GetInstance().ClearMap();
		GeneratorMap.GetInstance().ClearAllFigure();
		
		// Сохраняем лучший результат
		GoogleLiderboardManager.GetInstance().submitScore(bestScore);
	}
	
	public void GameOver(){

		ShowAd ();

		if (curTypeGame == TypeGame.PassingLevel){
			print ("LevelComplete");

			MenuCore.myAddress.ShowPanelLevelComplete();
			ManagerDataLevel.myAddress.UpdateDataLevel(curIdLevel, conditionsForVictory.counStar);
		}else{
			print ("GameOver");
			MenuCore.myAddress.ShowPanelGameOver();
		}
	}
	
	public void NextLevel(){
		// Level ids run 1 to 125, so level 125 has no next level.
		if (curIdLevel + 1 <= 125){
			StopGame();
			StartGame(curIdLevel + 1);
		}
	}
	
	// Bool проверка следующего уровня, заблокирован или нет
	public bool IsBlockedNextLevel(){
		// Stars are counted per level pack, for whichever pack is current. For example, leaving
		// level 50 with 149 stars in the pack blocks the next level even if level 50 has stars;
		// with 150 it is open.
		int countStarCurLevel = CountStarManager.GetCountStar(ManagerDataLevel.myAddress.GetCurrentNameLPack(),curIdLevel);
		// Следующий level будет доступен, если curLevel уже пройден
		if (countStarCurLevel == 0)
			return true;
		
		int sumCountStar = CountStarManager.GetTotalNumberAtPackStar(ManagerDataLevel.myAddress.GetCurrentNameLPack());
		// Заблокирован, если нет достаточного кол-ва звезд
		if (sumCountStar < 150 && curIdLevel == 50)
			return true;
		if (sumCountStar < 225 && curIdLevel == 75)
			return true;
		if (sumCountStar < 300 && curIdLevel == 100)
			return true;
		
		return false;
	}
	
	public void BackLevel(){
		if (curIdLevel - 1 >= 1){
			StopGame();
			StartGame(curIdLevel - 1);
		}
	}

	public void RotateFigure(){
		// The count is spent and saved only while it is below 9999; at 9999 or more it stays as it
		// is. The figure turns in both cases.
		if (myAddress.rotation < 9999){
			curRotation--;
			SaveLoadManager.SetRotations(curRotation);
		}
		GeneratorMap.GetInstance().RotateFigure();
	}
	
	public void ScoreToAdd(int scorePlus){
		curScore += scorePlus;
		
		// Если PassingLevel
		if (curTypeGame == TypeGame.PassingLevel){
			// conditionsForVictory exists only after a level start, so this branch relies on
			// StartGame(Level) having run.
			conditionsForVictory.EarnedScore(scorePlus);
			MenuCore.myAddress.SetProgressLevel(conditionsForVictory.progress, conditionsForVictory.counStar);
			InspectionVictory();
		}
		// Если ArcadeMode
		else{
			// The header shows the running score through SetBestScore, while bestScore is raised
			// and saved only once the run beats it.
			MenuCore.myAddress.LabelHeader.SetBestScore(curScore);
			if (curScore > bestScore){
				bestScore = curScore;
				SaveLoadManager.SetBestScore(bestScore);
			}
		}
	}
	
	// Записываем новую сумму поворотов
	public void ProductsRotate(int addRotate){
		curRotation += addRotate;
		SaveLoadManager.SetRotations(curRotation);
		MenuCore.myAddress.UpdateButtonRotateFigure();
	}
	
	// Ресвет частиц
	public void NodeEffect(Vector3 posNode){
		Instantiate(effect_1, posNode, effect_1.transform.rotation);
		GameObject go = Instantiate(effect_2, posNode, effect_2.transform.rotation);
		go.GetComponent<EnergyUp>().EnergyUpEffect(ProgressBar);
	}
	
	public void SmashedFrozenBlocks(){
		conditionsForVictory.SmashedFrozenBlocks();
		InspectionVictory();
	}
	
	public void InspectionVictory(){
		if (conditionsForVictory.Victory()){
			MenuCore.myAddress.ShowPanelLevelComplete();
			ManagerDataLevel.myAddress.UpdateDataLevel(curIdLevel, conditionsForVictory.counStar);
			ShowAd();
		}
	}

	void BonusCheck(){
		string installed = PlayerPrefs.GetString("bonusInstalledGame","no");
		// A stored name other than "no" is checked once: 100 rotations are granted only if that
		// app is installed, and the key is reset to "no" either way.
		if (installed != "no"){
			if (Other.GetApplicationInstalled(installed))
				ProductsRotate(100);

			PlayerPrefs.SetString("bonusInstalledGame","no");
		}
	}

	int nShow;
	void ShowAd(){
		// The first two calls only raise nShow. The third finds 2, shows an interstitial and
		// leaves nShow at 1, so from then on every second call shows one.
		if (nShow == 2){
			ManagerGoogle.myAddress.HideBanner();
			ManagerGoogle.myAddress.ShowAdInterstitial();
			nShow = 0;
		}
		nShow++;
	}
}
