#pragma warning disable 1591

namespace Funny_Pictures {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public static void UpdateIdValues() {
		}
		public Resource() {
		}
		public class Attribute {
			// aapt resource value: 0x7f01000c
			public const int confirm_logout = 2130771980;
			// aapt resource value: 0x7f010006
			public const int done_button_background = 2130771974;
			// aapt resource value: 0x7f010004
			public const int done_button_text = 2130771972;
			// aapt resource value: 0x7f010001
			public const int extra_fields = 2130771969;
			// aapt resource value: 0x7f01000d
			public const int fetch_user_info = 2130771981;
			// aapt resource value: 0x7f010011
			public const int is_cropped = 2130771985;
			// aapt resource value: 0x7f01000e
			public const int login_text = 2130771982;
			// aapt resource value: 0x7f01000f
			public const int logout_text = 2130771983;
			// aapt resource value: 0x7f010007
			public const int multi_select = 2130771975;
			// aapt resource value: 0x7f010010
			public const int preset_size = 2130771984;
			// aapt resource value: 0x7f010008
			public const int radius_in_meters = 2130771976;
			// aapt resource value: 0x7f010009
			public const int results_limit = 2130771977;
			// aapt resource value: 0x7f01000a
			public const int search_text = 2130771978;
			// aapt resource value: 0x7f010000
			public const int show_pictures = 2130771968;
			// aapt resource value: 0x7f01000b
			public const int show_search_box = 2130771979;
			// aapt resource value: 0x7f010002
			public const int show_title_bar = 2130771970;
			// aapt resource value: 0x7f010005
			public const int title_bar_background = 2130771973;
			// aapt resource value: 0x7f010003
			public const int title_text = 2130771971;
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute() {
			}
		}
		public class Color {
			// aapt resource value: 0x7f060000
			public const int com_facebook_blue = 2131099648;
			// aapt resource value: 0x7f060004
			public const int com_facebook_loginview_text_color = 2131099652;
			// aapt resource value: 0x7f060002
			public const int com_facebook_usersettingsfragment_connected_shadow_color = 2131099650;
			// aapt resource value: 0x7f060001
			public const int com_facebook_usersettingsfragment_connected_text_color = 2131099649;
			// aapt resource value: 0x7f060003
			public const int com_facebook_usersettingsfragment_not_connected_text_color = 2131099651;
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Color() {
			}
		}
		public class Dimension {
			// aapt resource value: 0x7f070007
			public const int com_facebook_loginview_height = 2131165191;
			// aapt resource value: 0x7f070005
			public const int com_facebook_loginview_padding_bottom = 2131165189;
			// aapt resource value: 0x7f070002
			public const int com_facebook_loginview_padding_left = 2131165186;
			// aapt resource value: 0x7f070003
			public const int com_facebook_loginview_padding_right = 2131165187;
			// aapt resource value: 0x7f070004
			public const int com_facebook_loginview_padding_top = 2131165188;
			// aapt resource value: 0x7f070008
			public const int com_facebook_loginview_text_size = 2131165192;
			// aapt resource value: 0x7f070006
			public const int com_facebook_loginview_width = 2131165190;
			// aapt resource value: 0x7f07000b
			public const int com_facebook_profilepictureview_preset_size_large = 2131165195;
			// aapt resource value: 0x7f07000a
			public const int com_facebook_profilepictureview_preset_size_normal = 2131165194;
			// aapt resource value: 0x7f070009
			public const int com_facebook_profilepictureview_preset_size_small = 2131165193;
			// aapt resource value: 0x7f070001
			public const int com_facebook_usersettingsfragment_profile_picture_height = 2131165185;
			// aapt resource value: 0x7f070000
			public const int com_facebook_usersettingsfragment_profile_picture_width = 2131165184;
			static Dimension() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Dimension() {
			}
		}
		public class Drawable {
			// aapt resource value: 0x7f020000
			public const int arrow_left_disabled = 2130837504;
			// aapt resource value: 0x7f020001
			public const int arrow_left_enabled = 2130837505;
			// aapt resource value: 0x7f020002
			public const int arrow_right_disabled = 2130837506;
			// aapt resource value: 0x7f020003
			public const int arrow_right_enabled = 2130837507;
			// aapt resource value: 0x7f020004
			public const int classics = 2130837508;
			// aapt resource value: 0x7f020005
			public const int com_facebook_button_check = 2130837509;
			// aapt resource value: 0x7f020006
			public const int com_facebook_button_check_off = 2130837510;
			// aapt resource value: 0x7f020007
			public const int com_facebook_button_check_on = 2130837511;
			// aapt resource value: 0x7f020008
			public const int com_facebook_button_grey_focused = 2130837512;
			// aapt resource value: 0x7f020009
			public const int com_facebook_button_grey_normal = 2130837513;
			// aapt resource value: 0x7f02000a
			public const int com_facebook_button_grey_pressed = 2130837514;
			// aapt resource value: 0x7f02000b
			public const int com_facebook_close = 2130837515;
			// aapt resource value: 0x7f02000c
			public const int com_facebook_icon = 2130837516;
			// aapt resource value: 0x7f02000d
			public const int com_facebook_list_divider = 2130837517;
			// aapt resource value: 0x7f02000e
			public const int com_facebook_list_section_header_background = 2130837518;
			// aapt resource value: 0x7f02000f
			public const int com_facebook_loginbutton_blue = 2130837519;
			// aapt resource value: 0x7f020010
			public const int com_facebook_loginbutton_blue_focused = 2130837520;
			// aapt resource value: 0x7f020011
			public const int com_facebook_loginbutton_blue_normal = 2130837521;
			// aapt resource value: 0x7f020012
			public const int com_facebook_loginbutton_blue_pressed = 2130837522;
			// aapt resource value: 0x7f020013
			public const int com_facebook_loginbutton_silver = 2130837523;
			// aapt resource value: 0x7f020014
			public const int com_facebook_logo = 2130837524;
			// aapt resource value: 0x7f020015
			public const int com_facebook_picker_item_background = 2130837525;
			// aapt resource value: 0x7f020016
			public const int com_facebook_picker_list_focused = 2130837526;
			// aapt resource value: 0x7f020017
			public const int com_facebook_picker_list_longpressed = 2130837527;
			// aapt resource value: 0x7f020018
			public const int com_facebook_picker_list_pressed = 2130837528;
			// aapt resource value: 0x7f020019
			public const int com_facebook_picker_list_selector = 2130837529;
			// aapt resource value: 0x7f02001a
			public const int com_facebook_picker_list_selector_background_transition = 2130837530;
			// aapt resource value: 0x7f02001b
			public const int com_facebook_picker_list_selector_disabled = 2130837531;
			// aapt resource value: 0x7f02001c
			public const int com_facebook_picker_top_button = 2130837532;
			// aapt resource value: 0x7f02001d
			public const int com_facebook_place_default_icon = 2130837533;
			// aapt resource value: 0x7f02001e
			public const int com_facebook_profile_default_icon = 2130837534;
			// aapt resource value: 0x7f02001f
			public const int com_facebook_profile_picture_blank_portrait = 2130837535;
			// aapt resource value: 0x7f020020
			public const int com_facebook_profile_picture_blank_square = 2130837536;
			// aapt resource value: 0x7f020021
			public const int com_facebook_top_background = 2130837537;
			// aapt resource value: 0x7f020022
			public const int com_facebook_top_button = 2130837538;
			// aapt resource value: 0x7f020023
			public const int com_facebook_usersettingsfragment_background_gradient = 2130837539;
			// aapt resource value: 0x7f020024
			public const int ic_tab_classics = 2130837540;
			// aapt resource value: 0x7f020025
			public const int ic_tab_newest = 2130837541;
			// aapt resource value: 0x7f020026
			public const int Icon = 2130837542;
			// aapt resource value: 0x7f020027
			public const int loading = 2130837543;
			// aapt resource value: 0x7f020028
			public const int newest_white = 2130837544;
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Drawable() {
			}
		}
		public class Id {
			// aapt resource value: 0x7f040029
			public const int Image = 2130968617;
			// aapt resource value: 0x7f040028
			public const int Text = 2130968616;
			// aapt resource value: 0x7f04002a
			public const int Text1 = 2130968618;
			// aapt resource value: 0x7f04001f
			public const int adView = 2130968607;
			// aapt resource value: 0x7f040025
			public const int btnDownload = 2130968613;
			// aapt resource value: 0x7f040024
			public const int btnLeft = 2130968612;
			// aapt resource value: 0x7f040027
			public const int btnRight = 2130968615;
			// aapt resource value: 0x7f040026
			public const int btnShare = 2130968614;
			// aapt resource value: 0x7f040005
			public const int com_facebook_login_activity_progress_bar = 2130968581;
			// aapt resource value: 0x7f040004
			public const int com_facebook_picker_activity_circle = 2130968580;
			// aapt resource value: 0x7f040007
			public const int com_facebook_picker_checkbox = 2130968583;
			// aapt resource value: 0x7f04000b
			public const int com_facebook_picker_checkbox_stub = 2130968587;
			// aapt resource value: 0x7f04000f
			public const int com_facebook_picker_divider = 2130968591;
			// aapt resource value: 0x7f04000e
			public const int com_facebook_picker_done_button = 2130968590;
			// aapt resource value: 0x7f040008
			public const int com_facebook_picker_image = 2130968584;
			// aapt resource value: 0x7f04000c
			public const int com_facebook_picker_list_section_header = 2130968588;
			// aapt resource value: 0x7f040003
			public const int com_facebook_picker_list_view = 2130968579;
			// aapt resource value: 0x7f040009
			public const int com_facebook_picker_profile_pic_stub = 2130968585;
			// aapt resource value: 0x7f040006
			public const int com_facebook_picker_row_activity_circle = 2130968582;
			// aapt resource value: 0x7f04000a
			public const int com_facebook_picker_title = 2130968586;
			// aapt resource value: 0x7f040011
			public const int com_facebook_picker_title_bar = 2130968593;
			// aapt resource value: 0x7f040010
			public const int com_facebook_picker_title_bar_stub = 2130968592;
			// aapt resource value: 0x7f04000d
			public const int com_facebook_picker_top_bar = 2130968589;
			// aapt resource value: 0x7f040012
			public const int com_facebook_placepickerfragment_search_box_stub = 2130968594;
			// aapt resource value: 0x7f040017
			public const int com_facebook_usersettingsfragment_login_button = 2130968599;
			// aapt resource value: 0x7f040015
			public const int com_facebook_usersettingsfragment_logo_image = 2130968597;
			// aapt resource value: 0x7f040016
			public const int com_facebook_usersettingsfragment_profile_name = 2130968598;
			// aapt resource value: 0x7f04001e
			public const int fragment_container = 2130968606;
			// aapt resource value: 0x7f040022
			public const int gallery = 2130968610;
			// aapt resource value: 0x7f040023
			public const int gallery_relative_layout = 2130968611;
			// aapt resource value: 0x7f04001a
			public const int greeting = 2130968602;
			// aapt resource value: 0x7f040002
			public const int large = 2130968578;
			// aapt resource value: 0x7f040019
			public const int login_button = 2130968601;
			// aapt resource value: 0x7f040018
			public const int main_ui_container = 2130968600;
			// aapt resource value: 0x7f040001
			public const int normal = 2130968577;
			// aapt resource value: 0x7f040014
			public const int picker_subtitle = 2130968596;
			// aapt resource value: 0x7f04001d
			public const int postPhotoButton = 2130968605;
			// aapt resource value: 0x7f04001c
			public const int postStatusUpdateButton = 2130968604;
			// aapt resource value: 0x7f04001b
			public const int profilePicture = 2130968603;
			// aapt resource value: 0x7f040013
			public const int search_box = 2130968595;
			// aapt resource value: 0x7f040021
			public const int selected_imageview = 2130968609;
			// aapt resource value: 0x7f040020
			public const int selfText = 2130968608;
			// aapt resource value: 0x7f040000
			public const int small = 2130968576;
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Id() {
			}
		}
		public class Layout {
			// aapt resource value: 0x7f030000
			public const int com_facebook_friendpickerfragment = 2130903040;
			// aapt resource value: 0x7f030001
			public const int com_facebook_login_activity_layout = 2130903041;
			// aapt resource value: 0x7f030002
			public const int com_facebook_picker_activity_circle_row = 2130903042;
			// aapt resource value: 0x7f030003
			public const int com_facebook_picker_checkbox = 2130903043;
			// aapt resource value: 0x7f030004
			public const int com_facebook_picker_image = 2130903044;
			// aapt resource value: 0x7f030005
			public const int com_facebook_picker_list_row = 2130903045;
			// aapt resource value: 0x7f030006
			public const int com_facebook_picker_list_section_header = 2130903046;
			// aapt resource value: 0x7f030007
			public const int com_facebook_picker_search_box = 2130903047;
			// aapt resource value: 0x7f030008
			public const int com_facebook_picker_title_bar = 2130903048;
			// aapt resource value: 0x7f030009
			public const int com_facebook_picker_title_bar_stub = 2130903049;
			// aapt resource value: 0x7f03000a
			public const int com_facebook_placepickerfragment = 2130903050;
			// aapt resource value: 0x7f03000b
			public const int com_facebook_placepickerfragment_list_row = 2130903051;
			// aapt resource value: 0x7f03000c
			public const int com_facebook_usersettingsfragment = 2130903052;
			// aapt resource value: 0x7f03000d
			public const int Facebook = 2130903053;
			// aapt resource value: 0x7f03000e
			public const int Gallery = 2130903054;
			// aapt resource value: 0x7f03000f
			public const int ListView = 2130903055;
			// aapt resource value: 0x7f030010
			public const int Main = 2130903056;
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Layout() {
			}
		}
		public class String {
			// aapt resource value: 0x7f05001a
			public const int ApplicationName = 2131034138;
			// aapt resource value: 0x7f05001c
			public const int ClassicsSectionLabel = 2131034140;
			// aapt resource value: 0x7f05001f
			public const int DownloadComplete = 2131034143;
			// aapt resource value: 0x7f050027
			public const int EmailClientNotFound = 2131034151;
			// aapt resource value: 0x7f050025
			public const int EmailRecipient = 2131034149;
			// aapt resource value: 0x7f050024
			public const int EmailSubject = 2131034148;
			// aapt resource value: 0x7f050019
			public const int Hello = 2131034137;
			// aapt resource value: 0x7f05001e
			public const int MainPageToast = 2131034142;
			// aapt resource value: 0x7f05001b
			public const int NewestSectionLabel = 2131034139;
			// aapt resource value: 0x7f050029
			public const int PersistedSettings = 2131034153;
			// aapt resource value: 0x7f05001d
			public const int SelfPageToast = 2131034141;
			// aapt resource value: 0x7f050021
			public const int ShareEmail = 2131034145;
			// aapt resource value: 0x7f050022
			public const int ShareFacebook = 2131034146;
			// aapt resource value: 0x7f050023
			public const int ShareSms = 2131034147;
			// aapt resource value: 0x7f050020
			public const int ShareTitle = 2131034144;
			// aapt resource value: 0x7f050028
			public const int SmsClientNotFound = 2131034152;
			// aapt resource value: 0x7f050026
			public const int SmsRecipient = 2131034150;
			// aapt resource value: 0x7f050033
			public const int app_id = 2131034163;
			// aapt resource value: 0x7f05002a
			public const int cancelled = 2131034154;
			// aapt resource value: 0x7f05000f
			public const int com_facebook_choose_friends = 2131034127;
			// aapt resource value: 0x7f050000
			public const int com_facebook_dialogloginactivity_ok_button = 2131034112;
			// aapt resource value: 0x7f050013
			public const int com_facebook_internet_permission_error_message = 2131034131;
			// aapt resource value: 0x7f050012
			public const int com_facebook_internet_permission_error_title = 2131034130;
			// aapt resource value: 0x7f050011
			public const int com_facebook_loading = 2131034129;
			// aapt resource value: 0x7f050006
			public const int com_facebook_loginview_cancel_action = 2131034118;
			// aapt resource value: 0x7f050002
			public const int com_facebook_loginview_log_in_button = 2131034114;
			// aapt resource value: 0x7f050005
			public const int com_facebook_loginview_log_out_action = 2131034117;
			// aapt resource value: 0x7f050001
			public const int com_facebook_loginview_log_out_button = 2131034113;
			// aapt resource value: 0x7f050003
			public const int com_facebook_loginview_logged_in_as = 2131034115;
			// aapt resource value: 0x7f050004
			public const int com_facebook_loginview_logged_in_using_facebook = 2131034116;
			// aapt resource value: 0x7f050007
			public const int com_facebook_logo_content_description = 2131034119;
			// aapt resource value: 0x7f050010
			public const int com_facebook_nearby = 2131034128;
			// aapt resource value: 0x7f05000e
			public const int com_facebook_picker_done_button_text = 2131034126;
			// aapt resource value: 0x7f05000c
			public const int com_facebook_placepicker_subtitle_catetory_only_format = 2131034124;
			// aapt resource value: 0x7f05000b
			public const int com_facebook_placepicker_subtitle_format = 2131034123;
			// aapt resource value: 0x7f05000d
			public const int com_facebook_placepicker_subtitle_were_here_only_format = 2131034125;
			// aapt resource value: 0x7f050016
			public const int com_facebook_requesterror_password_changed = 2131034134;
			// aapt resource value: 0x7f050018
			public const int com_facebook_requesterror_permissions = 2131034136;
			// aapt resource value: 0x7f050017
			public const int com_facebook_requesterror_reconnect = 2131034135;
			// aapt resource value: 0x7f050015
			public const int com_facebook_requesterror_relogin = 2131034133;
			// aapt resource value: 0x7f050014
			public const int com_facebook_requesterror_web_login = 2131034132;
			// aapt resource value: 0x7f050008
			public const int com_facebook_usersettingsfragment_log_in_button = 2131034120;
			// aapt resource value: 0x7f050009
			public const int com_facebook_usersettingsfragment_logged_in = 2131034121;
			// aapt resource value: 0x7f05000a
			public const int com_facebook_usersettingsfragment_not_logged_in = 2131034122;
			// aapt resource value: 0x7f050030
			public const int error = 2131034160;
			// aapt resource value: 0x7f050034
			public const int exception = 2131034164;
			// aapt resource value: 0x7f05002d
			public const int hello_user = 2131034157;
			// aapt resource value: 0x7f05002c
			public const int ok = 2131034156;
			// aapt resource value: 0x7f05002b
			public const int permission_not_granted = 2131034155;
			// aapt resource value: 0x7f050032
			public const int photo_post = 2131034162;
			// aapt resource value: 0x7f050031
			public const int status_update = 2131034161;
			// aapt resource value: 0x7f05002e
			public const int success = 2131034158;
			// aapt resource value: 0x7f05002f
			public const int successfully_posted_post = 2131034159;
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private String() {
			}
		}
		public class Style {
			// aapt resource value: 0x7f080000
			public const int com_facebook_loginview_default_style = 2131230720;
			// aapt resource value: 0x7f080001
			public const int com_facebook_loginview_silver_style = 2131230721;
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Style() {
			}
		}
		public class Styleable {
			// aapt resource value: 0
			public const int com_facebook_friend_picker_fragment_multi_select = 0;
			
