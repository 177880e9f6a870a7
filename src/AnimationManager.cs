/*
 * Plays the menu and screen transitions by firing named triggers on the assigned Animators. The
 * trigger is chosen from MenuCore.currentStateApp at call time, so one Show call plays a different
 * transition depending on the screen being left. Start enables the background and playing-field
 * Animators and schedules the main menu and rating button half a second later. A coroutine fades
 * every map node, and each frame may prompt a random more-game button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationManager : MonoBehaviour {

    public Animator am_InterfaceBackground;
    public Animator am_Menu, am_HeaderMenu;

    public Animator am_PlayingMenu, am_Shop, am_SelectionLeve, am_LevelComplete, am_GameOver, am_PlayingField;
    public Animator am_MoreGame;
    public List<Animator> amList_MoreGameButton;

    void Start () {
		am_InterfaceBackground.enabled = true;
        am_PlayingField.enabled = true;
        Invoke("ShowMainMenu", 0.5f);
        Invoke("ShowButtonRating", 0.5f);
	}

    /// <summary>
    /// Lets other code schedule any method of this class by name after a delay; the name must match
    /// a method here exactly for Invoke to run it.
    /// </summary>
    public void InvokeAnimation(string methodName, float delayTime)
    {
        Invoke(methodName, delayTime);
    }

    void ShowButtonRating()
    {
        am_HeaderMenu.SetTrigger("ShowButtonRating");
    }

    #region -=Secondary=- Выйти в меню
    /// <summary>
    /// From the main menu or the shop it replays the menu entrance. From pack selection it plays
    /// the back transition and hides the header back button. Any other state only logs an error.
    /// </summary>
    public void ShowMainMenu()
    {
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.MainMenu)
        {
            am_Menu.SetTrigger("ShowMenu");
        }
        else if (MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionPackMenu)
        {
            am_Menu.SetTrigger("BackToMenu");
            am_HeaderMenu.SetTrigger("HideButtonBack");
        }
        else if (MenuCore.currentStateApp == MenuCore.ApplicationState.ShopMMenu)
        {
            am_Menu.SetTrigger("ShowMenu");
        }
        else
        {
            Debug.LogError("невозможно вернуться из " + MenuCore.currentStateApp.ToString() + " в MainMenu");
        }
    }
    /// <summary>
    /// From the main menu it opens pack selection and shows the back button. Both return paths show
    /// the more-game panel again, and returning from level selection also closes the progress lock
    /// on the header. Other states only log an error.
    /// </summary>
    public void ShowSelectionPack()
    {
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.MainMenu)
        {
            am_Menu.SetTrigger("ShowSelectionPack");
            am_HeaderMenu.SetTrigger("ShowButtonBack");
        }
        else if (MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionLevelGame) // можно вернуться из SelectionLevelGame
        {
            am_Menu.SetTrigger("BackSelectionPack");
            am_HeaderMenu.SetTrigger("CloseLockForProgress");
            ShowMoreGame();

        }
        else if(MenuCore.currentStateApp == MenuCore.ApplicationState.Game)
        {
            am_Menu.SetTrigger("BackSelectionPack");
            ShowMoreGame();
        }
        else
        {
            Debug.LogError("невозможно вернуться из " + MenuCore.currentStateApp.ToString() + " в SelectionPack");
        }
    }
    /// <summary>
    /// Only pack selection and the game state fire a header transition; any other state does
    /// nothing and logs nothing.
    /// </summary>
    public void ShowSelectionLevel()
    {
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionPackMenu)
        {
            am_HeaderMenu.SetTrigger("GoToSelectionLevel");
        }
        else if(MenuCore.currentStateApp == MenuCore.ApplicationState.Game)
        {
            am_HeaderMenu.SetTrigger("GoToSelectionLevelOutGame");
        }
    }
    public void ShowGameMenu()
    {
        am_HeaderMenu.SetTrigger("GoToGame");
    }
    #endregion
    public void ShowMoreGame()
    {
         am_MoreGame.SetTrigger("Show");
    }
	#region -=Hide=-
	public void HideMainMenu()
    {
        am_Menu.SetTrigger("HideMenu");
    }
    public void HideSelectionPack()
    {
        am_Menu.SetTrigger("HideSelectionPack");
    }
    public void HideSelectionLevel()
    {
        am_SelectionLeve.SetTrigger("Hide");
    }
    public void HidePlayingMenu()
    {
        am_PlayingMenu.SetTrigger("Close");
    }
    public void HideShop()
    {
        am_Shop.SetTrigger("Hide");
    }
    /// <summary>
    /// With the default false it hides the level-complete panel; passing true hides the game-over
    /// panel instead.
    /// </summary>
    public void HideGameOver(bool GameOverPanel = false)
    {
        if (GameOverPanel == false)
        {
            am_LevelComplete.SetTrigger("Hide");
        }
        else
        {
            am_GameOver.SetTrigger("Hide");
        }
    }
    public void HideMoreGame()
    {
        am_MoreGame.SetTrigger("Hide");
    }
    #endregion
    /// <summary>
    /// Параметр transparent = bool = переводит картинку в прозрачный\нормальный режим.
    /// </summary>
    public void SetAlphaNodeMap(bool transparent = false)
    {
        StartCoroutine("SetNodeAlphaAnim", transparent);
    }
    /// <summary>
    /// Each pass raises iter by 0.1 and hands it to every node of GeneratorMap's grid, so the value
    /// climbs from 0.1 to about 1 over roughly ten short waits. The grid is read again on each
    /// pass, so a replaced map is picked up mid-fade.
    /// </summary>
    IEnumerator SetNodeAlphaAnim(bool transparent = false)
    {
        float iter = 0f;

        while (iter <= 1f)
        {
            iter += 0.1f;

            if (transparent == true)
            {
                NodeElement[,] arrayMap = GeneratorMap.GetInstance().mapNodes;
                int rows = arrayMap.GetLength(0);
                int columns = arrayMap.GetLength(1);

                for (int i = 0; i < rows; i++)
                {
                    for (int k = 0; k < columns; k++)
                    {
                        NodeElement ne = arrayMap[i, k];
                        ne.SetAlphaTransparent(iter);
                    }
                }

            }
            else
            {
                NodeElement[,] arrayMap = GeneratorMap.GetInstance().mapNodes;
                int rows = arrayMap.GetLength(0);
                int columns = arrayMap.GetLength(1);

                for (int i = 0; i < rows; i++)
                {
                    for (int k = 0; k < columns; k++)
                    {
                        NodeElement ne = arrayMap[i, k];
                        ne.SetAlphaNotTransparent(iter);
                    }
                }
            }

            yield return new WaitForSeconds(0.01f);
        }

    }
    void Update()
    {
        AnimateRandomMoreGameButton();
    }
    void AnimateRandomMoreGameButton()
    {
        // Random.Range with ints excludes the upper bound. This fires with a 1 in 100 chance per
        // frame, picks only indexes 0 to 2, and needs at least three buttons in the list.
        if (Random.Range(0,100) == 0)
        {
            amList_MoreGameButton[Random.Range(0, 3)].SetTrigger("ClickMe");
        }
        
    }
}
