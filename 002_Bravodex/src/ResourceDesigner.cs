#pragma warning disable 1591

namespace Bravodex {
    
    
    public partial class Resource {
        
        /// <summary>
        /// Holds one compile-time constant per drawable resource. Screens pass these values to
        /// Android calls that load a picture by id. Each value must match the id that the packaged
        /// resource table gives to the file of the same name. If a value is changed by hand, the
        /// image that loads will be a different one, or the lookup will fail at run time. Two names
        /// must never share a value, because the id alone decides which picture is loaded. The
        /// members are sorted by name, not by value: abc_textfield_activated_mtrl_alpha
        /// (2131165268) comes before abc_text_cursor_material (2131165261). Code must not depend on
        /// the order the members are written in or on values being consecutive. Consecutive values
        /// are not a contract either: 2131165260 is followed directly by 2131165268 in the listing.
        /// Because every member is const, C# copies the number into each caller when the caller is
        /// compiled. Any change to a value here only reaches callers after they are rebuilt.
        /// </summary>
        public class Drawable {
            
            // aapt resource value: 0x7f0701d2
            public const int aaa_CalibrateData = 2131165650;
            
            // aapt resource value: 0x7f0701d3
            public const int aaa_CalibrateDataReceived = 2131165651;
            
            // aapt resource value: 0x7f050006
            public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
            
            // aapt resource value: 0x7f050007
            public const int abc_action_bar_item_background_material = 2131165191;
            
            // aapt resource value: 0x7f050008
            public const int abc_btn_borderless_material = 2131165192;
            
            // aapt resource value: 0x7f050009
            public const int abc_btn_check_material = 2131165193;
            
            // aapt resource value: 0x7f05000a
            public const int abc_btn_check_to_on_mtrl_000 = 2131165194;
            
            // aapt resource value: 0x7f05000b
            public const int abc_btn_check_to_on_mtrl_015 = 2131165195;
            
            // aapt resource value: 0x7f05000c
            public const int abc_btn_colored_material = 2131165196;
            
            // aapt resource value: 0x7f05000d
            public const int abc_btn_default_mtrl_shape = 2131165197;
            
            // aapt resource value: 0x7f05000e
            public const int abc_btn_radio_material = 2131165198;
            
            // aapt resource value: 0x7f05000f
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165199;
            
            // aapt resource value: 0x7f050010
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165200;
            
            // aapt resource value: 0x7f050011
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165201;
            
            // aapt resource value: 0x7f050012
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165202;
            
            // aapt resource value: 0x7f050013
            public const int abc_cab_background_internal_bg = 2131165203;
            
            // aapt resource value: 0x7f050014
            public const int abc_cab_background_top_material = 2131165204;
            
            // aapt resource value: 0x7f050015
            public const int abc_cab_background_top_mtrl_alpha = 2131165205;
            
            // aapt resource value: 0x7f050016
            public const int abc_control_background_material = 2131165206;
            
            // aapt resource value: 0x7f050017
            public const int abc_dialog_material_background = 2131165207;
            
            // aapt resource value: 0x7f050018
            public const int abc_edit_text_material = 2131165208;
            
            // aapt resource value: 0x7f050019
            public const int abc_ic_ab_back_material = 2131165209;
            
            // aapt resource value: 0x7f05001a
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165210;
            
            // aapt resource value: 0x7f05001b
            public const int abc_ic_clear_material = 2131165211;
            
            // aapt resource value: 0x7f05001c
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165212;
            
            // aapt resource value: 0x7f05001d
            public const int abc_ic_go_search_api_material = 2131165213;
            
            // aapt resource value: 0x7f05001e
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165214;
            
            // aapt resource value: 0x7f05001f
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165215;
            
            // aapt resource value: 0x7f050020
            public const int abc_ic_menu_overflow_material = 2131165216;
            
            // aapt resource value: 0x7f050021
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165217;
            
            // aapt resource value: 0x7f050022
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165218;
            
            // aapt resource value: 0x7f050023
            public const int abc_ic_menu_share_mtrl_alpha = 2131165219;
            
            // aapt resource value: 0x7f050024
            public const int abc_ic_search_api_material = 2131165220;
            
            // aapt resource value: 0x7f050025
            public const int abc_ic_star_black_16dp = 2131165221;
            
            // aapt resource value: 0x7f050026
            public const int abc_ic_star_black_36dp = 2131165222;
            
            // aapt resource value: 0x7f050027
            public const int abc_ic_star_black_48dp = 2131165223;
            
            // aapt resource value: 0x7f050028
            public const int abc_ic_star_half_black_16dp = 2131165224;
            
            // aapt resource value: 0x7f050029
            public const int abc_ic_star_half_black_36dp = 2131165225;
            
            // aapt resource value: 0x7f05002a
            public const int abc_ic_star_half_black_48dp = 2131165226;
            
            // aapt resource value: 0x7f05002b
            public const int abc_ic_voice_search_api_material = 2131165227;
            
            // aapt resource value: 0x7f05002c
            public const int abc_item_background_holo_dark = 2131165228;
            
            // aapt resource value: 0x7f05002d
            public const int abc_item_background_holo_light = 2131165229;
            
            // aapt resource value: 0x7f05002e
            public const int abc_list_divider_material = 2131165230;
            
            // aapt resource value: 0x7f05002f
            public const int abc_list_divider_mtrl_alpha = 2131165231;
            
            // aapt resource value: 0x7f050030
            public const int abc_list_focused_holo = 2131165232;
            
            // aapt resource value: 0x7f050031
            public const int abc_list_longpressed_holo = 2131165233;
            
            // aapt resource value: 0x7f050032
            public const int abc_list_pressed_holo_dark = 2131165234;
            
            // aapt resource value: 0x7f050033
            public const int abc_list_pressed_holo_light = 2131165235;
            
            // aapt resource value: 0x7f050034
            public const int abc_list_selector_background_transition_holo_dark = 2131165236;
            
            // aapt resource value: 0x7f050035
            public const int abc_list_selector_background_transition_holo_light = 2131165237;
            
            // aapt resource value: 0x7f050036
            public const int abc_list_selector_disabled_holo_dark = 2131165238;
            
            // aapt resource value: 0x7f050037
            public const int abc_list_selector_disabled_holo_light = 2131165239;
            
            // aapt resource value: 0x7f050038
            public const int abc_list_selector_holo_dark = 2131165240;
            
            // aapt resource value: 0x7f050039
            public const int abc_list_selector_holo_light = 2131165241;
            
            // aapt resource value: 0x7f05003a
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165242;
            
            // aapt resource value: 0x7f05003b
            public const int abc_popup_background_mtrl_mult = 2131165243;
            
            // aapt resource value: 0x7f05003c
            public const int abc_ratingbar_indicator_material = 2131165244;
            
            // aapt resource value: 0x7f05003d
            public const int abc_ratingbar_material = 2131165245;
            
            // aapt resource value: 0x7f05003e
            public const int abc_ratingbar_small_material = 2131165246;
            
            // aapt resource value: 0x7f05003f
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165247;
            
            // aapt resource value: 0x7f050040
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165248;
            
            // aapt resource value: 0x7f050041
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165249;
            
            // aapt resource value: 0x7f050042
            public const int abc_scrubber_primary_mtrl_alpha = 2131165250;
            
            // aapt resource value: 0x7f050043
            public const int abc_scrubber_track_mtrl_alpha = 2131165251;
            
            // aapt resource value: 0x7f050044
            public const int abc_seekbar_thumb_material = 2131165252;
            
            // aapt resource value: 0x7f050045
            public const int abc_seekbar_tick_mark_material = 2131165253;
            
            // aapt resource value: 0x7f050046
            public const int abc_seekbar_track_material = 2131165254;
            
            // aapt resource value: 0x7f050047
            public const int abc_spinner_mtrl_am_alpha = 2131165255;
            
            // aapt resource value: 0x7f050048
            public const int abc_spinner_textfield_background_material = 2131165256;
            
            // aapt resource value: 0x7f050049
            public const int abc_switch_thumb_material = 2131165257;
            
            // aapt resource value: 0x7f05004a
            public const int abc_switch_track_mtrl_alpha = 2131165258;
            
            // aapt resource value: 0x7f05004b
            public const int abc_tab_indicator_material = 2131165259;
            
            // aapt resource value: 0x7f05004c
            public const int abc_tab_indicator_mtrl_alpha = 2131165260;
            
            // aapt resource value: 0x7f050054
            public const int abc_textfield_activated_mtrl_alpha = 2131165268;
            
            // aapt resource value: 0x7f050055
            public const int abc_textfield_default_mtrl_alpha = 2131165269;
            
            // aapt resource value: 0x7f050056
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165270;
            
            // aapt resource value: 0x7f050057
            public const int abc_textfield_search_default_mtrl_alpha = 2131165271;
            
            // aapt resource value: 0x7f050058
            public const int abc_textfield_search_material = 2131165272;
            
            // aapt resource value: 0x7f05004d
            public const int abc_text_cursor_material = 2131165261;
            
            // aapt resource value: 0x7f05004e
            public const int abc_text_select_handle_left_mtrl_dark = 2131165262;
            
