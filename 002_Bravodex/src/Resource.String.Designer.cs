#pragma warning disable 1591

namespace Bravodex {
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f0e02c3
			public const int AA_btnUp = 2131624643;
			
			// aapt resource value: 0x7f0d01fd
			public const int abc_action_bar_home_description = 2131624445;
			
			// aapt resource value: 0x7f0d01fe
			public const int abc_action_bar_up_description = 2131624446;
			
			// aapt resource value: 0x7f0d01ff
			public const int abc_action_menu_overflow_description = 2131624447;
			
			// aapt resource value: 0x7f0d0200
			public const int abc_action_mode_done = 2131624448;
			
			// aapt resource value: 0x7f0d0202
			public const int abc_activitychooserview_choose_application = 2131624450;
			
			// aapt resource value: 0x7f0d0201
			public const int abc_activity_chooser_view_see_all = 2131624449;
			
			// aapt resource value: 0x7f0d0203
			public const int abc_capital_off = 2131624451;
			
			// aapt resource value: 0x7f0d0204
			public const int abc_capital_on = 2131624452;
			
			// aapt resource value: 0x7f0d0205
			public const int abc_font_family_body_1_material = 2131624453;
			
			// aapt resource value: 0x7f0d0206
			public const int abc_font_family_body_2_material = 2131624454;
			
			// aapt resource value: 0x7f0d0207
			public const int abc_font_family_button_material = 2131624455;
			
			// aapt resource value: 0x7f0d0208
			public const int abc_font_family_caption_material = 2131624456;
			
			// aapt resource value: 0x7f0d0209
			public const int abc_font_family_display_1_material = 2131624457;
			
			// aapt resource value: 0x7f0d020a
			public const int abc_font_family_display_2_material = 2131624458;
			
			// aapt resource value: 0x7f0d020b
			public const int abc_font_family_display_3_material = 2131624459;
			
			// aapt resource value: 0x7f0d020c
			public const int abc_font_family_display_4_material = 2131624460;
			
			// aapt resource value: 0x7f0d020d
			public const int abc_font_family_headline_material = 2131624461;
			
			// aapt resource value: 0x7f0d020e
			public const int abc_font_family_menu_material = 2131624462;
			
			// aapt resource value: 0x7f0d020f
			public const int abc_font_family_subhead_material = 2131624463;
			
			// aapt resource value: 0x7f0d0210
			public const int abc_font_family_title_material = 2131624464;
			
			// aapt resource value: 0x7f0d0211
			public const int abc_menu_alt_shortcut_label = 2131624465;
			
			// aapt resource value: 0x7f0d0212
			public const int abc_menu_ctrl_shortcut_label = 2131624466;
			
			// aapt resource value: 0x7f0d0213
			public const int abc_menu_delete_shortcut_label = 2131624467;
			
			// aapt resource value: 0x7f0d0214
			public const int abc_menu_enter_shortcut_label = 2131624468;
			
			// aapt resource value: 0x7f0d0215
			public const int abc_menu_function_shortcut_label = 2131624469;
			
			// aapt resource value: 0x7f0d0216
			public const int abc_menu_meta_shortcut_label = 2131624470;
			
			// aapt resource value: 0x7f0d0217
			public const int abc_menu_shift_shortcut_label = 2131624471;
			
			// aapt resource value: 0x7f0d0218
			public const int abc_menu_space_shortcut_label = 2131624472;
			
			// aapt resource value: 0x7f0d0219
			public const int abc_menu_sym_shortcut_label = 2131624473;
			
			// aapt resource value: 0x7f0d021a
			public const int abc_prepend_shortcut_label = 2131624474;
			
			// aapt resource value: 0x7f0d021c
			public const int abc_searchview_description_clear = 2131624476;
			
			// aapt resource value: 0x7f0d021d
			public const int abc_searchview_description_query = 2131624477;
			
			// aapt resource value: 0x7f0d021e
			public const int abc_searchview_description_search = 2131624478;
			
			// aapt resource value: 0x7f0d021f
			public const int abc_searchview_description_submit = 2131624479;
			
			// aapt resource value: 0x7f0d0220
			public const int abc_searchview_description_voice = 2131624480;
			
			// aapt resource value: 0x7f0d021b
			public const int abc_search_hint = 2131624475;
			
			// aapt resource value: 0x7f0d0221
			public const int abc_shareactionprovider_share_with = 2131624481;
			
			// aapt resource value: 0x7f0d0222
			public const int abc_shareactionprovider_share_with_application = 2131624482;
			
			// aapt resource value: 0x7f0d0223
			public const int abc_toolbar_collapse_description = 2131624483;
			
			// aapt resource value: 0x7f0d0000
			public const int About_Copyright1 = 2131623936;
			
			// aapt resource value: 0x7f0d0001
			public const int About_Copyright2 = 2131623937;
			
			// aapt resource value: 0x7f0d0002
			public const int About_HelpTips = 2131623938;
			
			// aapt resource value: 0x7f0e02c4
			public const int about_label = 2131624644;
			
			// aapt resource value: 0x7f0d0003
			public const int About_PrivacyPolicy = 2131623939;
			
			// aapt resource value: 0x7f0d0004
			public const int About_TellFriend = 2131623940;
			
			// aapt resource value: 0x7f0d0005
			public const int About_Version = 2131623941;
			
			// aapt resource value: 0x7f0e02c5
			public const int accelerometerbad = 2131624645;
			
			// aapt resource value: 0x7f0e02c6
			public const int accelerometermissing = 2131624646;
			
			// aapt resource value: 0x7f0e02c7
			public const int accelerometerpresent = 2131624647;
			
			// aapt resource value: 0x7f0e02c8
			public const int accessory_label = 2131624648;
			
			// aapt resource value: 0x7f0e02c9
			public const int achieve_title = 2131624649;
			
			// aapt resource value: 0x7f0d0074
			public const int Achievements_Update = 2131624052;
			
			// aapt resource value: 0x7f0d0006
			public const int AchieveMsg1 = 2131623942;
			
			// aapt resource value: 0x7f0d0007
			public const int AchieveMsg2 = 2131623943;
			
			// aapt resource value: 0x7f0d0008
			public const int AchieveMsg3 = 2131623944;
			
			// aapt resource value: 0x7f0d0009
			public const int AchieveMsg4 = 2131623945;
			
			// aapt resource value: 0x7f0d000a
			public const int AchieveTitle100 = 2131623946;
			
			// aapt resource value: 0x7f0d000b
			public const int AchieveTitle110 = 2131623947;
			
			// aapt resource value: 0x7f0d000c
			public const int AchieveTitle120 = 2131623948;
			
			// aapt resource value: 0x7f0d000d
			public const int AchieveTitle125 = 2131623949;
			
			// aapt resource value: 0x7f0d000e
			public const int AchieveTitle130 = 2131623950;
			
			// aapt resource value: 0x7f0d000f
			public const int AchieveTitle140 = 2131623951;
			
			// aapt resource value: 0x7f0d0010
			public const int AchieveTitle145 = 2131623952;
			
			// aapt resource value: 0x7f0d0011
			public const int AchieveTitle150 = 2131623953;
			
			// aapt resource value: 0x7f0d0012
			public const int AchieveTitle160 = 2131623954;
			
			// aapt resource value: 0x7f0d0013
			public const int AchieveTitle170 = 2131623955;
			
			// aapt resource value: 0x7f0d0014
			public const int AchieveTitle175 = 2131623956;
			
			// aapt resource value: 0x7f0d0015
			public const int AchieveTitle180 = 2131623957;
			
			// aapt resource value: 0x7f0d0016
			public const int AchieveTitle190 = 2131623958;
			
			// aapt resource value: 0x7f0d0017
			public const int AchieveTitle200 = 2131623959;
			
			// aapt resource value: 0x7f0d0018
			public const int AchieveTitle210 = 2131623960;
			
			// aapt resource value: 0x7f0d0019
			public const int AchieveTitle220 = 2131623961;
			
			// aapt resource value: 0x7f0d001a
			public const int AchieveTitle230 = 2131623962;
			
			// aapt resource value: 0x7f0d001b
			public const int AchieveTitle240 = 2131623963;
			
			// aapt resource value: 0x7f0d001c
			public const int AchieveTitle250 = 2131623964;
			
			// aapt resource value: 0x7f0d001d
			public const int AchieveTitle260 = 2131623965;
			
			// aapt resource value: 0x7f0d001e
			public const int AchieveTitle270 = 2131623966;
			
			// aapt resource value: 0x7f0d001f
			public const int AchieveTitle280 = 2131623967;
			
			// aapt resource value: 0x7f0d0020
			public const int AchieveTitle290 = 2131623968;
			
			// aapt resource value: 0x7f0d0021
			public const int AchieveTitle300 = 2131623969;
			
			// aapt resource value: 0x7f0d0022
			public const int AchieveTitle310 = 2131623970;
			
			// aapt resource value: 0x7f0d0023
			public const int AchieveTitle320 = 2131623971;
			
			// aapt resource value: 0x7f0d0024
			public const int AchieveTitle330 = 2131623972;
			
			// aapt resource value: 0x7f0d0025
			public const int AchieveTitle340 = 2131623973;
			
			// aapt resource value: 0x7f0d0026
			public const int AchieveTitle350 = 2131623974;
			
			// aapt resource value: 0x7f0d0027
			public const int AchieveTitle355 = 2131623975;
			
			// aapt resource value: 0x7f0d0028
			public const int AchieveTitle360 = 2131623976;
			
			// aapt resource value: 0x7f0d0029
			public const int AchieveTitle365 = 2131623977;
			
			// aapt resource value: 0x7f0d002a
			public const int AchieveTitle370 = 2131623978;
			
			// aapt resource value: 0x7f0d002b
			public const int AchieveTitle380 = 2131623979;
			
			// aapt resource value: 0x7f0d002c
			public const int AchieveTitle390 = 2131623980;
			
			// aapt resource value: 0x7f0d002d
			public const int AchieveTitle400 = 2131623981;
			
			// aapt resource value: 0x7f0d002e
			public const int AchieveTitle410 = 2131623982;
			
			// aapt resource value: 0x7f0d002f
			public const int AchieveTitle420 = 2131623983;
			
			// aapt resource value: 0x7f0d0030
			public const int AchieveTitle430 = 2131623984;
			
			// aapt resource value: 0x7f0d0031
			public const int AchieveTitle435 = 2131623985;
			
			// aapt resource value: 0x7f0d0032
			public const int AchieveTitle440 = 2131623986;
			
			// aapt resource value: 0x7f0d0033
			public const int AchieveTitle450 = 2131623987;
			
			// aapt resource value: 0x7f0d0034
			public const int AchieveTitle460 = 2131623988;
			
			// aapt resource value: 0x7f0d0035
			public const int AchieveTitle470 = 2131623989;
			
			// aapt resource value: 0x7f0d0036
			public const int AchieveTitle480 = 2131623990;
			
			// aapt resource value: 0x7f0d0037
			public const int AchieveTitle490 = 2131623991;
			
			// aapt resource value: 0x7f0d0038
			public const int AchieveTitle500 = 2131623992;
			
			// aapt resource value: 0x7f0d0039
			public const int AchieveTitle510 = 2131623993;
			
			// aapt resource value: 0x7f0d003a
			public const int AchieveTitle520 = 2131623994;
			
			// aapt resource value: 0x7f0d003b
			public const int AchieveTitle530 = 2131623995;
			
			// aapt resource value: 0x7f0d003c
			public const int AchieveTitle540 = 2131623996;
			
			// aapt resource value: 0x7f0d003d
			public const int AchieveTitle550 = 2131623997;
			
			// aapt resource value: 0x7f0d003e
			public const int AchieveTitle90 = 2131623998;
			
			// aapt resource value: 0x7f0d003f
			public const int AchieveURL100 = 2131623999;
			
			// aapt resource value: 0x7f0d0040
			public const int AchieveURL110 = 2131624000;
			
			// aapt resource value: 0x7f0d0041
			public const int AchieveURL120 = 2131624001;
			
			// aapt resource value: 0x7f0d0042
			public const int AchieveURL125 = 2131624002;
			
			// aapt resource value: 0x7f0d0043
			public const int AchieveURL130 = 2131624003;
			
			// aapt resource value: 0x7f0d0044
			public const int AchieveURL140 = 2131624004;
			
			// aapt resource value: 0x7f0d0045
			public const int AchieveURL145 = 2131624005;
			
			// aapt resource value: 0x7f0d0046
			public const int AchieveURL150 = 2131624006;
			
			// aapt resource value: 0x7f0d0047
			public const int AchieveURL160 = 2131624007;
			
			// aapt resource value: 0x7f0d0048
			public const int AchieveURL170 = 2131624008;
			
			// aapt resource value: 0x7f0d0049
			public const int AchieveURL175 = 2131624009;
			
			// aapt resource value: 0x7f0d004a
			public const int AchieveURL180 = 2131624010;
			
			// aapt resource value: 0x7f0d004b
			public const int AchieveURL190 = 2131624011;
			
			// aapt resource value: 0x7f0d004c
			public const int AchieveURL200 = 2131624012;
			
			// aapt resource value: 0x7f0d004d
			public const int AchieveURL210 = 2131624013;
			
			// aapt resource value: 0x7f0d004e
			public const int AchieveURL220 = 2131624014;
			
			// aapt resource value: 0x7f0d004f
			public const int AchieveURL230 = 2131624015;
			
			// aapt resource value: 0x7f0d0050
			public const int AchieveURL240 = 2131624016;
			
			// aapt resource value: 0x7f0d0051
			public const int AchieveURL250 = 2131624017;
			
			// aapt resource value: 0x7f0d0052
			public const int AchieveURL260 = 2131624018;
			
			// aapt resource value: 0x7f0d0053
			public const int AchieveURL270 = 2131624019;
			
			// aapt resource value: 0x7f0d0054
			public const int AchieveURL280 = 2131624020;
			
			// aapt resource value: 0x7f0d0055
			public const int AchieveURL290 = 2131624021;
			
			// aapt resource value: 0x7f0d0056
			public const int AchieveURL300 = 2131624022;
			
			// aapt resource value: 0x7f0d0057
			public const int AchieveURL310 = 2131624023;
			
			// aapt resource value: 0x7f0d0058
			public const int AchieveURL320 = 2131624024;
			
			// aapt resource value: 0x7f0d0059
			public const int AchieveURL330 = 2131624025;
			
			// aapt resource value: 0x7f0d005a
			public const int AchieveURL340 = 2131624026;
			
			// aapt resource value: 0x7f0d005b
			public const int AchieveURL350 = 2131624027;
			
			// aapt resource value: 0x7f0d005c
			public const int AchieveURL355 = 2131624028;
			
			// aapt resource value: 0x7f0d005d
			public const int AchieveURL360 = 2131624029;
			
			// aapt resource value: 0x7f0d005e
			public const int AchieveURL365 = 2131624030;
			
			// aapt resource value: 0x7f0d005f
			public const int AchieveURL370 = 2131624031;
			
			// aapt resource value: 0x7f0d0060
			public const int AchieveURL380 = 2131624032;
			
			// aapt resource value: 0x7f0d0061
			public const int AchieveURL390 = 2131624033;
			
			// aapt resource value: 0x7f0d0062
			public const int AchieveURL400 = 2131624034;
			
			// aapt resource value: 0x7f0d0063
			public const int AchieveURL410 = 2131624035;
			
			// aapt resource value: 0x7f0d0064
			public const int AchieveURL420 = 2131624036;
			
			// aapt resource value: 0x7f0d0065
			public const int AchieveURL430 = 2131624037;
			
			// aapt resource value: 0x7f0d0066
			public const int AchieveURL435 = 2131624038;
			
