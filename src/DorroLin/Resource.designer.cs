#pragma warning disable 1591

namespace DorroLin
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}
		
		public partial class Array
		{
			
			// aapt resource value: 0x7f040000
			public const int amounts = 2130968576;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int kontakt = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int bestellung = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int bestellungDisabled = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int header = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int home = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int icon = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int splash = 2130837510;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f07000b
			public const int contactPhone = 2131165195;
			
			// aapt resource value: 0x7f07002f
			public const int orderButtonLayoutDisabled = 2131165231;
			
			// aapt resource value: 0x7f07002a
			public const int orderButtonLayoutEnabled = 2131165226;
			
			// aapt resource value: 0x7f070014
			public const int contactFacebook = 2131165204;
			
			// aapt resource value: 0x7f070027
			public const int fragmentContainer = 2131165223;
			
			// aapt resource value: 0x7f07001e
			public const int ScreenName = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int headlineView2 = 2131165215;
			
			// aapt resource value: 0x7f070026
			public const int toContact = 2131165222;
			
			// aapt resource value: 0x7f070023
			public const int toOrder = 2131165219;
			
			// aapt resource value: 0x7f070011
			public const int contactWeb = 2131165201;
			
			// aapt resource value: 0x7f07001d
			public const int imageView1 = 2131165213;
			
			// aapt resource value: 0x7f070002
			public const int linearLayout1 = 2131165186;
			
			// aapt resource value: 0x7f070015
			public const int linearLayout10 = 2131165205;
			
			// aapt resource value: 0x7f070017
			public const int linearLayout11 = 2131165207;
			
			// aapt resource value: 0x7f070019
			public const int linearLayout12 = 2131165209;
			
			// aapt resource value: 0x7f07001b
			public const int linearLayout13 = 2131165211;
			
			// aapt resource value: 0x7f070024
			public const int linearLayout14 = 2131165220;
			
			// aapt resource value: 0x7f070003
			public const int linearLayout3 = 2131165187;
			
			// aapt resource value: 0x7f070005
			public const int linearLayout4 = 2131165189;
			
			// aapt resource value: 0x7f070007
			public const int linearLayout5 = 2131165191;
			
			// aapt resource value: 0x7f070009
			public const int linearLayout6 = 2131165193;
			
			// aapt resource value: 0x7f07000c
			public const int linearLayout7 = 2131165196;
			
			// aapt resource value: 0x7f07000f
			public const int linearLayout8 = 2131165199;
			
			// aapt resource value: 0x7f070012
			public const int linearLayout9 = 2131165202;
			
			// aapt resource value: 0x7f07002b
			public const int linearText = 2131165227;
			
			// aapt resource value: 0x7f070030
			public const int orderButtonTextClosed = 2131165232;
			
			// aapt resource value: 0x7f070034
			public const int orderItemHeaderString = 2131165236;
			
			// aapt resource value: 0x7f07002d
			public const int listSubtitle = 2131165229;
			
			// aapt resource value: 0x7f07002c
			public const int listTitle = 2131165228;
			
			// aapt resource value: 0x7f07000e
			public const int contactEmail = 2131165198;
			
			// aapt resource value: 0x7f070000
			public const int mainLayout = 2131165184;
			
			// aapt resource value: 0x7f07003a
			public const int orderItemAmountLong = 2131165242;
			
			// aapt resource value: 0x7f07003d
			public const int orderItemPriceLong = 2131165245;
			
			// aapt resource value: 0x7f07003c
			public const int orderItemSubtitle = 2131165244;
			
			// aapt resource value: 0x7f07003b
			public const int orderItemNameLong = 2131165243;
			
			// aapt resource value: 0x7f070039
			public const int orderItemLayoutLong = 2131165241;
			
			// aapt resource value: 0x7f070031
			public const int orderDataName = 2131165233;
			
			// aapt resource value: 0x7f070028
			public const int orderLayout = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int orderListView = 2131165225;
			
			// aapt resource value: 0x7f070001
			public const int scrollView1 = 2131165185;
			
			// aapt resource value: 0x7f070033
			public const int orderItemSec = 2131165235;
			
			// aapt resource value: 0x7f070036
			public const int orderItemAmount = 2131165238;
			
			// aapt resource value: 0x7f070038
			public const int orderItemPrice = 2131165240;
			
			// aapt resource value: 0x7f070037
			public const int orderItemName = 2131165239;
			
			// aapt resource value: 0x7f070035
			public const int orderItemLayout = 2131165237;
			
			// aapt resource value: 0x7f070021
			public const int statusText = 2131165217;
			
			// aapt resource value: 0x7f070020
			public const int subTitle = 2131165216;
			
			// aapt resource value: 0x7f07002e
			public const int orderButtonText = 2131165230;
			
			// aapt resource value: 0x7f070032
			public const int orderDataTelephone = 2131165234;
			
			// aapt resource value: 0x7f070004
			public const int textView1 = 2131165188;
			
			// aapt resource value: 0x7f07001a
			public const int textView10 = 2131165210;
			
			// aapt resource value: 0x7f07001c
			public const int textView11 = 2131165212;
			
			// aapt resource value: 0x7f070022
			public const int call = 2131165218;
			
			// aapt resource value: 0x7f070025
			public const int mail = 2131165221;
			
			// aapt resource value: 0x7f070006
			public const int textView2 = 2131165190;
			
			// aapt resource value: 0x7f070008
			public const int textView3 = 2131165192;
			
			// aapt resource value: 0x7f07000a
			public const int textView4 = 2131165194;
			
			// aapt resource value: 0x7f07000d
			public const int textView5 = 2131165197;
			
			// aapt resource value: 0x7f070010
			public const int textView6 = 2131165200;
			
			// aapt resource value: 0x7f070013
			public const int textView7 = 2131165203;
			
			// aapt resource value: 0x7f070016
			public const int textView8 = 2131165206;
			
			// aapt resource value: 0x7f070018
			public const int textView9 = 2131165208;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int ContactView = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Home = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int Main = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int OrderView = 2130903043;

			// aapt resource value: 0x7f030004
			public const int OrderDataView = 2130903044;

			// aapt resource value: 0x7f030005
			public const int OrderItemView = 2130903045;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f050001
			public const int app_name = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int hello = 2131034112;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f060002
			public const int HorizontalLinearLayout = 2131099650;
			
			// aapt resource value: 0x7f060000
			public const int BrileLin_Splash = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int DorroLin_Default = 2131099649;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