            // aapt resource value: 0x7f05004f
            public const int abc_text_select_handle_left_mtrl_light = 2131165263;
            
            // aapt resource value: 0x7f050050
            public const int abc_text_select_handle_middle_mtrl_dark = 2131165264;
            
            // aapt resource value: 0x7f050051
            public const int abc_text_select_handle_middle_mtrl_light = 2131165265;
            
            // aapt resource value: 0x7f050052
            public const int abc_text_select_handle_right_mtrl_dark = 2131165266;
            
            // aapt resource value: 0x7f050053
            public const int abc_text_select_handle_right_mtrl_light = 2131165267;
            
            // aapt resource value: 0x7f050059
            public const int abc_vector_test = 2131165273;
            
            // aapt resource value: 0x7f05005a
            public const int achieve_AngelFalls = 2131165274;
            
            // aapt resource value: 0x7f05005b
            public const int achieve_Athletics = 2131165275;
            
            // aapt resource value: 0x7f05005c
            public const int achieve_BenNevis = 2131165276;
            
            // aapt resource value: 0x7f05005d
            public const int achieve_BigBen = 2131165277;
            
            // aapt resource value: 0x7f05005e
            public const int achieve_BlueWhale = 2131165278;
            
            // aapt resource value: 0x7f05005f
            public const int achieve_Boeing747 = 2131165279;
            
            // aapt resource value: 0x7f050060
            public const int achieve_BurjKhalifa = 2131165280;
            
            // aapt resource value: 0x7f050061
            public const int achieve_ChampsElysees = 2131165281;
            
            // aapt resource value: 0x7f050062
            public const int achieve_ChristRedeemer = 2131165282;
            
            // aapt resource value: 0x7f050063
            public const int achieve_CologneCath = 2131165283;
            
            // aapt resource value: 0x7f050064
            public const int achieve_Colosseum = 2131165284;
            
            // aapt resource value: 0x7f050065
            public const int achieve_DeepMines = 2131165285;
            
            // aapt resource value: 0x7f050066
            public const int achieve_Eiffel = 2131165286;
            
            // aapt resource value: 0x7f050067
            public const int achieve_Everest = 2131165287;
            
            // aapt resource value: 0x7f050068
            public const int achieve_Gibraltar = 2131165288;
            
            // aapt resource value: 0x7f050069
            public const int achieve_GoldenGate = 2131165289;
            
            // aapt resource value: 0x7f05006a
            public const int achieve_HarmonySeas = 2131165290;
            
            // aapt resource value: 0x7f05006b
            public const int achieve_HashimaIsland = 2131165291;
            
            // aapt resource value: 0x7f05006c
            public const int achieve_HassanII = 2131165292;
            
            // aapt resource value: 0x7f05006d
            public const int achieve_Krakatoa = 2131165293;
            
            // aapt resource value: 0x7f05006e
            public const int achieve_LondonBus = 2131165294;
            
            // aapt resource value: 0x7f05006f
            public const int achieve_LondonEye = 2131165295;
            
            // aapt resource value: 0x7f050070
            public const int achieve_LongRunway = 2131165296;
            
            // aapt resource value: 0x7f050071
            public const int achieve_Maersk = 2131165297;
            
            // aapt resource value: 0x7f050072
            public const int achieve_mariana = 2131165298;
            
            // aapt resource value: 0x7f050073
            public const int achieve_MountFuji = 2131165299;
            
            // aapt resource value: 0x7f050074
            public const int achieve_MtStHelens = 2131165300;
            
            // aapt resource value: 0x7f050075
            public const int achieve_NYCentralPark = 2131165301;
            
            // aapt resource value: 0x7f050076
            public const int achieve_OlympicPool = 2131165302;
            
            // aapt resource value: 0x7f050077
            public const int achieve_PetronasTowers = 2131165303;
            
            // aapt resource value: 0x7f050078
            public const int achieve_Pyramid = 2131165304;
            
            // aapt resource value: 0x7f050079
            public const int achieve_SaturnV = 2131165305;
            
            // aapt resource value: 0x7f05007a
            public const int achieve_Sequoia = 2131165306;
            
            // aapt resource value: 0x7f05007b
            public const int achieve_ShanghaiTower = 2131165307;
            
            // aapt resource value: 0x7f05007c
            public const int achieve_SpaceNeedle = 2131165308;
            
            // aapt resource value: 0x7f05007d
            public const int achieve_SpaceShuttle = 2131165309;
            
            // aapt resource value: 0x7f05007e
            public const int achieve_StatueLiberty = 2131165310;
            
            // aapt resource value: 0x7f05007f
            public const int achieve_STBuddha = 2131165311;
            
            // aapt resource value: 0x7f050080
            public const int achieve_SydneyHarbourBridge = 2131165312;
            
            // aapt resource value: 0x7f050081
            public const int achieve_SydneyOpera = 2131165313;
            
            // aapt resource value: 0x7f050082
            public const int achieve_SydneyTower = 2131165314;
            
            // aapt resource value: 0x7f050083
            public const int achieve_TableMountain = 2131165315;
            
            // aapt resource value: 0x7f050084
            public const int achieve_TajMahal = 2131165316;
            
            // aapt resource value: 0x7f050085
            public const int achieve_TheMall = 2131165317;
            
            // aapt resource value: 0x7f050086
            public const int achieve_Titanic = 2131165318;
            
            // aapt resource value: 0x7f050087
            public const int achieve_TokyoSkytree = 2131165319;
            
            // aapt resource value: 0x7f050088
            public const int achieve_TorreEspacial = 2131165320;
            
            // aapt resource value: 0x7f050089
            public const int achieve_TowerBridge = 2131165321;
            
            // aapt resource value: 0x7f05008a
            public const int achieve_TowerPisa = 2131165322;
            
            // aapt resource value: 0x7f05008b
            public const int achieve_VascoDaGama = 2131165323;
            
            // aapt resource value: 0x7f05008c
            public const int achieve_Vesuvius = 2131165324;
            
            // aapt resource value: 0x7f05008d
            public const int achieve_WarwickCastle = 2131165325;
            
            // aapt resource value: 0x7f05008e
            public const int achieve_Washington = 2131165326;
            
            // aapt resource value: 0x7f0701d4
            public const int angle_iso = 2131165652;
            
            // aapt resource value: 0x7f05008f
            public const int ANGLE_LINES = 2131165327;
            
            // aapt resource value: 0x7f050090
            public const int angle_paused = 2131165328;
            
            // aapt resource value: 0x7f0701d5
            public const int angle_phone = 2131165653;
            
            // aapt resource value: 0x7f050091
            public const int ANGLE_SURFACE = 2131165329;
            
            // aapt resource value: 0x7f050092
            public const int AREA2D = 2131165330;
            
            // aapt resource value: 0x7f0701d6
            public const int area2d_hold = 2131165654;
            
            // aapt resource value: 0x7f050093
            public const int ArrowDown = 2131165331;
            
            // aapt resource value: 0x7f050094
            public const int ArrowUp = 2131165332;
            
            // aapt resource value: 0x7f050095
            public const int avd_hide_password = 2131165333;
            
            // aapt resource value: 0x7f050096
            public const int avd_show_password = 2131165334;
            
            // aapt resource value: 0x7f050097
            public const int BackButton = 2131165335;
            
            // aapt resource value: 0x7f050098
            public const int BestFit = 2131165336;
            
            // aapt resource value: 0x7f0701d7
            public const int brett_hold = 2131165655;
            
            // aapt resource value: 0x7f0701d8
            public const int brett_hold_hx = 2131165656;
            
            // aapt resource value: 0x7f0701d9
            public const int brett_phone = 2131165657;
            
            // aapt resource value: 0x7f0701da
            public const int button_pill_bg = 2131165658;
            
            // aapt resource value: 0x7f050099
            public const int cal_arrow_down = 2131165337;
            
            // aapt resource value: 0x7f05009a
            public const int cal_arrow_left = 2131165338;
            
            // aapt resource value: 0x7f05009b
            public const int cal_arrow_right = 2131165339;
            
            // aapt resource value: 0x7f05009c
            public const int cal_arrow_up = 2131165340;
            
            // aapt resource value: 0x7f05009d
            public const int cal_facedown = 2131165341;
            
            // aapt resource value: 0x7f05009e
            public const int cal_faceup = 2131165342;
            
            // aapt resource value: 0x7f0701db
            public const int check_a = 2131165659;
            
            // aapt resource value: 0x7f0701dc
            public const int check_a0 = 2131165660;
            
            // aapt resource value: 0x7f0701dd
            public const int check_b = 2131165661;
            
            // aapt resource value: 0x7f0701de
            public const int check_b0 = 2131165662;
            
            // aapt resource value: 0x7f0701df
            public const int check_c = 2131165663;
            
            // aapt resource value: 0x7f0701e0
            public const int check_c0 = 2131165664;
            
            // aapt resource value: 0x7f0701e1
            public const int check_d = 2131165665;
            
            // aapt resource value: 0x7f0701e2
            public const int check_d0 = 2131165666;
            
            // aapt resource value: 0x7f0701e3
            public const int check_e = 2131165667;
            