			// aapt resource value: 0x7f0d0067
			public const int AchieveURL440 = 2131624039;
			
			// aapt resource value: 0x7f0d0068
			public const int AchieveURL450 = 2131624040;
			
			// aapt resource value: 0x7f0d0069
			public const int AchieveURL460 = 2131624041;
			
			// aapt resource value: 0x7f0d006a
			public const int AchieveURL470 = 2131624042;
			
			// aapt resource value: 0x7f0d006b
			public const int AchieveURL480 = 2131624043;
			
			// aapt resource value: 0x7f0d006c
			public const int AchieveURL490 = 2131624044;
			
			// aapt resource value: 0x7f0d006d
			public const int AchieveURL500 = 2131624045;
			
			// aapt resource value: 0x7f0d006e
			public const int AchieveURL510 = 2131624046;
			
			// aapt resource value: 0x7f0d006f
			public const int AchieveURL520 = 2131624047;
			
			// aapt resource value: 0x7f0d0070
			public const int AchieveURL530 = 2131624048;
			
			// aapt resource value: 0x7f0d0071
			public const int AchieveURL540 = 2131624049;
			
			// aapt resource value: 0x7f0d0072
			public const int AchieveURL550 = 2131624050;
			
			// aapt resource value: 0x7f0d0073
			public const int AchieveURL90 = 2131624051;
			
			// aapt resource value: 0x7f0e02ca
			public const int ActLoginRegister_NoAccount = 2131624650;
			
			// aapt resource value: 0x7f0e02cb
			public const int ActMeasureMain_MMO = 2131624651;
			
			// aapt resource value: 0x7f0e02cc
			public const int ActSettingsMain_ResetDone = 2131624652;
			
			// aapt resource value: 0x7f0e02cd
			public const int ActSettingsMain_ResetMsg = 2131624653;
			
			// aapt resource value: 0x7f0e02ce
			public const int ActSettingsMain_ResetTitle = 2131624654;
			
			// aapt resource value: 0x7f0e02cf
			public const int ActSettingsMain_Title = 2131624655;
			
			// aapt resource value: 0x7f0d0075
			public const int Advert_FindOutMore = 2131624053;
			
			// aapt resource value: 0x7f0e02d0
			public const int aligned_msg = 2131624656;
			
			// aapt resource value: 0x7f0e02d1
			public const int angle_units = 2131624657;
			
			// aapt resource value: 0x7f0d0076
			public const int AnyMode = 2131624054;
			
			// aapt resource value: 0x7f0e02d2
			public const int App_Error_RegEmailFormat = 2131624658;
			
			// aapt resource value: 0x7f0e02d3
			public const int App_Error_RegPasswordResetEmail = 2131624659;
			
			// aapt resource value: 0x7f0e02d4
			public const int App_Error_RegPWFormat = 2131624660;
			
			// aapt resource value: 0x7f0d0224
			public const int appbar_scrolling_view_behavior = 2131624484;
			
			// aapt resource value: 0x7f0d0077
			public const int ApplicationName = 2131624055;
			
			// aapt resource value: 0x7f0d0225
			public const int apprentice = 2131624485;
			
			// aapt resource value: 0x7f0d0078
			public const int AreYouSure = 2131624056;
			
			// aapt resource value: 0x7f0e02d5
			public const int auto_finish_label = 2131624661;
			
			// aapt resource value: 0x7f0e02d6
			public const int Average_label = 2131624662;
			
			// aapt resource value: 0x7f0d007a
			public const int Back = 2131624058;
			
			// aapt resource value: 0x7f0e02d7
			public const int back = 2131624663;
			
			// aapt resource value: 0x7f0e02d8
			public const int back_text = 2131624664;
			
			// aapt resource value: 0x7f0e02d9
			public const int Bluetooth5_Warning = 2131624665;
			
			// aapt resource value: 0x7f0e02da
			public const int Body_SentVerification = 2131624666;
			
			// aapt resource value: 0x7f0d0226
			public const int bottom_sheet_behavior = 2131624486;
			
			// aapt resource value: 0x7f0e02db
			public const int bravodex_dlg_title_confirm_delete = 2131624667;
			
			// aapt resource value: 0x7f0e02dc
			public const int bravodex_dont_tell_me_again = 2131624668;
			
			// aapt resource value: 0x7f0e02dd
			public const int Bravodex_Finish = 2131624669;
			
			// aapt resource value: 0x7f0e02de
			public const int Bravodex_Governor_Use_url = 2131624670;
			
			// aapt resource value: 0x7f0e02df
			public const int bravodex_ok = 2131624671;
			
			// aapt resource value: 0x7f0e02e0
			public const int Bravodex_Start = 2131624672;
			
			// aapt resource value: 0x7f0e02e1
			public const int bravodex_wakeup_text = 2131624673;
			
			// aapt resource value: 0x7f0e02e2
			public const int bravodex_warning_newDeviceCancel = 2131624674;
			
			// aapt resource value: 0x7f0e02e3
			public const int bravodex_warning_newDeviceContinue = 2131624675;
			
			// aapt resource value: 0x7f0e02e4
			public const int bravodex_warning_newDeviceDesc = 2131624676;
			
			// aapt resource value: 0x7f0e02e5
			public const int bravodex_warning_newDeviceTitle = 2131624677;
			
			// aapt resource value: 0x7f0e02e6
			public const int bravodexhelpurl = 2131624678;
			
			// aapt resource value: 0x7f0e02e7
			public const int bravodexlib_Tut_m1_AvgGood = 2131624679;
			
			// aapt resource value: 0x7f0e02e8
			public const int bravodexlib_Tut_m1_AvgWhite_b = 2131624680;
			
			// aapt resource value: 0x7f0e02e9
			public const int bravodexlib_Tut_m1_AvgYellow_b = 2131624681;
			
			// aapt resource value: 0x7f0e02ea
			public const int bravodexlib_Tut_m1_resultBad = 2131624682;
			
			// aapt resource value: 0x7f0e02eb
			public const int bravodexlib_Tut_m1_resultBad_adjust = 2131624683;
			
			// aapt resource value: 0x7f0e02ec
			public const int bravodexlib_Tut_m1_resultBad_auto = 2131624684;
			
			// aapt resource value: 0x7f0e02ed
			public const int bravodexlib_Tut_m1_resultBad_hold = 2131624685;
			
			// aapt resource value: 0x7f0e02ee
			public const int bravodexlib_Tut_m1_resultBad_moveTime = 2131624686;
			
			// aapt resource value: 0x7f0e02ef
			public const int bravodexlib_Tut_m1_resultBad_poor = 2131624687;
			
			// aapt resource value: 0x7f0e02f0
			public const int bravodexlib_Tut_m1_resultBad_stepAdjust = 2131624688;
			
			// aapt resource value: 0x7f0e02f1
			public const int bravodexlib_Tut_m1_resultBad_stepTime = 2131624689;
			
			// aapt resource value: 0x7f0e02f2
			public const int bravodexlib_Tut_m1_resultClear = 2131624690;
			
			// aapt resource value: 0x7f0e02f3
			public const int bravodexlib_Tut_m1_resultGood = 2131624691;
			
			// aapt resource value: 0x7f0e02f4
			public const int bravodexlib_Tut_m1_resultInfo = 2131624692;
			
			// aapt resource value: 0x7f0e02f5
			public const int bravodexlib_Tut_m1_resultWhite_b = 2131624693;
			
			// aapt resource value: 0x7f0e02f6
			public const int bravodexlib_Tut_m1_resultWhite_c = 2131624694;
			
			// aapt resource value: 0x7f0e02f7
			public const int bravodexlib_Tut_m1_start1 = 2131624695;
			
			// aapt resource value: 0x7f0e02f8
			public const int bravodexlib_Tut_m1_start2 = 2131624696;
			
			// aapt resource value: 0x7f0e02f9
			public const int bravodexsupported_notsupported = 2131624697;
			
			// aapt resource value: 0x7f0e02fa
			public const int bravodexsupported_supported = 2131624698;
			
			// aapt resource value: 0x7f0d0079
			public const int BT5SupportCheck = 2131624057;
			
			// aapt resource value: 0x7f0d007b
			public const int BusySuppPrep = 2131624059;
			
			// aapt resource value: 0x7f0e02fb
			public const int but_back = 2131624699;
			
			// aapt resource value: 0x7f0e02fc
			public const int but_prev = 2131624700;
			
			// aapt resource value: 0x7f0e02fd
			public const int but_update_measurement_2 = 2131624701;
			
			// aapt resource value: 0x7f0e02fe
			public const int Button_Close = 2131624702;
			
			// aapt resource value: 0x7f0e02ff
			public const int button_reset = 2131624703;
			
			// aapt resource value: 0x7f0e0300
			public const int Button_Text_AlreadyRegisteredLogin = 2131624704;
			
			// aapt resource value: 0x7f0e0301
			public const int Button_Text_Back = 2131624705;
			
			// aapt resource value: 0x7f0e0302
			public const int Button_Text_Cancel = 2131624706;
			
			// aapt resource value: 0x7f0e0303
			public const int Button_Text_EditAccount = 2131624707;
			
			// aapt resource value: 0x7f0e0304
			public const int Button_Text_Next = 2131624708;
			
			// aapt resource value: 0x7f0e0305
			public const int Button_Text_PasswordReset = 2131624709;
			
			// aapt resource value: 0x7f0e0306
			public const int Button_Text_Register = 2131624710;
			
			// aapt resource value: 0x7f0e0307
			public const int Button_Text_RegisterLogin = 2131624711;
			
			// aapt resource value: 0x7f0e0308
			public const int Button_Text_ResendVerification = 2131624712;
			
			// aapt resource value: 0x7f0e0309
			public const int Button_Text_SignOut = 2131624713;
			
			// aapt resource value: 0x7f0e030a
			public const int buy_link = 2131624714;
			
			// aapt resource value: 0x7f0e030b
			public const int calc_settings = 2131624715;
			
			// aapt resource value: 0x7f0d0092
			public const int Calculating = 2131624082;
			
			// aapt resource value: 0x7f0d007c
			public const int Cal_Complete = 2131624060;
			
			// aapt resource value: 0x7f0d007d
			public const int Cal_EmailSupp = 2131624061;
			
			// aapt resource value: 0x7f0d007f
			public const int Cal_FaceDown = 2131624063;
			
			// aapt resource value: 0x7f0d0080
			public const int Cal_FaceUp = 2131624064;
			
			// aapt resource value: 0x7f0d007e
			public const int Cal_FAQ = 2131624062;
			
			// aapt resource value: 0x7f0d0081
			public const int Cal_Help = 2131624065;
			
			// aapt resource value: 0x7f0d0082
			public const int Cal_HoldStill = 2131624066;
			
			// aapt resource value: 0x7f0d0083
			public const int Cal_KeepTrying = 2131624067;
			
			// aapt resource value: 0x7f0d0084
			public const int Cal_LetsCal = 2131624068;
			
			// aapt resource value: 0x7f0d0085
			public const int Cal_MovementDetected = 2131624069;
			
			// aapt resource value: 0x7f0d0086
			public const int Cal_Moving1 = 2131624070;
			
			// aapt resource value: 0x7f0d0087
			public const int Cal_Moving2 = 2131624071;
			
			// aapt resource value: 0x7f0d0088
			public const int Cal_Moving3 = 2131624072;
			
			// aapt resource value: 0x7f0d0089
			public const int Cal_Moving4 = 2131624073;
			
			// aapt resource value: 0x7f0d008a
			public const int Cal_PleaseWait = 2131624074;
			
			// aapt resource value: 0x7f0d008b
			public const int Cal_Side1 = 2131624075;
			
			// aapt resource value: 0x7f0d008c
			public const int Cal_SideX = 2131624076;
			
			// aapt resource value: 0x7f0d008d
			public const int Cal_Stationary = 2131624077;
			
			// aapt resource value: 0x7f0d008e
			public const int Cal_Video = 2131624078;
			
			// aapt resource value: 0x7f0d008f
			public const int Cal_Video_Text = 2131624079;
			
			// aapt resource value: 0x7f0d0090
			public const int Cal_WrongSide = 2131624080;
			
			// aapt resource value: 0x7f0d0091
			public const int Cal_WrongSide1 = 2131624081;
			
			// aapt resource value: 0x7f0e030c
			public const int calibrate_device = 2131624716;
			
			// aapt resource value: 0x7f0e030d
			public const int calibrate_label = 2131624717;
			
			// aapt resource value: 0x7f0e030e
			public const int calibration_complete = 2131624718;
			
			// aapt resource value: 0x7f0d0093
			public const int Cancel = 2131624083;
			
			// aapt resource value: 0x7f0e030f
			public const int cancel = 2131624719;
			
			// aapt resource value: 0x7f0e0310
			public const int Cancel_button = 2131624720;
			
			// aapt resource value: 0x7f0e0311
			public const int cancel_button_title = 2131624721;
			
			// aapt resource value: 0x7f0d0094
			public const int CaseDim_Question1 = 2131624084;
			
			// aapt resource value: 0x7f0d0095
			public const int CaseDim_Question2 = 2131624085;
			
			// aapt resource value: 0x7f0d0096
			public const int CaseDim_Question3 = 2131624086;
			
			// aapt resource value: 0x7f0d0097
			public const int CaseDim_QuestionAlt = 2131624087;
			
			// aapt resource value: 0x7f0d0227
			public const int character_counter_content_description = 2131624487;
			
			// aapt resource value: 0x7f0d0228
			public const int character_counter_pattern = 2131624488;
			
			// aapt resource value: 0x7f0d009a
			public const int Checks_Accel_NF = 2131624090;
			
			// aapt resource value: 0x7f0d009b
			public const int Checks_Accel_OK = 2131624091;
			
			// aapt resource value: 0x7f0d009c
			public const int Checks_Accel_Req = 2131624092;
			
			// aapt resource value: 0x7f0d0099
			public const int Checks_AccGyrExplain = 2131624089;
			
			// aapt resource value: 0x7f0d009d
			public const int Checks_BLE_Explain = 2131624093;
			
			// aapt resource value: 0x7f0d009e
			public const int Checks_BLE_NF = 2131624094;
			
			// aapt resource value: 0x7f0d009f
			public const int Checks_BLE_OK = 2131624095;
			
			// aapt resource value: 0x7f0d00a0
			public const int Checks_Gyro_NF = 2131624096;
			
			// aapt resource value: 0x7f0d00a1
			public const int Checks_Gyro_OK = 2131624097;
			
			// aapt resource value: 0x7f0d00a2
			public const int Checks_Gyro_Req = 2131624098;
			
			// aapt resource value: 0x7f0d00a3
			public const int Checks_Bravodex = 2131624099;
			
			// aapt resource value: 0x7f0d00a4
			public const int Checks_Phone = 2131624100;
			
			// aapt resource value: 0x7f0d00a5
			public const int Checks_Title = 2131624101;
			
			// aapt resource value: 0x7f0d0098
			public const int Check_Your_Email = 2131624088;
			
			// aapt resource value: 0x7f0d0229
			public const int com_facebook_device_auth_instructions = 2131624489;
			
			// aapt resource value: 0x7f0d022a
			public const int com_facebook_image_download_unknown_error = 2131624490;
			
			// aapt resource value: 0x7f0d022b
			public const int com_facebook_internet_permission_error_message = 2131624491;
			
			// aapt resource value: 0x7f0d022c
			public const int com_facebook_internet_permission_error_title = 2131624492;
			
			// aapt resource value: 0x7f0d022d
			public const int com_facebook_like_button_liked = 2131624493;
			
			// aapt resource value: 0x7f0d022e
			public const int com_facebook_like_button_not_liked = 2131624494;
			
			// aapt resource value: 0x7f0d022f
			public const int com_facebook_loading = 2131624495;
			
