using UnityEngine;

/// <summary>
/// Best score and rotations left, kept in PlayerPrefs; a new player has 0 of both.
/// </summary>
public static class SaveLoadManager {

	public static int GetBestScore(){
		return PlayerPrefs.GetInt("BestScore", 0);
	}

	public static void SetBestScore(int score){
		PlayerPrefs.SetInt("BestScore", score);
	}

	public static int GetRotations(){
		return PlayerPrefs.GetInt("Rotations", 0);
	}

	public static void SetRotations(int rotations){
		PlayerPrefs.SetInt("Rotations", rotations);
	}
}
