/// <summary>
/// Listener of EventTemplate's clip event, given how many times the event has fired.
/// </summary>
public delegate void ClipEventHandle(int time);
