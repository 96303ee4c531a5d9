/// <summary>
/// A ranked player's id, name, best score and picture link.
/// </summary>
public class RankingData
{
	public string id;
	public string name;
	public int score;
	public string pictureURL;
}
