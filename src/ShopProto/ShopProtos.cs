/*
 * Shop purchase messages. The request carries one merchandise ID string with ProtoID 19000. The
 * response carries a one-byte result code with ProtoID 19501. This namespace declares no
 * ProtoBean.
 */
using UnityEngine;


using Net;

namespace ShopProto
{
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
			RegisterSign("resultCode", "Int8", false);
		}
		
		public override int ProtoID {
			get {
				return 19501;
			}
		}
	}
}