			// aapt resource value: 0x7f0d0230
			public const int com_facebook_loginview_cancel_action = 2131624496;
			
			// aapt resource value: 0x7f0d0236
			public const int com_facebook_loginview_logged_in_as = 2131624502;
			
			// aapt resource value: 0x7f0d0237
			public const int com_facebook_loginview_logged_in_using_facebook = 2131624503;
			
			// aapt resource value: 0x7f0d0231
			public const int com_facebook_loginview_log_in_button = 2131624497;
			
			// aapt resource value: 0x7f0d0232
			public const int com_facebook_loginview_log_in_button_continue = 2131624498;
			
			// aapt resource value: 0x7f0d0233
			public const int com_facebook_loginview_log_in_button_long = 2131624499;
			
			// aapt resource value: 0x7f0d0234
			public const int com_facebook_loginview_log_out_action = 2131624500;
			
			// aapt resource value: 0x7f0d0235
			public const int com_facebook_loginview_log_out_button = 2131624501;
			
			// aapt resource value: 0x7f0d0239
			public const int com_facebook_send_button_text = 2131624505;
			
			// aapt resource value: 0x7f0d023a
			public const int com_facebook_share_button_text = 2131624506;
			
			// aapt resource value: 0x7f0d023b
			public const int com_facebook_smart_device_instructions = 2131624507;
			
			// aapt resource value: 0x7f0d023c
			public const int com_facebook_smart_device_instructions_or = 2131624508;
			
			// aapt resource value: 0x7f0d023d
			public const int com_facebook_smart_login_confirmation_cancel = 2131624509;
			
			// aapt resource value: 0x7f0d023e
			public const int com_facebook_smart_login_confirmation_continue_as = 2131624510;
			
			// aapt resource value: 0x7f0d023f
			public const int com_facebook_smart_login_confirmation_title = 2131624511;
			
			// aapt resource value: 0x7f0d0240
			public const int com_facebook_tooltip_default = 2131624512;
			
			// aapt resource value: 0x7f0e0312
			public const int coming_soon = 2131624722;
			
			// aapt resource value: 0x7f0e0313
			public const int continue_capital = 2131624723;
			
			// aapt resource value: 0x7f0e0314
			public const int continue_text = 2131624724;
			
			// aapt resource value: 0x7f0d00a6
			public const int Critique_1 = 2131624102;
			
			// aapt resource value: 0x7f0d00a7
			public const int Critique_10 = 2131624103;
			
			// aapt resource value: 0x7f0d00a8
			public const int Critique_16 = 2131624104;
			
			// aapt resource value: 0x7f0d00a9
			public const int Critique_17 = 2131624105;
			
			// aapt resource value: 0x7f0d00aa
			public const int Critique_2 = 2131624106;
			
			// aapt resource value: 0x7f0d00ab
			public const int Critique_20 = 2131624107;
			
			// aapt resource value: 0x7f0d00ac
			public const int Critique_21 = 2131624108;
			
			// aapt resource value: 0x7f0d00ad
			public const int Critique_22 = 2131624109;
			
			// aapt resource value: 0x7f0d00ae
			public const int Critique_23 = 2131624110;
			
			// aapt resource value: 0x7f0d00af
			public const int Critique_24 = 2131624111;
			
			// aapt resource value: 0x7f0d00b0
			public const int Critique_25 = 2131624112;
			
			// aapt resource value: 0x7f0d00b1
			public const int Critique_3 = 2131624113;
			
			// aapt resource value: 0x7f0d00b2
			public const int Critique_4 = 2131624114;
			
			// aapt resource value: 0x7f0d00b3
			public const int Critique_5 = 2131624115;
			
			// aapt resource value: 0x7f0d00b4
			public const int Critique_6 = 2131624116;
			
			// aapt resource value: 0x7f0d00b5
			public const int Critique_7 = 2131624117;
			
			// aapt resource value: 0x7f0d00b6
			public const int Critique_8 = 2131624118;
			
			// aapt resource value: 0x7f0d00b7
			public const int Critique_9 = 2131624119;
			
			// aapt resource value: 0x7f0e0315
			public const int critique_Custom_Warning_Title = 2131624725;
			
			// aapt resource value: 0x7f0e0316
			public const int critique_Custom_WarningBad_Text = 2131624726;
			
			// aapt resource value: 0x7f0e0317
			public const int critique_Custom_WarningGood_Text = 2131624727;
			
			// aapt resource value: 0x7f0d00b8
			public const int Critique_MeasuringTip = 2131624120;
			
			// aapt resource value: 0x7f0d00b9
			public const int Critique_Oops = 2131624121;
			
			// aapt resource value: 0x7f0d00ba
			public const int Critique_UnexpectedResult = 2131624122;
			
			// aapt resource value: 0x7f0d00bb
			public const int Critique_XofY = 2131624123;
			
			// aapt resource value: 0x7f0e0318
			public const int CritiqueDone = 2131624728;
			
			// aapt resource value: 0x7f0e0319
			public const int CritiqueNumOf = 2131624729;
			
			// aapt resource value: 0x7f0d00bc
			public const int Delete = 2131624124;
			
			// aapt resource value: 0x7f0d00bd
			public const int DeleteSavedMeas = 2131624125;
			
			// aapt resource value: 0x7f0d00be
			public const int Depth = 2131624126;
			
			// aapt resource value: 0x7f0e031a
			public const int desc_featurestest_back = 2131624730;
			
			// aapt resource value: 0x7f0e031b
			public const int desc_featurestest_cancel = 2131624731;
			
			// aapt resource value: 0x7f0e031c
			public const int desc_featurestest_help = 2131624732;
			
			// aapt resource value: 0x7f0e031d
			public const int desc_user_settings = 2131624733;
			
			// aapt resource value: 0x7f0e031e
			public const int desensitized_msg = 2131624734;
			
			// aapt resource value: 0x7f0e031f
			public const int dialog_cancel = 2131624735;
			
			// aapt resource value: 0x7f0e0320
			public const int dialogFPTitle = 2131624736;
			
			// aapt resource value: 0x7f0e0321
			public const int dialogue_new_achievement = 2131624737;
			
			// aapt resource value: 0x7f0d00bf
			public const int Dims = 2131624127;
			
			// aapt resource value: 0x7f0d00c0
			public const int DimsVsLabels = 2131624128;
			
			// aapt resource value: 0x7f0d0241
			public const int distance_measured = 2131624513;
			
			// aapt resource value: 0x7f0d00c1
			public const int Done = 2131624129;
			
			// aapt resource value: 0x7f0d00c2
			public const int DontWarn = 2131624130;
			
			// aapt resource value: 0x7f0d00c3
			public const int Edit = 2131624131;
			
			// aapt resource value: 0x7f0e0322
			public const int email_support_address = 2131624738;
			
			// aapt resource value: 0x7f0e0323
			public const int email_support_content_debug = 2131624739;
			
			// aapt resource value: 0x7f0e0324
			public const int email_support_subject_debug = 2131624740;
			
			// aapt resource value: 0x7f0e0325
			public const int email_using = 2131624741;
			
			// aapt resource value: 0x7f0e0326
			public const int Error_Check_Connection = 2131624742;
			
			// aapt resource value: 0x7f0e0327
			public const int error_page_load_fail = 2131624743;
			
			// aapt resource value: 0x7f0e0328
			public const int error_title = 2131624744;
			
			// aapt resource value: 0x7f0d0242
			public const int expert = 2131624514;
			
			// aapt resource value: 0x7f0e0329
			public const int Export_CSV = 2131624745;
			
			// aapt resource value: 0x7f0e032a
			public const int Export_DXF_Line_Points = 2131624746;
			
			// aapt resource value: 0x7f0e032b
			public const int Export_DXF_Lines = 2131624747;
			
			// aapt resource value: 0x7f0e032c
			public const int Export_Measurement = 2131624748;
			
			// aapt resource value: 0x7f0e032d
			public const int Export_PDF = 2131624749;
			
			// aapt resource value: 0x7f0e032e
			public const int Export_PNG = 2131624750;
			
			// aapt resource value: 0x7f0e032f
			public const int ExportUnits = 2131624751;
			
			// aapt resource value: 0x7f0d0243
			public const int fab_transformation_scrim_behavior = 2131624515;
			
			// aapt resource value: 0x7f0d0244
			public const int fab_transformation_sheet_behavior = 2131624516;
			
			// aapt resource value: 0x7f0d0245
			public const int facebook_app_id = 2131624517;
			
			// aapt resource value: 0x7f0d00c4
			public const int FreeTrial = 2131624132;
			
			// aapt resource value: 0x7f0d00c5
			public const int FreeTrialFailed = 2131624133;
			
			// aapt resource value: 0x7f0d00c6
			public const int FreeTrialGranted = 2131624134;
			
			// aapt resource value: 0x7f0e0330
			public const int Full_Label = 2131624752;
			
			// aapt resource value: 0x7f0e0331
			public const int gathering_debug_data = 2131624753;
			
			// aapt resource value: 0x7f0e0332
			public const int Generic_Back = 2131624754;
			
			// aapt resource value: 0x7f0e0333
			public const int Generic_Cancel = 2131624755;
			
			// aapt resource value: 0x7f0e0334
			public const int global_cancel = 2131624756;
			
			// aapt resource value: 0x7f0e0335
			public const int global_continue = 2131624757;
			
			// aapt resource value: 0x7f0d00c7
			public const int GoNow = 2131624135;
			
			// aapt resource value: 0x7f0d0246
			public const int good_job_1 = 2131624518;
			
			// aapt resource value: 0x7f0d0247
			public const int good_job_2 = 2131624519;
			
			// aapt resource value: 0x7f0d0248
			public const int good_job_3 = 2131624520;
			
			// aapt resource value: 0x7f0d0249
			public const int good_job_4 = 2131624521;
			
			// aapt resource value: 0x7f0d024a
			public const int good_job_5 = 2131624522;
			
			// aapt resource value: 0x7f0d024b
			public const int good_job_6 = 2131624523;
			
			// aapt resource value: 0x7f0d024c
			public const int good_job_7 = 2131624524;
			
			// aapt resource value: 0x7f0d024d
			public const int good_measurements = 2131624525;
			
			// aapt resource value: 0x7f0d00c8
			public const int GotIt = 2131624136;
			
			// aapt resource value: 0x7f0e0336
			public const int gradient_units = 2131624758;
			
			// aapt resource value: 0x7f0e0337
			public const int guide_avg_clear = 2131624759;
			
			// aapt resource value: 0x7f0e0338
			public const int guide_avg_save = 2131624760;
			
			// aapt resource value: 0x7f0e0339
			public const int guide_avg_white = 2131624761;
			
			// aapt resource value: 0x7f0e033a
			public const int guide_avg_yellow_pop = 2131624762;
			
			// aapt resource value: 0x7f0e033b
			public const int guide_back = 2131624763;
			
			// aapt resource value: 0x7f0e033c
			public const int guide_result_bar = 2131624764;
			
			// aapt resource value: 0x7f0e033d
			public const int guide_result_clear = 2131624765;
			
			// aapt resource value: 0x7f0e033e
			public const int guide_result_empty = 2131624766;
			
			// aapt resource value: 0x7f0e033f
			public const int guide_settings = 2131624767;
			
			// aapt resource value: 0x7f0e0340
			public const int guide_start = 2131624768;
			
			// aapt resource value: 0x7f0e0341
			public const int guide_swap = 2131624769;
			
			// aapt resource value: 0x7f0e0342
			public const int guide_video = 2131624770;
			
			// aapt resource value: 0x7f0e0343
			public const int guide_yellow_pop = 2131624771;
			
			// aapt resource value: 0x7f0e0344
			public const int gyroscopebad = 2131624772;
			
			// aapt resource value: 0x7f0e0345
			public const int gyroscopemissing = 2131624773;
			
			// aapt resource value: 0x7f0e0346
			public const int gyroscopepresent = 2131624774;
			
			// aapt resource value: 0x7f0e0347
			public const int happy_Meh = 2131624775;
			
			// aapt resource value: 0x7f0e0348
			public const int happy_No = 2131624776;
			
			// aapt resource value: 0x7f0e0349
			public const int happy_RateBravodex = 2131624777;
			
			// aapt resource value: 0x7f0e034a
			public const int happy_Yes = 2131624778;
			
			// aapt resource value: 0x7f0d00c9
			public const int HappyConfused = 2131624137;
			
			// aapt resource value: 0x7f0d00ca
			public const int HappyHappy = 2131624138;
			
			// aapt resource value: 0x7f0d00cb
			public const int HappyHowFeel = 2131624139;
			
			// aapt resource value: 0x7f0d00cc
			public const int HappyUnhappy = 2131624140;
			
			// aapt resource value: 0x7f0e034b
			public const int help_link_youtube = 2131624779;
			
			// aapt resource value: 0x7f0d00cd
			public const int Help_UIGuide = 2131624141;
			
			// aapt resource value: 0x7f0d024e
			public const int hide_bottom_view_on_scroll_behavior = 2131624526;
			
			// aapt resource value: 0x7f0e034c
			public const int HL_FL = 2131624780;
			
			// aapt resource value: 0x7f0e034d
			public const int hl_FT = 2131624781;
			
			// aapt resource value: 0x7f0e034e
			public const int HL_FTIN = 2131624782;
			
			// aapt resource value: 0x7f0e034f
			public const int HL_G = 2131624783;
			
			// aapt resource value: 0x7f0e0350
			public const int hl_IN = 2131624784;
			
			// aapt resource value: 0x7f0e0351
			public const int HL_LostMovementSignal = 2131624785;
			
			// aapt resource value: 0x7f0e0352
			public const int HL_MM = 2131624786;
			
			// aapt resource value: 0x7f0e0353
			public const int HL_NoBLESignal = 2131624787;
			
			// aapt resource value: 0x7f0e0354
			public const int HL_OkButton = 2131624788;
			
			// aapt resource value: 0x7f0e0355
			public const int HL_PlaceStill = 2131624789;
			
			// aapt resource value: 0x7f0e0356
			public const int HL_Tot = 2131624790;
			
			// aapt resource value: 0x7f0e0357
			public const int HL_VoltageLow_2 = 2131624791;
			
			// aapt resource value: 0x7f0e0358
			public const int HL_VolumeWarning = 2131624792;
			
			// aapt resource value: 0x7f0e0359
			public const int hold_string = 2131624793;
			
			// aapt resource value: 0x7f0d00ce
			public const int HoldStill = 2131624142;
			
			// aapt resource value: 0x7f0d00cf
			public const int HowToWakeUp = 2131624143;
			
			// aapt resource value: 0x7f0e035a
			public const int HowWorks_MessageText = 2131624794;
			
			// aapt resource value: 0x7f0e035b
			public const int HowWorks_TitleText = 2131624795;
			
			// aapt resource value: 0x7f0d024f
			public const int image_credit = 2131624527;
			
			// aapt resource value: 0x7f0e035c
			public const int info_for_permissions = 2131624796;
			
			// aapt resource value: 0x7f0e035d
			public const int info_free_trial = 2131624797;
			
			// aapt resource value: 0x7f0e035e
			public const int inquiry_email_address = 2131624798;
			
			// aapt resource value: 0x7f0e035f
			public const int inquiry_message = 2131624799;
			
			// aapt resource value: 0x7f0e0360
			public const int inquiry_subject = 2131624800;
			
			// aapt resource value: 0x7f0e0361
			public const int inST_01 = 2131624801;
			
			// aapt resource value: 0x7f0e0362
			public const int inST_02 = 2131624802;
			
			// aapt resource value: 0x7f0e0363
			public const int inST_03 = 2131624803;
			
			// aapt resource value: 0x7f0e0364
			public const int inST_04 = 2131624804;
			
			// aapt resource value: 0x7f0e0365
			public const int instructionCal1 = 2131624805;
			
