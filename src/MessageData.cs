/// <summary>
/// One inbox message, as GameState.retrieveMessages reads it from the server.
/// </summary>
public class MessageData
{
	public int messageId;
	public string friendId;
	public int data;
	public MessageDataType messageDataType;
}
