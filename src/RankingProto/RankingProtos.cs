/*
 * Ranking messages: a query by ranking name and position range, and a result holding the player's
 * own rank plus a list of entries. Only this namespace's RegistBean registers a bean. It registers
 * TestEntryProto under its class name, which is the type tag that rankList uses for its elements.
 */
using UnityEngine;

using System.Collections;

using Net;

namespace RankingProto
{
	///[base]玩家对战排行榜条目
	public class ProtoBean
	{
		public ProtoBean()
		{
			
		}
		
		public static void RegistBean()
		{
			// The string must match the "TestEntryProto" type tag used in TestRankingNotifyProto
			// below.
			ProtoFactory.Instance.RegisterBean("TestEntryProto", typeof(TestEntryProto));
		}
	}

	///对战排行榜条目
	public class TestEntryProto : Proto
	{
		///玩家名
		public string roleName;
		///玩家等级
		public short level;
		///玩家奖杯
		public short cup;
		public TestEntryProto():base()
		{
			RegisterSign("roleName", "String", false);
			RegisterSign("level", "Int16", false);
			RegisterSign("cup", "Int16", false);
		}
		
		public override int ProtoID {
			get {
				// ProtoID 0. This type is registered as a bean and appears as the list element
				// type in rankList.
				return 0;
			}
		}
	}

	///器械制造排行榜条目查询
	public class RankingEntriesRequestProto : Proto
	{
		///排行榜名称
		public string rankName;
		///查询位置(此位置从1开始)
		public short from;
		///查询位置(<从此位置开始的所有数据>)
		public short to;
		public RankingEntriesRequestProto():base()
		{
			RegisterSign("rankName", "String", false);
			// from and to are Int16, so positions run up to 32767.
			RegisterSign("from", "Int16", false);
			RegisterSign("to", "Int16", false);
		}
		
		public override int ProtoID {
			get {
				return 18000;
			}
		}
	}

	///对战排行榜查询结果反馈
	public class TestRankingNotifyProto : Proto
	{
		///玩家自己的排名(自己没有排名为0,最前面为1)
		public short myRank;
		///查询起始位置(此位置从1开始)
		public short from;
		///查询位置(<从此位置开始的所有数据>)
		public short to;
		///玩家信息([base])
		public ArrayList rankList = new ArrayList();
		public TestRankingNotifyProto():base()
		{
			RegisterSign("myRank", "Int16", false);
			RegisterSign("from", "Int16", false);
			RegisterSign("to", "Int16", false);
			// Each rankList element is decoded as a TestEntryProto with a name, level and cup.
			RegisterSign("rankList", "TestEntryProto", true);
		}
		
		public override int ProtoID {
			get {
				return 18500;
			}
		}
	}
}
