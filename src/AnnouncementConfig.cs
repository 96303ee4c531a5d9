public class AnnouncementConfig
{
	public string id;
	public string title;
	public string message;
	public string imageUrl;
}
