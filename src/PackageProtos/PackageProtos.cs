/*
 * Network messages for the backpack and crafting. Each constructor registers its fields by name
 * with a type tag. The last flag is true only for the ArrayList fields, which carry repeated
 * entries. Each class reports a fixed ProtoID.
 */
using UnityEngine;

using System.Collections;

using Net;

namespace PackageProtos
{
	///背包增加或修改材料的广播协议
	public class AddMaterialNotifyProto : Proto
	{
		///打包类型：1全部材料，2新增材料采集,3增加数量，4减少数量，5删除
		public sbyte packType;
		///新增材料
		public ArrayList addMaterials = new ArrayList();
		///修改数量材料
		public ArrayList updateMaterials = new ArrayList();
		///删除材料的ID
		public ArrayList deleteMaterials = new ArrayList();
		public AddMaterialNotifyProto():base()
		{
			RegisterSign("packType", "Int8", false);
			// Added and updated materials are lists of PackageMatUnitProto entries.
			RegisterSign("addMaterials", "PackageMatUnitProto", true);
			RegisterSign("updateMaterials", "PackageMatUnitProto", true);
			// Deleted materials are sent as a list of plain strings.
			RegisterSign("deleteMaterials", "String", true);
		}
		
		public override int ProtoID {
			get {
				return 16502;
			}
		}
	}

	///客户端发起合成请求
	public class CompoundRequestProto : Proto
	{
		///合成材料Id数组
		public ArrayList compoundMaterials = new ArrayList();
		public CompoundRequestProto():base()
		{
			// This request's only field is a list of PackageMatUnitProto entries.
			RegisterSign("compoundMaterials", "PackageMatUnitProto", true);
		}
		
		public override int ProtoID {
			get {
				return 16003;
			}
		}
	}

	///服务端合成反馈
	public class CompoundResponseProto : Proto
	{
		///获得的材料
		public ArrayList getMaterials = new ArrayList();
		public CompoundResponseProto():base()
		{
			RegisterSign("getMaterials", "PackageMatUnitProto", true);
		}
		
		public override int ProtoID {
			get {
				return 16503;
			}
		}
	}

	///进入场景后：客户端发送已准备完成的物品列表
	public class prepareItemProto : Proto
	{
		///已经创建的物体ID
		public ArrayList itemID = new ArrayList();
		public prepareItemProto():base()
		{
			// Sent as a list of strings.
			RegisterSign("itemID", "String", true);
		}
		
		public override int ProtoID {
			get {
				return 16004;
			}
		}
	}
}
