namespace MVC
{
    /// <summary>
    /// A message from a controller to the views: Type is the event id, Body what came with it.
    /// </summary>
    public class Notification
    {
        public int Type { get; private set; }
        public string Name { get; }
        public object Body { get; private set; }

        public Notification(int type, object body)
        {
            Type = type;
            Body = body;
        }
    }
}
