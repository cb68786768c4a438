/*
 * Role messages: entering the game, level and exp updates, energy updates, and energy recovery.
 * The request/response pairs again differ by 500 (10000/10500, 10003/10503). The two update
 * notifications, 10501 and 10502, have no matching request here. RegistBean registers nothing.
 */
using UnityEngine;


using Net;

namespace RoleProto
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
	public class RoleEnterGameRequestProto : Proto
	{
		///玩家ID
		public string playerID;
		public RoleEnterGameRequestProto():base()
		{
			RegisterSign("playerID", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 10000;
			}
		}
	}

	///进入游戏广播
	public class RoleEnterGameNotifyProto : Proto
	{
		///角色ID
		public string roleId;
		///角色名
		public string name;
		///性别
		public sbyte gender;
		///等级
		public short level;
		///经验值
		public int exp;
		///精力
		public short manual;
		///对战次数
		public int pvpCount;
		public RoleEnterGameNotifyProto():base()
		{
			// Seven fields are registered in declaration order. The wire types match the C# types:
			// sbyte as Int8, short as Int16 and int as Int32.
			RegisterSign("roleId", "String", false);
			RegisterSign("name", "String", false);
			RegisterSign("gender", "Int8", false);
			RegisterSign("level", "Int16", false);
			RegisterSign("exp", "Int32", false);
			RegisterSign("manual", "Int16", false);
			RegisterSign("pvpCount", "Int32", false);
		}
		
		public override int ProtoID {
			get {
				return 10500;
			}
		}
	}

	///角色升级广播
	public class RoleUpdateExpAndLevelNotifyProto : Proto
	{
		///经验改变值
		public int exp;
		///等级
		public short level;
		public RoleUpdateExpAndLevelNotifyProto():base()
		{
			// exp is an Int32 change value and level is an Int16.
			RegisterSign("exp", "Int32", false);
			RegisterSign("level", "Int16", false);
		}
		
		public override int ProtoID {
			get {
				return 10501;
			}
		}
	}

	///角色精力改变广播
	public class RoleUpdateManualNotifyProto : Proto
	{
		///主角精力
		public short manual;
		public RoleUpdateManualNotifyProto():base()
		{
			RegisterSign("manual", "Int16", false);
		}
		
		public override int ProtoID {
			get {
				return 10502;
			}
		}
	}

	///恢复精力请求
	public class RoleReplyManualRequestProto : Proto
	{
		/// <summary>
		/// The recovery request has no fields.
		/// </summary>
		public RoleReplyManualRequestProto():base()
		{
		}
		
		public override int ProtoID {
			get {
				return 10003;
			}
		}
	}

	///恢复精力反馈
	public class RoleReplyManualResponseProto : Proto
	{
		///恢复剩余时间
		public long times;
		public RoleReplyManualResponseProto():base()
		{
			// The remaining time is the only Int64 field in this namespace.
			RegisterSign("times", "Int64", false);
		}
		
		public override int ProtoID {
			get {
				return 10503;
			}
		}
	}
}