			// aapt resource value: 0
			public const int com_facebook_login_view_confirm_logout = 0;
			
			// aapt resource value: 1
			public const int com_facebook_login_view_fetch_user_info = 1;
			
			// aapt resource value: 2
			public const int com_facebook_login_view_login_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_login_view_logout_text = 3;
			
			// aapt resource value: 6
			public const int com_facebook_picker_fragment_done_button_background = 6;
			
			// aapt resource value: 4
			public const int com_facebook_picker_fragment_done_button_text = 4;
			
			// aapt resource value: 1
			public const int com_facebook_picker_fragment_extra_fields = 1;
			
			// aapt resource value: 0
			public const int com_facebook_picker_fragment_show_pictures = 0;
			
			// aapt resource value: 2
			public const int com_facebook_picker_fragment_show_title_bar = 2;
			
			// aapt resource value: 5
			public const int com_facebook_picker_fragment_title_bar_background = 5;
			
			// aapt resource value: 3
			public const int com_facebook_picker_fragment_title_text = 3;
			
			// aapt resource value: 0
			public const int com_facebook_place_picker_fragment_radius_in_meters = 0;
			
			// aapt resource value: 1
			public const int com_facebook_place_picker_fragment_results_limit = 1;
			
			// aapt resource value: 2
			public const int com_facebook_place_picker_fragment_search_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_place_picker_fragment_show_search_box = 3;
			
			// aapt resource value: 1
			public const int com_facebook_profile_picture_view_is_cropped = 1;
			
			// aapt resource value: 0
			public const int com_facebook_profile_picture_view_preset_size = 0;
			
			public static int[] com_facebook_friend_picker_fragment;
			
			public static int[] com_facebook_login_view;
			
			public static int[] com_facebook_picker_fragment;
			
			public static int[] com_facebook_place_picker_fragment;
			
			public static int[] com_facebook_profile_picture_view;
			
			static Styleable() {
				com_facebook_friend_picker_fragment = new int[] {
						2130771975};
				com_facebook_login_view = new int[] {
						2130771980,
						2130771981,
						2130771982,
						2130771983};
				com_facebook_picker_fragment = new int[] {
						2130771968,
						2130771969,
						2130771970,
						2130771971,
						2130771972,
						2130771973,
						2130771974};
				com_facebook_place_picker_fragment = new int[] {
						2130771976,
						2130771977,
						2130771978,
						2130771979};
				com_facebook_profile_picture_view = new int[] {
						2130771984,
						2130771985};
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
