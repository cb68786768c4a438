using System.IO;

namespace Net
{
    /// <summary>
    /// A message that NetClient sends and receives: ProtoID heads the frame, the body follows.
    /// </summary>
    public interface IProto
    {
        int ProtoID { get; }

        void Encode(Stream stream);

        void Decode(Stream stream);
    }
}