			// aapt resource value: 0x7f0e0366
			public const int instructionCal2 = 2131624806;
			
			// aapt resource value: 0x7f0e0367
			public const int instructionCal5 = 2131624807;
			
			// aapt resource value: 0x7f0e0368
			public const int instructionCal6 = 2131624808;
			
			// aapt resource value: 0x7f0d00d0
			public const int IntroBravodex = 2131624144;
			
			// aapt resource value: 0x7f0d00d1
			public const int Invalid = 2131624145;
			
			// aapt resource value: 0x7f0e0369
			public const int item_3dpoints = 2131624809;
			
			// aapt resource value: 0x7f0e036a
			public const int item_angle = 2131624810;
			
			// aapt resource value: 0x7f0e036b
			public const int item_area = 2131624811;
			
			// aapt resource value: 0x7f0e036c
			public const int item_averagepoints = 2131624812;
			
			// aapt resource value: 0x7f0e036d
			public const int item_canopy_depth = 2131624813;
			
			// aapt resource value: 0x7f0e036e
			public const int item_collectpoints = 2131624814;
			
			// aapt resource value: 0x7f0e036f
			public const int item_corridor = 2131624815;
			
			// aapt resource value: 0x7f0e0370
			public const int item_declining_angle = 2131624816;
			
			// aapt resource value: 0x7f0e0371
			public const int item_distance = 2131624817;
			
			// aapt resource value: 0x7f0e0372
			public const int item_elevation_angle = 2131624818;
			
			// aapt resource value: 0x7f0e0373
			public const int item_flightpoints = 2131624819;
			
			// aapt resource value: 0x7f0e0374
			public const int item_gradient = 2131624820;
			
			// aapt resource value: 0x7f0e0375
			public const int item_height = 2131624821;
			
			// aapt resource value: 0x7f0e0376
			public const int item_height_at_sloped_distance = 2131624822;
			
			// aapt resource value: 0x7f0e0377
			public const int item_horn_height_difference = 2131624823;
			
			// aapt resource value: 0x7f0e0378
			public const int item_level_plane = 2131624824;
			
			// aapt resource value: 0x7f0e0379
			public const int item_level_point = 2131624825;
			
			// aapt resource value: 0x7f0e037a
			public const int item_level_point_point = 2131624826;
			
			// aapt resource value: 0x7f0e037b
			public const int item_parallel_line = 2131624827;
			
			// aapt resource value: 0x7f0e037c
			public const int item_path = 2131624828;
			
			// aapt resource value: 0x7f0e037d
			public const int item_recline_angle = 2131624829;
			
			// aapt resource value: 0x7f0e037e
			public const int item_scale = 2131624830;
			
			// aapt resource value: 0x7f0e037f
			public const int item_selectpoints = 2131624831;
			
			// aapt resource value: 0x7f0e0380
			public const int item_slope_parallel_line = 2131624832;
			
			// aapt resource value: 0x7f0e0381
			public const int item_volume = 2131624833;
			
			// aapt resource value: 0x7f0d0250
			public const int journeyman = 2131624528;
			
			// aapt resource value: 0x7f0d0251
			public const int keep_moasuring = 2131624529;
			
			// aapt resource value: 0x7f0d00d2
			public const int Labels = 2131624146;
			
			// aapt resource value: 0x7f0d00d3
			public const int Later = 2131624147;
			
			// aapt resource value: 0x7f0e0382
			public const int Learn_More = 2131624834;
			
			// aapt resource value: 0x7f0d00d4
			public const int LearnMore = 2131624148;
			
			// aapt resource value: 0x7f0d00d5
			public const int Length = 2131624149;
			
			// aapt resource value: 0x7f0d00d6
			public const int Level = 2131624150;
			
			// aapt resource value: 0x7f0e0383
			public const int LinearUnits = 2131624835;
			
			// aapt resource value: 0x7f0d00d7
			public const int Login = 2131624151;
			
			// aapt resource value: 0x7f0d00d8
			public const int Login_failed = 2131624152;
			
			// aapt resource value: 0x7f0d00d9
			public const int LowBattery = 2131624153;
			
			// aapt resource value: 0x7f0d00da
			public const int LowerSensitivity = 2131624154;
			
			// aapt resource value: 0x7f0e0384
			public const int m_n_AerialPhotography = 2131624836;
			
			// aapt resource value: 0x7f0e0385
			public const int m_n_CrossSection = 2131624837;
			
			// aapt resource value: 0x7f0e0386
			public const int m_n_DataExchange = 2131624838;
			
			// aapt resource value: 0x7f0e0387
			public const int m_n_DigitalLevel = 2131624839;
			
			// aapt resource value: 0x7f0e0388
			public const int m_n_Feedback = 2131624840;
			
			// aapt resource value: 0x7f0e0389
			public const int m_n_GradientDegree = 2131624841;
			
			// aapt resource value: 0x7f0e038a
			public const int m_n_Height = 2131624842;
			
			// aapt resource value: 0x7f0e038b
			public const int m_n_Level = 2131624843;
			
			// aapt resource value: 0x7f0e038c
			public const int m_n_lineMeasure = 2131624844;
			
			// aapt resource value: 0x7f0e038d
			public const int m_n_MapMeasure = 2131624845;
			
			// aapt resource value: 0x7f0e038e
			public const int m_n_OpenAngle = 2131624846;
			
			// aapt resource value: 0x7f0e038f
			public const int m_n_OpenAngle3D = 2131624847;
			
			// aapt resource value: 0x7f0e0390
			public const int m_n_PondVolume = 2131624848;
			
			// aapt resource value: 0x7f0e0391
			public const int m_n_Protractor = 2131624849;
			
			// aapt resource value: 0x7f0e0392
			public const int m_n_Protractor3D = 2131624850;
			
			// aapt resource value: 0x7f0e0393
			public const int m_n_SurfaceArea = 2131624851;
			
			// aapt resource value: 0x7f0e0394
			public const int m_n_Wheel = 2131624852;
			
			// aapt resource value: 0x7f0e0395
			public const int MA_btnEnd = 2131624853;
			
			// aapt resource value: 0x7f0e0396
			public const int MA_fault = 2131624854;
			
			// aapt resource value: 0x7f0e0397
			public const int MA_L1 = 2131624855;
			
			// aapt resource value: 0x7f0e0398
			public const int MA_L2 = 2131624856;
			
			// aapt resource value: 0x7f0e0399
			public const int MA_LBLE = 2131624857;
			
			// aapt resource value: 0x7f0e039a
			public const int marketing_please_use_again = 2131624858;
			
			// aapt resource value: 0x7f0e039b
			public const int marketing_with_decimal = 2131624859;
			
			// aapt resource value: 0x7f0e039c
			public const int marketing_with_fraction = 2131624860;
			
			// aapt resource value: 0x7f0d0252
			public const int master = 2131624530;
			
			// aapt resource value: 0x7f0d00fa
			public const int MaxSensitivity = 2131624186;
			
			// aapt resource value: 0x7f0e039d
			public const int meas_tips_label = 2131624861;
			
			// aapt resource value: 0x7f0e039e
			public const int Measurement_Polygon_Each = 2131624862;
			
			// aapt resource value: 0x7f0e039f
			public const int MeasurementCritique_ExceededRotation = 2131624863;
			
			// aapt resource value: 0x7f0e03a0
			public const int MeasurementCritique_GeneralCritiqueCaption = 2131624864;
			
			// aapt resource value: 0x7f0e03a1
			public const int MeasurementCritique_GeneralCritiqueImpossible = 2131624865;
			
			// aapt resource value: 0x7f0e03a2
			public const int MeasurementCritique_GeneralCritiqueImpossibleCaption = 2131624866;
			
			// aapt resource value: 0x7f0e03a3
			public const int MeasurementCritique_GeneralCritiqueJerkError = 2131624867;
			
			// aapt resource value: 0x7f0e03a4
			public const int MeasurementCritique_GeneralCritiqueRotationTooFast = 2131624868;
			
			// aapt resource value: 0x7f0e03a5
			public const int MeasurementCritique_GeneralCritiqueShapeInvalidError = 2131624869;
			
			// aapt resource value: 0x7f0e03a6
			public const int MeasurementCritique_NotEnoughRotation = 2131624870;
			
			// aapt resource value: 0x7f0e03a7
			public const int MeasurementCritique_TimeWarning = 2131624871;
			
			// aapt resource value: 0x7f0e03a8
			public const int MeasurementCritique_TooMuchMovement = 2131624872;
			
			// aapt resource value: 0x7f0e03a9
			public const int MeasurementCritique_TransmissionFailed = 2131624873;
			
			// aapt resource value: 0x7f0e03aa
			public const int MEASUREPOINTS_GUIDE_3D = 2131624874;
			
			// aapt resource value: 0x7f0e03ab
			public const int MEASUREPOINTS_GUIDE_BACK = 2131624875;
			
			// aapt resource value: 0x7f0e03ac
			public const int MEASUREPOINTS_GUIDE_BESTFIT = 2131624876;
			
			// aapt resource value: 0x7f0e03ad
			public const int MEASUREPOINTS_GUIDE_DRAWING = 2131624877;
			
			// aapt resource value: 0x7f0e03ae
			public const int MEASUREPOINTS_GUIDE_DRAWING_2 = 2131624878;
			
			// aapt resource value: 0x7f0e03af
			public const int MEASUREPOINTS_GUIDE_DRAWING_3 = 2131624879;
			
			// aapt resource value: 0x7f0e03b0
			public const int MEASUREPOINTS_GUIDE_DRAWING_4 = 2131624880;
			
			// aapt resource value: 0x7f0e03b1
			public const int MEASUREPOINTS_GUIDE_DRAWING_5 = 2131624881;
			
			// aapt resource value: 0x7f0e03b2
			public const int MEASUREPOINTS_GUIDE_DRAWING_6 = 2131624882;
			
			// aapt resource value: 0x7f0e03b3
			public const int MEASUREPOINTS_GUIDE_DRAWING_7 = 2131624883;
			
			// aapt resource value: 0x7f0e03b4
			public const int MEASUREPOINTS_GUIDE_EXPORT = 2131624884;
			
			// aapt resource value: 0x7f0e03b5
			public const int MEASUREPOINTS_GUIDE_HELP = 2131624885;
			
			// aapt resource value: 0x7f0e03b6
			public const int MEASUREPOINTS_GUIDE_MMO = 2131624886;
			
			// aapt resource value: 0x7f0e03b7
			public const int MEASUREPOINTS_GUIDE_OPTIONS = 2131624887;
			
			// aapt resource value: 0x7f0e03b8
			public const int MEASUREPOINTS_GUIDE_PLAN = 2131624888;
			
			// aapt resource value: 0x7f0e03b9
			public const int MEASUREPOINTS_GUIDE_RESULT = 2131624889;
			
			// aapt resource value: 0x7f0e03ba
			public const int MEASUREPOINTS_GUIDE_SAVE_NEW = 2131624890;
			
			// aapt resource value: 0x7f0e03bb
			public const int MEASUREPOINTS_GUIDE_SAVED = 2131624891;
			
			// aapt resource value: 0x7f0e03bc
			public const int MEASUREPOINTS_GUIDE_TARGET = 2131624892;
			
			// aapt resource value: 0x7f0e03bd
			public const int MEASUREPOINTS_GUIDE_WARNING = 2131624893;
			
			// aapt resource value: 0x7f0d00fb
			public const int MeasureUsing = 2131624187;
			
			// aapt resource value: 0x7f0d00fc
			public const int Measure_Angle = 2131624188;
			
			// aapt resource value: 0x7f0d00fd
			public const int Measure_Average = 2131624189;
			
			// aapt resource value: 0x7f0d00fe
			public const int Measure_Connect = 2131624190;
			
			// aapt resource value: 0x7f0d00ff
			public const int Measure_Distance = 2131624191;
			
			// aapt resource value: 0x7f0d0100
			public const int Measure_FinishButton = 2131624192;
			
			// aapt resource value: 0x7f0d0101
			public const int Measure_Measuring = 2131624193;
			
			// aapt resource value: 0x7f0d0102
			public const int Measure_Move = 2131624194;
			
			// aapt resource value: 0x7f0d0103
			public const int Measure_Pause = 2131624195;
			
			// aapt resource value: 0x7f0d0104
			public const int Measure_PositionHold = 2131624196;
			
			// aapt resource value: 0x7f0d0105
			public const int Measure_Radius = 2131624197;
			
			// aapt resource value: 0x7f0d0106
			public const int Measure_Search = 2131624198;
			
			// aapt resource value: 0x7f0d0107
			public const int Measure_StartButton = 2131624199;
			
			// aapt resource value: 0x7f0d0108
			public const int Measure_StartMove = 2131624200;
			
			// aapt resource value: 0x7f0d0109
			public const int Measure_Wait = 2131624201;
			
			// aapt resource value: 0x7f0e03be
			public const int MEASURINGUNITS = 2131624894;
			
			// aapt resource value: 0x7f0e03bf
			public const int menu_resources_link_create = 2131624895;
			
			// aapt resource value: 0x7f0e03c0
			public const int menu_send_data_header = 2131624896;
			
			// aapt resource value: 0x7f0e03c1
			public const int menu_upgrademeasurement = 2131624897;
			
			// aapt resource value: 0x7f0e03c2
			public const int MenuMMO = 2131624898;
			
			// aapt resource value: 0x7f0e03c3
			public const int message_free_trial = 2131624899;
			
			// aapt resource value: 0x7f0e03c4
			public const int message_mode_requires_access = 2131624900;
			
			// aapt resource value: 0x7f0e03c5
			public const int message_mode_requires_zigbee_non_phone = 2131624901;
			
			// aapt resource value: 0x7f0d0253
			public const int messenger_send_button_text = 2131624531;
			
			// aapt resource value: 0x7f0e03c6
			public const int mi_AerialPhotography = 2131624902;
			
			// aapt resource value: 0x7f0e03c7
			public const int mi_Caliper = 2131624903;
			
			// aapt resource value: 0x7f0e03c8
			public const int mi_CrossSection = 2131624904;
			
			// aapt resource value: 0x7f0e03c9
			public const int mi_DataExport = 2131624905;
			
			// aapt resource value: 0x7f0e03ca
			public const int mi_DigitalLevel = 2131624906;
			
			// aapt resource value: 0x7f0e03cb
			public const int mi_Feedback = 2131624907;
			
			// aapt resource value: 0x7f0e03cc
			public const int mi_GradientDegPM = 2131624908;
			
			// aapt resource value: 0x7f0e03cd
			public const int mi_GradientDegrees = 2131624909;
			
			// aapt resource value: 0x7f0e03ce
			public const int mi_Height = 2131624910;
			
			// aapt resource value: 0x7f0e03cf
			public const int mi_IrregularArea = 2131624911;
			
			// aapt resource value: 0x7f0e03d0
			public const int mi_Laser = 2131624912;
			
			// aapt resource value: 0x7f0e03d1
			public const int mi_Level = 2131624913;
			
			// aapt resource value: 0x7f0e03d2
			public const int mi_LineMeasure = 2131624914;
			
			// aapt resource value: 0x7f0e03d3
			public const int mi_MapMeasure = 2131624915;
			
			// aapt resource value: 0x7f0e03d4
			public const int mi_OpenAngle = 2131624916;
			
			// aapt resource value: 0x7f0e03d5
			public const int mi_OpenAngle3D = 2131624917;
			
			// aapt resource value: 0x7f0e03d6
			public const int mi_Pond = 2131624918;
			
			// aapt resource value: 0x7f0e03d7
			public const int mi_Protractor = 2131624919;
			
			// aapt resource value: 0x7f0e03d8
			public const int mi_Protractor3D = 2131624920;
			
