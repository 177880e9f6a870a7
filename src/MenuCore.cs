/*
 * Drives the app's screens as one scene-wide controller: Awake stores the instance in the static
 * myAddress, and the static currentStateApp records which screen is showing. Each GoTo, shop and
 * panel method switches panel objects, plays AnimationManager transitions, refreshes the header
 * and sets currentStateApp. Back and the page buttons read that state to decide what to do.
 * Starting and leaving play goes through GameCore, MapCore and ManegerPlayingField, and Escape
 * presses in Update are routed through Back. The serializable helper classes at the end are
 * inspector-filled view holders that render the header, star progress, the rotation and sound
 * buttons, pack star totals and a random banner.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuCore : MonoBehaviour
{
	// состояние приложения
	public enum ApplicationState : int
	{
		/// <summary>
		/// Values run from 0 to 6 in declaration order; Back handles every value except MainMenu,
		/// which it leaves without any action.
		/// </summary>
		MainMenu = 0, 			// главное меню
		SelectionPackMenu,		// меню выбора пакетов
		SelectionLevelGame,		// меню выбора уровней
		Game,					// сама игра
		GameOver,				// когда проиграл
		ShopMMenu,				// магазин в меню
		ShopGame				// магазин в игре
	}

	// блок логики GUI
	// экземпляр GUI
	public static MenuCore myAddress = null;
	// состояние GUI
	public static ApplicationState currentStateApp;
	
	// панели для приложения
	public GameObject mp_Menu;						// панель меню
	public GameObject mp_Play;						// панель игра
	public GameObject mp_SelectionLeve;				// панель выбора уровней
	public GameObject mp_Shop;						// панель магазина
	public GameObject mp_Rotate;					// панель кнопки повороты	
	public GameObject mp_GameOver;					// панель показа когда проиграл
	public GameObject mp_LevelComplete;				// панель показа когда пройден 
	public GameObject mp_MissingRotations;			// панель показа когда нет поворотов
	[Space]
	public GameObject ButtonArcadeLock;				// кнопка аркадной игры которая заблокирована

    [Space]
    public UIProgressToVictory Progress;
    /// <summary>
    /// These holders are plain serializable classes, so Unity fills their fields from the inspector
    /// and MenuCore only calls their methods.
    /// </summary>
    public BonusInstalledGame  bonusInstalledGame;
  	public LabelHeaderControler LabelHeader;
	public SelectionPackStar StarSelectionPack;
	public DataButtonSelectionLeve dataButtonSelectionLeve;
	public ButtonRotate buttonRotate;
	public ButtonSound buttonSound;


    /// <summary>
    /// Both managers are taken from this same GameObject in Awake; if either component is missing,
    /// GetComponent leaves the field null and the first screen change that uses it throws.
    /// </summary>
    private AnimationManager mc_AnimationManager;
    private ManagerSelectionLeve mc_ManagerSelectionLeve;
	
	/// <summary>
	/// Awake runs before any Start, so other scripts can reach this controller through myAddress
	/// from their own Start; if several instances exist, the last one to wake is the one stored.
	/// </summary>
	void Awake()
	{
		myAddress = this;
        // для проигрывания анимаций
        mc_AnimationManager = GetComponent<AnimationManager>();
        mc_ManagerSelectionLeve = GetComponent<ManagerSelectionLeve>();
    }

    // Use this for initialization
		void Start ()
		{
            // At launch the header is put into best-score mode, the same mode
            // GoToSelectionPackMenu restores.
            UpdateMenu();
        }
		
		// Update is called once per frame
		void Update ()
		{
			// The check runs before Back, so Escape on the pack menu lands on MainMenu and Quit
			// needs a second press once already on MainMenu.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
                if (currentStateApp == ApplicationState.MainMenu)
                    Application.Quit();
                Back();
            }       
        }


        #region Openin panels

        // открывает GUI для главного меню
        public void GoToMainMenu()
		{
            // Only the animation and the state change here; the header keeps whatever mode the
            // previous screen left it in.
            mc_AnimationManager.ShowMainMenu();
			currentStateApp = ApplicationState.MainMenu;
		}

		// показывает GUI выбора пакетов
		public void GoToSelectionPackMenu()
		{
            // если не скрыт, то скрываем
            if(mp_SelectionLeve.activeSelf)
                mc_AnimationManager.HideSelectionLevel();
            
            // The level grid is driven by two parties, AnimationManager and ManagerSelectionLeve,
            // and both are told to hide it here, so coming back from the level list leaves neither
            // of them showing it.
            mc_AnimationManager.ShowSelectionPack();
            mc_ManagerSelectionLeve.Hide();
			// The header switches to best-score mode, which hides the pack name and level number
			// objects.
			LabelHeader.SetBestScore(SaveLoadManager.GetBestScore());
			// The two named packs get their own totals for the pack buttons, while the no-argument
			// call returns the grand total that the 400-star check below compares against; SetStar
			// makes its own check on the sum of the two pack totals.
			StarSelectionPack.SetStar(CountStarManager.GetTotalNumberAtPackStar("RegularPack"),CountStarManager.GetTotalNumberAtPackStar("ManiaPack"));
			// This method only hides the lock button; it has no branch that shows it again when
			// the total is below 400.
			if(CountStarManager.GetTotalNumberAtPackStar() >= 400)
				ButtonArcadeLock.SetActive(false);
			
			// The star text is set after SetBestScore and shows the total over all packs, whereas
			// GoToSelectionLevel shows only one pack's total.
			LabelHeader.SetTotalNumberStars( CountStarManager.GetTotalNumberAtPackStar() );
			currentStateApp = ApplicationState.SelectionPackMenu;
		}

		// показывает GUI выбора уровней, для пакета по id $idLevelPak
		public void GoToSelectionLevel(int idLevelPak)
		{
			mc_AnimationManager.HideSelectionPack();
            mc_AnimationManager.HideMoreGame();

            // SetLevelPack has to run first, because GetCurrentNameLPack, the star lookup and
            // UpdatePage all read the pack it selects.
            ManagerDataLevel.myAddress.SetLevelPack(idLevelPak);
			string curNameLPack = ManagerDataLevel.myAddress.GetCurrentNameLPack();
			LabelHeader.SetNamePack(curNameLPack);
			LabelHeader.SetTotalNumberStars( CountStarManager.GetTotalNumberAtPackStar(curNameLPack) );

            mc_AnimationManager.ShowSelectionLevel();
            // GoToGame turns this panel off with SetActive(false), so here it is switched back on
            // as well as animated in.
            mp_SelectionLeve.SetActive(true);        
            mc_ManagerSelectionLeve.Show();
            ManagerDataLevel.myAddress.UpdatePage();
			currentStateApp = ApplicationState.SelectionLevelGame;				
		}
			
		// открывает игровой GUI	
		public void GoToGame(int idNameLevel)
		{
			// The state becomes Game before StartGame is called, so anything StartGame triggers
			// already sees the game state.
			currentStateApp = ApplicationState.Game;
			
			mp_Menu.SetActive(false);
			mp_SelectionLeve.SetActive(false);
			mp_Play.SetActive(true);
			
            mc_AnimationManager.ShowGameMenu();
            mc_ManagerSelectionLeve.Hide();

            LabelHeader.SetNumberLevel(idNameLevel);

			UpdateUI();
			// Reads GameCore.myAddress.rotation as it stands before StartGame runs.
			UpdateButtonRotateFigure();

			GameCore.myAddress.StartGame(idNameLevel);
		}

		// GoTo выхода из вамана до выбора уровней
		private void GoToSelectionLevelOutGame()
		{
			// Reverses GoToGame: both menu panels come back, and the pack name is read from
			// ManagerDataLevel's current pack rather than passed in.
			mp_Menu.SetActive(true);
			mp_SelectionLeve.SetActive(true);
            mc_AnimationManager.HidePlayingMenu();

			string curNameLPack = ManagerDataLevel.myAddress.GetCurrentNameLPack();
			LabelHeader.SetNamePack(curNameLPack);
			LabelHeader.SetTotalNumberStars( CountStarManager.GetTotalNumberAtPackStar(curNameLPack) );

            mc_AnimationManager.ShowSelectionLevel();
            mc_ManagerSelectionLeve.Show();
            ManagerDataLevel.myAddress.UpdatePage();

            // The game is stopped and the field cleared only after the level list is back on
            // screen; ManegerPlayingField is also reset here, which the arcade exit does not do.
            GameCore.myAddress.StopGame();
			MapCore.MapCore.myAddress.ClearTheField();
			ManegerPlayingField.myAddress.SetDefault();

			currentStateApp = ApplicationState.SelectionLevelGame;
		}
		
		// открывает игровой GUI аркадной игры	
		public void GoToArcadeGame()
		{
			// если пройдены все уровни
			if(CountStarManager.GetTotalNumberAtPackStar() >= 400)
			{
                mc_AnimationManager.HideSelectionPack();
                mc_AnimationManager.HideMoreGame();
                // Invoke finds DelayBeforeStartArcade by its name string, so the string must match
                // the method name. During the 0.3 s wait, currentStateApp is still
                // SelectionPackMenu, so Back or Escape in that window goes to the main menu.
                Invoke("DelayBeforeStartArcade",0.3f);
			}
		}

        // отложеный старт аркады
        void DelayBeforeStartArcade()
        {
			// Unlike GoToGame, this leaves the level selection panel and the header untouched and
			// shows no level number.
			mp_Menu.SetActive(false);
			mp_Play.SetActive(true);

			UpdateButtonRotateFigure();
			GameCore.myAddress.StartArcadeGame();           

			currentStateApp = ApplicationState.Game;
        }

		// GoTo выхода из вамана до выбора уровней
		public void GoToSelectionPackMenuOutArcade()
		{
			// Leaves arcade for the pack menu; the best score is read again from SaveLoadManager
			// before the pack screen shows.
			mp_Menu.SetActive(true);
            mc_AnimationManager.HidePlayingMenu();
			LabelHeader.SetBestScore(SaveLoadManager.GetBestScore());
            mc_AnimationManager.ShowSelectionPack();

			// The game stops and the map clears after the menu switch; unlike the level exit,
			// ManegerPlayingField.SetDefault is not called.
			GameCore.myAddress.StopGame();
			MapCore.MapCore.myAddress.ClearTheField();
			
			currentStateApp = ApplicationState.SelectionPackMenu;
		}


        #endregion



        // обрабатывает нажатие кнопки back
        public void Back()
		{
            // Back moves one step against forward navigation: pack menu to main menu, level list
            // to pack menu, game to the list or the pack menu depending on game type, GameOver to
            // a restart, and either shop to CloseShop.
            if (currentStateApp == ApplicationState.SelectionPackMenu)
            {
                GoToMainMenu();
            }
			else if(currentStateApp == ApplicationState.SelectionLevelGame)
			{
				GoToSelectionPackMenu();
			}
            else if (currentStateApp == ApplicationState.Game)
            {
				// GameCore.curTypeGame picks the exit: a PassingLevel game returns to the level
				// list, and any other type is treated as arcade and returns to the pack menu.
				if(GameCore.curTypeGame == GameCore.TypeGame.PassingLevel)
					GoToSelectionLevelOutGame();
				else
					GoToSelectionPackMenuOutArcade();
            }
			else if (currentStateApp == ApplicationState.GameOver)
            {
				// From a game-over or level-complete panel, Back restarts the current game instead
				// of leaving it.
				Button_RestartGame();
            }
			else if (currentStateApp == ApplicationState.ShopMMenu ||
			         currentStateApp == ApplicationState.ShopGame)
            {
				CloseShop();
            }
        }

		// открывает магазин
		public void OpenShop(bool ofMenu = false)
		{
			// ofMenu tells the two shop origins apart and records which one was used in
			// currentStateApp, so that CloseShop knows where to return.
			if(ofMenu)
            {
                mc_AnimationManager.HideMainMenu();
                mc_AnimationManager.HideMoreGame();
                currentStateApp = ApplicationState.ShopMMenu;
            }
			else
			{
                mc_AnimationManager.HidePlayingMenu();
                // In a game, the figures are animated away, the field is reset and the map is
                // dimmed; the delayed ShowFigureInGame in CloseShop undoes these steps.
                HideFigureInGame();
				ManegerPlayingField.myAddress.SetDefault ();
                mc_AnimationManager.SetAlphaNodeMap(true);
                currentStateApp = ApplicationState.ShopGame;
			}

            // The shop panel is activated directly, and a new banner game is picked each time the
            // shop opens.
            mp_Shop.SetActive(true);
            bonusInstalledGame.UpdateRandomBaner();
		}

		// вызывает покупку продукта под id $id
		public void Button_BuyProducts(int id)
		{
			// Only -1 and 1 to 5 start a purchase, each with its own product id string; any other
			// id, including 0, falls to default and does nothing.
			switch(id)
			{
			case -1:
				ManagerGoogle.myAddress.purchase("remove_ads");
				break;
			case 1:
				ManagerGoogle.myAddress.purchase("pay_1");
				break;
			case 2:
				ManagerGoogle.myAddress.purchase("pay_2");
				break;			
			case 3:
				ManagerGoogle.myAddress.purchase("pay_3");
				break;			
			case 4:
				ManagerGoogle.myAddress.purchase("pay_4");
				break;			
			case 5:
				ManagerGoogle.myAddress.purchase("pay_5");
				break;			
			default:
				break;
			}
								
		}
		
		// покидает магазин	
		public void CloseShop()
		{
            // HideShop runs first in both cases. After that, ShopMMenu returns to the main menu
            // and plays ShowMoreGame 0.4 s later, and any other state is treated as the in-game
            // shop.
            mc_AnimationManager.HideShop();          
            if (currentStateApp == ApplicationState.ShopMMenu)
            {
                GoToMainMenu();
                mc_AnimationManager.InvokeAnimation("ShowMoreGame", 0.4f);
            }
            else
            {
                // The state becomes Game at once, but the figures only reappear 0.5 s later, when
                // Invoke runs ShowFigureInGame by name.
                Invoke("ShowFigureInGame",0.5f);
                currentStateApp = ApplicationState.Game;            
            }
        }
		
		
		// скрывает фигуры с поля
		private void HideFigureInGame()
		{
			// Each of the three figure groups is handled only if it is active; its Animator is
			// enabled before the Hide trigger is set, while ShowFigureInGame only sets Start and
			// does not touch enabled.
			if(GeneratorMap.GetInstance().figure_group_left.isActive)
            {
                GeneratorMap.GetInstance ().figure_group_left.anim.enabled = true;
                GeneratorMap.GetInstance().figure_group_left.anim.SetTrigger("Hide");
            }


			
			if(GeneratorMap.GetInstance().figure_group_bottom.isActive)
            {
                GeneratorMap.GetInstance().figure_group_bottom.anim.enabled = true;
                GeneratorMap.GetInstance().figure_group_bottom.anim.SetTrigger("Hide");
            }

			if(GeneratorMap.GetInstance().figure_group_right.isActive)
            {
                GeneratorMap.GetInstance().figure_group_right.anim.enabled = true;
                GeneratorMap.GetInstance().figure_group_right.anim.SetTrigger("Hide");
            }

        }
		
		// показывает фигуры на поле
		private void ShowFigureInGame()
		{
            // Restores what OpenShop changed in a game: the play panel is turned back on, the map
            // alpha is restored, and the field is resized to MapCore's current map size before the
            // active groups get their Start trigger.
            mp_Play.SetActive(true);
			mc_AnimationManager.SetAlphaNodeMap(false);

            ManegerPlayingField.myAddress.SetSizeField(MapCore.MapCore.currentMapSize);

            if (GeneratorMap.GetInstance().figure_group_left.isActive)
				GeneratorMap.GetInstance().figure_group_left.anim.SetTrigger("Start");

            if (GeneratorMap.GetInstance().figure_group_bottom.isActive)
				GeneratorMap.GetInstance().figure_group_bottom.anim.SetTrigger("Start");		
			
			if(GeneratorMap.GetInstance().figure_group_right.isActive)
				GeneratorMap.GetInstance().figure_group_right.anim.SetTrigger("Start");		
			
			
		}
		
		// устанавливает прогрес уровня
		public void SetProgressLevel(float progress = 0, int counStar = 0)
		{					
			// Called with no arguments, this sets the bar to zero and clears the stored star count
			// without changing the star sprites; UpdateGameScoreGUI and CloseGameOver use this
			// reset.
			Progress.SetProgress(progress, counStar);
		}

        public void SettDffProgressLevel(int counStar)
        {
            Progress.SetDffProgress(counStar);
        }

		// показывает панель завершения игры
		public void ShowPanelGameOver()
		{						
            mp_GameOver.SetActive(true);
			currentStateApp = ApplicationState.GameOver;
            SoundController.myAddress.PlaySound(SoundController.SoundType.GameOver);
        }
		
		// показывает панель завершения уровня
		public void ShowPanelLevelComplete()
		{		
			// Level complete shares the GameOver state with ShowPanelGameOver; CloseGameOver tells
			// the two apart by whether mp_LevelComplete is active.
			mc_AnimationManager.SetAlphaNodeMap(true);
            // The level-complete stars are read from the counts that SetProgress built up, so this
            // has to run before anything calls SetProgressLevel() and resets them.
            Progress.UpdateProgressLevelComplete();
			ManegerPlayingField.myAddress.SetDefault ();
			mp_LevelComplete.SetActive(true);
			currentStateApp = ApplicationState.GameOver;
            SoundController.myAddress.PlaySound(SoundController.SoundType.GameOver);
        }

		// показывает панель когда завершилисть повороты
		public void ShowPanelMissingRotations()
		{
			// currentStateApp is not changed here, so while this panel shows, Back still acts as
			// it does in the state the game was already in.
			ManegerPlayingField.myAddress.SetDefault ();
			mc_AnimationManager.SetAlphaNodeMap(true);
			mp_MissingRotations.SetActive(true) ;
		}
		
		// закрывает панель завершения игры или уровня
		private void CloseGameOver()
		{
            // Only level complete needs the progress reset and map alpha restored; the else branch
            // hides the game-over panel.
            if (mp_LevelComplete.activeSelf)
            {
                // если отрыта панель завершения цровня
                mc_AnimationManager.HideGameOver(false);

                SetProgressLevel();
                mc_AnimationManager.SetAlphaNodeMap(false);
            }
            else
            {
                mc_AnimationManager.HideGameOver(true);
            }
        }
		
		// открывает ссылку в магазине приложений
		public void OpenGooglePlay(string url)
		{					
			// Each known key opens a fixed, hard-coded store URI; any other key matches no branch
			// and nothing opens.
			if(url == "Like")
                Application.OpenURL("market://details?id=com.AldaNex.BlockSpace");
            else if(url == "MoreGame")
                Application.OpenURL("market://search?q=pub:Educational games+for+babies+from+AlriTix");
            else if(url == "ZombieBlast")
                Application.OpenURL("market://details?id=com.AldaNex.ZombieBlast");
            else if (url == "FlowDots")
                Application.OpenURL("market://details?id=com.AlriTix.CyberDots");
            else if (url == "ZigZag")
                Application.OpenURL("market://details?id=com.AlriTix.ZigZagPortal");
        }



        #region Button
        public void Button_PageLeft()
		{
			// In the level list, both the data page and the view turn by -1; in a game, the button
			// steps back one level and the header shows the new id; in any other state it does
			// nothing.
			if(currentStateApp == ApplicationState.SelectionLevelGame)
			{
				ManagerDataLevel.myAddress.UpdateNextPage(-1);	
				mc_ManagerSelectionLeve.TurnPage(-1);
			}
			else if(currentStateApp == ApplicationState.Game)
			{				
				GameCore.myAddress.BackLevel();
				LabelHeader.SetNumberLevel( GameCore.myAddress.currentIdLevel );
			}		
		}
		
		public void Button_PageRight()
		{
			if(currentStateApp == ApplicationState.SelectionLevelGame)
			{
				ManagerDataLevel.myAddress.UpdateNextPage();	
			    mc_ManagerSelectionLeve.TurnPage();
			}
			else if(currentStateApp == ApplicationState.Game)
			{					
				// эта кнпка не для бесконечных луевней
				if(GameCore.myAddress.IsBlockedNextLevel())				
					return;
				
				// NextLevel only runs when IsBlockedNextLevel is false, and the header then shows
				// GameCore's updated currentIdLevel.
				GameCore.myAddress.NextLevel();
				LabelHeader.SetNumberLevel( GameCore.myAddress.currentIdLevel );
			}		
		}

		/// <summary>
		/// Used from the end-of-level panel: it advances first, then closes the panel, resets the
		/// header and progress, and returns to the Game state; when the next level is blocked, the
		/// panel stays open.
		/// </summary>
		public void Button_NextLevel()
		{
			// эта кнпка не для бесконечных уровней
			if(GameCore.myAddress.IsBlockedNextLevel())				
				return;
			
			GameCore.myAddress.NextLevel();
			CloseGameOver();
			UpdateGameScoreGUI();
			currentStateApp = ApplicationState.Game;
		}
		public void Button_Share()
		{
		}
		public void Button_Sound()
		{
            SoundController.myAddress.SoundSwitchOnOff();
            // Redraws the sound button after the toggle, because ButtonSound reads the current
            // AudioListener volume.
            buttonSound.Update();
        }		

		public void Button_RestartGame()
		{
			CloseGameOver();
			// before the restart, so an arcade restart's score header is not replaced by a level number
			UpdateGameScoreGUI();
			GameCore.myAddress.RestartGame();
			// Back in the GameOver state also ends up here, so this method finishes by setting the
			// state to Game.
			currentStateApp = ApplicationState.Game;
		}

		public void Button_RotateFigure()
		{
            SoundController.myAddress.ButtonSound();
			// With no rotations left, the in-game shop opens instead of the figure rotating;
			// otherwise the figure turns and the counter on the button is refreshed.
			if(GameCore.myAddress.rotation <= 0)
			{				
				OpenShop();				
				return;
			}
						
			GameCore.myAddress.RotateFigure();
			UpdateButtonRotateFigure();
		}	
		
		public void Button_MissingRotations_Shop()
		{
			// The panel is hidden through the Hide trigger on its Animator rather than with
			// SetActive, before the in-game shop opens.
			mp_MissingRotations.GetComponent<Animator>().SetTrigger("Hide");
			OpenShop();
		}

		public void Button_MissingRotations_GameOver()
		{
			mp_MissingRotations.GetComponent<Animator>().SetTrigger("Hide");
			GameCore.myAddress.GameOver();
		}

		public void Button_GoogleLiderboar()
		{                      
			GoogleLiderboardManager.GetInstance().ConncetButtonPress();			
		}

        public void Button_BonusInstalledGame()
        {
            // The id comes from the banner's last UpdateRandomBaner pick; it is saved under the
            // bonusInstalledGame PlayerPrefs key before the store details URI built from it is
            // opened.
            string url = bonusInstalledGame.GetidURLGame();
            PlayerPrefs.SetString("bonusInstalledGame", url);
            Application.OpenURL("market://details?id=" + url);
        }
        #endregion
        /// <summary>
        /// Example: a rotation of 5 shows the number 5 on the normal sprite; 9999 hides the number
        /// but keeps the normal sprite; 0 hides the number and shows the plus sprite. A negative
        /// count, or one above 9999, matches no branch and leaves the button as it was.
        /// </summary>
        public void UpdateButtonRotateFigure()
		{
			int count = GameCore.myAddress.rotation;

            if (count > 0 && count < 9999)
            {
                if (!buttonRotate.numberLabel.gameObject.activeSelf)
                    buttonRotate.numberLabel.gameObject.SetActive(true);

                buttonRotate.numberLabel.SetNumber(GameCore.myAddress.rotation);
                buttonRotate.ReplaceSprite(false);
            }
			else if(count == 9999)
			{
				if(buttonRotate.numberLabel.gameObject.activeSelf)
					buttonRotate.numberLabel.gameObject.SetActive(false);
				
				buttonRotate.ReplaceSprite(false);
			}
			else if(count == 0)
			{
				if(buttonRotate.numberLabel.gameObject.activeSelf)
					buttonRotate.numberLabel.gameObject.SetActive(false);
				
				buttonRotate.ReplaceSprite(true);
			}
        }
	
		#region Update GUI

		// обновляет UI
		private void UpdateUI()
		{									
		}
		
		// обновляет GUI родного меню
		private void UpdateMenu()
		{			
			LabelHeader.SetBestScore(SaveLoadManager.GetBestScore());		
		}
				
	    // обновляет GUI игры
		private void UpdateGameScoreGUI()
	    {
            // Shows the current level id, then sets the progress bar and star count back to zero
            // through SetProgressLevel().
            LabelHeader.SetNumberLevel( GameCore.myAddress.currentIdLevel );
			SetProgressLevel();
		}
		
		// обновляет кнопки поворота
		private void UpdateRotationGUI()
		{

		}
			
		#endregion
	}

    /// <summary>
    /// Header holder: best score, pack name and level number share one slot, and each setter leaves
    /// exactly one of the three objects active.
    /// </summary>
    [System.Serializable]
    public class LabelHeaderControler
    {       
        public GameObject Object_BestScore;     // лейбл лучшего результата
        public GameObject Object_NamePack;      // лейбл с именем пака 
        public GameObject Object_NumberLevel;   // лейбл с номером игрового уровня

        [Space]
        public NumberLabel Number_BestScore;     // лейбл лучшего результата
        public NumberLabel Number_Level;         // лейбл с номером игрового уровня
        [Space]
        public Image ImageNamePack;           // лейбл с именем пака 
        public Sprite NameManiaPack;
        public Sprite NameRegularPack;
        [Space]
        public Text TotalNumberOStarsAtPack;         // лейбл заработаных звездочек на данном уровне

        public void SetBestScore(int Value)
        {
            // The three objects are switched only when best score is not already showing, which
            // relies on the other setters keeping them exclusive.
            if (!Object_BestScore.activeSelf)
            {
                Object_BestScore.SetActive(true);
                Object_NamePack.SetActive(false);
                Object_NumberLevel.SetActive(false);
            }

            Number_BestScore.SetNumber(Value);
        }

        public void SetNamePack(string nPack)
        {
            // Unlike the other two setters, this one switches the objects on every call.
            Object_BestScore.SetActive(false);
            Object_NamePack.SetActive(true);
            Object_NumberLevel.SetActive(false);

            // Any name other than exactly ManiaPack gets the regular pack sprite.
            if (nPack == "ManiaPack")
            {
                ImageNamePack.sprite = NameManiaPack;
            }
            else
            {
                ImageNamePack.sprite = NameRegularPack;
            }
        }

        public void SetNumberLevel(int Value)
        {
            if (!Object_NumberLevel.activeSelf)
            {
                Object_BestScore.SetActive(false);
                Object_NamePack.SetActive(false);
                Object_NumberLevel.SetActive(true);
            }

            Number_Level.SetNumber(Value);
        }

        public void SetTotalNumberStars(int totalNumber)
        {
            // The star text is separate from the three header objects and keeps its value across
            // mode switches.
            TotalNumberOStarsAtPack.text = totalNumber.ToString();
        }
    }

    /// <summary>
    /// Progress holder: curCountStar counts the stars earned in the current attempt,
    /// oldCurCountStar holds the count passed to SetDffProgress, and the level-complete panel draws
    /// both.
    /// </summary>
    [System.Serializable]
    public class UIProgressToVictory
    {
        public List<Image> starHeader;   
        public List<Image> starLevelComplete; // звездочки в панеле LevelComplete

        [Space]
        public Image LevelComplete_Title; // обьект в панеле LevelComplete который в зависимости от результата будет или GameOver или LevelComplete
        public Sprite spriteLevelComplete; // спрайт для LevelComplete
        public Sprite spriteGameOver; // спрайт для GameOver
        [Space]
        public Image progressBar;  // прогрес бар
        public ParticleSystem Effect; // эффект лавна

        [Space]
        public Sprite emptyStar;
        public Sprite halfStar;
        public Sprite filledStar;

        int curCountStar; // текущие количесво звездочек
        int oldCurCountStar;    // предидущие количество звелочек

        public void SetDffProgress(int countStar)
        {
            // Starts a level: the bar is emptied, the earned count is cleared, and the first
            // countStar header stars are set to half. starHeader needs at least countStar entries,
            // or the List indexer throws.
            progressBar.fillAmount = 0;
            curCountStar = 0;
            oldCurCountStar = countStar;
            
            foreach (Image i in starHeader)
                i.sprite = emptyStar;

            for (int i = 0; i < countStar; i++)
                starHeader[i].sprite = halfStar;

        }

        // обновляет прогрес игры бара и звездочек
        public void SetProgress(float prBar, int countStar)
        {
            // The bar always takes prBar, but the effect only moves for positive progress; stars
            // are redrawn only when the count changes, and only the first countStar of them are
            // set to filled.
            progressBar.fillAmount = prBar;
            if (prBar > 0f)
                SetEffect(prBar);


            if (curCountStar != countStar)
            {
                for (int i = 0; i < countStar; i++)
                {
                    starHeader[i].sprite = filledStar;
                }

                curCountStar = countStar;
            }
        }

        private void SetEffect(float prBar)
        {            
            // Vector3.Lerp clamps prBar to the range 0 to 1, so the effect slides along y 2.97
            // from x -1.2 to x 1.2; a prBar of 0.5 gives x 0.
            Vector3 pos = Vector3.Lerp(new Vector3(-1.2f, 2.97f, 0), new Vector3(1.2f, 2.97f, 0), prBar);
            Effect.transform.position = pos;
            Effect.Play();
        }


        // обновления обьектов когда заполнен прогрес в панели завершения цровня
        public void UpdateProgressLevelComplete()
        {            
            // обновляем звездочки на панеле завершения уровня
            foreach (Image i in starLevelComplete)
                i.sprite = emptyStar;

            // Example: oldCurCountStar 1 and curCountStar 2 leave stars 0 and 1 filled and the
            // rest empty; with curCountStar 0, only the half stars remain and the title takes the
            // game-over sprite.
            for (int i = 0; i < oldCurCountStar; i++)
                starLevelComplete[i].sprite = halfStar;


            if (curCountStar != 0)
            {
                LevelComplete_Title.sprite = spriteLevelComplete;
                for (int i = 0; i <curCountStar; i++)
                    starLevelComplete[i].sprite = filledStar;

            }
            else
            {
                LevelComplete_Title.sprite = spriteGameOver;
            }
        }
    }

    [System.Serializable]
    public class DataButtonSelectionLeve
    {
        public Sprite BeckLevel;    // задник обьекта кнопки если уровни разблокированны
        public Sprite BeckLockLevel;    // задник обьекта кнопки если уровни заблокированны

        [Space]
        public Sprite StarEmpty;   // пустая звезда
        public Sprite StarCompleted;    // звезда пройденая
    }

    /// <summary>
    /// Banner holder: the ListGame entries come from the inspector, and curIdGame remembers which
    /// entry the last random pick showed, so GetidURLGame can return its id.
    /// </summary>
    [System.Serializable]
    public class BonusInstalledGame
    {
        [System.Serializable]
        public struct GameDescription
        {
            public string Name;                  // название приложения (для внутренних нужд)
            public string idURLGame;             // id пакета для google play
            public Sprite IconGame;              // иконка игры
            public Sprite IconReflection;        // иконка отражения
            public Sprite Text;                  // обьект отоброжения текста    
        }
            
        public Image IconGame;                              // обьект для отоброжения иконки 
        public Image IconReflection;                        // обьект для отоброжения отражения 
        public Image Text;                                  // обьект для отоброжения текста        
        public GameObject ButtonObject;                     // обьект самой кнопки игры  
               
        public List<GameDescription> ListGame = new List<GameDescription>();        // список споска игр
        private int curIdGame;                                                      // текущий идентификатор игры 

        // призводит рандом не установленых игр и призводит их отоброжение
        public void UpdateRandomBaner()
        {
            List<GameDescription> ListGameFree = new List<GameDescription>();   // новый список из свободных от установки игр

            // Only the first three ListGame entries are checked, so the list needs at least three
            // entries, and later entries are never offered.
            if (!Other.GetApplicationInstalled(ListGame[0].idURLGame))          // если игра не установлена
                ListGameFree.Add(ListGame[0]);                                  // то добавляем ее в список

            if (!Other.GetApplicationInstalled(ListGame[1].idURLGame))          // если игра не установлена
                ListGameFree.Add(ListGame[1]);                                  // то добавляем ее в список

            if (!Other.GetApplicationInstalled(ListGame[2].idURLGame))          // если игра не установлена
                ListGameFree.Add(ListGame[2]);                                  // то добавляем ее в список

            // если все установлены
            if(ListGameFree.Count == 0)
            {
                // When every checked game is installed, the button is hidden and curIdGame keeps
                // its previous value.
                ButtonObject.SetActive(false);
                return;
            }


            // Random.Range with int arguments excludes the upper bound, so with two free games
            // curInd is 0 or 1.
            int curInd = Random.Range(0, ListGameFree.Count);
            // IndexOf maps the pick back into ListGame using struct equality and returns the first
            // entry equal to it.
            curIdGame = ListGame.IndexOf(ListGameFree[curInd]);
            IconGame.sprite = ListGameFree[curInd].IconGame;
            IconReflection.sprite = ListGameFree[curInd].IconReflection;
            Text.sprite = ListGameFree[curInd].Text;
        }

        // возвращает id игры согласно текущему отоброжению
        public string GetidURLGame()
        {
            return ListGame[this.curIdGame].idURLGame;
        }
    }

    [System.Serializable]
    public class ButtonRotate
    {
        public Button button;                       // кнопка для поворотов фигур
        public NumberLabel numberLabel;
        public Sprite buttonNormHigh;
        public Sprite buttonNormPressed;
        public Sprite buttonPlusHigh;
        public Sprite buttonPlusPressed;

        // заменяет спрайты у кнопки коретировки во время показа плека +
        public void ReplaceSprite(bool plus = false)
        {
            SpriteState buttonSpriteState;
            buttonSpriteState = new SpriteState();

            if (plus)
            {
                buttonSpriteState.highlightedSprite = buttonPlusHigh;
                buttonSpriteState.pressedSprite = buttonPlusPressed;
                button.image.sprite = buttonPlusHigh;              
            }
            else
            {
                buttonSpriteState.highlightedSprite = buttonNormHigh;
                buttonSpriteState.pressedSprite = buttonNormPressed;
                button.image.sprite = buttonNormHigh;
            }

            button.spriteState = buttonSpriteState;
        }
    }

    [System.Serializable]
    public class ButtonSound
    {
        public Button button;                       // кнопка включения звука
        public Sprite buttonOnHigh;
        public Sprite buttonOnPressed;
        public Sprite buttonOffHigh;
        public Sprite buttonOffPressed;

        /// <summary>
        /// Unity does not call this each frame, since the class is not a MonoBehaviour; MenuCore
        /// calls it after toggling sound. Any non-zero AudioListener volume counts as on.
        /// </summary>
        public void Update()
        {
            SpriteState state;
            state = new SpriteState();

            if (AudioListener.volume != 0)
            {
                state.highlightedSprite = buttonOnHigh;
                state.pressedSprite = buttonOnPressed;
                button.image.sprite = buttonOnHigh;
            }
            else
            {
                state.highlightedSprite = buttonOffHigh;
                state.pressedSprite = buttonOffPressed;
                button.image.sprite = buttonOffHigh;
            }

            button.spriteState = state;
        }
    }

    [System.Serializable]
    public class SelectionPackStar
    {
        public Text Text_RegularPack;
        public Text Text_ManiaPack;
        public Text Text_Arcade;
        public GameObject LockArcade;

        /// <summary>
        /// Example: 120 and 150 give 120/150 and 150/150, a sum shown as 270/400, and the arcade
        /// lock stays visible until the sum reaches 400; this method only ever hides LockArcade.
        /// </summary>
        public void SetStar(int sRegular,int sMania)
        {
            Text_RegularPack.text = sRegular.ToString() + "/150";
            Text_ManiaPack.text = sMania.ToString() + "/150";

            int summStar = sRegular + sMania;
            if (summStar >= 400)
                LockArcade.SetActive(false);

            Text_Arcade.text = summStar.ToString() + "/400";
        }
    }
