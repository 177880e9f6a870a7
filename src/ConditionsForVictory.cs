/// <summary>
/// Score and smashed frozen blocks of the level being played, measured against its star scores.
/// </summary>
public class ConditionsForVictory {
	Level level;
	int score;
	int countSmashed;

	public ConditionsForVictory(Level level){
		this.level = level;
	}

	// доля до третьей звезды, для прогресс бара
	public float progress{
		get{return System.Math.Min(1f, (float)score / level.scoreThreeStar);}
	}

	// набранные звёзды, 0..3
	public int counStar{
		get{
			if (score >= level.scoreThreeStar)
				return 3;
			if (score >= level.scoreTwoStar)
				return 2;
			if (score >= level.scoreOneStar)
				return 1;
			return 0;
		}
	}

	public void EarnedScore(int points){
		score += points;
	}

	public void SmashedFrozenBlocks(){
		countSmashed++;
	}

	// Victory needs all three stars and every frozen block of the level smashed.
	public bool Victory(){
		return counStar == 3 && countSmashed >= level.listFrozenBlocks.Count;
	}
}
