/*
 * Enter-game request with a player ID, and its reply with a success flag and user ID. ProtoIDs
 * 10000 and 10500 are the same as RoleProto's enter-game request and notify, though the reply's
 * fields differ.
 */
using UnityEngine;


using Net;

namespace UserProto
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

	///进入游戏
	public class UserEnterGameRequestProto : Proto
	{
		///玩家ID
		public string playerID;
		public UserEnterGameRequestProto():base()
		{
			RegisterSign("playerID", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 10000;
			}
		}
	}

	///进入游戏反馈
	public class UserEnterGameNotifyProto : Proto
	{
		///是否成功
		public bool isSuccess;
		///玩家ID
		public string userID;
		public UserEnterGameNotifyProto():base()
		{
			// The flag comes first, then the user ID string.
			RegisterSign("isSuccess", "Bool", false);
			RegisterSign("userID", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 10500;
			}
		}
	}
}