            // aapt resource value: 0x7f0701e4
            public const int check_e0 = 2131165668;
            
            // aapt resource value: 0x7f0701e5
            public const int check_f = 2131165669;
            
            // aapt resource value: 0x7f0701e6
            public const int check_f0 = 2131165670;
            
            // aapt resource value: 0x7f05009f
            public const int com_facebook_auth_dialog_background = 2131165343;
            
            // aapt resource value: 0x7f0500a0
            public const int com_facebook_auth_dialog_cancel_background = 2131165344;
            
            // aapt resource value: 0x7f0500a1
            public const int com_facebook_auth_dialog_header_background = 2131165345;
            
            // aapt resource value: 0x7f0500a2
            public const int com_facebook_button_background = 2131165346;
            
            // aapt resource value: 0x7f0500a3
            public const int com_facebook_button_icon = 2131165347;
            
            // aapt resource value: 0x7f0500a4
            public const int com_facebook_button_icon_blue = 2131165348;
            
            // aapt resource value: 0x7f0500a5
            public const int com_facebook_button_icon_white = 2131165349;
            
            // aapt resource value: 0x7f0500a6
            public const int com_facebook_button_like_background = 2131165350;
            
            // aapt resource value: 0x7f0500a7
            public const int com_facebook_button_like_icon_selected = 2131165351;
            
            // aapt resource value: 0x7f0500a8
            public const int com_facebook_button_login_background = 2131165352;
            
            // aapt resource value: 0x7f0500a9
            public const int com_facebook_button_login_logo = 2131165353;
            
            // aapt resource value: 0x7f0500aa
            public const int com_facebook_button_login_silver_background = 2131165354;
            
            // aapt resource value: 0x7f0500ab
            public const int com_facebook_button_send_background = 2131165355;
            
            // aapt resource value: 0x7f0500ac
            public const int com_facebook_button_send_icon_blue = 2131165356;
            
            // aapt resource value: 0x7f0500ad
            public const int com_facebook_button_send_icon_white = 2131165357;
            
            // aapt resource value: 0x7f0500ae
            public const int com_facebook_close = 2131165358;
            
            // aapt resource value: 0x7f0500af
            public const int com_facebook_favicon_blue = 2131165359;
            
            // aapt resource value: 0x7f0500b0
            public const int com_facebook_profile_picture_blank_portrait = 2131165360;
            
            // aapt resource value: 0x7f0500b1
            public const int com_facebook_profile_picture_blank_square = 2131165361;
            
            // aapt resource value: 0x7f0500b2
            public const int com_facebook_send_button_icon = 2131165362;
            
            // aapt resource value: 0x7f0500b3
            public const int com_facebook_tooltip_black_background = 2131165363;
            
            // aapt resource value: 0x7f0500b4
            public const int com_facebook_tooltip_black_bottomnub = 2131165364;
            
            // aapt resource value: 0x7f0500b5
            public const int com_facebook_tooltip_black_topnub = 2131165365;
            
            // aapt resource value: 0x7f0500b6
            public const int com_facebook_tooltip_black_xout = 2131165366;
            
            // aapt resource value: 0x7f0500b7
            public const int com_facebook_tooltip_blue_background = 2131165367;
            
            // aapt resource value: 0x7f0500b8
            public const int com_facebook_tooltip_blue_bottomnub = 2131165368;
            
            // aapt resource value: 0x7f0500b9
            public const int com_facebook_tooltip_blue_topnub = 2131165369;
            
            // aapt resource value: 0x7f0500ba
            public const int com_facebook_tooltip_blue_xout = 2131165370;
            
            // aapt resource value: 0x7f0500bb
            public const int crit_1 = 2131165371;
            
            // aapt resource value: 0x7f0500bc
            public const int crit_10 = 2131165372;
            
            // aapt resource value: 0x7f0500bd
            public const int crit_11 = 2131165373;
            
            // aapt resource value: 0x7f0500be
            public const int crit_12 = 2131165374;
            
            // aapt resource value: 0x7f0500bf
            public const int crit_13 = 2131165375;
            
            // aapt resource value: 0x7f0500c0
            public const int crit_14 = 2131165376;
            
            // aapt resource value: 0x7f0500c1
            public const int crit_15 = 2131165377;
            
            // aapt resource value: 0x7f0500c2
            public const int crit_16 = 2131165378;
            
            // aapt resource value: 0x7f0500c3
            public const int crit_17 = 2131165379;
            
            // aapt resource value: 0x7f0500c4
            public const int crit_18 = 2131165380;
            
            // aapt resource value: 0x7f0500c5
            public const int crit_19 = 2131165381;
            
            // aapt resource value: 0x7f0500c6
            public const int crit_2 = 2131165382;
            
            // aapt resource value: 0x7f0500c7
            public const int crit_20 = 2131165383;
            
            // aapt resource value: 0x7f0500c8
            public const int crit_21 = 2131165384;
            
            // aapt resource value: 0x7f0500c9
            public const int crit_22 = 2131165385;
            
            // aapt resource value: 0x7f0500ca
            public const int crit_23 = 2131165386;
            
            // aapt resource value: 0x7f0500cb
            public const int crit_23_tick = 2131165387;
            
            // aapt resource value: 0x7f0500cc
            public const int crit_24 = 2131165388;
            
            // aapt resource value: 0x7f0500cd
            public const int crit_25 = 2131165389;
            
            // aapt resource value: 0x7f0500ce
            public const int crit_26 = 2131165390;
            
            // aapt resource value: 0x7f0500cf
            public const int crit_27 = 2131165391;
            
            // aapt resource value: 0x7f0500d0
            public const int crit_28 = 2131165392;
            
            // aapt resource value: 0x7f0500d1
            public const int crit_29 = 2131165393;
            
            // aapt resource value: 0x7f0500d2
            public const int crit_3 = 2131165394;
            
            // aapt resource value: 0x7f0500d3
            public const int crit_30 = 2131165395;
            
            // aapt resource value: 0x7f0500d4
            public const int crit_4 = 2131165396;
            
            // aapt resource value: 0x7f0500d5
            public const int crit_5 = 2131165397;
            
            // aapt resource value: 0x7f0500d6
            public const int crit_6 = 2131165398;
            
            // aapt resource value: 0x7f0500d7
            public const int crit_7 = 2131165399;
            
            // aapt resource value: 0x7f0500d8
            public const int crit_8 = 2131165400;
            
            // aapt resource value: 0x7f0500d9
            public const int crit_9 = 2131165401;
            
            // aapt resource value: 0x7f0500da
            public const int crit_confused = 2131165402;
            
            // aapt resource value: 0x7f0500db
            public const int crit_hare_tortoise = 2131165403;
            
            // aapt resource value: 0x7f0500dc
            public const int crit_time = 2131165404;
            
            // aapt resource value: 0x7f0701e7
            public const int CritiqueAngle90 = 2131165671;
            
            // aapt resource value: 0x7f0701e8
            public const int CritiqueAngleBackToStart = 2131165672;
            
            // aapt resource value: 0x7f0701e9
            public const int CritiqueAngleName = 2131165673;
            
            // aapt resource value: 0x7f0701ea
            public const int CritiqueCircleArcFullRotation = 2131165674;
            
            // aapt resource value: 0x7f0701eb
            public const int CritiqueCircleArcName = 2131165675;
            
            // aapt resource value: 0x7f0701ec
            public const int CritiqueConstantSpeedAngle = 2131165676;
            
            // aapt resource value: 0x7f0701ed
            public const int CritiqueDefault = 2131165677;
            
            // aapt resource value: 0x7f0701ee
            public const int CritiqueDiameterCompleteCircle = 2131165678;
            
            // aapt resource value: 0x7f0701ef
            public const int CritiqueDiameterHoldToParallel = 2131165679;
            
            // aapt resource value: 0x7f0701f0
            public const int CritiqueDiameterHoldToParallelYourself = 2131165680;
            
            // aapt resource value: 0x7f0701f1
            public const int CritiqueDiameterLikeOldPhone = 2131165681;
            
            // aapt resource value: 0x7f0701f2
            public const int CritiqueDiameterName = 2131165682;
            
            // aapt resource value: 0x7f0701f3
            public const int CritiqueFullRotationAngle = 2131165683;
            
            // aapt resource value: 0x7f0701f4
            public const int CritiqueMax4SecsAngle = 2131165684;
            
            // aapt resource value: 0x7f0701f5
            public const int CritiqueRadiusFullRotation = 2131165685;
            
            // aapt resource value: 0x7f0701f6
            public const int CritiqueRadiusName = 2131165686;
            
            // aapt resource value: 0x7f0701f7
            public const int CritiqueRadiusTransmissionSound = 2131165687;
            
            // aapt resource value: 0x7f0701f8
            public const int CritiqueTiming = 2131165688;
            
            // aapt resource value: 0x7f0701f9
            public const int CritiqueTimingName = 2131165689;
            
            // aapt resource value: 0x7f0701fa
            public const int CritiqueTookOff = 2131165690;
            
            // aapt resource value: 0x7f0701fb
            public const int CritiqueTransmissionAngleSound = 2131165691;
            
            // aapt resource value: 0x7f0701fc
            public const int CritiqueTransmissionDiameterSound = 2131165692;
            
