/*
 * Lets the player press and drag a FigureGroup. On a press it finds the collider under the
 * pointer, matches its object name against listFigereGroup, calls OnInputDown and remembers that
 * figure. While the press is held it writes the pointer's screen position into the static pos
 * every frame, and on release it calls OnInputUp. Update drives the mouse path; the touch methods
 * work the same way, using the touch index taken at the press.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputTouchFigureGroup : MonoBehaviour {
	
	// координаты касания
	public static Vector3 pos;
	public List<FigureGroup> listFigereGroup;
	FigureGroup curFigere;
	bool isMouseDown;
	int idTouch;
	int countTouch;
	
	void Start () {
	
	}
	
	void Update () {
		if (isMouseDown)
			GetPosMouse();
		else if (Input.GetMouseButtonDown(0))
			ClickMouse();
	}
	
	void GetPos(){
		pos = Input.touches[idTouch].position;
		if (Input.touches[idTouch].phase == TouchPhase.Ended){
			InputUp();
		}
	}

	void Click(){
		for (int i = 0; i < Input.touchCount; i++){
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
			RaycastHit2D hit = Physics2D.Raycast (wp, Vector2.zero, 0.5f);
			if(hit.collider != null) {
				foreach(FigureGroup figure in listFigereGroup){
					if (hit.transform.name == figure.gameObject.name){
						idTouch = i;				
						countTouch = Input.touchCount;
						isMouseDown = true;
						figure.OnInputDown();
						curFigere = figure;
						// Read after curFigere is set, so a touch that ends in this frame releases this figure.
						GetPos();
					}	
				}		
			}
		}
	}
	
	void ReClick(){
		InputUp();
	}
	
	void InputUp(){
		curFigere.OnInputUp();
		isMouseDown = false;
	}
	
	void GetPosMouse(){
		pos = Input.mousePosition;
		if (Input.GetMouseButtonUp(0)){
			curFigere.OnInputUp();
			isMouseDown = false;
		}
	}
	
	void ClickMouse(){
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// If several figures share the hit object's name, each one gets OnInputDown and the
			// last becomes curFigere.
			RaycastHit2D hit = Physics2D.Raycast (wp, Vector2.zero, 0.5f);
			if(hit.collider != null) {
				foreach(FigureGroup figure in listFigereGroup){
					if (hit.transform.name == figure.gameObject.name){
						isMouseDown = true;
						figure.OnInputDown();
						curFigere = figure;
						// Sets pos, after curFigere, so a release in this frame lets go of this figure.
						GetPosMouse();
					}	
				}		
			}
	}
}
