/// <summary>
/// Score and smashed frozen blocks of the level being played, measured against its star scores.
/// </summary>
public class ConditionsForVictory {
	Level level;
	int score;
	int countSmashed;
	bool won;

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

	// Victory needs all three stars and every frozen block of the level smashed; it is answered
	// true once, so a win is reported once however many checks one move makes.
	public bool Victory(){
		if (won)
			return false;
		won = counStar == 3 && countSmashed >= level.listFrozenBlocks.Count;
		return won;
	}
}
