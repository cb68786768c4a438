/*
 * Singleton behaviour holding two NetClient links, main and fight, each with an outgoing queue of
 * IProto. SendProto and SendFightProto only enqueue. Update first drains incoming messages on both
 * clients, then sends and dequeues each queue while its client is connected, so protos queued
 * while disconnected wait. Start creates the queues and registers the proto beans, so it must run,
 * as RegisterBehaviour does, before anything is queued.
 */
using BattleProto;
using CharacterProto;
using CurrencyProto;
using Net;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace GameCore
{
    public class SocketManager : BaseBehaviour
    {
        static Debuger logger = DebugerHelper.GetLogger("SocketManager");

        /// <summary>
        /// This is read once at type initialization, so it stays null unless TextHelper.LoadAllText
        /// has loaded NoticeCfg.Socket before SocketManager is first touched.
        /// </summary>
        static TextFile textFile = TextHelper.Instance.GetTextFile((int)NoticeCfg.Socket);

        static SocketManager instance = null;
        private NetClient mainClient;
        private List<IProto> mainProtoList;

        private NetClient fightClient;
        private List<IProto> fightProtoList;
        private List<Delegate> eventList;

        public SocketManager()
        {
        }

        public override void Start()
        {
            mainProtoList = new List<IProto>();
            fightProtoList = new List<IProto>();
            eventList = new List<Delegate>();


            BattleProto.ProtoBean.RegistBean();
            CurrencyProto.ProtoBean.RegistBean();
            CharacterProto.ProtoBean.RegistBean();
            GameLevelProto.ProtoBean.RegistBean();
            AircraftProto.ProtoBean.RegistBean();
            RankingProto.ProtoBean.RegistBean();
            PackageProtos.ProtoBean.RegistBean();
            EmailProto.ProtoBean.RegistBean();
            DemoProto.ProtoBean.RegistBean();
        }

        public static SocketManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SocketManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// 连接游戏服务器主进程
        /// </summary>
        public void Connect(string host, short port, SocketConnectDelegate connectDelegate)
        {
            // port is a short, so only ports up to 32767 can be passed. The client object is made
            // once and reused across reconnects.
            if (mainClient == null)
            {
                mainClient = new NetClient();
            }
            // Resolution runs before the old connection is closed. A host that cannot be resolved
            // throws from Dns.GetHostEntry and leaves the existing connection open.
            IPHostEntry hostIP = Dns.GetHostEntry(host);
            IPEndPoint ephost = new IPEndPoint(hostIP.AddressList[0], port);
            // The order is Close, then the handler reset, then Connect: any earlier connection is
            // shut down and only this connectDelegate gets the connect event.
            mainClient.Close();
            mainClient.ConnectEvent = null;
            mainClient.ConnectEvent += connectDelegate;
            mainClient.Connect(host, port);
        }

        /// <summary>
        /// 连接游戏服务器子进程
        /// </summary>
        public void ConnectFight(string host, short port, SocketConnectDelegate connectDelegate)
        {
            if (fightClient == null)
            {
                fightClient = new NetClient();
            }
             fightClient.Close();
            // Clears earlier handlers so only the latest connectDelegate is notified, as Connect.
            fightClient.ConnectEvent = null;
            fightClient.ConnectEvent += connectDelegate;
            fightClient.Connect(host, port);
        }

        public void SendProto(IProto proto)
        {
            // There is no size limit or connection check here; the proto waits until Update finds
            // mainClient connected.
            mainProtoList.Add(proto);
        }

        public void SendFightProto(IProto proto)
        {
            fightProtoList.Add(proto);
        }

        public override void Update()
        {
            while (mainClient != null && mainClient.ReceiveMsg()) ;

            while (fightClient != null && fightClient.ReceiveMsg()) ;

            // A SocketException is swallowed and ends this frame's flush; the proto that failed and
            // those after it stay queued, and if it comes from the main client, the fight queue
            // waits until next frame.
            try
            {
                if (mainClient != null && mainClient.Connected && mainProtoList.Count > 0)
                {
                    // The copy lets items be removed from mainProtoList during the loop, which a
                    // foreach over the list itself would reject.
                    List<IProto> list = new List<IProto>();
                    foreach (var item in mainProtoList)
                    {
                        list.Add(item);
                    }
                    // Each proto leaves the queue once it is sent.
                    foreach (var item in list)
                    {
                        mainClient.SendMsg(item);
                        mainProtoList.Remove(item);
                    }
                }

                // This runs only if the main flush finished without a SocketException.
                if (fightClient != null && fightClient.Connected && fightProtoList.Count > 0)
                {
                    List<IProto> list = new List<IProto>();
                    foreach (var item in fightProtoList)
                    {
                        list.Add(item);
                    }
                    foreach (var item in list)
                    {
                        fightClient.SendMsg(item);
                        fightProtoList.Remove(item);
                    }
                }


            }
            catch (SocketException)
            {
            }
        }
    }
}
