/*
 * Login, registration, logout and heartbeat messages. Each constructor registers its fields by
 * name and type tag and sets a fixed ProtoID. Each response ID here is its request ID plus 500
 * (9000/9500, 9001/9501, 9499/9999). RegistBean registers nothing in this namespace.
 */
using UnityEngine;

using System.Collections;

using Net;

namespace PlayerProto
{
	public class ProtoBean
	{
		public ProtoBean()
		{
			
		}
		
		public static void RegistBean()
		{
			
		}
	}

	///玩家登录
	public class PlayerLoginRequestProto : Proto
	{
		///玩家账号
		public string playerName;
		///玩家密码
		public string pwd;
		/// <summary>
		/// The account name and password go out as two plain strings in this order.
		/// </summary>
		public PlayerLoginRequestProto():base()
		{
			RegisterSign("playerName", "String", false);
			RegisterSign("pwd", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 9000;
			}
		}
	}

	///玩家登录请求反馈
	public class PlayerLoginResponseProto : Proto
	{
		///返回码:1成功 2账号不存在 3密码不正确
		public sbyte code;
		public PlayerLoginResponseProto():base()
		{
			// The code is one signed byte.
			RegisterSign("code", "Int8", false);
		}
		
		public override int ProtoID {
			get {
				return 9500;
			}
		}
	}

	///快速注册
	public class PlayerQuickRegistRequestProto : Proto
	{
		/// <summary>
		/// Quick registration registers no fields, so only its ProtoID identifies it.
		/// </summary>
		public PlayerQuickRegistRequestProto():base()
		{
		}
		
		public override int ProtoID {
			get {
				return 9001;
			}
		}
	}

	///快速注册请求反馈
	public class PlayerQuickRegistResponseProto : Proto
	{
		///玩家ID
		public string playerID;
		///密码
		public string pwd;
		public PlayerQuickRegistResponseProto():base()
		{
			// The reply returns the new player ID and password as strings.
			RegisterSign("playerID", "String", false);
			RegisterSign("pwd", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 9501;
			}
		}
	}

	///玩家登出
	public class PlayerLogoutNotifyProto : Proto
	{
		///登出原因:other地方登录
		public string msg;
		public PlayerLogoutNotifyProto():base()
		{
			RegisterSign("msg", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 9502;
			}
		}
	}

	///客户端请求心跳(暂时不用)
	public class heartbeatRequestProto : Proto
	{
		public ArrayList data = new ArrayList();
		public heartbeatRequestProto():base()
		{
			// Heartbeat data is a list of one-byte values, and the response uses the same layout.
			RegisterSign("data", "Int8", true);
		}
		
		public override int ProtoID {
			get {
				return 9499;
			}
		}
	}

	///服务器接收客户端心跳返回(暂时不用)
	public class heartbeatResponseProto : Proto
	{
		public ArrayList data = new ArrayList();
		public heartbeatResponseProto():base()
		{
			RegisterSign("data", "Int8", true);
		}
		
		public override int ProtoID {
			get {
				return 9999;
			}
		}
	}
}
