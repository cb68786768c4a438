namespace Net
{
    /// <summary>
    /// Receives a decoded proto of the id it was registered for, on the thread calling ReceiveMsg.
    /// </summary>
    public delegate void ProtoHandlerDelegate(IProto proto);
}
