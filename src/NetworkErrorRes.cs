/// <summary>
/// A callback with no arguments that the network calls run when a request fails.
/// </summary>
public delegate void NetworkErrorRes();