			// aapt resource value: 0x7f0e03d9
			public const int mi_RightAngle = 2131624921;
			
			// aapt resource value: 0x7f0e03da
			public const int mi_Ruler = 2131624922;
			
			// aapt resource value: 0x7f0e03db
			public const int mi_RulerTape = 2131624923;
			
			// aapt resource value: 0x7f0e03dc
			public const int mi_SurfaceArea = 2131624924;
			
			// aapt resource value: 0x7f0e03dd
			public const int mi_ThreadGauge = 2131624925;
			
			// aapt resource value: 0x7f0e03de
			public const int mi_Wheel = 2131624926;
			
			// aapt resource value: 0x7f0d00db
			public const int MMO_ArcChordLength = 2131624155;
			
			// aapt resource value: 0x7f0d00dc
			public const int MMO_ArcSegmentArea = 2131624156;
			
			// aapt resource value: 0x7f0d00dd
			public const int MMO_AutoMode = 2131624157;
			
			// aapt resource value: 0x7f0d00de
			public const int MMO_BestFit = 2131624158;
			
			// aapt resource value: 0x7f0d00e0
			public const int MMO_ClosePathEnds = 2131624160;
			
			// aapt resource value: 0x7f0d00df
			public const int MMO_CSV = 2131624159;
			
			// aapt resource value: 0x7f0d00e3
			public const int MMO_DefaultEMail = 2131624163;
			
			// aapt resource value: 0x7f0d00e1
			public const int MMO_DXF = 2131624161;
			
			// aapt resource value: 0x7f0d00e2
			public const int MMO_DXF_2D = 2131624162;
			
			// aapt resource value: 0x7f0d00e4
			public const int MMO_E2E = 2131624164;
			
			// aapt resource value: 0x7f0d00e5
			public const int MMO_EMailFile = 2131624165;
			
			// aapt resource value: 0x7f0d00eb
			public const int MMO_FlatHorizon = 2131624171;
			
			// aapt resource value: 0x7f0d00e6
			public const int MMO_FP_ButtonText = 2131624166;
			
			// aapt resource value: 0x7f0d00e7
			public const int MMO_FP_DistanceSteps = 2131624167;
			
			// aapt resource value: 0x7f0d00e8
			public const int MMO_FP_StepDistance = 2131624168;
			
			// aapt resource value: 0x7f0d00e9
			public const int MMO_FP_StepDuration = 2131624169;
			
			// aapt resource value: 0x7f0d00ea
			public const int MMO_FP_TimeSteps = 2131624170;
			
			// aapt resource value: 0x7f0d00ec
			public const int MMO_NotchHorizon = 2131624172;
			
			// aapt resource value: 0x7f0d00ed
			public const int MMO_OutputFormat = 2131624173;
			
			// aapt resource value: 0x7f0d00ee
			public const int MMO_OutputMode = 2131624174;
			
			// aapt resource value: 0x7f0d00ef
			public const int MMO_Output_ButtonText = 2131624175;
			
			// aapt resource value: 0x7f0d00f0
			public const int MMO_P2P = 2131624176;
			
			// aapt resource value: 0x7f0d00f1
			public const int MMO_PDF = 2131624177;
			
			// aapt resource value: 0x7f0d00f3
			public const int MMO_Perimeter = 2131624179;
			
			// aapt resource value: 0x7f0d00f4
			public const int MMO_Perpendicular = 2131624180;
			
			// aapt resource value: 0x7f0d00f5
			public const int MMO_PlanView = 2131624181;
			
			// aapt resource value: 0x7f0d00f2
			public const int MMO_PNG = 2131624178;
			
			// aapt resource value: 0x7f0d00f6
			public const int MMO_SaveFile = 2131624182;
			
			// aapt resource value: 0x7f0d00f7
			public const int MMO_ShowConfidence = 2131624183;
			
			// aapt resource value: 0x7f0d00f8
			public const int MMO_ShowError = 2131624184;
			
			// aapt resource value: 0x7f0d00f9
			public const int MMO_ShowLastLeg = 2131624185;
			
			// aapt resource value: 0x7f0d010a
			public const int BravodexONE = 2131624202;
			
			// aapt resource value: 0x7f0d010b
			public const int Bravodex_Account = 2131624203;
			
			// aapt resource value: 0x7f0d010c
			public const int Bravodex_Account_NotLoggedIn = 2131624204;
			
			// aapt resource value: 0x7f0d010d
			public const int Bravodex_Dev = 2131624205;
			
			// aapt resource value: 0x7f0d010e
			public const int Bravodex_No_Data = 2131624206;
			
			// aapt resource value: 0x7f0e03df
			public const int Mode_Requires_Subscription = 2131624927;
			
			// aapt resource value: 0x7f0d0125
			public const int ModePrompt = 2131624229;
			
			// aapt resource value: 0x7f0d0126
			public const int ModeRequiresSubscription = 2131624230;
			
			// aapt resource value: 0x7f0d0254
			public const int modes_completed = 2131624532;
			
			// aapt resource value: 0x7f0d0127
			public const int Mode_Angle = 2131624231;
			
			// aapt resource value: 0x7f0d0128
			public const int Mode_Arc = 2131624232;
			
			// aapt resource value: 0x7f0d0129
			public const int Mode_Area2D = 2131624233;
			
			// aapt resource value: 0x7f0d012a
			public const int Mode_Box3D = 2131624234;
			
			// aapt resource value: 0x7f0d012b
			public const int Mode_Circle = 2131624235;
			
			// aapt resource value: 0x7f0d012c
			public const int Mode_DigitalLevel = 2131624236;
			
			// aapt resource value: 0x7f0d012d
			public const int Mode_DistanceLevel = 2131624237;
			
			// aapt resource value: 0x7f0d012e
			public const int Mode_DistancePlumb = 2131624238;
			
			// aapt resource value: 0x7f0d012f
			public const int Mode_ForExample = 2131624239;
			
			// aapt resource value: 0x7f0d0131
			public const int Mode_Gradient = 2131624241;
			
			// aapt resource value: 0x7f0d0130
			public const int Mode_Grad_Dist = 2131624240;
			
			// aapt resource value: 0x7f0d0132
			public const int Mode_Height = 2131624242;
			
			// aapt resource value: 0x7f0d0133
			public const int Mode_HoriVertiDistance = 2131624243;
			
			// aapt resource value: 0x7f0d0134
			public const int Mode_InclineAngle = 2131624244;
			
			// aapt resource value: 0x7f0d0135
			public const int Mode_IrregularCurve = 2131624245;
			
			// aapt resource value: 0x7f0d0136
			public const int Mode_IrregularShape = 2131624246;
			
			// aapt resource value: 0x7f0d0137
			public const int Mode_Layout = 2131624247;
			
			// aapt resource value: 0x7f0d0138
			public const int Mode_Level = 2131624248;
			
			// aapt resource value: 0x7f0d0139
			public const int Mode_Object = 2131624249;
			
			// aapt resource value: 0x7f0d013a
			public const int Mode_PipeRun = 2131624250;
			
			// aapt resource value: 0x7f0d013b
			public const int Mode_Plumb = 2131624251;
			
			// aapt resource value: 0x7f0d013c
			public const int Mode_Points3D = 2131624252;
			
			// aapt resource value: 0x7f0d013d
			public const int Mode_Polygon = 2131624253;
			
			// aapt resource value: 0x7f0d013e
			public const int Mode_Rise_Run = 2131624254;
			
			// aapt resource value: 0x7f0d013f
			public const int Mode_Space = 2131624255;
			
			// aapt resource value: 0x7f0d0140
			public const int Mode_Thickness = 2131624256;
			
			// aapt resource value: 0x7f0d0141
			public const int Mode_Traj3D = 2131624257;
			
			// aapt resource value: 0x7f0d0142
			public const int Mode_WhatDoYouWant = 2131624258;
			
			// aapt resource value: 0x7f0e03e0
			public const int Module_Battery_Low = 2131624928;
			
			// aapt resource value: 0x7f0d0143
			public const int Module_BatteryVoltage = 2131624259;
			
			// aapt resource value: 0x7f0d0144
			public const int Module_Connected = 2131624260;
			
			// aapt resource value: 0x7f0d0145
			public const int Module_Connecting = 2131624261;
			
			// aapt resource value: 0x7f0d0146
			public const int Module_Delete1_Confirm = 2131624262;
			
			// aapt resource value: 0x7f0d0147
			public const int Module_DeleteN_Confirm = 2131624263;
			
			// aapt resource value: 0x7f0d0148
			public const int Module_DeviceShared = 2131624264;
			
			// aapt resource value: 0x7f0d0149
			public const int Module_FirmwareVersion = 2131624265;
			
			// aapt resource value: 0x7f0d014a
			public const int Module_ListLinked = 2131624266;
			
			// aapt resource value: 0x7f0d014b
			public const int Module_MeasureUsingThisDevice = 2131624267;
			
			// aapt resource value: 0x7f0d014c
			public const int Module_RemoveThisDevice = 2131624268;
			
			// aapt resource value: 0x7f0d014d
			public const int Module_SerialNumber = 2131624269;
			
			// aapt resource value: 0x7f0d014e
			public const int Module_ShareThisDevice = 2131624270;
			
			// aapt resource value: 0x7f0d014f
			public const int Module_ShareUsing = 2131624271;
			
			// aapt resource value: 0x7f0d0111
			public const int Mod_Checking_Explain = 2131624209;
			
			// aapt resource value: 0x7f0d0112
			public const int Mod_Checking_Failed = 2131624210;
			
			// aapt resource value: 0x7f0d0113
			public const int Mod_Checking_NeedPassword = 2131624211;
			
			// aapt resource value: 0x7f0d0114
			public const int Mod_Checking_OK = 2131624212;
			
			// aapt resource value: 0x7f0d0115
			public const int Mod_Checking_RegisterNew = 2131624213;
			
			// aapt resource value: 0x7f0d0116
			public const int Mod_Checking_Title = 2131624214;
			
			// aapt resource value: 0x7f0d010f
			public const int Mod_Check_Email = 2131624207;
			
			// aapt resource value: 0x7f0d0110
			public const int Mod_Check_Password = 2131624208;
			
			// aapt resource value: 0x7f0d0117
			public const int Mod_EnterPassword = 2131624215;
			
			// aapt resource value: 0x7f0d0118
			public const int Mod_Login_Diff = 2131624216;
			
			// aapt resource value: 0x7f0d0119
			public const int Mod_Login_Here = 2131624217;
			
			// aapt resource value: 0x7f0d011a
			public const int Mod_Login_Title = 2131624218;
			
			// aapt resource value: 0x7f0d011b
			public const int Mod_BravodexNeeded1 = 2131624219;
			
			// aapt resource value: 0x7f0d011c
			public const int Mod_BravodexNeeded2 = 2131624220;
			
			// aapt resource value: 0x7f0d011d
			public const int Mod_BravodexNeeded3 = 2131624221;
			
			// aapt resource value: 0x7f0d011e
			public const int Mod_Password_Reset = 2131624222;
			
			// aapt resource value: 0x7f0d011f
			public const int Mod_Register_Address = 2131624223;
			
			// aapt resource value: 0x7f0d0120
			public const int Mod_Register_Here = 2131624224;
			
			// aapt resource value: 0x7f0d0121
			public const int Mod_Register_Name = 2131624225;
			
			// aapt resource value: 0x7f0d0122
			public const int Mod_Register_Password = 2131624226;
			
			// aapt resource value: 0x7f0d0123
			public const int Mod_Register_Title = 2131624227;
			
			// aapt resource value: 0x7f0d0124
			public const int Mod_Resend_Verify = 2131624228;
			
			// aapt resource value: 0x7f0e03e1
			public const int more_help_question = 2131624929;
			
			// aapt resource value: 0x7f0e03e2
			public const int MS_M_2 = 2131624930;
			
			// aapt resource value: 0x7f0e03e3
			public const int MS_M_3 = 2131624931;
			
			// aapt resource value: 0x7f0e03e4
			public const int MS_MOVE = 2131624932;
			
			// aapt resource value: 0x7f0e03e5
			public const int MS_RESULT = 2131624933;
			
			// aapt resource value: 0x7f0e03e6
			public const int MS_STOP = 2131624934;
			
			// aapt resource value: 0x7f0e03e7
			public const int Msg_EmailAlreadyUsed = 2131624935;
			
			// aapt resource value: 0x7f0e03e8
			public const int Msg_LoginFailed = 2131624936;
			
			// aapt resource value: 0x7f0d0255
			public const int mtrl_chip_close_icon_content_description = 2131624533;
			
			// aapt resource value: 0x7f0d0150
			public const int NameFilter = 2131624272;
			
			// aapt resource value: 0x7f0d0151
			public const int NeedACCGYR = 2131624273;
			
			// aapt resource value: 0x7f0d0152
			public const int NeedBLE = 2131624274;
			
			// aapt resource value: 0x7f0d0153
			public const int Next = 2131624275;
			
			// aapt resource value: 0x7f0e03e9
			public const int next = 2131624937;
			
			// aapt resource value: 0x7f0d0154
			public const int Next_Dim = 2131624276;
			
			// aapt resource value: 0x7f0e03ea
			public const int next_text = 2131624938;
			
			// aapt resource value: 0x7f0d0155
			public const int No = 2131624277;
			
			// aapt resource value: 0x7f0e03eb
			public const int no_capital = 2131624939;
			
			// aapt resource value: 0x7f0d0156
			public const int NoFilter = 2131624278;
			
			// aapt resource value: 0x7f0d0157
			public const int NoLabels = 2131624279;
			
			// aapt resource value: 0x7f0d0158
			public const int NormalSensitivity = 2131624280;
			
			// aapt resource value: 0x7f0e03ec
			public const int not_aplet_label = 2131624940;
			
			// aapt resource value: 0x7f0d0159
			public const int NotAvailable = 2131624281;
			
			// aapt resource value: 0x7f0e04b1
			public const int NotCompat_Message = 2131625137;
			
			// aapt resource value: 0x7f0d0256
			public const int novice = 2131624534;
			
			// aapt resource value: 0x7f0d0257
			public const int number_measurements = 2131624535;
			
			// aapt resource value: 0x7f0d015a
			public const int Objects3D = 2131624282;
			
			// aapt resource value: 0x7f0d015b
			public const int Ok = 2131624283;
			
			// aapt resource value: 0x7f0e03ed
			public const int OK = 2131624941;
			
			// aapt resource value: 0x7f0e03ee
			public const int ok = 2131624942;
			
			// aapt resource value: 0x7f0e03ef
			public const int ok_button_title = 2131624943;
			
			// aapt resource value: 0x7f0e03f0
			public const int ok_label = 2131624944;
			
			// aapt resource value: 0x7f0d015c
			public const int Oops_that_didnt_work = 2131624284;
			
			// aapt resource value: 0x7f0e03f1
			public const int option_cancel = 2131624945;
			
			// aapt resource value: 0x7f0e03f2
			public const int option_free_trial = 2131624946;
			
			// aapt resource value: 0x7f0e03f3
			public const int option_later = 2131624947;
			
			// aapt resource value: 0x7f0e03f4
			public const int option_learnmore = 2131624948;
			
			// aapt resource value: 0x7f0e03f5
			public const int option_ok = 2131624949;
			
			// aapt resource value: 0x7f0e03f6
			public const int option_zigbee_have = 2131624950;
			
			// aapt resource value: 0x7f0e03f7
			public const int option_zigbee_none = 2131624951;
			
			// aapt resource value: 0x7f0d0258
			public const int overlay_univ_avgclear = 2131624536;
			
			// aapt resource value: 0x7f0d0259
			public const int overlay_univ_avgframe = 2131624537;
			
			// aapt resource value: 0x7f0d025a
			public const int overlay_univ_avginfo = 2131624538;
			
