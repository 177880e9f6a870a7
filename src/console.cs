/*
 * Shows an in-game console with immediate-mode GUI over the top half of the screen plus 25.5
 * pixels. It collects Unity log messages into a colored list and runs typed commands against
 * registered UFList entries. The backquote key toggles consoleishidden. While it is true, the
 * panel is drawn and Return submits the text field to FunctionConsole.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class console : MonoBehaviour {
	public GUISkin ConsoleSkin;
	public bool consoleishidden;
	List<TextConsol> output;
	List<string> buffer;
	int bufferIndx;
	public List<UFList> UFunction = new List<UFList>();

	
	[HideInInspector]
	public string stringToEdit;

	public UFList x;

	Vector2 scroll;


	void Awake(){
	}

	void Start () {
		output = new List<TextConsol>();
		buffer = new List<string>();
		// The output lists are created before subscribing, so the handler never sees them null;
		// OnDestroy removes the handler.
		Application.logMessageReceived += Application_logMessageReceived;
	}

	void OnDestroy(){
		Application.logMessageReceived -= Application_logMessageReceived;
	}

	public void Application_logMessageReceived (string condition, string stackTrace, LogType type) {
		print(1);
		this.HandleLog(condition, stackTrace, type);
	}
	
	void Update () {
		if (Input.GetKeyUp (KeyCode.BackQuote)){
			if(consoleishidden == true){
				consoleishidden = false;
			} else {
				consoleishidden = true;
			}
		}
		if (consoleishidden && Input.GetKeyDown(KeyCode.Return)){
			FunctionConsole(stringToEdit);
			stringToEdit = string.Empty;
		}
	}
	void OnGUI(){
		GUI.skin = ConsoleSkin;
		GUI.depth = -10000;
		if (consoleishidden) {
			GUILayout.BeginArea (new Rect (0,0,Screen.width,Screen.height/2+25.5f));
			GUI.Box(new Rect(0,0,Screen.width,Screen.height/2+25.5f), string.Empty);
			// Keeps keyboard focus on the text field named in ShowConsole, so typing goes to the
			// command line.
			GUI.FocusControl ("MyTextField");
			ShowConsole();
			GUI.color = Color.white;
			GUILayout.EndArea ();
		}
	}

	void FunctionConsole(string text) {
		if (text == "cls") {
			output = new List<TextConsol>();
			return;
		}
		// Splits on single spaces and drops the empty pieces, so "speed   5" yields ["speed",
		// "5"].
		string[] arrText = text.Split(' ');
		List<string> words = new List<string>();
		for (int i = 0; i < arrText.Length; i++) {
			if (arrText[i] != string.Empty) {
				words.Add(arrText[i]);
			}
		}
		if (words.Count > 2) {
			output.Add(new TextConsol("Error: " + text,TextConsol.Type.Error));
			return;
		} else if (words.Count == 1) {
			// A bare command gets an empty argument, which UFList accepts only for string
			// handlers.
			words.Add(string.Empty);
		} else if (words.Count == 0) {
			return;
		}

		// Only the first entry whose name matches runs; a false result from StartMethod, or no
		// match at all, adds an error line.
		foreach (var item in UFunction) {
			if(item.HasName(words[0])) {
				if(item.StartMethod(words[1])) {
					output.Add(new TextConsol(text,TextConsol.Type.doing));
				} else {
					output.Add(new TextConsol("Error: " + text,TextConsol.Type.Error));
				}
				return;
			}
		}
		output.Add(new TextConsol("Error: " + text,TextConsol.Type.Error));
	}

	void ShowConsole(){
		GUILayout.BeginArea (new Rect (0,0,Screen.width,Screen.height/2+25.5f));
		scroll = GUILayout.BeginScrollView(scroll);
		foreach (var item in output){
			GUI.color = item.color;
			GUILayout.Label(item.text);
		}

		GUILayout.EndScrollView();
		GUI.SetNextControlName("MyTextField");
		stringToEdit = GUILayout.TextField(stringToEdit);
		GUILayout.EndArea ();
	}

	void HandleLog(string logString, string stackTrace, LogType type) {
        if(type == LogType.Warning) {
			output.Add(new TextConsol(logString,TextConsol.Type.Warning));
		} else if(type == LogType.Error || type == LogType.Exception){
			output.Add(new TextConsol(logString,TextConsol.Type.Error));
		} else {
			output.Add(new TextConsol(logString,TextConsol.Type.Log));
		}
		// An oversized offset pushes the scroll view to its end so the newest line is visible.
		scroll.y = 1e+10f;
    }
}
