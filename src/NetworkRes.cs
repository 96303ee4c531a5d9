/// <summary>
/// A callback that receives a server response as text.
/// </summary>
public delegate void NetworkRes(string response);