			// aapt resource value: 0x7f0d025b
			public const int overlay_univ_avgsave = 2131624539;
			
			// aapt resource value: 0x7f0d025c
			public const int overlay_univ_lastresult = 2131624540;
			
			// aapt resource value: 0x7f0d025d
			public const int overlay_univ_lhrh = 2131624541;
			
			// aapt resource value: 0x7f0d025e
			public const int overlay_univ_modeback = 2131624542;
			
			// aapt resource value: 0x7f0d025f
			public const int overlay_univ_prevresult = 2131624543;
			
			// aapt resource value: 0x7f0d0260
			public const int overlay_univ_resclear = 2131624544;
			
			// aapt resource value: 0x7f0d0261
			public const int overlay_univ_resinfo = 2131624545;
			
			// aapt resource value: 0x7f0d0262
			public const int overlay_univ_settings = 2131624546;
			
			// aapt resource value: 0x7f0d0263
			public const int overlay_univ_start = 2131624547;
			
			// aapt resource value: 0x7f0d0264
			public const int overlay_univ_start_init = 2131624548;
			
			// aapt resource value: 0x7f0d0265
			public const int overlay_univ_tut_avg_save = 2131624549;
			
			// aapt resource value: 0x7f0d0266
			public const int overlay_univ_tut_avg_white = 2131624550;
			
			// aapt resource value: 0x7f0d0267
			public const int overlay_univ_tut_avg_yellow = 2131624551;
			
			// aapt resource value: 0x7f0d0273
			public const int overlay_univ_tut_reswhite = 2131624563;
			
			// aapt resource value: 0x7f0d0274
			public const int overlay_univ_tut_reswhite2 = 2131624564;
			
			// aapt resource value: 0x7f0d0268
			public const int overlay_univ_tut_res_animation = 2131624552;
			
			// aapt resource value: 0x7f0d0269
			public const int overlay_univ_tut_res_clear = 2131624553;
			
			// aapt resource value: 0x7f0d026a
			public const int overlay_univ_tut_res_happy = 2131624554;
			
			// aapt resource value: 0x7f0d026b
			public const int overlay_univ_tut_res_info = 2131624555;
			
			// aapt resource value: 0x7f0d026c
			public const int overlay_univ_tut_res_move4sec = 2131624556;
			
			// aapt resource value: 0x7f0d026d
			public const int overlay_univ_tut_res_pause1 = 2131624557;
			
			// aapt resource value: 0x7f0d026e
			public const int overlay_univ_tut_res_pause2 = 2131624558;
			
			// aapt resource value: 0x7f0d026f
			public const int overlay_univ_tut_res_step4sec = 2131624559;
			
			// aapt resource value: 0x7f0d0270
			public const int overlay_univ_tut_res_tiltrot = 2131624560;
			
			// aapt resource value: 0x7f0d0271
			public const int overlay_univ_tut_res_unexp_move = 2131624561;
			
			// aapt resource value: 0x7f0d0272
			public const int overlay_univ_tut_res_unhappy = 2131624562;
			
			// aapt resource value: 0x7f0d0275
			public const int overlay_univ_tut_start_2 = 2131624565;
			
			// aapt resource value: 0x7f0d0276
			public const int overlay_univ_video = 2131624566;
			
			// aapt resource value: 0x7f0d015d
			public const int Pair_Instruction = 2131624285;
			
			// aapt resource value: 0x7f0d015e
			public const int Pair_Selected = 2131624286;
			
			// aapt resource value: 0x7f0d015f
			public const int Pair_Title = 2131624287;
			
			// aapt resource value: 0x7f0d0160
			public const int Pair_watch_video = 2131624288;
			
			// aapt resource value: 0x7f0d0277
			public const int password_toggle_content_description = 2131624567;
			
			// aapt resource value: 0x7f0d0278
			public const int path_password_eye = 2131624568;
			
			// aapt resource value: 0x7f0d0279
			public const int path_password_eye_mask_strike_through = 2131624569;
			
			// aapt resource value: 0x7f0d027a
			public const int path_password_eye_mask_visible = 2131624570;
			
			// aapt resource value: 0x7f0d027b
			public const int path_password_strike_through = 2131624571;
			
			// aapt resource value: 0x7f0d0161
			public const int PermissionBLE = 2131624289;
			
			// aapt resource value: 0x7f0d0162
			public const int Permissions = 2131624290;
			
			// aapt resource value: 0x7f0d0163
			public const int Phone = 2131624291;
			
			// aapt resource value: 0x7f0e03f8
			public const int phone_dims_title = 2131624952;
			
			// aapt resource value: 0x7f0e03f9
			public const int Phone_Not_Supported_Message = 2131624953;
			
			// aapt resource value: 0x7f0e03fa
			public const int Phone_Not_Supported_Title = 2131624954;
			
			// aapt resource value: 0x7f0e03fb
			public const int PhoneNumber_Support = 2131624955;
			
			// aapt resource value: 0x7f0d0164
			public const int Play = 2131624292;
			
			// aapt resource value: 0x7f0e03fc
			public const int please_be_advised_this_will_override_the_selected_arc_length = 2131624956;
			
			// aapt resource value: 0x7f0d0165
			public const int PleaseSelect = 2131624293;
			
			// aapt resource value: 0x7f0e03fd
			public const int plug_all_lc = 2131624957;
			
			// aapt resource value: 0x7f0e03fe
			public const int preparingfiles = 2131624958;
			
			// aapt resource value: 0x7f0e03ff
			public const int proceed = 2131624959;
			
			// aapt resource value: 0x7f0e0400
			public const int PRODUCTAREA = 2131624960;
			
			// aapt resource value: 0x7f0e0401
			public const int PRODUCTAVERAGEPOINTS = 2131624961;
			
			// aapt resource value: 0x7f0e0402
			public const int PRODUCTCANOPYDEPTH = 2131624962;
			
			// aapt resource value: 0x7f0e0403
			public const int PRODUCTDECLININGANGLE = 2131624963;
			
			// aapt resource value: 0x7f0e0404
			public const int PRODUCTELEVATIONANGLE = 2131624964;
			
			// aapt resource value: 0x7f0e0405
			public const int PRODUCTFLIGHTPOINTSPROFESSIONAL = 2131624965;
			
			// aapt resource value: 0x7f0e0406
			public const int PRODUCTHEIGHTATSLOPEDDISTANCE = 2131624966;
			
			// aapt resource value: 0x7f0e0407
			public const int PRODUCTLEVELGRADIENT = 2131624967;
			
			// aapt resource value: 0x7f0e0408
			public const int PRODUCTLEVELPLANE = 2131624968;
			
			// aapt resource value: 0x7f0e0409
			public const int PRODUCTLEVELPOINTPOINT = 2131624969;
			
			// aapt resource value: 0x7f0e040a
			public const int PRODUCTLHIGHTDIFF = 2131624970;
			
			// aapt resource value: 0x7f0e040b
			public const int PRODUCTLINKLARGE = 2131624971;
			
			// aapt resource value: 0x7f0e040c
			public const int PRODUCTOBJECTSCALE = 2131624972;
			
			// aapt resource value: 0x7f0e040d
			public const int PRODUCTPARALLELLINE = 2131624973;
			
			// aapt resource value: 0x7f0e040e
			public const int PRODUCTPROFESSIONALFEATURES = 2131624974;
			
			// aapt resource value: 0x7f0e040f
			public const int PRODUCTRECLINEANGLE = 2131624975;
			
			// aapt resource value: 0x7f0e0410
			public const int PRODUCTSELECTPOINTS = 2131624976;
			
			// aapt resource value: 0x7f0e0411
			public const int PRODUCTSLOPEPARALLELLINE = 2131624977;
			
			// aapt resource value: 0x7f0d027c
			public const int promoCheckEmail = 2131624572;
			
			// aapt resource value: 0x7f0d027d
			public const int promoConfirmEmail = 2131624573;
			
			// aapt resource value: 0x7f0d027e
			public const int promoEmail = 2131624574;
			
			// aapt resource value: 0x7f0d027f
			public const int promoFirstName = 2131624575;
			
			// aapt resource value: 0x7f0d0280
			public const int promoLastName = 2131624576;
			
			// aapt resource value: 0x7f0d0281
			public const int promoNeedName = 2131624577;
			
			// aapt resource value: 0x7f0d0282
			public const int promoSignedup = 2131624578;
			
			// aapt resource value: 0x7f0d0283
			public const int promoTextMain = 2131624579;
			
			// aapt resource value: 0x7f0e0412
			public const int rate_its_great = 2131624978;
			
			// aapt resource value: 0x7f0d0166
			public const int Rate_Rate = 2131624294;
			
			// aapt resource value: 0x7f0e0413
			public const int rate_shout_praises = 2131624979;
			
			// aapt resource value: 0x7f0d0167
			public const int Rate_Text = 2131624295;
			
			// aapt resource value: 0x7f0d0168
			public const int Rate_Text_A = 2131624296;
			
			// aapt resource value: 0x7f0d0169
			public const int Rate_Text_B = 2131624297;
			
			// aapt resource value: 0x7f0d016a
			public const int Rate_Text_B_alt = 2131624298;
			
			// aapt resource value: 0x7f0d016b
			public const int Rate_Text_C = 2131624299;
			
			// aapt resource value: 0x7f0d016c
			public const int Rate_Text_D = 2131624300;
			
			// aapt resource value: 0x7f0d016d
			public const int Rate_Text_E = 2131624301;
			
			// aapt resource value: 0x7f0d016e
			public const int Rate_Text_F = 2131624302;
			
			// aapt resource value: 0x7f0d0284
			public const int read_on_wikipedia = 2131624580;
			
			// aapt resource value: 0x7f0e0414
			public const int ready_to_measure = 2131624980;
			
			// aapt resource value: 0x7f0d016f
			public const int Register = 2131624303;
			
			// aapt resource value: 0x7f0d0172
			public const int Register_email_used = 2131624306;
			
			// aapt resource value: 0x7f0d0173
			public const int Register_failed = 2131624307;
			
			// aapt resource value: 0x7f0d0170
			public const int Register_Reset_Password = 2131624304;
			
			// aapt resource value: 0x7f0d0171
			public const int Register_Verify_Email = 2131624305;
			
			// aapt resource value: 0x7f0d0174
			public const int Replay = 2131624308;
			
			// aapt resource value: 0x7f0d0175
			public const int Reset = 2131624309;
			
			// aapt resource value: 0x7f0e0415
			public const int reset_defaults_message = 2131624981;
			
			// aapt resource value: 0x7f0e0416
			public const int reset_defaults_title = 2131624982;
			
			// aapt resource value: 0x7f0e0417
			public const int reset_defaults_toast = 2131624983;
			
			// aapt resource value: 0x7f0d0176
			public const int Result = 2131624310;
			
			// aapt resource value: 0x7f0d0179
			public const int Save = 2131624313;
			
			// aapt resource value: 0x7f0e0418
			public const int saved = 2131624984;
			
			// aapt resource value: 0x7f0e0419
			public const int saved_meas_options_label = 2131624985;
			
			// aapt resource value: 0x7f0d0188
			public const int SavedFile = 2131624328;
			
			// aapt resource value: 0x7f0d017a
			public const int Save_AllDeleted = 2131624314;
			
			// aapt resource value: 0x7f0d017b
			public const int Save_ConfirmDeleteAll = 2131624315;
			
			// aapt resource value: 0x7f0d017c
			public const int Save_DeleteAll = 2131624316;
			
			// aapt resource value: 0x7f0d017d
			public const int Save_Edit = 2131624317;
			
			// aapt resource value: 0x7f0d017e
			public const int Save_EnterTitle = 2131624318;
			
			// aapt resource value: 0x7f0d017f
			public const int Save_MadeWithBravodex = 2131624319;
			
			// aapt resource value: 0x7f0d0180
			public const int Save_BravodexMeasurements = 2131624320;
			
			// aapt resource value: 0x7f0d0181
			public const int Save_NavBar = 2131624321;
			
			// aapt resource value: 0x7f0d0182
			public const int Save_New = 2131624322;
			
			// aapt resource value: 0x7f0d0183
			public const int Save_PrintPageNum = 2131624323;
			
			// aapt resource value: 0x7f0d0184
			public const int Save_Saved = 2131624324;
			
			// aapt resource value: 0x7f0d0185
			public const int Save_ShareUsing = 2131624325;
			
			// aapt resource value: 0x7f0d0186
			public const int Save_ShowDateTime = 2131624326;
			
			// aapt resource value: 0x7f0d0187
			public const int Save_TitleHint = 2131624327;
			
			// aapt resource value: 0x7f0e041a
			public const int SavedMeasurementsActivity = 2131624986;
			
			// aapt resource value: 0x7f0d0285
			public const int search_menu_title = 2131624581;
			
			// aapt resource value: 0x7f0e041b
			public const int Select_Module = 2131624987;
			
			// aapt resource value: 0x7f0e041c
			public const int selected_device = 2131624988;
			
			// aapt resource value: 0x7f0e041d
			public const int send_email_message = 2131624989;
			
			// aapt resource value: 0x7f0e041e
			public const int send_email_support_report = 2131624990;
			
			// aapt resource value: 0x7f0e041f
			public const int sendData = 2131624991;
			
			// aapt resource value: 0x7f0e0420
			public const int sensitivity_high_label = 2131624992;
			
			// aapt resource value: 0x7f0e0421
			public const int sensitivity_label = 2131624993;
			
			// aapt resource value: 0x7f0e0422
			public const int sensitivity_low_label = 2131624994;
			
			// aapt resource value: 0x7f0e0423
			public const int sensitivity_medium_label = 2131624995;
			
			// aapt resource value: 0x7f0e0424
			public const int sensitivity_override_msg = 2131624996;
			
			// aapt resource value: 0x7f0d0189
			public const int SensitivityCheck = 2131624329;
			
			// aapt resource value: 0x7f0d018a
			public const int SensitivityWarning = 2131624330;
			
			// aapt resource value: 0x7f0e0425
			public const int sensor_stat_good = 2131624997;
			
			// aapt resource value: 0x7f0e0426
			public const int sensor_stat_move = 2131624998;
			
			// aapt resource value: 0x7f0e0427
			public const int serial_no = 2131624999;
			
			// aapt resource value: 0x7f0d018b
			public const int Settings = 2131624331;
			
			// aapt resource value: 0x7f0e0428
			public const int settings_menu_title = 2131625000;
			
			// aapt resource value: 0x7f0d0191
			public const int SettingsCircleResultMode = 2131624337;
			
			// aapt resource value: 0x7f0d018c
			public const int SettingsCRM_ArcAngle = 2131624332;
			
			// aapt resource value: 0x7f0d018d
			public const int SettingsCRM_ArcLength = 2131624333;
			
			// aapt resource value: 0x7f0d018e
			public const int SettingsCRM_Circumference = 2131624334;
			
			// aapt resource value: 0x7f0d018f
			public const int SettingsCRM_Diameter = 2131624335;
			
			// aapt resource value: 0x7f0d0190
			public const int SettingsCRM_Radius = 2131624336;
			
			// aapt resource value: 0x7f0d0192
			public const int Settings_About = 2131624338;
			
			// aapt resource value: 0x7f0d0193
			public const int Settings_Achievements = 2131624339;
			
			// aapt resource value: 0x7f0d0194
			public const int Settings_AutoFinish = 2131624340;
			
			// aapt resource value: 0x7f0d0195
			public const int Settings_BleDevice = 2131624341;
			
			// aapt resource value: 0x7f0d0196
			public const int Settings_BleNotAvailable = 2131624342;
			
			// aapt resource value: 0x7f0d0197
			public const int Settings_Calibration = 2131624343;
			
