/*
 * Drives SocketManager and NetClient against a TcpListener owned by the test, which acts as the
 * server by hand. Connect or ConnectFight dials the listener, Accept takes the peer stream, and
 * the test writes and reads length-prefixed frames on it. Connect callbacks and proto handlers
 * fire inside manager.Update, which UpdateUntil calls in a polling loop with a five-second limit.
 * Frame builds the bytes the client should send and ReadFrame reads one frame back, so tests
 * compare raw bytes. Handlers are registered through a GameModel subclass or directly on
 * ProtoFactory.Instance. Encode and Decode are also checked on a memory stream.
 */
using BattleProto;
using CharacterProto;
using EmailProto;
using GameCore;
using Net;
using PlayerProto;
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SocketManager over NetClient against a loopback peer played by the test.
    /// </summary>
    public class SocketTests : IDisposable
    {
        /// <summary>
        /// xUnit builds the class once per test, so each test has its own listener and manager;
        /// peer is the server end of the latest main connection.
        /// </summary>
        TcpListener listener;
        SocketManager manager = new SocketManager();
        NetworkStream peer;

        /// <summary>
        /// A model registering its handler the way the game's models do.
        /// </summary>
        public class LoginModel : GameModel<LoginModel>
        {
            public PlayerLoginResponseProto reply;
            /// <summary>
            /// The thread that ran the handler, compared with the test thread to show that replies
            /// are delivered during Update.
            /// </summary>
            public int replyThread;

            protected override void RegisterProtoHandler()
            {
                // Frames with id 9500 are decoded as the login response and handed to this lambda.
                RegisterProtoHandler(9500, typeof(PlayerLoginResponseProto), proto =>
                {
                    reply = (PlayerLoginResponseProto)proto;
                    replyThread = Environment.CurrentManagedThreadId;
                });
            }
        }

        public SocketTests()
        {
            // SocketManager takes a short port, so the peer listens below 32768.
            for (int port = 20000 + Random.Shared.Next(10000); listener == null; port++)
            {
                try
                {
                    // A port already in use throws; resetting to null keeps the loop moving to the
                    // next port, starting somewhere in 20000 to 29999.
                    listener = new TcpListener(IPAddress.Loopback, port);
                    listener.Start();
                }
                catch (SocketException)
                {
                    listener = null;
                }
            }
            manager.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        short Port
        {
            // The cast keeps the value because the chosen ports stay under 32768.
            get { return (short)((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        NetworkStream Accept()
        {
            NetworkStream stream = listener.AcceptTcpClient().GetStream();
            // A five-second read timeout makes a missing frame fail the test instead of hanging
            // it.
            stream.ReadTimeout = 5000;
            return stream;
        }

        List<bool> ConnectMain()
        {
            var events = new List<bool>();
            manager.Connect("127.0.0.1", Port, events.Add);
            peer = Accept();
            // The connect event is raised only inside Update, so the loop pumps until it arrives.
            UpdateUntil(() => events.Count > 0);
            return events;
        }

        void UpdateUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
                manager.Update();
                Thread.Sleep(5);
            }
        }

        static byte[] Frame(int protoID, params byte[] body)
        {
            var frame = new byte[8 + body.Length];
            // Layout: a big-endian Int32 length that counts the 4-byte id plus the body, then the
            // big-endian id, then the body. Frame(9001) has length 4 and is 8 bytes long.
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length + 4);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), protoID);
            body.CopyTo(frame, 8);
            return frame;
        }

        byte[] ReadFrame(NetworkStream stream)
        {
            var head = new byte[4];
            stream.ReadExactly(head);
            // The length tells how many bytes follow; the head goes back in front so the result
            // compares equal to a Frame.
            var rest = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
            stream.ReadExactly(rest);
            return head.Concat(rest).ToArray();
        }

        [Fact]
        public void ConnectRaisesConnectEventOnUpdate()
        {
            var events = new List<bool>();
            manager.Connect("127.0.0.1", Port, events.Add);
            peer = Accept();
            // The connection is accepted, yet after 50 ms no event is seen, because none is raised
            // without Update.
            Thread.Sleep(50);
            Assert.Empty(events);
            UpdateUntil(() => events.Count > 0);
            Assert.Equal(new[] { true }, events);
        }

        [Fact]
        public void QueuedProtoReachesPeerInFrameFormatOnceConnected()
        {
            // Sent before any connection, these wait in a queue; the Update that follows has
            // nothing to send them on.
            manager.SendProto(new PlayerLoginRequestProto { playerName = "ab", pwd = "中" });
            manager.SendProto(new PlayerQuickRegistRequestProto());
            manager.Update();
            ConnectMain();

            // Each string is a big-endian 16-bit byte count and its UTF-8 bytes: ab is 0,2,a,b and
            // 中 is 0,3 followed by E4 B8 AD.
            Assert.Equal(Frame(9000, 0, 2, (byte)'a', (byte)'b', 0, 3, 0xE4, 0xB8, 0xAD), ReadFrame(peer));
            // A proto with no fields is just its id, with an empty body.
            Assert.Equal(Frame(9001), ReadFrame(peer));
        }

        [Fact]
        public void ProtosOfAFailedSendStayQueuedForTheNextConnection()
        {
            ConnectMain();
            // The socket breaks under the client, which still counts as connected: the send fails.
            object client = typeof(SocketManager).GetField("mainClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
            var tcp = (TcpClient)typeof(NetClient).GetField("client", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
            tcp.Client.Shutdown(SocketShutdown.Send);
            manager.SendProto(new PlayerLoginRequestProto { playerName = "ab", pwd = "" });
            manager.SendProto(new PlayerQuickRegistRequestProto());
            manager.Update();

            // The new connection delivers both protos in their original order, with the empty
            // password as 0,0.
            ConnectMain();
            Assert.Equal(Frame(9000, 0, 2, (byte)'a', (byte)'b', 0, 0), ReadFrame(peer));
            Assert.Equal(Frame(9001), ReadFrame(peer));
        }

        [Fact]
        public void PeerReplyReachesModelHandlerOnUpdateThread()
        {
            // OnRegister runs the model's RegisterProtoHandler, which hooks 9500.
            GameModel<LoginModel>.Instance.OnRegister();
            ConnectMain();
            manager.SendProto(new PlayerLoginRequestProto { playerName = "p", pwd = "w" });
            manager.Update();
            // The request frame is read and dropped, so the peer stream holds only what comes
            // next.
            ReadFrame(peer);

            // The one-byte body decodes as code 3.
            peer.Write(Frame(9500, 3));
            UpdateUntil(() => LoginModel.Instance.reply != null);
            Assert.Equal(3, LoginModel.Instance.reply.code);
            Assert.Equal(Environment.CurrentManagedThreadId, LoginModel.Instance.replyThread);
        }

        [Fact]
        public void NestedBeansAndArraysRoundTrip()
        {
            JoinPVPBattleResponseProto got = null;
            DemoProto.RoleLoginResponseProto login = null;
            // Registering both ids for decoding and handling lets the frames the client sends be
            // echoed back and parsed as replies.
            ProtoFactory.Instance.RegisterProto(12501, typeof(JoinPVPBattleResponseProto));
            ProtoFactory.Instance.RegisterProtoHandler(12501, proto => got = (JoinPVPBattleResponseProto)proto);
            ProtoFactory.Instance.RegisterProto(22222, typeof(DemoProto.RoleLoginResponseProto));
            ProtoFactory.Instance.RegisterProtoHandler(22222, proto => login = (DemoProto.RoleLoginResponseProto)proto);
            // The values sit at type edges: index 127 as sbyte, level 32767 as short, int.MaxValue
            // and negative numbers, and non-ASCII text.
            var first = new CompetitorProto { userID = "u1", characterID = "c1", index = 127, level = -2, userName = "名字", aircraftID = "a1" };
            first.attributes.Add(new AttributeUnitProto { type = -1, value = -70000 });
            first.attributes.Add(new AttributeUnitProto { type = 2, value = int.MaxValue });
            var sent = new JoinPVPBattleResponseProto { result = -3 };
            sent.competitors.Add(first);
            sent.competitors.Add(new CompetitorProto { userID = "u2", characterID = "", level = 32767 });
            ConnectMain();

            manager.SendProto(new DemoProto.RoleLoginResponseProto { isSuccess = true, player = new DemoProto.PlayerProto { name = "n", pwd = "p" } });
            manager.SendProto(sent);
            manager.Update();
            // Both frames are read off the peer and written back as one block, so the client has
            // to split two frames out of what it receives together.
            peer.Write(ReadFrame(peer).Concat(ReadFrame(peer)).ToArray());
            // Waiting for the second frame's handler also covers the first, which was written
            // ahead of it.
            UpdateUntil(() => got != null);

            Assert.Equal((true, "n", "p"), (login.isSuccess, login.player.name, login.player.pwd));

            Assert.Equal(-3, got.result);
            Assert.Equal(2, got.competitors.Count);
            var one = (CompetitorProto)got.competitors[0];
            Assert.Equal(new object[] { "u1", "c1", (sbyte)127, (short)-2, "名字", "a1" },
                new object[] { one.userID, one.characterID, one.index, one.level, one.userName, one.aircraftID });
            var attributes = one.attributes.Cast<AttributeUnitProto>().Select(a => (a.type, a.value));
            Assert.Equal(new[] { ((sbyte)-1, -70000), ((sbyte)2, int.MaxValue) }, attributes);
            var two = (CompetitorProto)got.competitors[1];
            // The second competitor was sent with userName and aircraftID unset and no attributes;
            // its userName still comes back as an empty string.
            Assert.Equal(("u2", "", "", (short)32767, 0), (two.userID, two.characterID, two.userName, two.level, two.attributes.Count));
        }

        [Fact]
        public void UnknownIdIsSkippedAndNextFrameHandled()
        {
            PlayerLoginResponseProto got = null;
            ProtoFactory.Instance.RegisterProto(9500, typeof(PlayerLoginResponseProto));
            ProtoFactory.Instance.RegisterProtoHandler(9500, proto => got = (PlayerLoginResponseProto)proto);
            ConnectMain();

            // Id 424242 is not registered. Its frame with a three-byte body is skipped by its
            // length, and the 9500 frame behind it still reaches the handler.
            peer.Write(Frame(424242, 1, 2, 3).Concat(Frame(9500, 1)).ToArray());
            UpdateUntil(() => got != null);
            Assert.Equal(1, got.code);
        }

        [Fact]
        public void FrameSplitAcrossWritesIsHandledWhenComplete()
        {
            PlayerLoginResponseProto got = null;
            ProtoFactory.Instance.RegisterProto(9500, typeof(PlayerLoginResponseProto));
            ProtoFactory.Instance.RegisterProtoHandler(9500, proto => got = (PlayerLoginResponseProto)proto);
            ConnectMain();
            byte[] frame = Frame(9500, 2);

            // Six bytes are fewer than the 8-byte header, so ten Updates pass without a complete
            // frame to hand on.
            peer.Write(frame, 0, 6);
            for (int i = 0; i < 10; i++)
            {
                manager.Update();
                Thread.Sleep(5);
            }
            Assert.Null(got);
            peer.Write(frame, 6, frame.Length - 6);
            UpdateUntil(() => got != null);
            Assert.Equal(2, got.code);
        }

        [Fact]
        public void ConnectAndConnectFightReplaceEarlierHandlers()
        {
            var mainEvents = new List<string>();
            var fightEvents = new List<string>();
            manager.Connect("127.0.0.1", Port, ok => mainEvents.Add("first"));
            Accept();
            UpdateUntil(() => mainEvents.Count == 1);
            // A second Connect replaces the first callback, so the events read first then second,
            // not first twice.
            manager.Connect("127.0.0.1", Port, ok => mainEvents.Add("second"));
            Accept();
            UpdateUntil(() => mainEvents.Count == 2);

            manager.ConnectFight("127.0.0.1", Port, ok => fightEvents.Add("first"));
            Accept();
            UpdateUntil(() => fightEvents.Count == 1);
            manager.ConnectFight("127.0.0.1", Port, ok => fightEvents.Add("second"));
            NetworkStream fightPeer = Accept();
            UpdateUntil(() => fightEvents.Count == 2);

            Assert.Equal(new[] { "first", "second" }, mainEvents);
            Assert.Equal(new[] { "first", "second" }, fightEvents);
            // SendFightProto goes out on the fight connection and is read from the fight peer
            // accepted last.
            manager.SendFightProto(new PlayerQuickRegistRequestProto());
            manager.Update();
            Assert.Equal(Frame(9001), ReadFrame(fightPeer));
        }

        [Fact]
        public void NetClientRefusesToSendWhenNotConnected()
        {
            // A closed client returns false from ReceiveMsg and throws SocketException from
            // SendMsg.
            var client = new NetClient();
            client.Close();
            Assert.False(client.ReceiveMsg());
            Assert.Throws<SocketException>(() => client.SendMsg(new PlayerQuickRegistRequestProto()));
        }

        [Fact]
        public void EncodeWritesEachTypeInOrderAndDecodeReadsItBack()
        {
            // sendMills 0x0102030405060708 makes its eight big-endian bytes appear as 1 to 8 at
            // the end of the expected array.
            var mail = new EmailUnitProto { emailId = "e", cfgId = "", isChecked = true, sendMills = 0x0102030405060708 };
            mail.theParams.Add("x");
            mail.theParams.Add("yz");
            var all = new AllEmailNotifyProto();
            all.allEmails.Add(mail);
            var stream = new MemoryStream();
            all.Encode(stream);

            // Field by field: list count 0,1; emailId 0,1,e; empty cfgId 0,0; isChecked 1; attach
            // 0; theParams count 0,2 with x and yz each length-prefixed; sendMills as eight bytes.
            byte[] expected = { 0, 1, 0, 1, (byte)'e', 0, 0, 1, 0, 0, 2, 0, 1, (byte)'x', 0, 2, (byte)'y', (byte)'z', 1, 2, 3, 4, 5, 6, 7, 8 };
            Assert.Equal(expected, stream.ToArray());
            var back = new AllEmailNotifyProto();
            back.Decode(new MemoryStream(expected));
            var got = (EmailUnitProto)back.allEmails[0];
            // attach was never set and decodes as false from its 0 byte.
            Assert.Equal(("e", "", true, false, 0x0102030405060708L), (got.emailId, got.cfgId, got.isChecked, got.attach, got.sendMills));
            Assert.Equal(new object[] { "x", "yz" }, got.theParams.Cast<object>());
        }
    }
}