            // aapt resource value: 0x7f0701fd
            public const int CritiqueVerticalAngleName = 2131165693;
            
            // aapt resource value: 0x7f0500dd
            public const int CS1 = 2131165405;
            
            // aapt resource value: 0x7f0500de
            public const int CS1Y = 2131165406;
            
            // aapt resource value: 0x7f0500df
            public const int CS2 = 2131165407;
            
            // aapt resource value: 0x7f0500e0
            public const int CS2Y = 2131165408;
            
            // aapt resource value: 0x7f0500e1
            public const int CS3 = 2131165409;
            
            // aapt resource value: 0x7f0500e2
            public const int CS3Y = 2131165410;
            
            // aapt resource value: 0x7f0500e3
            public const int CS4 = 2131165411;
            
            // aapt resource value: 0x7f0500e4
            public const int CS4Y = 2131165412;
            
            // aapt resource value: 0x7f0500e5
            public const int CS5 = 2131165413;
            
            // aapt resource value: 0x7f0500e6
            public const int CS5Y = 2131165414;
            
            // aapt resource value: 0x7f0500e7
            public const int CS6 = 2131165415;
            
            // aapt resource value: 0x7f0500e8
            public const int CS6Y = 2131165416;
            
            // aapt resource value: 0x7f0500e9
            public const int design_bottom_navigation_item_background = 2131165417;
            
            // aapt resource value: 0x7f0500ea
            public const int design_fab_background = 2131165418;
            
            // aapt resource value: 0x7f0500eb
            public const int design_ic_visibility = 2131165419;
            
            // aapt resource value: 0x7f0500ec
            public const int design_ic_visibility_off = 2131165420;
            
            // aapt resource value: 0x7f0500ed
            public const int design_password_eye = 2131165421;
            
            // aapt resource value: 0x7f0500ee
            public const int design_snackbar_background = 2131165422;
            
            // aapt resource value: 0x7f0500ef
            public const int dim_d = 2131165423;
            
            // aapt resource value: 0x7f0500f0
            public const int dim_l = 2131165424;
            
            // aapt resource value: 0x7f0500f1
            public const int dim_w = 2131165425;
            
            // aapt resource value: 0x7f0500f2
            public const int Export = 2131165426;
            
            // aapt resource value: 0x7f0701fe
            public const int fingers = 2131165694;
            
            // aapt resource value: 0x7f0500f3
            public const int FinishButton = 2131165427;
            
            // aapt resource value: 0x7f0500f4
            public const int FlashyGreenMan = 2131165428;
            
            // aapt resource value: 0x7f0500f5
            public const int FlashyRedMan = 2131165429;
            
            // aapt resource value: 0x7f0500f6
            public const int Free3D = 2131165430;
            
            // aapt resource value: 0x7f0701ff
            public const int GDS_AnimSR = 2131165695;
            
            // aapt resource value: 0x7f0500f7
            public const int gradient = 2131165431;
            
            // aapt resource value: 0x7f070200
            public const int gradient_iso = 2131165696;
            
            // aapt resource value: 0x7f0500f8
            public const int GRADIENT_still = 2131165432;
            
            // aapt resource value: 0x7f070201
            public const int greencheckmark = 2131165697;
            
            // aapt resource value: 0x7f0500f9
            public const int GreenMan1 = 2131165433;
            
            // aapt resource value: 0x7f0500fa
            public const int GreenMan2 = 2131165434;
            
            // aapt resource value: 0x7f070202
            public const int handle_phone = 2131165698;
            
            // aapt resource value: 0x7f0500fb
            public const int HEIGHT = 2131165435;
            
            // aapt resource value: 0x7f0500fc
            public const int height_paused = 2131165436;
            
            // aapt resource value: 0x7f0500fd
            public const int HLEVEL = 2131165437;
            
            // aapt resource value: 0x7f0500fe
            public const int HLEVEL_DIST = 2131165438;
            
            // aapt resource value: 0x7f070203
            public const int hlevel_hold = 2131165699;
            
            // aapt resource value: 0x7f070204
            public const int hlevel_iso = 2131165700;
            
            // aapt resource value: 0x7f070205
            public const int hx_hold = 2131165701;
            
            // aapt resource value: 0x7f070206
            public const int ic_computer = 2131165702;
            
            // aapt resource value: 0x7f070207
            public const int ic_gray_3dpoints = 2131165703;
            
            // aapt resource value: 0x7f070208
            public const int ic_gray_angle = 2131165704;
            
            // aapt resource value: 0x7f070209
            public const int ic_gray_area = 2131165705;
            
            // aapt resource value: 0x7f07020a
            public const int ic_gray_averagepoints = 2131165706;
            
            // aapt resource value: 0x7f07020b
            public const int ic_gray_canopy_depth = 2131165707;
            
            // aapt resource value: 0x7f07020c
            public const int ic_gray_collect_points = 2131165708;
            
            // aapt resource value: 0x7f07020d
            public const int ic_gray_corridor = 2131165709;
            
            // aapt resource value: 0x7f07020e
            public const int ic_gray_declining_angle = 2131165710;
            
            // aapt resource value: 0x7f07020f
            public const int ic_gray_distance = 2131165711;
            
            // aapt resource value: 0x7f070210
            public const int ic_gray_elevation_angle = 2131165712;
            
            // aapt resource value: 0x7f070211
            public const int ic_gray_flightpoints = 2131165713;
            
            // aapt resource value: 0x7f070212
            public const int ic_gray_gradient = 2131165714;
            
            // aapt resource value: 0x7f070213
            public const int ic_gray_height = 2131165715;
            
            // aapt resource value: 0x7f070214
            public const int ic_gray_height_at_sloped_distance = 2131165716;
            
            // aapt resource value: 0x7f070215
            public const int ic_gray_height_difference = 2131165717;
            
            // aapt resource value: 0x7f070216
            public const int ic_gray_level_plane = 2131165718;
            
            // aapt resource value: 0x7f070217
            public const int ic_gray_level_point = 2131165719;
            
            // aapt resource value: 0x7f070218
            public const int ic_gray_level_point_point = 2131165720;
            
            // aapt resource value: 0x7f070219
            public const int ic_gray_parallel_line = 2131165721;
            
            // aapt resource value: 0x7f07021a
            public const int ic_gray_path = 2131165722;
            
            // aapt resource value: 0x7f07021b
            public const int ic_gray_recline_angle = 2131165723;
            
            // aapt resource value: 0x7f07021c
            public const int ic_gray_scale = 2131165724;
            
            // aapt resource value: 0x7f07021d
            public const int ic_gray_selectpoints = 2131165725;
            
            // aapt resource value: 0x7f07021e
            public const int ic_gray_slope_parallel_line = 2131165726;
            
            // aapt resource value: 0x7f07021f
            public const int ic_gray_volume = 2131165727;
            
            // aapt resource value: 0x7f070220
            public const int ic_GreenManHoldDX = 2131165728;
            
            // aapt resource value: 0x7f070221
            public const int ic_GreenManHoldNMX = 2131165729;
            
            // aapt resource value: 0x7f070222
            public const int ic_RedManLeadLR = 2131165730;
            
            // aapt resource value: 0x7f070223
            public const int ic_RedManLeadSR = 2131165731;
            
            // aapt resource value: 0x7f050102
            public const int icon_addMW320px = 2131165442;
            
            // aapt resource value: 0x7f050103
            public const int icon_back = 2131165443;
            
            // aapt resource value: 0x7f050104
            public const int icon_CloseButton = 2131165444;
            
            // aapt resource value: 0x7f050105
            public const int icon_email320px = 2131165445;
            
            // aapt resource value: 0x7f050106
            public const int icon_HandButton = 2131165446;
            
            // aapt resource value: 0x7f050107
            public const int icon_helpQm320px = 2131165447;
            
            // aapt resource value: 0x7f050108
            public const int icon_info320px = 2131165448;
            
            // aapt resource value: 0x7f050109
            public const int icon_infoMW320px = 2131165449;
            
            // aapt resource value: 0x7f05010a
            public const int icon_Marker = 2131165450;
            
            // aapt resource value: 0x7f05010c
            public const int icon_BravodexTick = 2131165452;
            
            // aapt resource value: 0x7f05010b
            public const int icon_Bravodex_arrow = 2131165451;
            
            // aapt resource value: 0x7f05010d
            public const int icon_Pause320 = 2131165453;
            
            // aapt resource value: 0x7f05010e
            public const int icon_Print = 2131165454;
            
            // aapt resource value: 0x7f05010f
            public const int icon_RedCrossIndicator = 2131165455;
            
            // aapt resource value: 0x7f050110
            public const int icon_replay320 = 2131165456;
            
            // aapt resource value: 0x7f050111
            public const int icon_SaveButton = 2131165457;
            
            // aapt resource value: 0x7f050112
            public const int icon_Settings320px = 2131165458;
            
            // aapt resource value: 0x7f050113
            public const int icon_WarnButton = 2131165459;
            
            // aapt resource value: 0x7f0500ff
            public const int ic_mtrl_chip_checked_black = 2131165439;
            