			// aapt resource value: 0x7f0d0198
			public const int Settings_Connected = 2131624344;
			
			// aapt resource value: 0x7f0d0199
			public const int Settings_ContactBravodex = 2131624345;
			
			// aapt resource value: 0x7f0d019a
			public const int Settings_MMO = 2131624346;
			
			// aapt resource value: 0x7f0d019b
			public const int Settings_Bravodex_Accessory = 2131624347;
			
			// aapt resource value: 0x7f0d019c
			public const int Settings_NotConnected = 2131624348;
			
			// aapt resource value: 0x7f0d019d
			public const int Settings_ObjectP2P = 2131624349;
			
			// aapt resource value: 0x7f0d019e
			public const int Settings_PhoneDimensions = 2131624350;
			
			// aapt resource value: 0x7f0d019f
			public const int Settings_ResetConfirm = 2131624351;
			
			// aapt resource value: 0x7f0d01a0
			public const int Settings_ResetDefaults = 2131624352;
			
			// aapt resource value: 0x7f0d01a1
			public const int Settings_ResetDone = 2131624353;
			
			// aapt resource value: 0x7f0d01a2
			public const int Settings_ResetSub = 2131624354;
			
			// aapt resource value: 0x7f0d01a3
			public const int Settings_SavedMeasOptions = 2131624355;
			
			// aapt resource value: 0x7f0d01a4
			public const int Settings_Sensitivity = 2131624356;
			
			// aapt resource value: 0x7f0d01a5
			public const int Settings_Sounds = 2131624357;
			
			// aapt resource value: 0x7f0d01a6
			public const int Settings_Status = 2131624358;
			
			// aapt resource value: 0x7f0d01a7
			public const int Settings_Support = 2131624359;
			
			// aapt resource value: 0x7f0d01a8
			public const int Settings_Tips = 2131624360;
			
			// aapt resource value: 0x7f0d01a9
			public const int Settings_Tutorial = 2131624361;
			
			// aapt resource value: 0x7f0d01aa
			public const int Settings_Units = 2131624362;
			
			// aapt resource value: 0x7f0d01ab
			public const int Settings_UnitsChoose = 2131624363;
			
			// aapt resource value: 0x7f0d01ac
			public const int Shapes2D = 2131624364;
			
			// aapt resource value: 0x7f0d01ad
			public const int ShowMeasurementsForMode = 2131624365;
			
			// aapt resource value: 0x7f0e0429
			public const int SITECLASSIC = 2131625001;
			
			// aapt resource value: 0x7f0d0286
			public const int skill_level = 2131624582;
			
			// aapt resource value: 0x7f0d0287
			public const int skill_out_of_100 = 2131624583;
			
			// aapt resource value: 0x7f0d01ae
			public const int Skip = 2131624366;
			
			// aapt resource value: 0x7f0d0177
			public const int SM_Legacy = 2131624311;
			
			// aapt resource value: 0x7f0d0178
			public const int SM_LegacyFind = 2131624312;
			
			// aapt resource value: 0x7f0e042a
			public const int smf_confirm = 2131625002;
			
			// aapt resource value: 0x7f0e042b
			public const int smf_delete_n_entries = 2131625003;
			
			// aapt resource value: 0x7f0e042c
			public const int smf_edit_title = 2131625004;
			
			// aapt resource value: 0x7f0e042d
			public const int smf_filter_all = 2131625005;
			
			// aapt resource value: 0x7f0e042e
			public const int smf_filter_mode = 2131625006;
			
			// aapt resource value: 0x7f0e042f
			public const int smf_filter_mode_title = 2131625007;
			
			// aapt resource value: 0x7f0e0430
			public const int smf_filter_name = 2131625008;
			
			// aapt resource value: 0x7f0e0431
			public const int smf_msg_ex = 2131625009;
			
			// aapt resource value: 0x7f0e0432
			public const int smf_msg_info = 2131625010;
			
			// aapt resource value: 0x7f0e0433
			public const int smf_share_pre = 2131625011;
			
			// aapt resource value: 0x7f0e0434
			public const int smf_share_tagline = 2131625012;
			
			// aapt resource value: 0x7f0e0435
			public const int smf_share_website = 2131625013;
			
			// aapt resource value: 0x7f0e0436
			public const int smf_title = 2131625014;
			
			// aapt resource value: 0x7f0e0437
			public const int sounds_label = 2131625015;
			
			// aapt resource value: 0x7f0e0438
			public const int specify_different_arc = 2131625016;
			
			// aapt resource value: 0x7f0e0439
			public const int Start_button = 2131625017;
			
			// aapt resource value: 0x7f0e043a
			public const int Start_Free_Trial = 2131625018;
			
			// aapt resource value: 0x7f0e043b
			public const int Start_Free_Trial_Failed_Message = 2131625019;
			
			// aapt resource value: 0x7f0e043c
			public const int Start_Free_Trial_Succeed = 2131625020;
			
			// aapt resource value: 0x7f0d0288
			public const int start_moasuring = 2131624584;
			
			// aapt resource value: 0x7f0e043d
			public const int Starting_leg_apparently_not_flat = 2131625021;
			
			// aapt resource value: 0x7f0e043e
			public const int Starting_leg_did_you_move_too_long = 2131625022;
			
			// aapt resource value: 0x7f0e043f
			public const int Starting_leg_each_step_of_the_measurement_allow = 2131625023;
			
			// aapt resource value: 0x7f0e0440
			public const int Starting_leg_errors_detected = 2131625024;
			
			// aapt resource value: 0x7f0e0441
			public const int Starting_leg_fix_level = 2131625025;
			
			// aapt resource value: 0x7f0e0442
			public const int Starting_leg_measured_vertical = 2131625026;
			
			// aapt resource value: 0x7f0e0443
			public const int Starting_leg_moved_too_long = 2131625027;
			
			// aapt resource value: 0x7f0e0444
			public const int Starting_leg_no_errors_detected = 2131625028;
			
			// aapt resource value: 0x7f0e0445
			public const int Starting_leg_not_touching_the_ceiling = 2131625029;
			
			// aapt resource value: 0x7f0e0446
			public const int Starting_leg_required_to_hold_with_iphone_home_button = 2131625030;
			
			// aapt resource value: 0x7f0e0447
			public const int Starting_leg_wait_until_prompted_before_starting = 2131625031;
			
			// aapt resource value: 0x7f0d0289
			public const int status_bar_notification_info_overflow = 2131624585;
			
			// aapt resource value: 0x7f0e0448
			public const int str__detailsbattvolt = 2131625032;
			
			// aapt resource value: 0x7f0e0449
			public const int str__detailsconnected = 2131625033;
			
			// aapt resource value: 0x7f0e044a
			public const int str__detailsdisconnected = 2131625034;
			
			// aapt resource value: 0x7f0e044b
			public const int str__detailsfirmwareversion = 2131625035;
			
			// aapt resource value: 0x7f0e044c
			public const int str__detailsname = 2131625036;
			
			// aapt resource value: 0x7f0e044d
			public const int str__detailspassword = 2131625037;
			
			// aapt resource value: 0x7f0e044e
			public const int str__detailsserialnumber = 2131625038;
			
			// aapt resource value: 0x7f0e044f
			public const int str__optionsaboutsupportqa = 2131625039;
			
			// aapt resource value: 0x7f0e0450
			public const int str__optionspolicyviabrowser = 2131625040;
			
			// aapt resource value: 0x7f0e0451
			public const int str__quitcancel = 2131625041;
			
			// aapt resource value: 0x7f0e0452
			public const int str__quitconfirm = 2131625042;
			
			// aapt resource value: 0x7f0e0453
			public const int str__removemoduleqmsg = 2131625043;
			
			// aapt resource value: 0x7f0e0454
			public const int str__sharemodulemessage = 2131625044;
			
			// aapt resource value: 0x7f0e0455
			public const int str_Cancel = 2131625045;
			
			// aapt resource value: 0x7f0e0456
			public const int str_CircleModeBothCircle = 2131625046;
			
			// aapt resource value: 0x7f0e0457
			public const int str_CircleModeBothPoints = 2131625047;
			
			// aapt resource value: 0x7f0e0458
			public const int str_CircleModeCirclePointDiameter = 2131625048;
			
			// aapt resource value: 0x7f0e0459
			public const int str_CircleModeInsideOutside = 2131625049;
			
			// aapt resource value: 0x7f0e045a
			public const int str_CircleModeOutsideInside = 2131625050;
			
			// aapt resource value: 0x7f0e045b
			public const int str_CircleModePointDiameter = 2131625051;
			
			// aapt resource value: 0x7f0e045c
			public const int str_Error = 2131625052;
			
			// aapt resource value: 0x7f0e045d
			public const int str_MeasureCircleModeDesc = 2131625053;
			
			// aapt resource value: 0x7f0e045e
			public const int str_Ok = 2131625054;
			
			// aapt resource value: 0x7f0e045f
			public const int str_Sensitivity = 2131625055;
			
			// aapt resource value: 0x7f0e0460
			public const int str_SensitivityElit = 2131625056;
			
			// aapt resource value: 0x7f0e0461
			public const int str_SensitivityLow = 2131625057;
			
			// aapt resource value: 0x7f0e0462
			public const int str_SensitivityMedium = 2131625058;
			
			// aapt resource value: 0x7f0e0463
			public const int str_Yes = 2131625059;
			
			// aapt resource value: 0x7f0e0464
			public const int string_1801_AccessoryPromoTitle = 2131625060;
			
			// aapt resource value: 0x7f0e0465
			public const int string_1809_NameRequired = 2131625061;
			
			// aapt resource value: 0x7f0e0466
			public const int string_1810_EmailRequired = 2131625062;
			
			// aapt resource value: 0x7f0e0467
			public const int string_1811_EmailSubmitted = 2131625063;
			
			// aapt resource value: 0x7f0d01af
			public const int Submit = 2131624367;
			
			// aapt resource value: 0x7f0d01b0
			public const int SubscriptionNeeded = 2131624368;
			
			// aapt resource value: 0x7f0d028a
			public const int support_anonID = 2131624586;
			
			// aapt resource value: 0x7f0e0468
			public const int support_body = 2131625064;
			
			// aapt resource value: 0x7f0e0469
			public const int support_button = 2131625065;
			
			// aapt resource value: 0x7f0e046a
			public const int support_email = 2131625066;
			
			// aapt resource value: 0x7f0e046b
			public const int support_label = 2131625067;
			
			// aapt resource value: 0x7f0d028b
			public const int support_last_calibration = 2131624587;
			
			// aapt resource value: 0x7f0d028c
			public const int support_last_measurement = 2131624588;
			
			// aapt resource value: 0x7f0e046c
			public const int support_need_ideas = 2131625068;
			
			// aapt resource value: 0x7f0e046d
			public const int support_oh_no = 2131625069;
			
			// aapt resource value: 0x7f0e046e
			public const int support_select = 2131625070;
			
			// aapt resource value: 0x7f0d028d
			public const int support_select_data = 2131624589;
			
			// aapt resource value: 0x7f0d028e
			public const int support_sendmail = 2131624590;
			
			// aapt resource value: 0x7f0d028f
			public const int support_subject = 2131624591;
			
			// aapt resource value: 0x7f0e046f
			public const int support_SupportBravodex = 2131625071;
			
			// aapt resource value: 0x7f0d0290
			public const int support_text = 2131624592;
			
			// aapt resource value: 0x7f0e0470
			public const int support_user = 2131625072;
			
			// aapt resource value: 0x7f0e0471
			public const int surface_units = 2131625073;
			
			// aapt resource value: 0x7f0e0472
			public const int tap_set_first = 2131625074;
			
			// aapt resource value: 0x7f0e0473
			public const int tell_friend_button_title = 2131625075;
			
			// aapt resource value: 0x7f0d01b1
			public const int TellFriend_FollowTw = 2131624369;
			
			// aapt resource value: 0x7f0d01b2
			public const int TellFriend_LikeFB = 2131624370;
			
			// aapt resource value: 0x7f0d01b3
			public const int TellFriend_RateReview = 2131624371;
			
			// aapt resource value: 0x7f0d01b4
			public const int TellFriend_Share = 2131624372;
			
			// aapt resource value: 0x7f0d01b5
			public const int TellFriend_ShareText = 2131624373;
			
			// aapt resource value: 0x7f0e0474
			public const int this_feature_is_planned_to_work_object_only = 2131625076;
			
			// aapt resource value: 0x7f0e0475
			public const int title_achievements = 2131625077;
			
			// aapt resource value: 0x7f0e0476
			public const int Title_EditAccount = 2131625078;
			
			// aapt resource value: 0x7f0e0477
			public const int title_HappyQuestion = 2131625079;
			
			// aapt resource value: 0x7f0e0478
			public const int Title_Login = 2131625080;
			
			// aapt resource value: 0x7f0e0479
			public const int title_mode_requires_access = 2131625081;
			
			// aapt resource value: 0x7f0e047a
			public const int title_mode_requires_zigbee = 2131625082;
			
			// aapt resource value: 0x7f0e047b
			public const int Title_Register = 2131625083;
			
			// aapt resource value: 0x7f0e047c
			public const int Title_RegisterLogin = 2131625084;
			
			// aapt resource value: 0x7f0e047d
			public const int Title_Registration = 2131625085;
			
			// aapt resource value: 0x7f0e047e
			public const int title_whatsnew = 2131625086;
			
			// aapt resource value: 0x7f0e047f
			public const int To_access_this_mode_you_need_a_subscription = 2131625087;
			
			// aapt resource value: 0x7f0d01b6
			public const int TutIntroBravodexDevice = 2131624374;
			
			// aapt resource value: 0x7f0d01b7
			public const int TutIntroBravodexDeviceMsg = 2131624375;
			
			// aapt resource value: 0x7f0d01b8
			public const int TutMenu_Question = 2131624376;
			
			// aapt resource value: 0x7f0d01b9
			public const int TutMenu_Title = 2131624377;
			
			// aapt resource value: 0x7f0d01ba
			public const int TutNoInternet = 2131624378;
			
			// aapt resource value: 0x7f0d01bb
			public const int TutObjectOnly = 2131624379;
			
			// aapt resource value: 0x7f0e0480
			public const int Tutorial = 2131625088;
			
			// aapt resource value: 0x7f0e0481
			public const int tutorial_label = 2131625089;
			
			// aapt resource value: 0x7f0d01bc
			public const int TutRGM_AutoFinish = 2131624380;
			
			// aapt resource value: 0x7f0d01bd
			public const int TutRGM_Finish = 2131624381;
			
			// aapt resource value: 0x7f0d01be
			public const int TutRGM_Flashing = 2131624382;
			
			// aapt resource value: 0x7f0d01bf
			public const int TutRGM_GreenMan = 2131624383;
			
			// aapt resource value: 0x7f0d01c0
			public const int TutRGM_MoveFast = 2131624384;
			
			// aapt resource value: 0x7f0d01c1
			public const int TutRGM_NextDim1 = 2131624385;
			
			// aapt resource value: 0x7f0d01c2
			public const int TutRGM_NextDim2 = 2131624386;
			
			// aapt resource value: 0x7f0d01c3
			public const int TutRGM_Pause1 = 2131624387;
			
			// aapt resource value: 0x7f0d01c4
			public const int TutRGM_Pause2 = 2131624388;
			
			// aapt resource value: 0x7f0d01c5
			public const int TutRGM_RedGreenMen = 2131624389;
			
			// aapt resource value: 0x7f0d01c6
			public const int TutRGM_RedMan = 2131624390;
			
			// aapt resource value: 0x7f0d0291
			public const int tuts_completed = 2131624593;
			
			// aapt resource value: 0x7f0d01c7
			public const int TutUserTurn = 2131624391;
			
			// aapt resource value: 0x7f0d01c8
			public const int TutVideo_Action = 2131624392;
			
