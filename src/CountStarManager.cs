using UnityEngine;

/// <summary>
/// Stars earned on each level, kept in PlayerPrefs under the key pack name + level id.
/// </summary>
public static class CountStarManager {

	public static int GetCountStar(string pack, int id){
		return PlayerPrefs.GetInt(pack + id, 0);
	}

	public static void SetCountStar(string pack, int id, int countStar){
		PlayerPrefs.SetInt(pack + id, countStar);
	}

	// сумма звёзд 125 уровней пакета
	public static int GetTotalNumberAtPackStar(string pack){
		int sum = 0;
		for (int id = 1; id <= 125; id++)
			sum += GetCountStar(pack, id);
		return sum;
	}

	// сумма звёзд обоих пакетов
	public static int GetTotalNumberAtPackStar(){
		return GetTotalNumberAtPackStar("RegularPack") + GetTotalNumberAtPackStar("ManiaPack");
	}
}
