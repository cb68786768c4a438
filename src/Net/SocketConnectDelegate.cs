namespace Net
{
    /// <summary>
    /// True when a connect succeeded; false when it failed or the connection was lost.
    /// </summary>
    public delegate void SocketConnectDelegate(bool connected);
}