            // aapt resource value: 0x7f050100
            public const int ic_mtrl_chip_checked_circle = 2131165440;
            
            // aapt resource value: 0x7f050101
            public const int ic_mtrl_chip_close_circle = 2131165441;
            
            // aapt resource value: 0x7f070224
            public const int iconAerialPhotography50 = 2131165732;
            
            // aapt resource value: 0x7f070225
            public const int iconAngle50 = 2131165733;
            
            // aapt resource value: 0x7f070226
            public const int iconCaliper50 = 2131165734;
            
            // aapt resource value: 0x7f070227
            public const int iconCrossSection50 = 2131165735;
            
            // aapt resource value: 0x7f070228
            public const int iconDataExchange50 = 2131165736;
            
            // aapt resource value: 0x7f070229
            public const int iconDigitalLevel50 = 2131165737;
            
            // aapt resource value: 0x7f07022a
            public const int iconFeedback50 = 2131165738;
            
            // aapt resource value: 0x7f07022b
            public const int iconGradientDegrees50 = 2131165739;
            
            // aapt resource value: 0x7f07022c
            public const int iconGradientDegreesPM50 = 2131165740;
            
            // aapt resource value: 0x7f07022d
            public const int iconHeight50 = 2131165741;
            
            // aapt resource value: 0x7f07022e
            public const int iconIrregularArea50 = 2131165742;
            
            // aapt resource value: 0x7f07022f
            public const int iconLaserLevel50 = 2131165743;
            
            // aapt resource value: 0x7f070230
            public const int iconLevel50 = 2131165744;
            
            // aapt resource value: 0x7f070231
            public const int iconLineMeasure50 = 2131165745;
            
            // aapt resource value: 0x7f070232
            public const int iconMap50 = 2131165746;
            
            // aapt resource value: 0x7f070233
            public const int iconOpenAngle50 = 2131165747;
            
            // aapt resource value: 0x7f070234
            public const int iconPond50 = 2131165748;
            
            // aapt resource value: 0x7f070235
            public const int iconProtractor350 = 2131165749;
            
            // aapt resource value: 0x7f070236
            public const int iconProtractor50 = 2131165750;
            
            // aapt resource value: 0x7f070237
            public const int iconRuler50 = 2131165751;
            
            // aapt resource value: 0x7f070238
            public const int iconRulerTape50 = 2131165752;
            
            // aapt resource value: 0x7f070239
            public const int iconSquare50 = 2131165753;
            
            // aapt resource value: 0x7f07023a
            public const int iconSurfaceArea50 = 2131165754;
            
            // aapt resource value: 0x7f07023b
            public const int iconThreadGuage50 = 2131165755;
            
            // aapt resource value: 0x7f07023c
            public const int iconWheel50 = 2131165756;
            
            // aapt resource value: 0x7f050115
            public const int im_3D_draw_icon = 2131165461;
            
            // aapt resource value: 0x7f050116
            public const int im_angle_line = 2131165462;
            
            // aapt resource value: 0x7f050117
            public const int im_angle_surf = 2131165463;
            
            // aapt resource value: 0x7f050118
            public const int im_arc = 2131165464;
            
            // aapt resource value: 0x7f050119
            public const int im_area = 2131165465;
            
            // aapt resource value: 0x7f05011a
            public const int im_area2d = 2131165466;
            
            // aapt resource value: 0x7f05011b
            public const int im_box3d = 2131165467;
            
            // aapt resource value: 0x7f05011c
            public const int im_circle = 2131165468;
            
            // aapt resource value: 0x7f05011d
            public const int im_curve = 2131165469;
            
            // aapt resource value: 0x7f05011e
            public const int im_cyl3d = 2131165470;
            
            // aapt resource value: 0x7f05011f
            public const int im_digitallevel = 2131165471;
            
            // aapt resource value: 0x7f050121
            public const int im_gradient = 2131165473;
            
            // aapt resource value: 0x7f050120
            public const int im_grad_dist = 2131165472;
            
            // aapt resource value: 0x7f050122
            public const int im_height = 2131165474;
            
            // aapt resource value: 0x7f050123
            public const int im_hlevel = 2131165475;
            
            // aapt resource value: 0x7f050124
            public const int im_incline = 2131165476;
            
            // aapt resource value: 0x7f050125
            public const int im_irrcurve = 2131165477;
            
            // aapt resource value: 0x7f050126
            public const int im_irrshape = 2131165478;
            
            // aapt resource value: 0x7f050127
            public const int im_layout = 2131165479;
            
            // aapt resource value: 0x7f050128
            public const int im_length = 2131165480;
            
            // aapt resource value: 0x7f050129
            public const int im_level = 2131165481;
            
            // aapt resource value: 0x7f05012a
            public const int im_pipe = 2131165482;
            
            // aapt resource value: 0x7f05012b
            public const int im_plumb = 2131165483;
            
            // aapt resource value: 0x7f05012c
            public const int im_points = 2131165484;
            
            // aapt resource value: 0x7f05012d
            public const int im_polygon = 2131165485;
            
            // aapt resource value: 0x7f05012e
            public const int im_riserun = 2131165486;
            
            // aapt resource value: 0x7f05012f
            public const int im_space = 2131165487;
            
            // aapt resource value: 0x7f050130
            public const int im_thick = 2131165488;
            
            // aapt resource value: 0x7f050131
            public const int im_traj3d = 2131165489;
            
            // aapt resource value: 0x7f050132
            public const int im_vlevel = 2131165490;
            
            // aapt resource value: 0x7f07023d
            public const int images0000 = 2131165757;
            
            // aapt resource value: 0x7f07023e
            public const int imgAerialPhotography00 = 2131165758;
            
            // aapt resource value: 0x7f07023f
            public const int imgAngle00 = 2131165759;
            
            // aapt resource value: 0x7f070240
            public const int imgCaliper00 = 2131165760;
            
            // aapt resource value: 0x7f070241
            public const int imgCaliper01 = 2131165761;
            
            // aapt resource value: 0x7f070242
            public const int imgCaliper02 = 2131165762;
            
            // aapt resource value: 0x7f070243
            public const int imgCrossSection00 = 2131165763;
            
            // aapt resource value: 0x7f070244
            public const int imgDataExchange00 = 2131165764;
            
            // aapt resource value: 0x7f070245
            public const int imgDigitalLevel00 = 2131165765;
            
            // aapt resource value: 0x7f070246
            public const int imgFeedback00 = 2131165766;
            
            // aapt resource value: 0x7f070247
            public const int imgGradDeg00 = 2131165767;
            
            // aapt resource value: 0x7f070248
            public const int imgGradDegM00 = 2131165768;
            
            // aapt resource value: 0x7f070249
            public const int imgHeight00 = 2131165769;
            
            // aapt resource value: 0x7f07024a
            public const int imgIrregularArea00 = 2131165770;
            
            // aapt resource value: 0x7f07024b
            public const int imgLaser00 = 2131165771;
            
            // aapt resource value: 0x7f07024c
            public const int imgLaser01 = 2131165772;
            
            // aapt resource value: 0x7f07024d
            public const int imgLaser02 = 2131165773;
            
            // aapt resource value: 0x7f07024e
            public const int imgLevel00 = 2131165774;
            
            // aapt resource value: 0x7f07024f
            public const int imgLineMeasure00 = 2131165775;
            
            // aapt resource value: 0x7f070250
            public const int imgMapMeasure00 = 2131165776;
            
            // aapt resource value: 0x7f070251
            public const int imgOpenAngle00 = 2131165777;
            
            // aapt resource value: 0x7f070252
            public const int imgOpenAngle300 = 2131165778;
            
            // aapt resource value: 0x7f070253
            public const int imgPondVolume00 = 2131165779;
            
            // aapt resource value: 0x7f070254
            public const int imgProtractor00 = 2131165780;
            
            // aapt resource value: 0x7f070255
            public const int imgRuler00 = 2131165781;
            
            // aapt resource value: 0x7f070256
            public const int imgRuler01 = 2131165782;
            
            // aapt resource value: 0x7f070257
            public const int imgRuler02 = 2131165783;
            
            // aapt resource value: 0x7f070258
            public const int imgRulerA00 = 2131165784;
            
            // aapt resource value: 0x7f070259
            public const int imgRulerA01 = 2131165785;
            
            // aapt resource value: 0x7f07025a
            public const int imgRulerA02 = 2131165786;
            
            // aapt resource value: 0x7f07025b
            public const int imgRulerTape00 = 2131165787;
            
            // aapt resource value: 0x7f07025c
            public const int imgRulerTape01 = 2131165788;
            
            // aapt resource value: 0x7f07025d
            public const int imgRulerTape02 = 2131165789;
            
            // aapt resource value: 0x7f07025e
            public const int imgRulerTapeA00 = 2131165790;
            
            // aapt resource value: 0x7f07025f
            public const int imgRulerTapeA01 = 2131165791;
            
            // aapt resource value: 0x7f070260
            public const int imgRulerTapeA02 = 2131165792;
            
            // aapt resource value: 0x7f070261
            public const int imgSquare00 = 2131165793;
            
            // aapt resource value: 0x7f070262
            public const int imgSquare01 = 2131165794;
            
