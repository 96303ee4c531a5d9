/// <summary>
/// One Facebook friend: its id, display name and picture URL.
/// </summary>
public class FBFriend
{
	public string id;
	public string name;
	public string pictureURL;
}
