/// <summary>
/// Kind of an HttpsController request.
/// </summary>
public enum HttpMsgType
{
    SigleMsg,
    PullMsg,
    PushMsg,
}