            // aapt resource value: 0x7f070263
            public const int imgSurfaceArea00 = 2131165795;
            
            // aapt resource value: 0x7f070264
            public const int imgThreadGauge00 = 2131165796;
            
            // aapt resource value: 0x7f070265
            public const int imgWheel00 = 2131165797;
            
            // aapt resource value: 0x7f050133
            public const int inAppAdvert = 2131165491;
            
            // aapt resource value: 0x7f070266
            public const int incline_iso = 2131165798;
            
            // aapt resource value: 0x7f050134
            public const int incline_paused = 2131165492;
            
            // aapt resource value: 0x7f050135
            public const int large_space_paused = 2131165493;
            
            // aapt resource value: 0x7f050136
            public const int logo = 2131165494;
            
            // aapt resource value: 0x7f050137
            public const int Marker = 2131165495;
            
            // aapt resource value: 0x7f050138
            public const int Menu = 2131165496;
            
            // aapt resource value: 0x7f050139
            public const int messenger_bubble_large_blue = 2131165497;
            
            // aapt resource value: 0x7f05013a
            public const int messenger_bubble_large_white = 2131165498;
            
            // aapt resource value: 0x7f05013b
            public const int messenger_bubble_small_blue = 2131165499;
            
            // aapt resource value: 0x7f05013c
            public const int messenger_bubble_small_white = 2131165500;
            
            // aapt resource value: 0x7f05013d
            public const int messenger_button_blue_bg_round = 2131165501;
            
            // aapt resource value: 0x7f05013e
            public const int messenger_button_blue_bg_selector = 2131165502;
            
            // aapt resource value: 0x7f05013f
            public const int messenger_button_send_round_shadow = 2131165503;
            
            // aapt resource value: 0x7f050140
            public const int messenger_button_white_bg_round = 2131165504;
            
            // aapt resource value: 0x7f050141
            public const int messenger_button_white_bg_selector = 2131165505;
            
            // aapt resource value: 0x7f050142
            public const int Bravodex1024 = 2131165506;
            
            // aapt resource value: 0x7f050143
            public const int Bravodex512 = 2131165507;
            
            // aapt resource value: 0x7f050144
            public const int Bravodex_White_BG = 2131165508;
            
            // aapt resource value: 0x7f050145
            public const int Bravodex_White_BG_Transparent = 2131165509;
            
            // aapt resource value: 0x7f050146
            public const int Bravodex_White_BG_Transparent_lessBezel = 2131165510;
            
            // aapt resource value: 0x7f050147
            public const int BravodexDoubleTap = 2131165511;
            
            // aapt resource value: 0x7f050148
            public const int BravodexONE = 2131165512;
            
            // aapt resource value: 0x7f050149
            public const int BravodexONE_Blue = 2131165513;
            
            // aapt resource value: 0x7f05014a
            public const int BravodexONE_off = 2131165514;
            
            // aapt resource value: 0x7f05014b
            public const int BravodexONE_Tap = 2131165515;
            
            // aapt resource value: 0x7f05014c
            public const int BravodexRect = 2131165516;
            
            // aapt resource value: 0x7f05014d
            public const int mtrl_snackbar_background = 2131165517;
            
            // aapt resource value: 0x7f05014e
            public const int mtrl_tabs_default_indicator = 2131165518;
            
            // aapt resource value: 0x7f05014f
            public const int navigation_empty_icon = 2131165519;
            
            // aapt resource value: 0x7f050150
            public const int notification_action_background = 2131165520;
            
            // aapt resource value: 0x7f050151
            public const int notification_bg = 2131165521;
            
            // aapt resource value: 0x7f050152
            public const int notification_bg_low = 2131165522;
            
            // aapt resource value: 0x7f050153
            public const int notification_bg_low_normal = 2131165523;
            
            // aapt resource value: 0x7f050154
            public const int notification_bg_low_pressed = 2131165524;
            
            // aapt resource value: 0x7f050155
            public const int notification_bg_normal = 2131165525;
            
            // aapt resource value: 0x7f050156
            public const int notification_bg_normal_pressed = 2131165526;
            
            // aapt resource value: 0x7f050157
            public const int notification_icon_background = 2131165527;
            
            // aapt resource value: 0x7f050158
            public const int notification_template_icon_bg = 2131165528;
            
            // aapt resource value: 0x7f050159
            public const int notification_template_icon_low_bg = 2131165529;
            
            // aapt resource value: 0x7f05015a
            public const int notification_tile_bg = 2131165530;
            
            // aapt resource value: 0x7f05015b
            public const int notify_panel_notification_icon_bg = 2131165531;
            
            // aapt resource value: 0x7f05015c
            public const int OBJECT_E2E = 2131165532;
            
            // aapt resource value: 0x7f05015d
            public const int OBJECT_P2P = 2131165533;
            
            // aapt resource value: 0x7f05015e
            public const int object_paused = 2131165534;
            
            // aapt resource value: 0x7f05015f
            public const int Open = 2131165535;
            
            // aapt resource value: 0x7f070267
            public const int pg_3dpolyline_r2 = 2131165799;
            
            // aapt resource value: 0x7f070268
            public const int pg_angle_add_point_1_r5 = 2131165800;
            
            // aapt resource value: 0x7f070269
            public const int pg_angle_add_point_2_r5 = 2131165801;
            
            // aapt resource value: 0x7f07026a
            public const int pg_angle_add_point_3_r5 = 2131165802;
            
            // aapt resource value: 0x7f07026b
            public const int pg_angle_add_point_4_r5 = 2131165803;
            
            // aapt resource value: 0x7f07026c
            public const int pg_angle_add_point_5_r5 = 2131165804;
            
            // aapt resource value: 0x7f07026d
            public const int pg_angle_add_point_6_r5 = 2131165805;
            
            // aapt resource value: 0x7f07026e
            public const int pg_averagepoints_r5 = 2131165806;
            
            // aapt resource value: 0x7f07026f
            public const int pg_canopydepth_add_point_1_r5 = 2131165807;
            
            // aapt resource value: 0x7f070270
            public const int pg_collect_points_area_r5 = 2131165808;
            
            // aapt resource value: 0x7f070271
            public const int pg_collect_points_line_2_r5 = 2131165809;
            
            // aapt resource value: 0x7f070272
            public const int pg_collect_points_line_3_r5 = 2131165810;
            
            // aapt resource value: 0x7f070273
            public const int pg_collect_points_line_r5 = 2131165811;
            
            // aapt resource value: 0x7f070274
            public const int pg_collect_points_r5 = 2131165812;
            
            // aapt resource value: 0x7f070275
            public const int pg_collect_points_volume_2_r5 = 2131165813;
            
            // aapt resource value: 0x7f070276
            public const int pg_collect_points_volume_r5 = 2131165814;
            
            // aapt resource value: 0x7f070277
            public const int pg_corrridor_r5 = 2131165815;
            
            // aapt resource value: 0x7f070278
            public const int pg_decliningangle_add_point_1_r5 = 2131165816;
            
            // aapt resource value: 0x7f070279
            public const int pg_distance_add_point_1_r5 = 2131165817;
            
            // aapt resource value: 0x7f07027a
            public const int pg_distance_add_point_2_r5 = 2131165818;
            
            // aapt resource value: 0x7f07027b
            public const int pg_distance_add_point_3_r5 = 2131165819;
            
            // aapt resource value: 0x7f07027c
            public const int pg_distance_add_point_4_r5 = 2131165820;
            
            // aapt resource value: 0x7f07027d
            public const int pg_distance_add_point_5_r5 = 2131165821;
            
            // aapt resource value: 0x7f07027e
            public const int pg_distance_add_point_6_r5 = 2131165822;
            
            // aapt resource value: 0x7f07027f
            public const int pg_dpointarea_3dpoints_r5 = 2131165823;
            
            // aapt resource value: 0x7f070280
            public const int pg_elevationangle_add_point_1_r5 = 2131165824;
            
            // aapt resource value: 0x7f070281
            public const int pg_gradient_add_point_1_r5 = 2131165825;
            
            // aapt resource value: 0x7f070282
            public const int pg_height_set_point_1_r5 = 2131165826;
            
            // aapt resource value: 0x7f070283
            public const int pg_height_set_point_2_r5 = 2131165827;
            
            // aapt resource value: 0x7f070284
            public const int pg_height_set_point_3_r5 = 2131165828;
            
            // aapt resource value: 0x7f070285
            public const int pg_heightatslopeddistance_1_r5 = 2131165829;
            
            // aapt resource value: 0x7f070286
            public const int pg_hornheightdifference_1_r5 = 2131165830;
            
            // aapt resource value: 0x7f070287
            public const int pg_levelplane_1_r5 = 2131165831;
            
            // aapt resource value: 0x7f070288
            public const int pg_levelpoint_1_r5 = 2131165832;
            
            // aapt resource value: 0x7f070289
            public const int pg_levelpointpoint_add_point_1_r5 = 2131165833;
            
            // aapt resource value: 0x7f07028a
            public const int pg_parallelline_add_point_1_r5 = 2131165834;
            
            // aapt resource value: 0x7f07028b
            public const int pg_reclineangle_add_point_1_r5 = 2131165835;
            
