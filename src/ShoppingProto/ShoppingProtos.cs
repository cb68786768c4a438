/*
 * Purchase request and response with the same class names, fields and ProtoIDs (19000 and 19501)
 * as those in ShopProto. Only the namespace sets them apart. ProtoBean here is empty, and its
 * RegistBean registers nothing.
 */
using UnityEngine;


using Net;

namespace ShoppingProto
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

	///购买
	public class BuyItemRequestProto : Proto
	{
		///商品ID
		public string merchandiseID;
		public BuyItemRequestProto():base()
		{
			RegisterSign("merchandiseID", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 19000;
			}
		}
	}

	///购买物品请求的反馈
	public class BuyItemResponseProto : Proto
	{
		///购买结果码：1成功，2金币不足，3钻石不足
		public sbyte resultCode;
		public BuyItemResponseProto():base()
		{
			// The result code is one signed byte.
			RegisterSign("resultCode", "Int8", false);
		}
		
		public override int ProtoID {
			get {
				return 19501;
			}
		}
	}
}
