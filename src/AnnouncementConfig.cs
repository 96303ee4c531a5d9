/// <summary>
/// Data for one announcement: a title, a message and an image URL, which AnnouncementMenu treats as
/// no picture when it is empty.
/// </summary>
public class AnnouncementConfig
{
	public string title;
	public string message;
	public string imageUrl;
}
