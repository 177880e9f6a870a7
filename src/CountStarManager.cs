using UnityEngine;

/// <summary>
/// Stars earned on each level, kept in PlayerPrefs under the key pack name + level id.
/// </summary>
public static class CountStarManager {

	public static int GetCountStart(string pack, int id){
		return PlayerPrefs.GetInt(pack + id, 0);
	}

	public static void SetCountStart(string pack, int id, int countStar){
		PlayerPrefs.SetInt(pack + id, countStar);
	}

	// сумма звёзд 125 уровней пакета
	public static int GetTotalNumberAtPackStart(string pack){
		int sum = 0;
		for (int id = 1; id <= 125; id++)
			sum += GetCountStart(pack, id);
		return sum;
	}

	// сумма звёзд обоих пакетов
	public static int GetTotalNumberAtPackStart(){
		return GetTotalNumberAtPackStart("RegularPack") + GetTotalNumberAtPackStart("ManiaPack");
	}
}