            // aapt resource value: 0x7f07028c
            public const int pg_scalebyobject_add_point_1_r5 = 2131165836;
            
            // aapt resource value: 0x7f07028d
            public const int pg_selectpoints_1_r5 = 2131165837;
            
            // aapt resource value: 0x7f07028e
            public const int pg_slopeparallelline_1_r5 = 2131165838;
            
            // aapt resource value: 0x7f050160
            public const int Phone = 2131165536;
            
            // aapt resource value: 0x7f07028f
            public const int phone1 = 2131165839;
            
            // aapt resource value: 0x7f050161
            public const int PIPERUN = 2131165537;
            
            // aapt resource value: 0x7f070290
            public const int piperun_hold = 2131165840;
            
            // aapt resource value: 0x7f050162
            public const int PlanView = 2131165538;
            
            // aapt resource value: 0x7f050163
            public const int Play = 2131165539;
            
            // aapt resource value: 0x7f070291
            public const int plumb_phone = 2131165841;
            
            // aapt resource value: 0x7f070292
            public const int pt_total = 2131165842;
            
            // aapt resource value: 0x7f070293
            public const int ramp_phone = 2131165843;
            
            // aapt resource value: 0x7f050164
            public const int RedMan1 = 2131165540;
            
            // aapt resource value: 0x7f050165
            public const int RedMan2 = 2131165541;
            
            // aapt resource value: 0x7f070294
            public const int redx = 2131165844;
            
            // aapt resource value: 0x7f050166
            public const int RGMBack = 2131165542;
            
            // aapt resource value: 0x7f050167
            public const int RoundButton = 2131165543;
            
            // aapt resource value: 0x7f050168
            public const int rounded = 2131165544;
            
            // aapt resource value: 0x7f050169
            public const int rounded2 = 2131165545;
            
            // aapt resource value: 0x7f05016a
            public const int RoundedBorder = 2131165546;
            
            // aapt resource value: 0x7f05016b
            public const int RoundedBorder10 = 2131165547;
            
            // aapt resource value: 0x7f05016c
            public const int RoundedBorderBack = 2131165548;
            
            // aapt resource value: 0x7f05016d
            public const int roundedcell = 2131165549;
            
            // aapt resource value: 0x7f05016e
            public const int Saved = 2131165550;
            
            // aapt resource value: 0x7f05016f
            public const int SaveNew = 2131165551;
            
            // aapt resource value: 0x7f050170
            public const int ScrollBarColour = 2131165552;
            
            // aapt resource value: 0x7f050171
            public const int settingsWH = 2131165553;
            
            // aapt resource value: 0x7f050172
            public const int Share = 2131165554;
            
            // aapt resource value: 0x7f070295
            public const int sidefive = 2131165845;
            
            // aapt resource value: 0x7f070296
            public const int sidefour = 2131165846;
            
            // aapt resource value: 0x7f070297
            public const int sideone = 2131165847;
            
            // aapt resource value: 0x7f070298
            public const int sidesix = 2131165848;
            
            // aapt resource value: 0x7f070299
            public const int sidethree = 2131165849;
            
            // aapt resource value: 0x7f07029a
            public const int sidetwo = 2131165850;
            
            // aapt resource value: 0x7f050173
            public const int Signal_0 = 2131165555;
            
            // aapt resource value: 0x7f050174
            public const int Signal_1 = 2131165556;
            
            // aapt resource value: 0x7f050175
            public const int Signal_2 = 2131165557;
            
            // aapt resource value: 0x7f050176
            public const int Signal_3 = 2131165558;
            
            // aapt resource value: 0x7f050177
            public const int Signal_4 = 2131165559;
            
            // aapt resource value: 0x7f050178
            public const int SingleAngleBetween2LinesonaSurface = 2131165560;
            
            // aapt resource value: 0x7f050179
            public const int SingleAngleBetween2Surfaces = 2131165561;
            
            // aapt resource value: 0x7f05017a
            public const int SingleDistanceLandscape = 2131165562;
            
            // aapt resource value: 0x7f05017b
            public const int SingleDistancePortrait = 2131165563;
            
            // aapt resource value: 0x7f05017c
            public const int SingleHeightDifferencebetween2Surfaces = 2131165564;
            
            // aapt resource value: 0x7f05017d
            public const int SingleMultistepDistanceLandscape = 2131165565;
            
            // aapt resource value: 0x7f05017e
            public const int SingleMultistepDistancePortrait = 2131165566;
            
            // aapt resource value: 0x7f05017f
            public const int SPACE = 2131165567;
            
            // aapt resource value: 0x7f07029b
            public const int space_hold = 2131165851;
            
            // aapt resource value: 0x7f050180
            public const int splash_screen = 2131165568;
            
            // aapt resource value: 0x7f050181
            public const int StartButton = 2131165569;
            
            // aapt resource value: 0x7f050182
            public const int StartButtonDark = 2131165570;
            
            // aapt resource value: 0x7f050183
            public const int StartButtonLessLight = 2131165571;
            
            // aapt resource value: 0x7f050184
            public const int THICKNESS = 2131165572;
            
            // aapt resource value: 0x7f07029c
            public const int thickness_iso = 2131165852;
            
            // aapt resource value: 0x7f050185
            public const int TimerBarClip = 2131165573;
            
            // aapt resource value: 0x7f050186
            public const int TimerBarEmpty = 2131165574;
            
            // aapt resource value: 0x7f050187
            public const int TimerBarFilled = 2131165575;
            
            // aapt resource value: 0x7f050188
            public const int tmif_3D_draw_pictogram = 2131165576;
            
            // aapt resource value: 0x7f050189
            public const int tmif_angle_1t = 2131165577;
            
            // aapt resource value: 0x7f05018a
            public const int tmif_angle_2t = 2131165578;
            
            // aapt resource value: 0x7f05018b
            public const int tmif_arc_1t = 2131165579;
            
            // aapt resource value: 0x7f05018c
            public const int tmif_area2d_1t = 2131165580;
            
            // aapt resource value: 0x7f05018d
            public const int tmif_circle_1t = 2131165581;
            
            // aapt resource value: 0x7f05018e
            public const int tmif_digitallevel_1t = 2131165582;
            
            // aapt resource value: 0x7f050191
            public const int tmif_gradient_1t = 2131165585;
            
            // aapt resource value: 0x7f05018f
            public const int tmif_grad_1t = 2131165583;
            
            // aapt resource value: 0x7f050190
            public const int tmif_grad_dist_1t = 2131165584;
            
            // aapt resource value: 0x7f050192
            public const int tmif_height_1t = 2131165586;
            
            // aapt resource value: 0x7f050193
            public const int tmif_height_2t = 2131165587;
            
            // aapt resource value: 0x7f050194
            public const int tmif_height_3t = 2131165588;
            
            // aapt resource value: 0x7f050195
            public const int tmif_hlevel_1t = 2131165589;
            
            // aapt resource value: 0x7f050196
            public const int tmif_hlevel_d_1t = 2131165590;
            
            // aapt resource value: 0x7f050197
            public const int tmif_incline_1t = 2131165591;
            
            // aapt resource value: 0x7f050198
            public const int tmif_incline_2t = 2131165592;
            
            // aapt resource value: 0x7f050199
            public const int tmif_incline_3t = 2131165593;
            
            // aapt resource value: 0x7f05019a
            public const int tmif_irrcurve_1t = 2131165594;
            
            // aapt resource value: 0x7f05019b
            public const int tmif_irrshape_1t = 2131165595;
            
            // aapt resource value: 0x7f05019c
            public const int tmif_largeobject_1t = 2131165596;
            
            // aapt resource value: 0x7f05019d
            public const int tmif_largeobject_2t = 2131165597;
            
            // aapt resource value: 0x7f05019e
            public const int tmif_largeobject_3t = 2131165598;
            
            // aapt resource value: 0x7f05019f
            public const int tmif_largespace_1t = 2131165599;
            
            // aapt resource value: 0x7f0501a0
            public const int tmif_largespace_2t = 2131165600;
            
            // aapt resource value: 0x7f0501a1
            public const int tmif_largespace_3t = 2131165601;
            
            // aapt resource value: 0x7f0501a2
            public const int tmif_layout_1t = 2131165602;
            
            // aapt resource value: 0x7f0501a3
            public const int tmif_piperun_1t = 2131165603;
            
            // aapt resource value: 0x7f0501a4
            public const int tmif_points_1t = 2131165604;
            
            // aapt resource value: 0x7f0501a5
            public const int tmif_polygon_1t = 2131165605;
            
            // aapt resource value: 0x7f0501a6
            public const int tmif_riserun_1t = 2131165606;
            
            // aapt resource value: 0x7f0501a7
            public const int tmif_smallobject_1t = 2131165607;
            
            // aapt resource value: 0x7f0501a8
            public const int tmif_smallobject_2t = 2131165608;
            
            // aapt resource value: 0x7f0501a9
            public const int tmif_smallobject_3t = 2131165609;
            
            // aapt resource value: 0x7f0501aa
            public const int tmif_smallspace_1t = 2131165610;
            
