/*
 * Defines the network message classes, grouped by feature into namespaces. Each class derives from
 * Net.Proto and keeps its data in public fields. Its constructor calls RegisterSign once for each
 * field, passing the field name, a type string and a flag that is true only for ArrayList fields.
 * ProtoID returns a fixed number for the class. Classes that are used as field types inside other
 * messages return 0 and are registered by class name in their namespace's ProtoBean.RegistBean
 * through Net.ProtoFactory. Other messages use that same name as a type string, sometimes from a
 * different namespace. The type strings match the C# field types: Int8 with sbyte, Int16 with
 * short, Int32 with int, Int64 with long, Bool with bool and String with string.
 */
using System;
using System.Collections;
using UnityEngine;
namespace ActivityProto
{
	/// <summary>
	/// Holds this namespace's registration hook and has no state. RegistBean is empty because no
	/// class here is used as the type of another message's field, so nothing needs to be registered
	/// by name.
	/// </summary>
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
        }
    }
	
	//protorefact auto generate
	public class LoginActNotifyProto : Net.Proto
	{

		/// <summary>
		/// day is an sbyte registered as Int8, so it holds -128 to 127, and an int value needs an
		/// explicit cast before it can be assigned.
		/// </summary>
		public sbyte day ;

		public bool today ;

		public LoginActNotifyProto ()
		{
			// Each name string is the declared field name, spelled exactly the same. Keep the two
			// identical when renaming a field. The calls also follow the order in which the fields
			// are declared, as they do in every class here.
			RegisterSign ("day", "Int8", false);
			RegisterSign ("today", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                // In this namespace the notifications use 20500 and 20505. The requests use 20001
                // and 20006, and their responses use 20501 and 20506, which is the request ID plus
                // 500.
                return 20500;
            }
        }
    }
	//protorefact auto generate
	public class GetLoginActRequestProto : Net.Proto
	{

		/// <summary>
		/// The constructor registers no fields, so this request has no data fields and is told
		/// apart from other messages only by ProtoID 20001.
		/// </summary>
		public GetLoginActRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 20001;
            }
        }
    }
	//protorefact auto generate
	public class GetLoginActResponseProto : Net.Proto
	{

		/// <summary>
		/// isSuccess is registered as a single Bool, and there is no other field in the response.
		/// </summary>
		public bool isSuccess ;

		public GetLoginActResponseProto ()
		{
			RegisterSign ("isSuccess", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 20501;
            }
        }
    }
	//protorefact auto generate
	public class RechargeNotifyProto : Net.Proto
	{

		public bool isGet ;

		public RechargeNotifyProto ()
		{
			// isGet is the only field in this notification and is registered as a single Bool.
			RegisterSign ("isGet", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 20505;
            }
        }
    }
	//protorefact auto generate
	public class GetRechargeRequestProto : Net.Proto
	{

		public GetRechargeRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                // The pairing by 500 also holds here: GetRechargeResponseProto returns 20506.
                return 20006;
            }
        }
    }
	//protorefact auto generate
	public class GetRechargeResponseProto : Net.Proto
	{

		public bool isSuccess ;

		public GetRechargeResponseProto ()
		{
			RegisterSign ("isSuccess", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 20506;
            }
        }
    }
}
namespace AircraftProto
{
	/// <summary>
	/// RegistBean is empty because the only list in this namespace, aircrafts, holds plain strings
	/// and not a nested class.
	/// </summary>
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
        }
    }
	
	//protorefact auto generate
	public class AircraftListNotifyProto : Net.Proto
	{

		public string currentId ;

		/// <summary>
		/// The list is created empty when the object is built, so it is never null before data
		/// arrives. Its elements are registered with the String type.
		/// </summary>
		public ArrayList aircrafts  = new ArrayList() ;

		public AircraftListNotifyProto ()
		{
			RegisterSign ("currentId", "String", false);
			// The true flag marks a list field. Across these classes, every ArrayList field is
			// registered with true and every other field with false.
			RegisterSign ("aircrafts", "String", true);
        }

        public override int ProtoID
        {
            get
            {
                // Aircraft requests use 15001 to 15003, and the other aircraft messages use 15500
                // to 15503. Unlock, set-current and update pair as 15001/15501, 15002/15502 and
                // 15003/15503.
                return 15500;
            }
        }
    }
	//protorefact auto generate
	public class UnlockAircraftRequestProto : Net.Proto
	{

		public string aircraftId ;

		public UnlockAircraftRequestProto ()
		{
			RegisterSign ("aircraftId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15001;
            }
        }
    }
	//protorefact auto generate
	public class UnlockAircraftResponseProto : Net.Proto
	{

		/// <summary>
		/// result is an Int8 code. These classes do not define what its values mean.
		/// </summary>
		public sbyte result ;

		public string aircraftId ;

		public UnlockAircraftResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("aircraftId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15501;
            }
        }
    }
	//protorefact auto generate
	public class SetCurrentAircraftRequestProto : Net.Proto
	{

		public string aircraftId ;

		public SetCurrentAircraftRequestProto ()
		{
			RegisterSign ("aircraftId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15002;
            }
        }
    }
	//protorefact auto generate
	public class SetCurrentAircraftResponseProto : Net.Proto
	{

		public sbyte result ;

		public string aircraftId ;

		public SetCurrentAircraftResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("aircraftId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15502;
            }
        }
    }
	//protorefact auto generate
	public class UpdateAircraftRequestProto : Net.Proto
	{

		public string aircraftId ;

		public UpdateAircraftRequestProto ()
		{
			RegisterSign ("aircraftId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15003;
            }
        }
    }
	//protorefact auto generate
	public class UpdateAircraftNotifyProto : Net.Proto
	{

		public sbyte result ;

		public string aircraftId ;

		public string aircraftId2 ;

		public UpdateAircraftNotifyProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("aircraftId", "String", false);
			// All three fields are single values, registered in the order they are declared.
			RegisterSign ("aircraftId2", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 15503;
            }
        }
    }
}
namespace BattleProto
{
	/// <summary>
	/// Registration hook for the two competitor classes, which other messages in this namespace use
	/// as list element types.
	/// </summary>
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// The names given here are the exact strings that JoinPVPBattleResponseProto and
			// PVPStartGameNotifyProto pass as the element types of their competitors lists.
			Net.ProtoFactory.Instance.RegisterBean("CompetitorProto", typeof(BattleProto.CompetitorProto));
			Net.ProtoFactory.Instance.RegisterBean("Competitor2Proto", typeof(BattleProto.Competitor2Proto));
        }
    }
	
	//protorefact auto generate
	public class EnterGameLevelRequestProto : Net.Proto
	{

		/// <summary>
		/// gameLevelID is an Int32 here. The GameLevelProto messages declare a field with the same
		/// name as a String.
		/// </summary>
		public int gameLevelID ;

		public EnterGameLevelRequestProto ()
		{
			RegisterSign ("gameLevelID", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                // Battle requests use 12000 to 12019, and the other battle messages use 12500 to
                // 12519. Where both sides exist they differ by 500; for example,
                // EnterGameLevelRequestProto uses 12000 and EnterGameLevelResponseProto uses
                // 12500.
                return 12000;
            }
        }
    }
	//protorefact auto generate
	public class EnterGameLevelResponseProto : Net.Proto
	{

		public bool isSuccess ;

		public EnterGameLevelResponseProto ()
		{
			RegisterSign ("isSuccess", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12500;
            }
        }
    }
	//protorefact auto generate
	public class JoinPVPBattleRequestProto : Net.Proto
	{

		public JoinPVPBattleRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 12001;
            }
        }
    }
	//protorefact auto generate
	public class JoinPVPBattleResponseProto : Net.Proto
	{

		public sbyte result ;

		/// <summary>
		/// Created empty. It holds CompetitorProto entries, matching the type string in the
		/// registration below.
		/// </summary>
		public ArrayList competitors  = new ArrayList() ;

		public JoinPVPBattleResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
			// The CompetitorProto type string is the key registered in this namespace's
			// RegistBean.
			RegisterSign ("competitors", "CompetitorProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 12501;
            }
        }
    }

	/// <summary>
	/// Entry type for JoinPVPBattleResponseProto.competitors. It is registered with ProtoFactory
	/// and returns ProtoID 0 like the other nested types. Its attributes list uses
	/// AttributeUnitProto, which is registered in CharacterProto, so that namespace's RegistBean
	/// supplies the name for this field.
	/// </summary>
	public class CompetitorProto :Net.Proto
	{
		public string userID;
		public string characterID;
		/// <summary>
		/// index is an sbyte, so it holds -128 to 127.
		/// </summary>
		public sbyte index;
		/// <summary>
		/// level is a short registered as Int16, so it holds -32768 to 32767.
		/// </summary>
		public short level;
		public string userName;
		public string aircraftID;
		public ArrayList attributes = new ArrayList();

		public CompetitorProto()
		{
			RegisterSign("userID", "String", false);
			RegisterSign("characterID", "String", false);
			RegisterSign("index", "Int8", false);
			RegisterSign("level", "Int16", false);
			RegisterSign("userName", "String", false);
			RegisterSign("aircraftID", "String", false);
			// A list of nested attribute entries, registered with true like every other ArrayList
			// field.
			RegisterSign("attributes", "AttributeUnitProto", true);
		}

		public override int ProtoID
		{
			get
			{
				// ProtoID 0 is returned by exactly the classes that the RegistBean methods
				// register by name.
				return 0;
			}
		}
	}
	/// <summary>
	/// Entry type for PVPStartGameNotifyProto.competitors. It carries roleID and speed and is
	/// registered in this namespace's RegistBean.
	/// </summary>
	public class Competitor2Proto :Net.Proto
	{
		public string roleID;
		public int speed;

		public Competitor2Proto()
		{
			RegisterSign("roleID", "String", false);
			RegisterSign("speed", "Int32", false);
		}

		public override int ProtoID
		{
			get
			{
				return 0;
			}
		}
	}
	
	//protorefact auto generate
	public class EnterPVPGameRequestProto : Net.Proto
	{

		public EnterPVPGameRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 12003;
            }
        }
    }
	//protorefact auto generate
	public class StartGameNotifyProto : Net.Proto
	{

		/// <summary>
		/// battleType is an Int8 code. These classes do not define its values.
		/// </summary>
		public sbyte battleType ;

		public StartGameNotifyProto ()
		{
			RegisterSign ("battleType", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12503;
            }
        }
    }
	//protorefact auto generate
	public class ActionRequestProto : Net.Proto
	{

		public sbyte actionType ;

		public ActionRequestProto ()
		{
			RegisterSign ("actionType", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12004;
            }
        }
    }
	//protorefact auto generate
	public class ActionNotifyProto : Net.Proto
	{

		public string userID ;

		public sbyte actionType ;

		public ActionNotifyProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("actionType", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12504;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPLoadingRequestProto : Net.Proto
	{

		/// <summary>
		/// progress is an sbyte, so values above 127 cannot be stored.
		/// </summary>
		public sbyte progress ;

		public SyncPVPLoadingRequestProto ()
		{
			RegisterSign ("progress", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12005;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPLoadingNotifyProto : Net.Proto
	{

		public string userID ;

		public sbyte progress ;

		public SyncPVPLoadingNotifyProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("progress", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12505;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPPositionRequestProto : Net.Proto
	{

		/// <summary>
		/// x is an Int32, and the same field appears in the matching notification,
		/// SyncPVPPositionNotifyProto (12506).
		/// </summary>
		public int x ;

		public SyncPVPPositionRequestProto ()
		{
			RegisterSign ("x", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12006;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPPositionNotifyProto : Net.Proto
	{

		public int x ;

		public SyncPVPPositionNotifyProto ()
		{
			RegisterSign ("x", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12506;
            }
        }
    }
	//protorefact auto generate
	public class PVPEndRequestProto : Net.Proto
	{

		public PVPEndRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 12007;
            }
        }
    }
	//protorefact auto generate
	public class PVPEndNotifyProto : Net.Proto
	{

		/// <summary>
		/// A list of strings created empty. It is registered with the String type and the list
		/// flag.
		/// </summary>
		public ArrayList usersID  = new ArrayList() ;

		public PVPEndNotifyProto ()
		{
			RegisterSign ("usersID", "String", true);
        }

        public override int ProtoID
        {
            get
            {
                return 12507;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPSpeedRequestProto : Net.Proto
	{

		/// <summary>
		/// speed and xPosition are both Int32 and are registered in declaration order.
		/// SyncPVPSpeedNotifyProto adds userID in front of the same two fields.
		/// </summary>
		public int speed ;

		public int xPosition ;

		public SyncPVPSpeedRequestProto ()
		{
			RegisterSign ("speed", "Int32", false);
			RegisterSign ("xPosition", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12008;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPSpeedNotifyProto : Net.Proto
	{

		public string userID ;

		public int speed ;

		public int xPosition ;

		public SyncPVPSpeedNotifyProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("speed", "Int32", false);
			RegisterSign ("xPosition", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12508;
            }
        }
    }
	//protorefact auto generate
	public class BeginPVPRequestProto : Net.Proto
	{

		public BeginPVPRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 12009;
            }
        }
    }
	//protorefact auto generate
	public class BeginPVPNotifyProto : Net.Proto
	{

		/// <summary>
		/// Same layout as PVPEndNotifyProto.usersID: a String list that starts empty.
		/// </summary>
		public ArrayList usersID  = new ArrayList() ;

		public BeginPVPNotifyProto ()
		{
			RegisterSign ("usersID", "String", true);
        }

        public override int ProtoID
        {
            get
            {
                return 12509;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPPickupRequestProto : Net.Proto
	{

		/// <summary>
		/// itemCode is a single String. The notification with ID 12510 echoes it together with a
		/// userID.
		/// </summary>
		public string itemCode ;

		public SyncPVPPickupRequestProto ()
		{
			RegisterSign ("itemCode", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12010;
            }
        }
    }
	//protorefact auto generate
	public class SyncPVPPickupNotifyProto : Net.Proto
	{

		public string userID ;

		public string itemCode ;

		public SyncPVPPickupNotifyProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("itemCode", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12510;
            }
        }
    }
	//protorefact auto generate
	public class PVEWinRequestProto : Net.Proto
	{

		/// <summary>
		/// score is an Int32. Among the shown classes, 12511 is the only ID in the 12500 range that
		/// pairs with this request's 12011.
		/// </summary>
		public int score ;

		public PVEWinRequestProto ()
		{
			RegisterSign ("score", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12011;
            }
        }
    }
	//protorefact auto generate
	public class PVEGetStarResponseProto : Net.Proto
	{

		public sbyte count ;

		/// <summary>
		/// currency holds CurrencyUnitProto entries and itemList holds PackageMatUnitProto entries.
		/// Those names are registered by CurrencyProto and PackageProtos, so this message relies on
		/// RegistBean in two other namespaces.
		/// </summary>
		public ArrayList currency  = new ArrayList() ;

		public ArrayList itemList  = new ArrayList() ;

		public PVEGetStarResponseProto ()
		{
			RegisterSign ("count", "Int8", false);
			RegisterSign ("currency", "CurrencyUnitProto", true);
			// itemList is registered with true because it is an ArrayList.
			RegisterSign ("itemList", "PackageMatUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 12511;
            }
        }
    }
	//protorefact auto generate
	public class PVELoseRequestProto : Net.Proto
	{

		public PVELoseRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                return 12012;
            }
        }
    }
	//protorefact auto generate
	public class PVPClickGORequestProto : Net.Proto
	{

		/// <summary>
		/// isClick is a single Bool.
		/// </summary>
		public bool isClick ;

		public PVPClickGORequestProto ()
		{
			RegisterSign ("isClick", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12013;
            }
        }
    }
	//protorefact auto generate
	public class PVPStartGameNotifyProto : Net.Proto
	{

		public ArrayList competitors  = new ArrayList() ;

		public PVPStartGameNotifyProto ()
		{
			// Competitor2Proto is the registered name that this list's elements are resolved
			// under.
			RegisterSign ("competitors", "Competitor2Proto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 12513;
            }
        }
    }
	//protorefact auto generate
	public class PVPEscapeNotifyProto : Net.Proto
	{

		public string roleID ;

		/// <summary>
		/// timing is an sbyte, so it holds -128 to 127.
		/// </summary>
		public sbyte timing ;

		public PVPEscapeNotifyProto ()
		{
			RegisterSign ("roleID", "String", false);
			RegisterSign ("timing", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12514;
            }
        }
    }
	//protorefact auto generate
	public class PVPDismissNotifyproto : Net.Proto
	{

		/// <summary>
		/// code is an Int8. These classes do not define its values.
		/// </summary>
		public sbyte code ;

		public PVPDismissNotifyproto ()
		{
			RegisterSign ("code", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12515;
            }
        }
    }
	//protorefact auto generate
	public class PVEResurgenceRequestProto : Net.Proto
	{

		public PVEResurgenceRequestProto ()
		{
        }

        public override int ProtoID
        {
            get
            {
                // An empty request with ID 12016; PVEResurgenceResponseProto uses 12516.
                return 12016;
            }
        }
    }
	//protorefact auto generate
	public class PVEResurgenceResponseProto : Net.Proto
	{

		public sbyte result ;

		public PVEResurgenceResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12516;
            }
        }
    }
	//protorefact auto generate
	public class PVPFeverTimeNotifyProto : Net.Proto
	{

		/// <summary>
		/// type is an Int8 code.
		/// </summary>
		public sbyte type ;

		public PVPFeverTimeNotifyProto ()
		{
			RegisterSign ("type", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12517;
            }
        }
    }
	//protorefact auto generate
	public class FeverTimeAirCraftRequestProto : Net.Proto
	{

		/// <summary>
		/// height is a short registered as Int16. The response with ID 12518 carries a field of the
		/// same name and type.
		/// </summary>
		public short height ;

		public FeverTimeAirCraftRequestProto ()
		{
			RegisterSign ("height", "Int16", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12018;
            }
        }
    }
	//protorefact auto generate
	public class FeverTimeAirCraftResponseProto : Net.Proto
	{

		public short height ;
        
		public FeverTimeAirCraftResponseProto ()
		{
			RegisterSign ("height", "Int16", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12518;
            }
        }
    }
	//protorefact auto generate
	public class UsingSellItemRequestProto : Net.Proto
	{

		/// <summary>
		/// The request and the response with ID 12519 carry the same two String fields, userID and
		/// itemCode.
		/// </summary>
		public string userID ;

		public string itemCode ;

		public UsingSellItemRequestProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("itemCode", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 12019;
            }
        }
    }
	//protorefact auto generate
	public class UsingSellItemResponseProto : Net.Proto
	{

		public string userID ;

		public string itemCode ;

		public UsingSellItemResponseProto ()
		{
			RegisterSign ("userID", "String", false);
			RegisterSign ("itemCode", "String", false);
        }
        public override int ProtoID
        {
            get
            {
                return 12519;
            }
        }
    }
}
namespace CharacterProto
{
	/// <summary>
	/// Registration hook for the attribute and character entry types.
	/// </summary>
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// AttributeUnitProto is used here by CharacterUnitProto and also by
			// BattleProto.CompetitorProto, so both namespaces rely on this registration.
			Net.ProtoFactory.Instance.RegisterBean("AttributeUnitProto", typeof(CharacterProto.AttributeUnitProto));
			Net.ProtoFactory.Instance.RegisterBean("CharacterUnitProto", typeof(CharacterProto.CharacterUnitProto));
        }
    }

	/// <summary>
	/// A pair of an Int8 type code and an Int32 value. CurrencyUnitProto has the same layout.
	/// </summary>
	public class AttributeUnitProto :Net.Proto
	{
		public sbyte type;
		public int value;

		public AttributeUnitProto()
		{
			RegisterSign("type", "Int8", false);
			RegisterSign("value", "Int32", false);
		}

		public override int ProtoID
		{
			get
			{
				return 0;
			}
		}
	}

	//protorefact auto generate
	public class CharacterUnitProto :Net.Proto
	{

		/// <summary>
		/// A nested entry with ProtoID 0, used in CharacterListNotifyProto.characters and as a
		/// single field in two other messages.
		/// </summary>
		public string characterId ;

		public ArrayList attributes  = new ArrayList() ;

		public CharacterUnitProto ()
		{
			RegisterSign ("characterId", "String", false);
			RegisterSign ("attributes", "AttributeUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
	//protorefact auto generate
	public class CharacterListNotifyProto : Net.Proto
	{

		public string currentId ;

		public ArrayList characters  = new ArrayList() ;

		public CharacterListNotifyProto ()
		{
			RegisterSign ("currentId", "String", false);
			// The characters list holds CharacterUnitProto entries, and each of those carries its
			// own attributes list.
			RegisterSign ("characters", "CharacterUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                // Character requests use 14001 to 14003, and the other character messages use
                // 14500 to 14503.
                return 14500;
            }
        }
    }
	//protorefact auto generate
	public class UnlockCharacterRequestProto : Net.Proto
	{

		public string characterId ;

		public UnlockCharacterRequestProto ()
		{
			RegisterSign ("characterId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14001;
            }
        }
    }
	//protorefact auto generate
	public class UnlockCharacterResponseProto : Net.Proto
	{

		public sbyte result ;

        /// <summary>
        /// The field initializer creates character, so it is never null before data is set. It is
        /// registered with false as a single nested value, not as a list.
        /// </summary>
        public CharacterUnitProto character = new CharacterUnitProto();

        public UnlockCharacterResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("character", "CharacterUnitProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14501;
            }
        }
    }
	//protorefact auto generate
	public class SetCurrentCharacterRequestProto : Net.Proto
	{

		public string characterId ;

		public SetCurrentCharacterRequestProto ()
		{
			RegisterSign ("characterId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14002;
            }
        }
    }
	//protorefact auto generate
	public class SetCurrentCharacterResponseProto : Net.Proto
	{

		public sbyte result ;

		public string characterId ;

		public SetCurrentCharacterResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("characterId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14502;
            }
        }
    }
	//protorefact auto generate
	public class UpdateCharacterRequestProto : Net.Proto
	{

		public string characterId ;

		public UpdateCharacterRequestProto ()
		{
			RegisterSign ("characterId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14003;
            }
        }
    }
	//protorefact auto generate
	public class UpdateCharacterNotifyProto : Net.Proto
	{

		public sbyte result ;

		public string characterId ;

        /// <summary>
        /// This notification carries characterId and also a full CharacterUnitProto, which has its
        /// own characterId field.
        /// </summary>
        public CharacterUnitProto character = new CharacterUnitProto();

        public UpdateCharacterNotifyProto ()
		{
			RegisterSign ("result", "Int8", false);
			RegisterSign ("characterId", "String", false);
			RegisterSign ("character", "CharacterUnitProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 14503;
            }
        }
    }
}
namespace CommonProto
{
	/// <summary>
	/// RegistBean is empty because both messages here contain only a String.
	/// </summary>
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
        }
    }
	
	//protorefact auto generate
	public class ServerErrorNotifyProto : Net.Proto
	{

		public string msg ;

		public ServerErrorNotifyProto ()
		{
			RegisterSign ("msg", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                // The common notifications use 30500 and 30501, and there are no requests in this
                // namespace.
                return 30500;
            }
        }
    }
	//protorefact auto generate
	public class ServerTipNotifyProto : Net.Proto
	{

		public string msg ;

		public ServerTipNotifyProto ()
		{
			RegisterSign ("msg", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 30501;
            }
        }
    }
}
namespace CurrencyProto
{
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// CurrencyUnitProto is used by both currency notifications and by
			// BattleProto.PVEGetStarResponseProto.currency.
			Net.ProtoFactory.Instance.RegisterBean("CurrencyUnitProto", typeof(CurrencyProto.CurrencyUnitProto));
        }
    }
	
	//protorefact auto generate
	public class CurrencyUnitProto :Net.Proto
	{

		/// <summary>
		/// type is an Int8 code, and value is an Int32.
		/// </summary>
		public sbyte type ;

		public int value ;

		public CurrencyUnitProto ()
		{
			RegisterSign ("type", "Int8", false);
			RegisterSign ("value", "Int32", false);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
	//protorefact auto generate
	public class CurrencyValueNotifyProto : Net.Proto
	{

		/// <summary>
		/// A list of currency entries that starts empty.
		/// </summary>
		public ArrayList currencies  = new ArrayList() ;

		public CurrencyValueNotifyProto ()
		{
			RegisterSign ("currencies", "CurrencyUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 17500;
            }
        }
    }
	//protorefact auto generate
	public class CurrencyChangeNotifyProto : Net.Proto
	{
        /// <summary>
        /// Created by the initializer and registered as a single nested CurrencyUnitProto.
        /// </summary>
        public CurrencyUnitProto currency = new CurrencyUnitProto();

        public CurrencyChangeNotifyProto ()
		{
			RegisterSign ("currency", "CurrencyUnitProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 17501;
            }
        }
    }
}
namespace DemoProto
{
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// PlayerProto is registered for RoleLoginResponseProto.player.
			Net.ProtoFactory.Instance.RegisterBean("PlayerProto", typeof(DemoProto.PlayerProto));
        }
    }
	
	//protorefact auto generate
	public class RoleLoginRequestProto : Net.Proto
	{

		public string usrId ;

		public string pwd ;

		public RoleLoginRequestProto ()
		{
			RegisterSign ("usrId", "String", false);
			RegisterSign ("pwd", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                // 12345 and its response 22222 do not follow the pairing by 500 used in the other
                // namespaces.
                return 12345;
            }
        }
    }
	//protorefact auto generate
	public class RoleLoginResponseProto : Net.Proto
	{

		public bool isSuccess ;

		/// <summary>
		/// player is not created in the field initializer or the constructor, so it starts as null.
		/// The nested fields in other messages are created up front.
		/// </summary>
		public PlayerProto player ;

		public RoleLoginResponseProto ()
		{
			RegisterSign ("isSuccess", "Bool", false);
			RegisterSign ("player", "PlayerProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 22222;
            }
        }
    }
	//protorefact auto generate
	public class PlayerProto : Net.Proto
	{

		public string name ;

		public string pwd ;

		public PlayerProto ()
		{
			RegisterSign ("name", "String", false);
			RegisterSign ("pwd", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
}
namespace EmailProto
{
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// EmailUnitProto is used by AllEmailNotifyProto as a list and by AddEmailNotifyProto
			// as a single value.
			Net.ProtoFactory.Instance.RegisterBean("EmailUnitProto", typeof(EmailProto.EmailUnitProto));
        }
    }
	
	//protorefact auto generate
	public class EmailUnitProto : Net.Proto
	{

		public string emailId ;

		public string cfgId ;

		public bool isChecked ;

		public bool attach ;

		/// <summary>
		/// A list of strings that starts empty.
		/// </summary>
		public ArrayList theParams  = new ArrayList() ;

		/// <summary>
		/// sendMills is a long registered as Int64. It is the only Int64 field in these classes.
		/// </summary>
		public long sendMills ;

		public EmailUnitProto ()
		{
			RegisterSign ("emailId", "String", false);
			RegisterSign ("cfgId", "String", false);
			RegisterSign ("isChecked", "Bool", false);
			RegisterSign ("attach", "Bool", false);
			RegisterSign ("theParams", "String", true);
			RegisterSign ("sendMills", "Int64", false);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
	//protorefact auto generate
	public class AllEmailNotifyProto : Net.Proto
	{

		public ArrayList allEmails  = new ArrayList() ;

		public AllEmailNotifyProto ()
		{
			RegisterSign ("allEmails", "EmailUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 21500;
            }
        }
    }
	//protorefact auto generate
	public class CheckEmailRequestProto : Net.Proto
	{

		public string emailId ;

		public CheckEmailRequestProto ()
		{
			RegisterSign ("emailId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                // Email requests use 21001 and 21002, and the other email messages use 21500 to
                // 21504. 21002 pairs with GetAttachResponseProto's 21502, while 21501 is not used
                // by any class here.
                return 21001;
            }
        }
    }
	//protorefact auto generate
	public class GetAttachRequestProto : Net.Proto
	{

		public string emailId ;

		public GetAttachRequestProto ()
		{
			RegisterSign ("emailId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 21002;
            }
        }
    }
	//protorefact auto generate
	public class GetAttachResponseProto : Net.Proto
	{

		public sbyte resultCode ;

		public GetAttachResponseProto ()
		{
			RegisterSign ("resultCode", "Int8", false);
        }
        public override int ProtoID
        {
            get
            {
                return 21502;
            }
        }
    }
	//protorefact auto generate
	public class RemoveEmailNotifyProto : Net.Proto
	{

		public string emailId ;

		public RemoveEmailNotifyProto ()
		{
			RegisterSign ("emailId", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 21503;
            }
        }
    }
	//protorefact auto generate
	public class AddEmailNotifyProto : Net.Proto
	{

		/// <summary>
		/// Created by the initializer, so newEmail is never null before data is set.
		/// </summary>
		public EmailUnitProto newEmail = new EmailUnitProto();

		public AddEmailNotifyProto ()
		{
			RegisterSign ("newEmail", "EmailUnitProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 21504;
            }
        }
    }
}
namespace GameLevelProto
{
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// GameLevelUnitProto is the element type of AllGameLevelNotifyProto.gameLevels and the
			// single field of DeblockingNotifyProto.
			Net.ProtoFactory.Instance.RegisterBean("GameLevelUnitProto", typeof(GameLevelProto.GameLevelUnitProto));
        }
    }
	
	//protorefact auto generate
	public class GameLevelUnitProto : Net.Proto
	{

		/// <summary>
		/// gameLevelID is a String here, while BattleProto.EnterGameLevelRequestProto declares it
		/// as an Int32.
		/// </summary>
		public string gameLevelID ;

		/// <summary>
		/// passCount is a short, and state is an Int8 code.
		/// </summary>
		public short passCount ;

		public sbyte state ;

		public GameLevelUnitProto ()
		{
			RegisterSign ("gameLevelID", "String", false);
			RegisterSign ("passCount", "Int16", false);
			RegisterSign ("state", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
	//protorefact auto generate
	public class DeblockingRequestProto : Net.Proto
	{

		public string gameLevelID ;

		public DeblockingRequestProto ()
		{
			RegisterSign ("gameLevelID", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                return 13001;
            }
        }
    }
	//protorefact auto generate
	public class DeblockingResponseProto : Net.Proto
	{

		public bool isSuccess ;

		public DeblockingResponseProto ()
		{
			RegisterSign ("isSuccess", "Bool", false);
        }

        public override int ProtoID
        {
            get
            {
                return 13501;
            }
        }
    }
	//protorefact auto generate
	public class DeblockingNotifyProto : Net.Proto
	{

		public GameLevelUnitProto gameLevel = new GameLevelUnitProto();

		public DeblockingNotifyProto ()
		{
			RegisterSign ("gameLevel", "GameLevelUnitProto", false);
        }

        public override int ProtoID
        {
            get
            {
                return 13502;
            }
        }
    }
	//protorefact auto generate
	public class SweepRequestProto : Net.Proto
	{

		public string gameLevelID ;

		public SweepRequestProto ()
		{
			RegisterSign ("gameLevelID", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                // SweepRequestProto uses 13002, but SweepResponseProto uses 13503, not 13502.
                // DeblockingNotifyProto holds 13502, so here the IDs do not pair by 500.
                return 13002;
            }
        }
    }
	//protorefact auto generate
	public class SweepResponseProto : Net.Proto
	{

		/// <summary>
		/// sweepSucced is a Bool, followed by the Int8 sweepCount.
		/// </summary>
		public bool sweepSucced ;

		public sbyte sweepCount ;

		public SweepResponseProto ()
		{
			RegisterSign ("sweepSucced", "Bool", false);
			RegisterSign ("sweepCount", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 13503;
            }
        }
    }
	//protorefact auto generate
	public class AllGameLevelNotifyProto : Net.Proto
	{

		public ArrayList gameLevels  = new ArrayList() ;

		public AllGameLevelNotifyProto ()
		{
			RegisterSign ("gameLevels", "GameLevelUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 13504;
            }
        }
    }
	//protorefact auto generate
	public class EnterRequestProto : Net.Proto
	{

		public string gameLevelID ;

		public EnterRequestProto ()
		{
			RegisterSign ("gameLevelID", "String", false);
        }

        public override int ProtoID
        {
            get
            {
                // EnterRequestProto (13005) and EnterResponseProto (13505) pair by 500.
                return 13005;
            }
        }
    }
	//protorefact auto generate
	public class EnterResponseProto : Net.Proto
	{

		public sbyte result ;

		public EnterResponseProto ()
		{
			RegisterSign ("result", "Int8", false);
        }

        public override int ProtoID
        {
            get
            {
                return 13505;
            }
        }
    }
}
namespace PackageProtos
{
	public class ProtoBean
	{
		public ProtoBean ()
		{

		}

		//protorefact auto generate
		public static void RegistBean ()
        {
			// PackageMatUnitProto is also used by BattleProto.PVEGetStarResponseProto.itemList.
			Net.ProtoFactory.Instance.RegisterBean("PackageMatUnitProto", typeof(PackageProtos.PackageMatUnitProto));
        }
    }
	
	//protorefact auto generate
	public class PackageMatUnitProto : Net.Proto
	{

		public string itemId ;

		public string cfgId ;

		/// <summary>
		/// materialCount is a short, so it holds up to 32767.
		/// </summary>
		public short materialCount ;

		public PackageMatUnitProto ()
		{
			RegisterSign ("itemId", "String", false);
			RegisterSign ("cfgId", "String", false);
			RegisterSign ("materialCount", "Int16", false);
        }

        public override int ProtoID
        {
            get
            {
                return 0;
            }
        }
    }
	//protorefact auto generate
	public class AllMaterialNotifyProto : Net.Proto
	{

		/// <summary>
		/// packType is an Int8 code that is sent along with the list of material entries.
		/// </summary>
		public sbyte packType ;

		public ArrayList materials  = new ArrayList() ;

		public AllMaterialNotifyProto ()
		{
			RegisterSign ("packType", "Int8", false);
			RegisterSign ("materials", "PackageMatUnitProto", true);
        }

        public override int ProtoID
        {
            get
            {
                return 16501;
            }
        }
    }
}
