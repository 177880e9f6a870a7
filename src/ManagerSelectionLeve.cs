using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Two physical pages are reused. pageCenter is on screen, pageBehindScreen is filled off screen,
/// and each turn swaps their roles.
/// </summary>
public class ManagerSelectionLeve : MonoBehaviour {


    public RectTransform objectPagination; // Точки ялвяющиеся список страниц

    [Serializable]
    public struct Page // Данные на страницу уровней
    {
        public Animator pageAnimator;
        public GameObject closedPanel; // Панель, закрывающая данную страницу, что бы перейти к следующей надо набрать определенное кол-во очков (левел, штрафа)
        public Text closedPanelText; // Текст, показывающий текущее кол-во очков и сколько надо набрать.
        public List<ButtonSelectionLeve> listButton;
    }
    public Page pageCenter; // Текущая выбранная страница
    public Page pageBehindScreen; //Страница за экрано для смены уровней

    int pagination = 0; // Пагина :3
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // The off-screen page is refilled before the turn so it arrives showing the new data.
            ManagerDataLevel.myAddress.UpdateNextPage(-1);
            TurnPage(-1);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            ManagerDataLevel.myAddress.UpdateNextPage(1);
            TurnPage(1);
        }
    }

    /// <summary>
    /// Показать страницу с уровнями
    /// </summary>
    public void Show ()
    {
        pageCenter.pageAnimator.SetTrigger("LeftToCenter");
    }
    /// <summary>
    /// Спрятать страницу с уровнями
    /// </summary>
    public void Hide ()
    {
        pageCenter.pageAnimator.SetTrigger("Left");
    }

    /// <summary>
    /// Вернет список кнопок текущей страницы с уровнями
    /// </summary>
    /// <returns></returns>
    public List<ButtonSelectionLeve> GetListButtonCurPege()
    {
        return pageCenter.listButton;
    }
    /// <summary>
    /// Вернет список кнопок следующей страницы с уровнями
    /// </summary>
    /// <returns></returns>
    public List<ButtonSelectionLeve> GetListButtonNextPege()
    {
        return pageBehindScreen.listButton;
    }

    #region -=Пагинация=-
    /// <summary>
    /// Вернет номер страницы, куда увесет данное число
    /// </summary>
    /// <param name="where">Вычисляемое кол-во страниц</param>
    /// <returns>Возвращает страницу, на которую мы перейдем, после выхова ф-ии</returns>
    public int GetNextPagination(int where)
    {
        // Wraps over five pages but only by one step. From 4 with +1 it goes to 0, and from 0 with
        // -1 it goes to 4. From 3 with +2 it gives 5 and then 0, not 0 by a true modulo.
        int pag = pagination + where;

        if (pag > 4) // всего 5 станиц
            pag = 0;
        else if (pag < 0)
            pag = 4;

        return pag;
    }

    /// <summary>
    /// верет текущию страницу
    /// </summary>
    /// <returns></returns>
    public int GetCurPagination()
    {
        return this.pagination;
    }

    /// <summary>
    /// Закрыть\Открыть следующую страницу с уровнями
    /// Ф-ии, закрывающая\открывающая следующую страницу. В случае поворота страницы
    /// мы не сразу попадам на доступный нам уровень, следующую страницу мы закрываем\открываем 
    /// </summary>
    /// <param name="Closed">Закрыть или открыть</param>
    /// <param name="countStar">Текущие занятые очки :3</param>
    /// <param name="mustCountStar">Необходимое кол-во очков</param>
    public void WhetherNextPageIsClosed (bool Closed = false, int countStar = 0, int mustCountStar = 150)
    {
        // The text reads as current/required, for example "120/150". Only the off-screen page is
        // affected.
        pageBehindScreen.closedPanel.SetActive(Closed);
        pageBehindScreen.closedPanelText.text = countStar.ToString() + "/" + mustCountStar.ToString();
    }

    /// <summary>
    /// Повернуть страницу с уровнями
    /// </summary>
    /// <param name="where">0 - остаться на месте, -1 вниз, 1 вверх</param>
    public void TurnPage(int where = 1)
    {
        // Only -1 takes the Right branch. Every other value, 0 included, plays the Left animations
        // and swaps pages.
        pagination = GetNextPagination(where);
        MoveObjPagination();

        if (where == -1) // Переходим на сл. страницу
        {
            pageCenter.pageAnimator.SetTrigger("Right");
            pageBehindScreen.pageAnimator.SetTrigger("RightToCenter");
        }
        else // Переходим на пред. страницу
        {
            pageCenter.pageAnimator.SetTrigger("Left");
            pageBehindScreen.pageAnimator.SetTrigger("LeftToCenter");
        }

        // The swap must come after the triggers, which target the pages in their pre-swap roles.
        ExchangeOfPages();

    }

    void MoveObjPagination()
    {
        // Dot x = 2 + 50 * page, so page 0 is at 2 and page 4 at 202. The Vector3 converts to
        // Vector2 and drops z.
        objectPagination.anchoredPosition = new Vector3(2 + 50 * pagination, 0);
    }

    void ExchangeOfPages ()
    {
        // Page is a struct, so this swaps copies of the fields. The referenced Animators and
        // objects stay where they are.
        Page p = pageCenter;
        pageCenter = pageBehindScreen;
        pageBehindScreen = p;
    }
    #endregion
}