            // aapt resource value: 0x7f0501ab
            public const int tmif_smallspace_2t = 2131165611;
            
            // aapt resource value: 0x7f0501ac
            public const int tmif_smallspace_3t = 2131165612;
            
            // aapt resource value: 0x7f0501ad
            public const int tmif_traj3D_1t = 2131165613;
            
            // aapt resource value: 0x7f0501ae
            public const int tmif_vlevel_1t = 2131165614;
            
            // aapt resource value: 0x7f0501af
            public const int tmif_vlevel_d_1t = 2131165615;
            
            // aapt resource value: 0x7f0501b0
            public const int tmif_volume3d_1t = 2131165616;
            
            // aapt resource value: 0x7f0501b1
            public const int tmif_wall_thickness_1t = 2131165617;
            
            // aapt resource value: 0x7f0501b2
            public const int tooltip_frame_dark = 2131165618;
            
            // aapt resource value: 0x7f0501b3
            public const int tooltip_frame_light = 2131165619;
            
            // aapt resource value: 0x7f07029d
            public const int top_back = 2131165853;
            
            // aapt resource value: 0x7f07029e
            public const int top_cancel = 2131165854;
            
            // aapt resource value: 0x7f07029f
            public const int top_help = 2131165855;
            
            // aapt resource value: 0x7f0702a0
            public const int top_profile = 2131165856;
            
            // aapt resource value: 0x7f0501b4
            public const int TouchIcon = 2131165620;
            
            // aapt resource value: 0x7f0501b5
            public const int Trash = 2131165621;
            
            // aapt resource value: 0x7f0702a1
            public const int ts_four_lines = 2131165857;
            
            // aapt resource value: 0x7f0702a2
            public const int ts_one_line = 2131165858;
            
            // aapt resource value: 0x7f0702a3
            public const int ts_part_mobilephone = 2131165859;
            
            // aapt resource value: 0x7f0702a4
            public const int ts_part_mobilephone_warning = 2131165860;
            
            // aapt resource value: 0x7f0702a5
            public const int ts_three_lines = 2131165861;
            
            // aapt resource value: 0x7f0702a6
            public const int ts_two_lines = 2131165862;
            
            // aapt resource value: 0x7f0702a7
            public const int ts_zero_lines = 2131165863;
            
            // aapt resource value: 0x7f0501b6
            public const int Tut_Cal = 2131165622;
            
            // aapt resource value: 0x7f0501b7
            public const int Tut_M_Angle_Lines = 2131165623;
            
            // aapt resource value: 0x7f0501b8
            public const int Tut_M_Angle_Surf = 2131165624;
            
            // aapt resource value: 0x7f0501b9
            public const int Tut_M_Area2D = 2131165625;
            
            // aapt resource value: 0x7f0501ba
            public const int Tut_M_Circle_1 = 2131165626;
            
            // aapt resource value: 0x7f0501bb
            public const int Tut_M_Circle_2 = 2131165627;
            
            // aapt resource value: 0x7f0501bc
            public const int Tut_M_Grad = 2131165628;
            
            // aapt resource value: 0x7f0501bd
            public const int Tut_M_Grad_Pause = 2131165629;
            
            // aapt resource value: 0x7f0501be
            public const int Tut_M_Height = 2131165630;
            
            // aapt resource value: 0x7f0501bf
            public const int Tut_M_HLevel = 2131165631;
            
            // aapt resource value: 0x7f0501c0
            public const int Tut_M_HLevel_Dist = 2131165632;
            
            // aapt resource value: 0x7f0501c1
            public const int Tut_M_Object_Pause = 2131165633;
            
            // aapt resource value: 0x7f0501c2
            public const int Tut_M_ObjectE2E = 2131165634;
            
            // aapt resource value: 0x7f0501c3
            public const int Tut_M_ObjectE2E_Pause = 2131165635;
            
            // aapt resource value: 0x7f0501c4
            public const int Tut_M_ObjectE2E_ShowSettings = 2131165636;
            
            // aapt resource value: 0x7f0501c5
            public const int Tut_M_ObjectP2P_ShowSettings = 2131165637;
            
            // aapt resource value: 0x7f0501c6
            public const int Tut_M_Pause = 2131165638;
            
            // aapt resource value: 0x7f0501c7
            public const int Tut_M_Piperun = 2131165639;
            
            // aapt resource value: 0x7f0501c8
            public const int Tut_M_Space = 2131165640;
            
            // aapt resource value: 0x7f0501c9
            public const int Tut_M_Space_Pause = 2131165641;
            
            // aapt resource value: 0x7f0501ca
            public const int Tut_M_Thick = 2131165642;
            
            // aapt resource value: 0x7f0501cb
            public const int Tut_M_VLevel = 2131165643;
            
            // aapt resource value: 0x7f0501cc
            public const int Tut_M_Volume3D = 2131165644;
            
            // aapt resource value: 0x7f0501cd
            public const int Tut_M_WakeUp = 2131165645;
            
            // aapt resource value: 0x7f0702a8
            public const int vid_calibration = 2131165864;
            
            // aapt resource value: 0x7f0702a9
            public const int vid_move_angle_phone = 2131165865;
            
            // aapt resource value: 0x7f0702aa
            public const int vid_move_angle_small_info = 2131165866;
            
            // aapt resource value: 0x7f0702ab
            public const int vid_move_area2d_small_info = 2131165867;
            
            // aapt resource value: 0x7f0702ac
            public const int vid_move_gradient_large_info = 2131165868;
            
            // aapt resource value: 0x7f0702ad
            public const int vid_move_gradient_small_info = 2131165869;
            
            // aapt resource value: 0x7f0702ae
            public const int vid_move_height_large_info = 2131165870;
            
            // aapt resource value: 0x7f0702af
            public const int vid_move_height_phone = 2131165871;
            
            // aapt resource value: 0x7f0702b0
            public const int vid_move_height_small_info = 2131165872;
            
            // aapt resource value: 0x7f0702b1
            public const int vid_move_hlevel_dist_small_info = 2131165873;
            
            // aapt resource value: 0x7f0702b2
            public const int vid_move_hlevel_small_info = 2131165874;
            
            // aapt resource value: 0x7f0702b3
            public const int vid_move_incline_phone = 2131165875;
            
            // aapt resource value: 0x7f0702b4
            public const int vid_move_incline_small_info = 2131165876;
            
            // aapt resource value: 0x7f0702b5
            public const int vid_move_obj_large_info = 2131165877;
            
            // aapt resource value: 0x7f0702b6
            public const int vid_move_obj_large_phone = 2131165878;
            
            // aapt resource value: 0x7f0702b7
            public const int vid_move_obj_small_force = 2131165879;
            
            // aapt resource value: 0x7f0702b8
            public const int vid_move_obj_small_force_hx = 2131165880;
            
            // aapt resource value: 0x7f0702b9
            public const int vid_move_obj_small_phone = 2131165881;
            
            // aapt resource value: 0x7f0702ba
            public const int vid_move_piperun_small_info = 2131165882;
            
            // aapt resource value: 0x7f0702bb
            public const int vid_move_space_large_info = 2131165883;
            
            // aapt resource value: 0x7f0702bc
            public const int vid_move_space_large_phone = 2131165884;
            
            // aapt resource value: 0x7f0702bd
            public const int vid_move_space_small_info = 2131165885;
            
            // aapt resource value: 0x7f0702be
            public const int vid_move_space_small_phone = 2131165886;
            
            // aapt resource value: 0x7f0702bf
            public const int vid_move_thickness_small_info = 2131165887;
            
            // aapt resource value: 0x7f0702c0
            public const int vid_move_vlevel_small_info = 2131165888;
            
            // aapt resource value: 0x7f0702c1
            public const int vid_move_volume3d_small = 2131165889;
            
            // aapt resource value: 0x7f0702c2
            public const int vid_wakeup_info = 2131165890;
            
            // aapt resource value: 0x7f0501ce
            public const int VLEVEL = 2131165646;
            
            // aapt resource value: 0x7f0501cf
            public const int VLEVEL_DIST = 2131165647;
            
            // aapt resource value: 0x7f0702c3
            public const int vlevel_hold = 2131165891;
            
            // aapt resource value: 0x7f0702c4
            public const int vlevel_iso = 2131165892;
            
            // aapt resource value: 0x7f0501d0
            public const int VOLUME3D = 2131165648;
            
            // aapt resource value: 0x7f0702c5
            public const int volume3d_hold = 2131165893;
            
            // aapt resource value: 0x7f0501d1
            public const int WebFadeToBlack = 2131165649;
            
            // aapt resource value: 0x7f050114
            public const int IconBravodex = 2131165460;
            
            /// <summary>
            /// The static constructor asks the Xamarin runtime to bring resource id fields in line
            /// with the ids of the running package. It runs only once, the first time the type is
            /// initialised. Reading a const member never starts it, because the compiler puts the
            /// number straight into the calling code. A caller that only reads these constants
            /// therefore gets the values written here, whatever this call does.
            /// </summary>
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// The constructor is private, so no code outside this class can create an instance.
            /// The type acts only as a container for its static constants.
            /// </summary>
            private Drawable() {
            }
        }
    }
}
#pragma warning restore 1591
