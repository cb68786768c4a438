/*
 * Test messages: the request carries a check string, and the response carries a success flag and a
 * text. Their ProtoIDs, 9001 and 9501, are the same as PlayerProto's quick-register pair.
 */
using UnityEngine;


using Net;

namespace TextProto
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

	///测试请求
	public class TextRequestProto : Proto
	{
		public string CheckMessage;
		public TextRequestProto():base()
		{
			RegisterSign("CheckMessage", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 9001;
			}
		}
	}

	///测试反馈
	public class TextResponseProto : Proto
	{
		public bool isSuccess;
		public string TextContent;
		public TextResponseProto():base()
		{
			// The success flag uses the "Bool" type tag, followed by the text string.
			RegisterSign("isSuccess", "Bool", false);
			RegisterSign("TextContent", "String", false);
		}
		
		public override int ProtoID {
			get {
				return 9501;
			}
		}
	}
}
