using UnityEngine;
using UnityEngine.UI;

/*
 * One row of the ranking list: place, name and score.
 */
public class RankingPanel : MonoBehaviour
{
	public Text rankText;
	public Text nameText;
	public Text scoreText;

	public int ranking;

	public void init(RankingData data, int ranking)
	{
		this.ranking = ranking;
		rankText.text = ranking.ToString();
		nameText.text = data.name;
		scoreText.text = GameUtil.formatInteger(data.score);
	}

	public void updateLocale()
	{
	}
}