			// aapt resource value: 0x7f0d01c9
			public const int TutVideo_Edge2Edge = 2131624393;
			
			// aapt resource value: 0x7f0d01ca
			public const int TutVideo_How2Move = 2131624394;
			
			// aapt resource value: 0x7f0d01cb
			public const int TutVideo_Longer = 2131624395;
			
			// aapt resource value: 0x7f0d01cc
			public const int TutVideo_PhoneBack = 2131624396;
			
			// aapt resource value: 0x7f0d01cd
			public const int TutVideo_Point2Point = 2131624397;
			
			// aapt resource value: 0x7f0d01ce
			public const int TutVideo_Short = 2131624398;
			
			// aapt resource value: 0x7f0d01cf
			public const int TutWelcome = 2131624399;
			
			// aapt resource value: 0x7f0d01d0
			public const int TutWelcome1 = 2131624400;
			
			// aapt resource value: 0x7f0d01d1
			public const int TutWelcome2 = 2131624401;
			
			// aapt resource value: 0x7f0d01d2
			public const int UIG_BestFitView = 2131624402;
			
			// aapt resource value: 0x7f0d01d3
			public const int UIG_ExportButton = 2131624403;
			
			// aapt resource value: 0x7f0d01d4
			public const int UIG_Full3DView = 2131624404;
			
			// aapt resource value: 0x7f0d01d5
			public const int UIG_LastResultHere = 2131624405;
			
			// aapt resource value: 0x7f0d01d6
			public const int UIG_MMOButton = 2131624406;
			
			// aapt resource value: 0x7f0d01d7
			public const int UIG_MoreHelp = 2131624407;
			
			// aapt resource value: 0x7f0d01d8
			public const int UIG_Pan2D = 2131624408;
			
			// aapt resource value: 0x7f0d01d9
			public const int UIG_PanLeftRight = 2131624409;
			
			// aapt resource value: 0x7f0d01da
			public const int UIG_PanTwoFingers = 2131624410;
			
			// aapt resource value: 0x7f0d01db
			public const int UIG_PanUpDown = 2131624411;
			
			// aapt resource value: 0x7f0d01dc
			public const int UIG_PinchZoom = 2131624412;
			
			// aapt resource value: 0x7f0d01dd
			public const int UIG_PlanView = 2131624413;
			
			// aapt resource value: 0x7f0d01de
			public const int UIG_Rotate = 2131624414;
			
			// aapt resource value: 0x7f0d01df
			public const int UIG_SkiaCanvas = 2131624415;
			
			// aapt resource value: 0x7f0d01e0
			public const int UIG_ViewSavedButton = 2131624416;
			
			// aapt resource value: 0x7f0d01e1
			public const int UIG_WarningButton = 2131624417;
			
			// aapt resource value: 0x7f0d01e2
			public const int Units_Angle = 2131624418;
			
			// aapt resource value: 0x7f0d01e3
			public const int Units_Area = 2131624419;
			
			// aapt resource value: 0x7f0d01e4
			public const int Units_CurrentOption = 2131624420;
			
			// aapt resource value: 0x7f0d01e5
			public const int Units_Export = 2131624421;
			
			// aapt resource value: 0x7f0d01e6
			public const int Units_Gradient = 2131624422;
			
			// aapt resource value: 0x7f0d01e7
			public const int Units_HPWarn = 2131624423;
			
			// aapt resource value: 0x7f0e0482
			public const int units_label = 2131625090;
			
			// aapt resource value: 0x7f0d01e8
			public const int Units_Linear = 2131624424;
			
			// aapt resource value: 0x7f0d01e9
			public const int Units_MU_Angle = 2131624425;
			
			// aapt resource value: 0x7f0d01ea
			public const int Units_MU_Area = 2131624426;
			
			// aapt resource value: 0x7f0d01eb
			public const int Units_MU_Export = 2131624427;
			
			// aapt resource value: 0x7f0d01ec
			public const int Units_MU_Gradient = 2131624428;
			
			// aapt resource value: 0x7f0d01ed
			public const int Units_MU_Linear = 2131624429;
			
			// aapt resource value: 0x7f0d01ee
			public const int Units_MU_Volume = 2131624430;
			
			// aapt resource value: 0x7f0d01ef
			public const int Units_Volume = 2131624431;
			
			// aapt resource value: 0x7f0d01f0
			public const int Units_WarnArea = 2131624432;
			
			// aapt resource value: 0x7f0d01f1
			public const int Units_WarnGradient = 2131624433;
			
			// aapt resource value: 0x7f0d01f2
			public const int Units_WarnVolume = 2131624434;
			
			// aapt resource value: 0x7f0e0483
			public const int UnitsCurrUnit = 2131625091;
			
			// aapt resource value: 0x7f0d01f3
			public const int UnlockCode = 2131624435;
			
			// aapt resource value: 0x7f0e0484
			public const int upgrade_legacy_measurements_300 = 2131625092;
			
			// aapt resource value: 0x7f0e0485
			public const int upgrade_measurement_title = 2131625093;
			
			// aapt resource value: 0x7f0d0292
			public const int url_adBravodexONE = 2131624594;
			
			// aapt resource value: 0x7f0d0293
			public const int url_export = 2131624595;
			
			// aapt resource value: 0x7f0d0294
			public const int url_facebook = 2131624596;
			
			// aapt resource value: 0x7f0d0297
			public const int url_facebookapp = 2131624599;
			
			// aapt resource value: 0x7f0d0295
			public const int url_facebook_app = 2131624597;
			
			// aapt resource value: 0x7f0d0296
			public const int url_facebook_web = 2131624598;
			
			// aapt resource value: 0x7f0d0298
			public const int url_help = 2131624600;
			
			// aapt resource value: 0x7f0e0486
			public const int URL_Help = 2131625094;
			
			// aapt resource value: 0x7f0d0299
			public const int url_help_borrow = 2131624601;
			
			// aapt resource value: 0x7f0d029a
			public const int url_help_cal = 2131624602;
			
			// aapt resource value: 0x7f0e0487
			public const int URL_info_1 = 2131625095;
			
			// aapt resource value: 0x7f0d029b
			public const int url_intro_bravodex_video = 2131624603;
			
			// aapt resource value: 0x7f0e0488
			public const int URL_learnmore = 2131625096;
			
			// aapt resource value: 0x7f0d029c
			public const int url_measuring_modes_with_bravodex_device = 2131624604;
			
			// aapt resource value: 0x7f0d029d
			public const int url_bravodex = 2131624605;
			
			// aapt resource value: 0x7f0d029e
			public const int url_mode_arc = 2131624606;
			
			// aapt resource value: 0x7f0d029f
			public const int url_mode_area2d = 2131624607;
			
			// aapt resource value: 0x7f0d02a0
			public const int url_mode_box3d = 2131624608;
			
			// aapt resource value: 0x7f0d02a1
			public const int url_mode_circle = 2131624609;
			
			// aapt resource value: 0x7f0d02a2
			public const int url_mode_gradient = 2131624610;
			
			// aapt resource value: 0x7f0d02a3
			public const int url_mode_hlevel = 2131624611;
			
			// aapt resource value: 0x7f0d02a4
			public const int url_mode_hlevel_dist = 2131624612;
			
			// aapt resource value: 0x7f0d02a5
			public const int url_mode_irrcurve = 2131624613;
			
			// aapt resource value: 0x7f0d02a6
			public const int url_mode_irrshape = 2131624614;
			
			// aapt resource value: 0x7f0d02a7
			public const int url_mode_piprun = 2131624615;
			
			// aapt resource value: 0x7f0d02a8
			public const int url_mode_points3D = 2131624616;
			
			// aapt resource value: 0x7f0d02a9
			public const int url_mode_polygon = 2131624617;
			
			// aapt resource value: 0x7f0d02aa
			public const int url_mode_riserun = 2131624618;
			
			// aapt resource value: 0x7f0d02ab
			public const int url_mode_traj3D = 2131624619;
			
			// aapt resource value: 0x7f0d02ac
			public const int url_mode_vlevel = 2131624620;
			
			// aapt resource value: 0x7f0d02ad
			public const int url_mode_vlevel_dist = 2131624621;
			
			// aapt resource value: 0x7f0d02ae
			public const int url_mode_wall_thickness = 2131624622;
			
			// aapt resource value: 0x7f0d02af
			public const int url_playstore = 2131624623;
			
			// aapt resource value: 0x7f0d02b0
			public const int url_privacy = 2131624624;
			
			// aapt resource value: 0x7f0e0489
			public const int url_privacypolicy = 2131625097;
			
			// aapt resource value: 0x7f0e048a
			public const int URL_review = 2131625098;
			
			// aapt resource value: 0x7f0e048b
			public const int URL_Subscriptions = 2131625099;
			
			// aapt resource value: 0x7f0d02b1
			public const int url_support_email = 2131624625;
			
			// aapt resource value: 0x7f0d02b2
			public const int url_tut_arc = 2131624626;
			
			// aapt resource value: 0x7f0d02b3
			public const int url_tut_circle = 2131624627;
			
			// aapt resource value: 0x7f0d02b4
			public const int url_tut_digitallevel = 2131624628;
			
			// aapt resource value: 0x7f0d02b5
			public const int url_tut_graddist = 2131624629;
			
			// aapt resource value: 0x7f0d02b6
			public const int url_tut_irrcurve = 2131624630;
			
			// aapt resource value: 0x7f0d02b7
			public const int url_tut_irrshape = 2131624631;
			
			// aapt resource value: 0x7f0d02b8
			public const int url_tut_layout = 2131624632;
			
			// aapt resource value: 0x7f0d02b9
			public const int url_tut_points3d = 2131624633;
			
			// aapt resource value: 0x7f0d02ba
			public const int url_tut_polygon = 2131624634;
			
			// aapt resource value: 0x7f0d02bb
			public const int url_tut_riserun = 2131624635;
			
			// aapt resource value: 0x7f0d02bc
			public const int url_tut_traj3d = 2131624636;
			
			// aapt resource value: 0x7f0d02bd
			public const int url_twitter = 2131624637;
			
			// aapt resource value: 0x7f0d02be
			public const int url_twitter_follow = 2131624638;
			
			// aapt resource value: 0x7f0d02bf
			public const int url_whatsnew = 2131624639;
			
			// aapt resource value: 0x7f0e048c
			public const int URL_youtubeSessions = 2131625100;
			
			// aapt resource value: 0x7f0e048d
			public const int USER_PLEASE_TURN_ON_TUTORIAL_MODE = 2131625101;
			
			// aapt resource value: 0x7f0e048e
			public const int userid = 2131625102;
			
			// aapt resource value: 0x7f0e048f
			public const int video_stabilier = 2131625103;
			
			// aapt resource value: 0x7f0e0490
			public const int vids_move_tap = 2131625104;
			
			// aapt resource value: 0x7f0e0491
			public const int vids_phonemove_move = 2131625105;
			
			// aapt resource value: 0x7f0e0492
			public const int vids_phonemove_obj = 2131625106;
			
			// aapt resource value: 0x7f0e0493
			public const int vids_phonemove_p2p = 2131625107;
			
			// aapt resource value: 0x7f0e0494
			public const int vids_phonemove_space = 2131625108;
			
			// aapt resource value: 0x7f0e0495
			public const int volume_units = 2131625109;
			
			// aapt resource value: 0x7f0d01f4
			public const int VolumeCheck = 2131624436;
			
			// aapt resource value: 0x7f0e0496
			public const int warn_take_phone_out_of_case = 2131625110;
			
			// aapt resource value: 0x7f0e0497
			public const int warn_wrong_side_up = 2131625111;
			
			// aapt resource value: 0x7f0e0498
			public const int warning_distance = 2131625112;
			
			// aapt resource value: 0x7f0e0499
			public const int warning_measurement_retry = 2131625113;
			
			// aapt resource value: 0x7f0e049a
			public const int warning_measurement_title = 2131625114;
			
			// aapt resource value: 0x7f0e049b
			public const int warning_sensors = 2131625115;
			
			// aapt resource value: 0x7f0e049c
			public const int warning_setup_a = 2131625116;
			
			// aapt resource value: 0x7f0e049d
			public const int warning_setup_al_bl = 2131625117;
			
			// aapt resource value: 0x7f0e049e
			public const int warning_setup_amr = 2131625118;
			
			// aapt resource value: 0x7f0e049f
			public const int warning_setup_ar = 2131625119;
			
			// aapt resource value: 0x7f0e04a0
			public const int warning_setup_ar_br = 2131625120;
			
			// aapt resource value: 0x7f0e04a1
			public const int warning_setup_br = 2131625121;
			
			// aapt resource value: 0x7f0e04a2
			public const int warning_setup_cr = 2131625122;
			
			// aapt resource value: 0x7f0e04a3
			public const int warning_setup_el = 2131625123;
			
			// aapt resource value: 0x7f0e04a4
			public const int warning_setup_er = 2131625124;
			
			// aapt resource value: 0x7f0e04a5
			public const int warning_setup_title = 2131625125;
			
			// aapt resource value: 0x7f0e04a6
			public const int Warning_Title = 2131625126;
			
			// aapt resource value: 0x7f0e04a7
			public const int warning_title = 2131625127;
			
			// aapt resource value: 0x7f0e04a8
			public const int Warning_TutUserTurn = 2131625128;
			
			// aapt resource value: 0x7f0e04a9
			public const int warning_volta = 2131625129;
			
			// aapt resource value: 0x7f0e04aa
			public const int WarningHPOnly = 2131625130;
			
			// aapt resource value: 0x7f0e04ab
			public const int WarningHPOnlyArea = 2131625131;
			
			// aapt resource value: 0x7f0e04ac
			public const int WarningHPOnlySlope = 2131625132;
			
			// aapt resource value: 0x7f0e04ad
			public const int WarningHPOnlyVolume = 2131625133;
			
			// aapt resource value: 0x7f0e04ae
			public const int website_faq = 2131625134;
			
			// aapt resource value: 0x7f0d01f5
			public const int Welcome_HowWorks = 2131624437;
			
			// aapt resource value: 0x7f0d01f6
			public const int Welcome_HowWorksText = 2131624438;
			
			// aapt resource value: 0x7f0d01f7
			public const int Welcome_LetsGo = 2131624439;
			
			// aapt resource value: 0x7f0d01f8
			public const int Welcome_Sound = 2131624440;
			
			// aapt resource value: 0x7f0d01f9
			public const int Welcome_ToBravodex = 2131624441;
			
			// aapt resource value: 0x7f0d01fa
			public const int Welcome_Welcome = 2131624442;
			
			// aapt resource value: 0x7f0e04b2
			public const int WelcomeUnits_cm = 2131625138;
			
			// aapt resource value: 0x7f0e04b3
			public const int WelcomeUnits_ft = 2131625139;
			
			// aapt resource value: 0x7f0e04b4
			public const int WelcomeUnits_in = 2131625140;
			
			// aapt resource value: 0x7f0e04b5
			public const int WelcomeUnits_mm = 2131625141;
			
			// aapt resource value: 0x7f0d02c0
			public const int whatsnew1 = 2131624640;
			
			// aapt resource value: 0x7f0d02c1
			public const int whatsnew2 = 2131624641;
			
			// aapt resource value: 0x7f0e04af
			public const int whatsnew_message = 2131625135;
			
			// aapt resource value: 0x7f0d01fb
			public const int Width = 2131624443;
			
			// aapt resource value: 0x7f0d01fc
			public const int Yes = 2131624444;
			
			// aapt resource value: 0x7f0e04b0
			public const int yes_capital = 2131625136;
			
			// aapt resource value: 0x7f0d02c2
			public const int your_skill_level = 2131624642;
		}
	}
}
#pragma warning restore 1591
