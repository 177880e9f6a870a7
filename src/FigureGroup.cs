/*
 * A draggable block figure on a grid board. InitFigure lays out pooled element transforms from a
 * FigureVariantStruct's cell offsets. OnInputDown switches to the large drag layout, and Update
 * then makes the figure follow the touch point, snapping the elements onto map nodes when every
 * offset cell is on the board and free. OnInputUp either starts ScaleFigureAndHide or sends the
 * figure back to where the drag began. ScaleFigureAndHide marks the cells busy, animates, colours
 * them, passes full rows and columns to GeneratorMap and runs the game-over checks. ClearFigure
 * returns the elements to the pool and, once GeneratorMap's candidate counter reaches zero, asks
 * MapCore for new figures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FigureGroup : MonoBehaviour {
	/// <summary>
	/// Form this figure turns into when rotated; copied from the variant struct in InitFigure and
	/// reset to NONE by ClearFigure.
	/// </summary>
	public FigureForm nextRotateForm = FigureForm.NONE;
    Transform tr;
    BoxCollider2D coll2D;
    /// <summary>
    /// Pool of inactive element transforms: InstanceFigureElement takes from the front and
    /// DestroyFigureElement appends. Nothing in this class creates elements, so the pool must
    /// already hold enough for the largest figure.
    /// </summary>
    public List<Transform> listBufferElements = new List<Transform>();
    /// <summary>
    /// Active elements, index-aligned with listPosFigureElements and listInitPosInWorks;
    /// FigureMagnite and ReBuild index all three lists by the same i.
    /// </summary>
    public List<Transform> listInWorks = new List<Transform>();
    /// <summary>
    /// Local layout saved by Build or ReBuild, used by Update to put the elements back when a snap
    /// is lost during a drag.
    /// </summary>
    public List<Vector3> listInitPosInWorks = new List<Vector3>();
    bool isMouseDown = false;
    /// <summary>
    /// True while the elements sit on map nodes; OnInputUp uses it to decide whether the drop
    /// places the figure.
    /// </summary>
    bool isMagnite = false;  
    /// <summary>
    /// Anchor node of the current snap; each offset in listPosFigureElements is added to its map
    /// coordinates.
    /// </summary>
    NodeElement start_element_magnite;

    /// <summary>
    /// Cells whose placement completed a row (codes 1 or 3 from ChackLineOrRowComplete); the column
    /// list takes codes 2 or 3.
    /// </summary>
    public List<FigurePos> listCompleteRows = new List<FigurePos>();
    public List<FigurePos> listCompleteColumns = new List<FigurePos>();
    public bool isActive = false;
    /// <summary>
    /// Set on the first Update of a drag and cleared when the figure is sent back or its placement
    /// coroutine ends.
    /// </summary>
    public bool isFigureMouseMove = false;

    [HideInInspector]
    public Animator anim;
    public FigureVariantStruct currentFigureStruct; 
    public MapCore.ColorNode currentColorNode = MapCore.ColorNode.NUll;
    /// <summary>
    /// Cell offsets relative to the anchor node; InitFigure assigns the variant struct's listFP
    /// list itself, not a copy.
    /// </summary>
    public List<FigurePos> listPosFigureElements = new List<FigurePos>();
    private Vector3 lastUpFigurePos = Vector3.zero;
    /// <summary>
    /// Resting position that ClearFigure moves the figure back to.
    /// </summary>
    Vector3 initPosition = new Vector3(5, -3.8f, 0);

    public enum FigureForm
    {
        NONE,

        CUBE_2x2, CUBE_3x3,
        LINE_2_VERTICAL, LINE_3_VERTICAL, LINE_4_VERTICAL, LINE_5_VERTICAL,
        LINE_2_HORISONTAL, LINE_3_HORISONTAL, LINE_4_HORISONTAL, LINE_5_HORISONTAL,
        ANGLE_3_LEFT, ANGLE_3_TOP, ANGLE_3_RIGHT, ANGLE_3_BOTTOM,
        ANGLE_4_LEFT, ANGLE_4_TOP, ANGLE_4_RIGHT, ANGLE_4_BOTTOM,
        DOT,
        T_LEFT, T_TOP, T_RIGHT, T_BOTTOM,
        Z_LEFT, Z_TOP,
        X,
        P_LEFT,P_TOP,P_RIGHT,P_BOTTOM,

       


    }


	void Awake(){
	 tr=transform;
	 coll2D=GetComponent<BoxCollider2D> ();
	 anim=GetComponent<Animator>();


	}

    void Start()
    {
     


    }


    // Update is called once per frame
    void Update()
    {

		
        if (isMouseDown)
        {
            isFigureMouseMove = true;

            // Touch position in world space, flattened to z 0.
            Vector3 mPos = Camera.main.ScreenToWorldPoint(InputTouchFigureGroup.pos);
            mPos.z = 0;
            if (!isMagnite)
            {
                // The figure is drawn one world unit above the pointer, and the raycast below
                // starts from that same point.
                tr.position = mPos+new Vector3(0,1,0);
			}

            


			
            // A 0.5-unit downward ray, limited by the layer mask, finds the node under the anchor.
            // If it hits nothing, the current snap state stays as it is.
            RaycastHit2D hit = Physics2D.Raycast(mPos + new Vector3(0, 1, 0), -Vector2.up, 0.5f, 0x100);
            Debug.DrawRay(mPos + new Vector3(0, 1, 0), -Vector2.up);
            if (hit.collider != null)
            {
                NodeElement el = hit.collider.GetComponent<NodeElement>();
                // Walls never snap; any other hit snaps only if every offset cell fits and is
                // free.
                if (!hit.collider.CompareTag("Walls") && isFigureMagnite(el))
                {

                    FigureMagnite(el);
                    start_element_magnite = el;
                }
                else
                {
                    // Losing the snap puts the figure back under the pointer and restores each
                    // element's saved local position, undoing FigureMagnite's world placement.
                    isMagnite = false;
                    start_element_magnite = null;
                    tr.position = mPos + new Vector3(0, 1, 0);
                    for (int i = 0; i < listInWorks.Count; i++)
                    {
                        listInWorks[i].localPosition = listInitPosInWorks[i];
                    }
                }
            }
        }
    }














    /// <summary>
    /// Returns false at the first offset that leaves the board or lands on a busy node. Example:
    /// anchor x 7, offset x 2 and NumberCellsDiagonal 8 gives 9 &gt; 7, so false.
    /// </summary>
    bool isFigureMagnite(NodeElement _start_el)
    {
        int start_map_pos_x = _start_el.map_pos_x;
        int start_map_pos_y = _start_el.map_pos_y;

        foreach (FigurePos fp in listPosFigureElements)
        {
            if (start_map_pos_x + fp.x > MapCore.MapCore.NumberCellsDiagonal - 1 || start_map_pos_x + fp.x < 0 || start_map_pos_y + fp.y < 0 || start_map_pos_y + fp.y > MapCore.MapCore.NumberCellsDiagonal - 1)
            {
                return false;
            }
            if (GeneratorMap.GetInstance().mapNodes[start_map_pos_x + fp.x, start_map_pos_y + fp.y].isBusy)
            {
                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// Moves each element to the world position of its own node. The group transform is left where
    /// Update put it, so only the elements line up with the grid.
    /// </summary>
    void FigureMagnite(NodeElement _start_el)
    {
        int start_map_pos_x = _start_el.map_pos_x;
        int start_map_pos_y = _start_el.map_pos_y;
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            listInWorks[i].position = GeneratorMap.GetInstance().mapNodes[start_map_pos_x + listPosFigureElements[i].x, start_map_pos_y + listPosFigureElements[i].y].transform.position;
        }

        isMagnite = true;
    }

    /// <summary>
    /// Runs once the figure is committed. It colours each covered node and sorts that cell by
    /// ChackLineOrRowComplete's code: 1 row, 2 column, 3 both, and any other value adds nothing. A
    /// null anchor returns with nothing set.
    /// </summary>
    void FigureInitSet(NodeElement _start_el)
    {

        if(_start_el==null)
        {
            return;
        }
        int start_map_pos_x = _start_el.map_pos_x;
        int start_map_pos_y = _start_el.map_pos_y;
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            int currX = start_map_pos_x + listPosFigureElements[i].x;
            int currY = start_map_pos_y + listPosFigureElements[i].y;

            GeneratorMap.GetInstance().mapNodes[currX, currY].SetColor(currentColorNode);

            int rowOrLine = GeneratorMap.GetInstance().ChackLineOrRowComplete(currX, currY);
            if (rowOrLine == 1) { listCompleteRows.Add(new FigurePos(currX, currY)); }
            else if (rowOrLine == 2) { listCompleteColumns.Add(new FigurePos(currX, currY)); }
            else if(rowOrLine == 3)
            {   listCompleteRows.Add(new FigurePos(currX, currY)); 
                listCompleteColumns.Add(new FigurePos(currX, currY));
            }
           
        }
        isMagnite = true;
        
    }

    /// <summary>
    /// Marks the covered cells busy before any animation, so isFigureMagnite sees them as taken
    /// from this point on.
    /// </summary>
    IEnumerator ScaleFigureAndHide()
    {
        SoundController.myAddress.PlaySound(SoundController.SoundType.WillPutOnField);
        isActive = false;
        int st_x = start_element_magnite.map_pos_x;
        int st_y = start_element_magnite.map_pos_y;
        int x_act_pos;
        int y_act_pos;
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            x_act_pos = st_x + listPosFigureElements[i].x;
            y_act_pos = st_y + listPosFigureElements[i].y;
            GeneratorMap.GetInstance().mapNodes[x_act_pos, y_act_pos].isBusy = true;
        }
        // Nine elements reveal in five waves 0.06 s apart: {0}, {1,3}, {2,4,6}, {5,7}, {8}. Any
        // other count reveals one element every 0.06 s in list order.
        if (listInWorks.Count == 9)
        {
            for (int i = 0; i < 5; i++)
            {
                if (i == 0)
                {
                    listInWorks[0].GetComponent<Animator>().SetTrigger("showTrigger");
                }
                else if (i == 1)
                {
                    listInWorks[1].GetComponent<Animator>().SetTrigger("showTrigger");
                    listInWorks[3].GetComponent<Animator>().SetTrigger("showTrigger");
                }
                else if (i == 2)
                {
                    listInWorks[2].GetComponent<Animator>().SetTrigger("showTrigger");
                    listInWorks[4].GetComponent<Animator>().SetTrigger("showTrigger");
                    listInWorks[6].GetComponent<Animator>().SetTrigger("showTrigger");
                    
                }
                else if(i == 3)
                {
                    listInWorks[5].GetComponent<Animator>().SetTrigger("showTrigger");
                    listInWorks[7].GetComponent<Animator>().SetTrigger("showTrigger");
                }else if(i == 4)
                {
                    listInWorks[8].GetComponent<Animator>().SetTrigger("showTrigger");
                }
                yield return new WaitForSeconds(0.06f);
            }
        }
        else
        {
            for (int i = 0; i < listInWorks.Count; i++)
            {
              
                listInWorks[i].GetComponent<Animator>().SetTrigger("showTrigger");
                yield return new WaitForSeconds(0.06f);
            }
        }
        
            // After 0.3 s the nodes are coloured and checked. Any completed lines go to
            // GeneratorMap, and its result adds a 0.5 s wait before the game-over checks.
            yield return new WaitForSeconds(0.3f);
        FigureInitSet(start_element_magnite);
        bool delay = false;
        if (listCompleteRows.Count > 0 || listCompleteColumns.Count > 0)
        {
          delay =  GeneratorMap.GetInstance().RowOrLineComplete(listCompleteRows, listCompleteColumns);
        }
        // ClearFigure runs before the game-over checks, including any call it makes to
        // GenerateFigureInGame.
        ClearFigure();
        if (delay)
        {
            yield return new WaitForSeconds(0.5f);
        }
        bool isIdentityGameover = GeneratorMap.GetInstance().VerifyIdentityToGameOver();
        bool isRotateGameover = GeneratorMap.GetInstance().VerifyRotateToGameOver();
        if(isIdentityGameover)
        {
        }
        // Both checks true ends the game. The identity check alone, with rotations at or below
        // zero, opens the missing-rotations panel instead.
        if (isRotateGameover && isIdentityGameover)
        {
            GameCore.myAddress.GameOver();
        }
        else if (isIdentityGameover && !isRotateGameover && GameCore.myAddress.rotation <= 0)
        {
            MenuCore.myAddress.ShowPanelMissingRotations();
            print(123);
        }
		isFigureMouseMove = false;

    }

	/// <summary>
	/// Only in the Game state: saves the resting position, switches to the large layout and raises
	/// the sorting order to 1. The button sound plays in every state.
	/// </summary>
	public void OnInputDown()
    {
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.Game)
        {
            isMouseDown = true;
            lastUpFigurePos = tr.position;
            ReBuild(2);
            foreach (Transform el in listInWorks)
            {
                el.GetComponent<SpriteRenderer>().sortingOrder = 1;
            }
        }
        SoundController.myAddress.ButtonSound();

    }

    /// <summary>
    /// A snapped drop starts the placement coroutine and adds one point per element at once, while
    /// the coroutine goes on over later frames. An unsnapped drop sends the figure back to the
    /// saved position in the small layout.
    /// </summary>
    public void OnInputUp()
    {
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.Game)
        {
            isMouseDown = false;
            if (isMagnite)
            {
                StartCoroutine(ScaleFigureAndHide());
                GameCore.myAddress.ScoreToAdd(listPosFigureElements.Count);
            }
            else
            {
                tr.position = lastUpFigurePos;
                ReBuild(1);
				isFigureMouseMove = false;
			}
			foreach (Transform el in listInWorks)
            {
                el.GetComponent<SpriteRenderer>().sortingOrder = 0;
            }
        }
       
        

    }

    /// <summary>
    /// Sprites come from currentColorNode, not from the struct, so the colour needs to be set
    /// before this call.
    /// </summary>
    public void InitFigure(FigureForm _form)
    {
        FigureVariantStruct _figure_struct =  FigureVariant.GetFigureAtForm(_form);

        currentFigureStruct = _figure_struct;
        listPosFigureElements =_figure_struct.listFP;
        coll2D.size = _figure_struct.scaleColl2D;
        nextRotateForm = _figure_struct.nextRotateForm;
        Build();
        // The entry animation plays only on the first InitFigure after the flag is set. The flag
        // starts true and is set again by SetAnimInitTrue or ClearFigure.
        if (AnimInitFigure) {
          AnimatorEnabled(1);
          AnimInitFigure = false;
        }
        isActive = true;
    }
	/// <summary>
	/// 0 disables the animator; any other value enables it and fires "Start".
	/// </summary>
	public void AnimatorEnabled(int Enab)
	{
    if (Enab == 0) {
      anim.enabled = false;
    } else {
      anim.enabled = true;
      anim.SetTrigger("Start");
    }

	}

  bool AnimInitFigure = true;
  public void SetAnimInitTrue() {
    AnimInitFigure = true;
  }
    /// <summary>
    /// Small layout at 0.26 units per cell and scale 1, so offset (2,1) becomes (0.52, 0.26).
    /// Elements are appended to listInWorks, not replaced.
    /// </summary>
    void Build()
    {
        listInitPosInWorks.Clear();
        foreach (FigurePos fp in listPosFigureElements)
        {
            Transform el_figure = InstanceFigureElement();
            el_figure.localPosition = new Vector3(fp.x * 0.26f, fp.y * 0.26f, 0);
			el_figure.localScale = new Vector3 (1, 1, 1);


            el_figure.GetComponent<SpriteRenderer>().sprite = MapCore.MapCore.myAddress.GetSmallSpriteByColor(currentColorNode);

            listInWorks.Add(el_figure);
            listInitPosInWorks.Add(el_figure.localPosition);
        }
    }
    /// <summary>
    /// Type 1 gives the small layout (0.26 spacing, scale 1, small sprites). Any other value gives
    /// the drag layout (0.519 spacing, scale 0.8, full sprites), so offset (2,1) becomes (1.038,
    /// 0.519).
    /// </summary>
    void ReBuild(int _type)
    {
        float coof = 0.519f;
        float sc = 0.8f;
        if (_type == 1)
        {
            coof = 0.26f;
            sc = 1;
        }
        listInitPosInWorks.Clear();
        for (int i = 0; i < listPosFigureElements.Count; i++)
        {
            if (_type == 1)
            {
                listInWorks[i].GetComponent<SpriteRenderer>().sprite = MapCore.MapCore.myAddress.GetSmallSpriteByColor(currentColorNode);
            }
            else
            {
                listInWorks[i].GetComponent<SpriteRenderer>().sprite = MapCore.MapCore.myAddress.GetSpriteByColor(currentColorNode);
            }
            listInWorks[i].localPosition = new Vector3(listPosFigureElements[i].x * coof, listPosFigureElements[i].y * coof, 0);
            listInWorks[i].localScale = new Vector3(sc, sc, sc);
            listInitPosInWorks.Add(listInWorks[i].localPosition);
        }
    }


	Transform InstanceFigureElement()
	{
        Transform el_figure = null;
		

            // Takes the first pooled element and removes it from the pool before activating it.
            if (listBufferElements.Count > 0)
            {
                el_figure = listBufferElements[0];
                listBufferElements.RemoveAt(0);
            }
		
        el_figure.gameObject.SetActive(true);


        return el_figure;
    }
	void DestroyFigureElement(Transform _el)
	{
        _el.gameObject.SetActive(false);
        listBufferElements.Add(_el);
    }
    /// <summary>
    /// Returns elements to the pool and resets drag and snap state. Unlike ClearFigure, it keeps
    /// the position and nextRotateForm and leaves the candidate counter untouched.
    /// </summary>
    public void ClearForm()
    {
		
        foreach (Transform el in listInWorks)
		{
			el.localScale=new Vector3(0.8f,0.8f,0.8f);
            DestroyFigureElement(el);
		}
        isMouseDown = false;
		isMagnite = false;
		start_element_magnite = null;
		listInWorks.Clear();
		listPosFigureElements.Clear();
		listCompleteRows.Clear();
		listCompleteColumns.Clear();

    }
    public void ClearFigure()
	{
		
        foreach (Transform el in listInWorks)
		{
		
			// Pooled elements are stored at scale 0.8; Build sets scale 1 again when they are
			// reused.
			el.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			
            DestroyFigureElement(el);
		}
		
        isMouseDown = false;
		isMagnite = false;
		 start_element_magnite = null;
		nextRotateForm=FigureForm.NONE;
		lastUpFigurePos =Vector3.zero;
		tr.position=initPosition;
        listInWorks.Clear();
		listPosFigureElements.Clear();
		listCompleteRows.Clear();
		listCompleteColumns.Clear();


        // Each cleared figure lowers the shared candidate count, and only exactly zero triggers
        // generation of a new set.
        GeneratorMap.GetInstance().count_figure_candidate--;
        AnimInitFigure = true;
        if (GeneratorMap.GetInstance().count_figure_candidate == 0)
        {
            MapCore.MapCore.myAddress.GenerateFigureInGame();
        }

    }
	

  




}
