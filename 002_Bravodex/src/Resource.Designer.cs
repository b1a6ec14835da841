#pragma warning disable 1591

namespace Bravodex
{
	
	public partial class Resource
	{
		
		public partial class Id
		{
			
			public const int action0 = 2131230726;
			
			public const int actions = 2131230744;
			
			public const int action_bar = 2131230727;
			
			public const int action_bar_activity_content = 2131230728;
			
			public const int action_bar_container = 2131230729;
			
			public const int action_bar_root = 2131230730;
			
			public const int action_bar_spinner = 2131230731;
			
			public const int action_bar_subtitle = 2131230732;
			
			public const int action_bar_title = 2131230733;
			
			public const int action_container = 2131230734;
			
			public const int action_context_bar = 2131230735;
			
			public const int action_divider = 2131230736;
			
			public const int action_image = 2131230737;
			
			public const int action_menu_divider = 2131230738;
			
			public const int action_menu_presenter = 2131230739;
			
			public const int action_mode_bar = 2131230740;
			
			public const int action_mode_bar_stub = 2131230741;
			
			public const int action_mode_close_button = 2131230742;
			
			public const int action_text = 2131230743;
			
			public const int activity_chooser_view_content = 2131230745;
			
			public const int add = 2131230747;
			
			public const int adLayout1 = 2131230746;
			
			public const int alertTitle = 2131230748;
			
			public const int all = 2131230749;
			
			public const int ALT = 2131230720;
			
			public const int always = 2131230750;
			
			public const int async = 2131230751;
			
			public const int auto = 2131230752;
			
			public const int automatic = 2131230753;
			
			public const int bANext = 2131230754;
			
			public const int bAngle = 2131230757;
			
			public const int bAPrev = 2131230755;
			
			public const int bArea = 2131230758;
			
			public const int barrier = 2131230778;
			
			public const int bAWikiLink = 2131230756;
			
			public const int bCBack = 2131230759;
			
			public const int bCGotIt = 2131230760;
			
			public const int bCNext = 2131230761;
			
			public const int beginning = 2131230779;
			
			public const int bExport = 2131230762;
			
			public const int bGradient = 2131230763;
			
			public const int bLinear = 2131230764;
			
			public const int blocking = 2131230780;
			
			public const int bMAPSubmit = 2131230765;
			
			public const int bottom = 2131230781;
			
			public const int box_count = 2131230782;
			
			public const int browser_actions_header_text = 2131230783;
			
			public const int browser_actions_menu_items = 2131230786;
			
			public const int browser_actions_menu_item_icon = 2131230784;
			
			public const int browser_actions_menu_item_text = 2131230785;
			
			public const int browser_actions_menu_view = 2131230787;
			
			public const int bSDHelpTips = 2131230766;
			
			public const int bSDStartConversation = 2131230767;
			
			public const int bSMAllTutsDone = 2131230768;
			
			public const int bSMAllTutsReset = 2131230769;
			
			public const int bSMFilterType = 2131230770;
			
			public const int bSMPrintInfo = 2131230771;
			
			public const int bSMQHS2Mode = 2131230772;
			
			public const int bSMVErrMode = 2131230773;
			
			public const int bSMVHS2Mode = 2131230774;
			
			public const int bTutMenuGotIt = 2131230775;
			
			public const int bTutMenuHelpTips = 2131230776;
			
			public const int butAdd = 2131230788;
			
			public const int butBestFit = 2131230789;
			
			public const int butCancel = 2131230790;
			
			public const int butDelete = 2131230791;
			
			public const int butFree3D = 2131230792;
			
			public const int butInfo = 2131230793;
			
			public const int butIrrCurveFP = 2131230794;
			
			public const int butIrrShapeFP = 2131230795;
			
			public const int butPlanView = 2131230796;
			
			public const int butRenew = 2131230797;
			
			public const int butShare = 2131230798;
			
			public const int button = 2131230801;
			
			public const int button1 = 2131230802;
			
			public const int buttonAnyMode = 2131230803;
			
			public const int buttonClear = 2131230804;
			
			public const int buttonClearAvg = 2131230805;
			
			public const int buttonDelete = 2131230806;
			
			public const int buttonExport = 2131230807;
			
			public const int buttonFinish = 2131230808;
			
			public const int buttonHandSwap = 2131230809;
			
			public const int buttonInfo = 2131230810;
			
			public const int buttonL1 = 2131230811;
			
			public const int buttonL2 = 2131230812;
			
			public const int buttonL3 = 2131230813;
			
			public const int buttonLearnMore = 2131230814;
			
			public const int buttonLeft = 2131230815;
			
			public const int buttonMMO = 2131230816;
			
			public const int buttonBravodex = 2131230817;
			
			public const int buttonBravodexIntro = 2131230818;
			
			public const int buttonModeFilter = 2131230819;
			
			public const int buttonNameFilter = 2131230820;
			
			public const int buttonOpen = 2131230821;
			
			public const int buttonPanel = 2131230822;
			
			public const int buttonPlay = 2131230823;
			
			public const int buttonPrivacy = 2131230824;
			
			public const int buttonReplay = 2131230825;
			
			public const int buttonRight = 2131230826;
			
			public const int buttonSaveAvg = 2131230827;
			
			public const int buttonSaved = 2131230829;
			
			public const int buttonSaveNew = 2131230828;
			
			public const int buttonShare = 2131230830;
			
			public const int buttonSkip = 2131230831;
			
			public const int buttonsLayout = 2131230835;
			
			public const int buttonStartMeasurement = 2131230832;
			
			public const int buttonVideoLink = 2131230833;
			
			public const int buttonWarnAvg = 2131230834;
			
			public const int butTraj3DFP = 2131230799;
			
			public const int butWarnings = 2131230800;
			
			public const int bVolume = 2131230777;
			
			public const int cancel_action = 2131230836;
			
			public const int cancel_button = 2131230837;
			
			public const int cbAM_Confidence = 2131230838;
			
			public const int cbCM_Confidence = 2131230839;
			
			public const int cbSDCalibration = 2131230840;
			
			public const int cbSDMeasurement = 2131230841;
			
			public const int cbSDSettings = 2131230842;
			
			public const int cbSMAllCritique = 2131230843;
			
			public const int cbSMAllowRate = 2131230844;
			
			public const int cbSMDebugMode = 2131230845;
			
			public const int cbSMFlagHappy = 2131230846;
			
			public const int cbSMFlagRated = 2131230847;
			
			public const int cbSMFloatData = 2131230848;
			
			public const int cbSMHighPrecision = 2131230849;
			
			public const int cbSMOverrideRefPt = 2131230850;
			
			public const int center = 2131230851;
			
			public const int center_horizontal = 2131230852;
			
			public const int center_vertical = 2131230853;
			
			public const int chains = 2131230854;
			
			public const int checkbox = 2131230855;
			
			public const int child2DAreaMode = 2131230856;
			
			public const int child2DModes = 2131230857;
			
			public const int child3DModes = 2131230858;
			
			public const int child3DPMode = 2131230859;
			
			public const int child3DTrajMode = 2131230860;
			
			public const int child3DVolumeMode = 2131230861;
			
			public const int childAngleModes = 2131230862;
			
			public const int childArcMode = 2131230863;
			
			public const int childCircleMode = 2131230864;
			
			public const int childDigitalLevelMode = 2131230865;
			
			public const int childDistanceModes = 2131230866;
			
			public const int childGradientModes = 2131230867;
			
			public const int childIrrCurveMode = 2131230869;
			
			public const int childIrShapeMode = 2131230868;
			
			public const int childLevelModes = 2131230870;
			
			public const int childObjectMode = 2131230871;
			
			public const int childPolygonMode = 2131230872;
			
			public const int childSpaceMode = 2131230873;
			
			public const int chronometer = 2131230874;
			
			public const int clip_horizontal = 2131230875;
			
			public const int clip_vertical = 2131230876;
			
			public const int collapseActionView = 2131230877;
			
			public const int com_facebook_body_frame = 2131230878;
			
			public const int com_facebook_button_xout = 2131230879;
			
			public const int com_facebook_device_auth_instructions = 2131230880;
			
			public const int com_facebook_fragment_container = 2131230881;
			
			public const int com_facebook_login_fragment_progress_bar = 2131230882;
			
			public const int com_facebook_smart_instructions_0 = 2131230883;
			
			public const int com_facebook_smart_instructions_or = 2131230884;
			
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131230885;
			
			public const int com_facebook_tooltip_bubble_view_text_body = 2131230886;
			
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131230887;
			
			public const int confirmation_code = 2131230888;
			
			public const int constraintLayout1 = 2131230889;
			
			public const int container = 2131230890;
			
			public const int content = 2131230891;
			
			public const int contentPanel = 2131230892;
			
			public const int coordinator = 2131230893;
			
			public const int CTRL = 2131230721;
			
			public const int custom = 2131230894;
			
			public const int customPanel = 2131230895;
			
			public const int cv2DAreaMode = 2131230896;
			
			public const int cv2DAreaOption = 2131230897;
			
			public const int cv2DModes = 2131230898;
			
			public const int cv3DDataOptions = 2131230899;
			
			public const int cv3DModes = 2131230900;
			
			public const int cv3DPEMail = 2131230901;
			
			public const int cv3DPFormat = 2131230902;
			
			public const int cv3DPoints = 2131230904;
			
			public const int cv3DPointsClosePath = 2131230905;
			
			public const int cv3DPointsDimVsLabels = 2131230906;
			
			public const int cv3DPointsShowError = 2131230907;
			
			public const int cv3DPointsShowLastLeg = 2131230908;
			
			public const int cv3DPOutputMode = 2131230903;
			
			public const int cv3DTraj = 2131230909;
			
			public const int cv3DTrajClosePath = 2131230910;
			
			public const int cv3DVolOption = 2131230911;
			
			public const int cv3DVolumeMode = 2131230912;
			
			public const int cvAbout = 2131230914;
			
			public const int cvAchievements = 2131230915;
			
			public const int cvAMOutputOption = 2131230913;
			
			public const int cvAngleModes = 2131230916;
			
			public const int cvArcMode = 2131230917;
			
			public const int cvAutoFinish = 2131230918;
			
			public const int cvCalibrationPhone = 2131230920;
			
			public const int cvCircleMode = 2131230921;
			
			public const int cvCMOutputOption = 2131230919;
			
			public const int cvDeveloperMenu = 2131230922;
			
			public const int cvDigitalLevelMode = 2131230923;
			
			public const int cvDigitalLevelOption = 2131230924;
			
			public const int cvDistanceModes = 2131230925;
			
			public const int cvGradientModes = 2131230926;
			
			public const int cvIrrCurve = 2131230930;
			
			public const int cvIrrCurveFP = 2131230931;
			
			public const int cvIrShape = 2131230927;
			
			public const int cvIrShapeOption = 2131230928;
			
			public const int cvIrShapeOutput = 2131230929;
			
			public const int cvKeepData = 2131230932;
			
			public const int cvLevelModes = 2131230933;
			
			public const int cvMeasurementModeOptions = 2131230934;
			
			public const int cvMeasurementTips = 2131230935;
			
			public const int cvMeasurementUnits = 2131230936;
			
			public const int cvBravodexAccount = 2131230937;
			
			public const int cvBravodexSource = 2131230938;
			
			public const int cvObjectMode = 2131230939;
			
			public const int cvObjectModeP2P = 2131230940;
			
			public const int cvPhoneDimensions = 2131230941;
			
			public const int cvPolygon = 2131230942;
			
			public const int cvPolygonClosePath = 2131230943;
			
			public const int cvPolygonDimVsLabels = 2131230944;
			
			public const int cvPolygonFP = 2131230945;
			
			public const int cvPolygonShowLastLeg = 2131230946;
			
			public const int cvResetDefaults = 2131230947;
			
			public const int cvSavedMeasurementOptions = 2131230948;
			
			public const int cvSensitivity = 2131230949;
			
			public const int cvSounds = 2131230950;
			
			public const int cvSpaceMode = 2131230951;
			
			public const int cvSpaceOption = 2131230952;
			
			public const int cvSupport = 2131230953;
			
			public const int cvTellFriend = 2131230954;
			
			public const int cvTraj3DFP = 2131230955;
			
			public const int cvTutorial = 2131230956;
			
			public const int decor_content_parent = 2131230957;
			
			public const int default_activity_button = 2131230958;
			
			public const int design_bottom_sheet = 2131230959;
			
			public const int design_menu_item_action_area = 2131230960;
			
			public const int design_menu_item_action_area_stub = 2131230961;
			
			public const int design_menu_item_text = 2131230962;
			
			public const int design_navigation_view = 2131230963;
			
			public const int deviceLayout = 2131230964;
			
			public const int dimensions = 2131230965;
			
			public const int direct = 2131230966;
			
			public const int disableHome = 2131230967;
			
			public const int display_always = 2131230968;
			
			public const int editText1 = 2131230969;
			
			public const int editText2 = 2131230970;
			
			public const int editText2202 = 2131230971;
			
			public const int editText24 = 2131230972;
			
			public const int editText25 = 2131230973;
			
			public const int editText26 = 2131230974;
			
			public const int editText27 = 2131230975;
			
			public const int editText29 = 2131230976;
			
			public const int editText3 = 2131230977;
			
			public const int editText30 = 2131230978;
			
			public const int editText31 = 2131230979;
			
			public const int editText32 = 2131230980;
			
			public const int editText35 = 2131230981;
			
			public const int editText36 = 2131230982;
			
			public const int editText37 = 2131230983;
			
			public const int editText38 = 2131230984;
			
			public const int editText4 = 2131230985;
			
			public const int editText5 = 2131230986;
			
			public const int editText6 = 2131230987;
			
			public const int editTextDialogTest = 2131230988;
			
			public const int edit_query = 2131230989;
			
			public const int end = 2131230990;
			
			public const int end_padder = 2131230991;
			
			public const int enterAlways = 2131230992;
			
			public const int enterAlwaysCollapsed = 2131230993;
			
			public const int et3DPEmail = 2131230994;
			
			public const int etMAPConfirmEmail = 2131230995;
			
			public const int etMAPEmail = 2131230996;
			
			public const int etMAPFirstName = 2131230997;
			
			public const int etMAPLastName = 2131230998;
			
			public const int etModRegEmail1 = 2131230999;
			
			public const int etModRegName = 2131231000;
			
			public const int etModRegPassword1 = 2131231001;
			
			public const int etPassword = 2131231002;
			
			public const int etStepDistance = 2131231003;
			
			public const int etStepDuration = 2131231004;
			
			public const int exitUntilCollapsed = 2131231005;
			
			public const int expanded_menu = 2131231007;
			
			public const int expand_activities_button = 2131231006;
			
			public const int fill = 2131231008;
			
			public const int filled = 2131231011;
			
			public const int fill_horizontal = 2131231009;
			
			public const int fill_vertical = 2131231010;
			
			public const int @fixed = 2131231012;
			
			public const int flTimer = 2131231013;
			
			public const int forever = 2131231014;
			
			public const int frameAverageResult = 2131231015;
			
			public const int frameLayout1 = 2131231016;
			
			public const int frameLayoutDepth = 2131231017;
			
			public const int frameLayoutLeft = 2131231018;
			
			public const int frameLayoutLength = 2131231019;
			
			public const int frameLayoutRight = 2131231020;
			
			public const int frameLayoutWidth = 2131231021;
			
			public const int frameResultsTable = 2131231022;
			
			public const int FUNCTION = 2131230722;
			
			public const int ghost_view = 2131231023;
			
			public const int gone = 2131231024;
			
			public const int group_divider = 2131231025;
			
			public const int guideView1 = 2131231026;
			
			public const int guideline = 2131231027;
			
			public const int guideline1 = 2131231028;
			
			public const int guideline2 = 2131231029;
			
			public const int guideline3 = 2131231030;
			
			public const int guidelineH = 2131231031;
			
			public const int home = 2131231032;
			
			public const int homeAsUp = 2131231033;
			
			public const int hsvPDDepth = 2131231034;
			
			public const int hsvPDLength = 2131231035;
			
			public const int hsvPDWidth = 2131231036;
			
			public const int ibASkillInfo = 2131231037;
			
			public const int icon = 2131231038;
			
			public const int iconFrame = 2131231039;
			
			public const int iconBravodex = 2131231040;
			
			public const int iconBravodexOK = 2131231041;
			
			public const int iconPhoneOK = 2131231042;
			
			public const int iconView = 2131231043;
			
			public const int icon_group = 2131231044;
			
			public const int ifRoom = 2131231045;
			
			public const int image = 2131231046;
			
			public const int imageButton1 = 2131231047;
			
			public const int imageButton2 = 2131231048;
			
			public const int imageButton3 = 2131231049;
			
			public const int imagesView = 2131231059;
			
			public const int imageView1 = 2131231050;
			
			public const int imageView2 = 2131231051;
			
			public const int imageViewCS1 = 2131231052;
			
			public const int imageViewCS2 = 2131231053;
			
			public const int imageViewCS3 = 2131231054;
			
			public const int imageViewCS4 = 2131231055;
			
			public const int imageViewCS5 = 2131231056;
			
			public const int imageViewCS6 = 2131231057;
			
			public const int imageViewPhone = 2131231058;
			
			public const int info = 2131231060;
			
			public const int inline = 2131231061;
			
			public const int invisible = 2131231062;
			
			public const int italic = 2131231063;
			
			public const int item_touch_helper_previous_elevation = 2131231064;
			
			public const int ivAAchieveImage = 2131231065;
			
			public const int ivCalibrationPhone = 2131231067;
			
			public const int ivCLImage = 2131231066;
			
			public const int ivGreenMan = 2131231068;
			
			public const int ivHPWarn = 2131231069;
			
			public const int ivHPWarnArea = 2131231070;
			
			public const int ivHPWarnGrad = 2131231071;
			
			public const int ivHPWarnVolume = 2131231072;
			
			public const int ivMenuTick = 2131231073;
			
			public const int ivMenuWarn = 2131231074;
			
			public const int ivBravodexOneWarn = 2131231075;
			
			public const int ivPDHintD = 2131231076;
			
			public const int ivPDHintL = 2131231077;
			
			public const int ivPDHintW = 2131231078;
			
			public const int ivPDLength = 2131231079;
			
			public const int ivPDWidth = 2131231080;
			
			public const int ivPhoneWarn = 2131231081;
			
			public const int ivRedMan = 2131231082;
			
			public const int ivSignal = 2131231084;
			
			public const int ivSMITick = 2131231083;
			
			public const int ivTimer1 = 2131231085;
			
			public const int ivTimer2 = 2131231086;
			
			public const int labeled = 2131231087;
			
			public const int large = 2131231088;
			
			public const int largeLabel = 2131231089;
			
			public const int layoutA = 2131231090;
			
			public const int layoutArrow = 2131231091;
			
			public const int layoutAvgButtonsLeft = 2131231092;
			
			public const int layoutAvgButtonsRight = 2131231093;
			
			public const int layoutB = 2131231094;
			
			public const int layoutButtons = 2131231095;
			
			public const int layoutMoveStat = 2131231096;
			
			public const int left = 2131231097;
			
			public const int line1 = 2131231098;
			
			public const int line3 = 2131231099;
			
			public const int linearLayout1 = 2131231100;
			
			public const int linearLayout2 = 2131231101;
			
			public const int linearLayout70 = 2131231102;
			
			public const int linearLayoutBig = 2131231103;
			
			public const int linearLayoutD1 = 2131231104;
			
			public const int linearLayoutMenu = 2131231105;
			
			public const int linearLayoutTop = 2131231106;
			
			public const int linearLayoutW1 = 2131231107;
			
			public const int listMode = 2131231108;
			
			public const int list_item = 2131231109;
			
			public const int llBottomButtons = 2131231110;
			
			public const int llBravodexButton = 2131231111;
			
			public const int llResultInfo = 2131231112;
			
			public const int llTutRGM = 2131231113;
			
			public const int loadingIndicator = 2131231114;
			
			public const int logoBannerAnimation = 2131231115;
			
			public const int logoBannerButtonLeft = 2131231116;
			
			public const int logoBannerButtonRight = 2131231117;
			
			public const int logoBannerView1 = 2131231118;
			
			public const int m3dClose3DPath = 2131231119;
			
			public const int m3dDataFormat = 2131231120;
			
			public const int m3dEmail = 2131231121;
			
			public const int m3dOutputMode = 2131231122;
			
			public const int mainFrameLayout1 = 2131231123;
			
			public const int masked = 2131231124;
			
			public const int mbvPDDepth = 2131231125;
			
			public const int mbvPDLength = 2131231126;
			
			public const int mbvPDWidth = 2131231127;
			
			public const int media_actions = 2131231128;
			
			public const int menuFrame = 2131231129;
			
			public const int message = 2131231130;
			
			public const int messenger_send_button = 2131231131;
			
			public const int META = 2131230723;
			
			public const int middle = 2131231132;
			
			public const int mini = 2131231133;
			
			public const int modeAnimation = 2131231134;
			
			public const int modeBackButton = 2131231135;
			
			public const int modeMenuItem1 = 2131231136;
			
			public const int modeMenuItem10 = 2131231137;
			
			public const int modeMenuItem11 = 2131231138;
			
			public const int modeMenuItem12 = 2131231139;
			
			public const int modeMenuItem13 = 2131231140;
			
			public const int modeMenuItem14 = 2131231141;
			
			public const int modeMenuItem15 = 2131231142;
			
			public const int modeMenuItem16 = 2131231143;
			
			public const int modeMenuItem17 = 2131231144;
			
			public const int modeMenuItem18 = 2131231145;
			
			public const int modeMenuItem19 = 2131231146;
			
			public const int modeMenuItem2 = 2131231147;
			
			public const int modeMenuItem20 = 2131231148;
			
			public const int modeMenuItem21 = 2131231149;
			
			public const int modeMenuItem22 = 2131231150;
			
			public const int modeMenuItem23 = 2131231151;
			
			public const int modeMenuItem24 = 2131231152;
			
			public const int modeMenuItem25 = 2131231153;
			
			public const int modeMenuItem26 = 2131231154;
			
			public const int modeMenuItem27 = 2131231155;
			
			public const int modeMenuItem28 = 2131231156;
			
			public const int modeMenuItem3 = 2131231157;
			
			public const int modeMenuItem4 = 2131231158;
			
			public const int modeMenuItem5 = 2131231159;
			
			public const int modeMenuItem6 = 2131231160;
			
			public const int modeMenuItem7 = 2131231161;
			
			public const int modeMenuItem8 = 2131231162;
			
			public const int modeMenuItem9 = 2131231163;
			
			public const int modeMenuList = 2131231164;
			
			public const int modeStillImage = 2131231165;
			
			public const int mtrl_child_content_container = 2131231166;
			
			public const int mtrl_internal_children_alpha_tag = 2131231167;
			
			public const int multiply = 2131231168;
			
			public const int navigation_header_container = 2131231169;
			
			public const int never = 2131231170;
			
			public const int never_display = 2131231171;
			
			public const int none = 2131231172;
			
			public const int normal = 2131231173;
			
			public const int notification_background = 2131231174;
			
			public const int notification_main_column = 2131231175;
			
			public const int notification_main_column_container = 2131231176;
			
			public const int numberPicker1 = 2131231177;
			
			public const int open_graph = 2131231178;
			
			public const int outline = 2131231179;
			
			public const int packed = 2131231180;
			
			public const int page = 2131231181;
			
			public const int parallax = 2131231182;
			
			public const int parent = 2131231183;
			
			public const int parentPanel = 2131231184;
			
			public const int parent_matrix = 2131231185;
			
			public const int pauseImage = 2131231186;
			
			public const int pbBusySpinner = 2131231187;
			
			public const int percent = 2131231188;
			
			public const int pin = 2131231189;
			
			public const int progressBar1 = 2131231190;
			
			public const int progress_bar = 2131231191;
			
			public const int progress_circular = 2131231192;
			
			public const int progress_horizontal = 2131231193;
			
			public const int radio = 2131231194;
			
			public const int radioButton1 = 2131231195;
			
			public const int radioButton2 = 2131231196;
			
			public const int radioButton3 = 2131231197;
			
			public const int radioButton4 = 2131231198;
			
			public const int radioGroup1 = 2131231199;
			
			public const int rb1 = 2131231200;
			
			public const int rb2 = 2131231201;
			
			public const int rb3 = 2131231202;
			
			public const int rb3DP_CSV = 2131231203;
			
			public const int rb3DP_Dimensions = 2131231206;
			
			public const int rb3DP_DXF = 2131231204;
			
			public const int rb3DP_DXF2D = 2131231205;
			
			public const int rb3DP_EMail = 2131231207;
			
			public const int rb3DP_Labels = 2131231208;
			
			public const int rb3DP_NoLabels = 2131231209;
			
			public const int rb3DP_PDF = 2131231210;
			
			public const int rb3DP_SaveFile = 2131231211;
			
			public const int rb4 = 2131231212;
			
			public const int rb5 = 2131231213;
			
			public const int rbAM_ArcAngle = 2131231214;
			
			public const int rbAM_ArcArea = 2131231215;
			
			public const int rbAM_ArcLength = 2131231216;
			
			public const int rbAM_ChordLength = 2131231217;
			
			public const int rbAM_Radius = 2131231218;
			
			public const int rbCM_Area = 2131231219;
			
			public const int rbCM_Circumference = 2131231220;
			
			public const int rbCM_Diameter = 2131231221;
			
			public const int rbCM_Radius = 2131231222;
			
			public const int rbDistanceSteps = 2131231225;
			
			public const int rbDL_FlatHorizon = 2131231223;
			
			public const int rbDL_NotchHorizon = 2131231224;
			
			public const int rbIrShapeArea = 2131231226;
			
			public const int rbIrShapeBestFit = 2131231227;
			
			public const int rbIrShapePerimeter = 2131231228;
			
			public const int rbIrShapePlanView = 2131231229;
			
			public const int rbObjModeE2E = 2131231230;
			
			public const int rbObjModeP2P = 2131231231;
			
			public const int rbPolygon_Dimensions = 2131231232;
			
			public const int rbPolygon_Labels = 2131231233;
			
			public const int rbPolygon_NoLabels = 2131231234;
			
			public const int rbSpaceP2P = 2131231235;
			
			public const int rbSpacePerpendicular = 2131231236;
			
			public const int rbTimeSteps = 2131231237;
			
			public const int recyclerView = 2131231238;
			
			public const int recyclerView1 = 2131231239;
			
			public const int redGreenManView1 = 2131231240;
			
			public const int relLayoutCal = 2131231241;
			
			public const int relLayoutCalSideImages = 2131231242;
			
			public const int relativeLayout1 = 2131231243;
			
			public const int relativeLayout2 = 2131231244;
			
			public const int relativeLayout3 = 2131231245;
			
			public const int relativeLayoutD2 = 2131231246;
			
			public const int relativeLayoutItem = 2131231247;
			
			public const int relativeLayoutModuleDetailPage = 2131231248;
			
			public const int relativeLayoutSkillBar = 2131231249;
			
			public const int relativeLayoutW2 = 2131231250;
			
			public const int resultCellView1 = 2131231251;
			
			public const int resultCellView2 = 2131231252;
			
			public const int resultCellView3 = 2131231253;
			
			public const int resultCellView4 = 2131231254;
			
			public const int resultCellView5 = 2131231255;
			
			public const int rg3DPDimsLabels = 2131231256;
			
			public const int rg3DPFormat = 2131231257;
			
			public const int rg3DPOutputMode = 2131231258;
			
			public const int rgAMOutput = 2131231259;
			
			public const int rgCMOutput = 2131231260;
			
			public const int rgDigiLevel = 2131231261;
			
			public const int rgFPMode = 2131231262;
			
			public const int rgIrShape = 2131231263;
			
			public const int rgIrShapeOutput = 2131231264;
			
			public const int rgObjectModeP2P = 2131231265;
			
			public const int rgPolygonDimsLabels = 2131231266;
			
			public const int rgSpaceModeP2P = 2131231267;
			
			public const int right = 2131231268;
			
			public const int right_icon = 2131231269;
			
			public const int right_side = 2131231270;
			
			public const int rl0 = 2131231271;
			
			public const int rvMenu = 2131231272;
			
			public const int rvModList = 2131231273;
			
			public const int save_image_matrix = 2131231274;
			
			public const int save_non_transition_alpha = 2131231275;
			
			public const int save_scale_type = 2131231276;
			
			public const int sbSMOEraseAll = 2131231277;
			
			public const int sbSMOLegacy = 2131231278;
			
			public const int sbSMOMeasurements = 2131231279;
			
			public const int sbTFFollowTw = 2131231280;
			
			public const int sbTFLikeFB = 2131231281;
			
			public const int sbTFRateReview = 2131231282;
			
			public const int sbTFShare = 2131231283;
			
			public const int screen = 2131231284;
			
			public const int scroll = 2131231285;
			
			public const int scrollIndicatorDown = 2131231286;
			
			public const int scrollIndicatorUp = 2131231287;
			
			public const int scrollView = 2131231288;
			
			public const int scrollView1 = 2131231289;
			
			public const int scrollViewModeMenu = 2131231290;
			
			public const int scrollable = 2131231291;
			
			public const int search_badge = 2131231292;
			
			public const int search_bar = 2131231293;
			
			public const int search_button = 2131231294;
			
			public const int search_close_btn = 2131231295;
			
			public const int search_edit_frame = 2131231296;
			
			public const int search_go_btn = 2131231297;
			
			public const int search_mag_icon = 2131231298;
			
			public const int search_plate = 2131231299;
			
			public const int search_src_text = 2131231300;
			
			public const int search_voice_btn = 2131231301;
			
			public const int select_dialog_listview = 2131231302;
			
			public const int selected = 2131231303;
			
			public const int separator = 2131231304;
			
			public const int settingsButtonHelpTips = 2131231305;
			
			public const int settingsButtonPrivacyPolicy = 2131231306;
			
			public const int settingsButtonWhatsNew = 2131231307;
			
			public const int settingsimage_image = 2131231309;
			
			public const int settingsimage_textview = 2131231310;
			
			public const int settingsonoff_switch = 2131231311;
			
			public const int settingsonoff_textview = 2131231312;
			
			public const int settingsToolbar = 2131231308;
			
			public const int settingswithsub_maintextview = 2131231313;
			
			public const int settingswithsub_subtextview = 2131231314;
			
			public const int SHIFT = 2131230724;
			
			public const int shortcut = 2131231315;
			
			public const int showCustom = 2131231316;
			
			public const int showHome = 2131231317;
			
			public const int showTitle = 2131231318;
			
			public const int skiacanvas = 2131231319;
			
			public const int skillBarView1 = 2131231320;
			
			public const int small = 2131231321;
			
			public const int smallLabel = 2131231322;
			
			public const int snackbar_action = 2131231323;
			
			public const int snackbar_text = 2131231324;
			
			public const int snap = 2131231325;
			
			public const int snapMargins = 2131231326;
			
			public const int sofSMOShowDateTime = 2131231327;
			
			public const int space1 = 2131231328;
			
			public const int space2 = 2131231329;
			
			public const int space3 = 2131231330;
			
			public const int spaceB1 = 2131231331;
			
			public const int spacer = 2131231332;
			
			public const int split_action_bar = 2131231333;
			
			public const int spread = 2131231334;
			
			public const int spread_inside = 2131231335;
			
			public const int src_atop = 2131231336;
			
			public const int src_in = 2131231337;
			
			public const int src_over = 2131231338;
			
			public const int standard = 2131231339;
			
			public const int start = 2131231340;
			
			public const int status_bar_latest_event_content = 2131231341;
			
			public const int stretch = 2131231342;
			
			public const int subTextView = 2131231343;
			
			public const int submenuarrow = 2131231344;
			
			public const int submit_area = 2131231345;
			
			public const int svCardViews = 2131231346;
			
			public const int sw2DAAutoMode = 2131231347;
			
			public const int sw3DPClosePath = 2131231348;
			
			public const int sw3DPShowError = 2131231349;
			
			public const int sw3DPShowLastLeg = 2131231350;
			
			public const int sw3DTrajClosePath = 2131231351;
			
			public const int sw3DVAutoMode = 2131231352;
			
			public const int swAutoFinish = 2131231353;
			
			public const int swMeasurementTips = 2131231354;
			
			public const int swObjectModeP2P = 2131231355;
			
			public const int swPolygonClosePath = 2131231356;
			
			public const int swPolygonShowLastLeg = 2131231357;
			
			public const int swSounds = 2131231358;
			
			public const int SYM = 2131230725;
			
			public const int tabMode = 2131231359;
			
			public const int tableLayout1 = 2131231360;
			
			public const int tableRow1 = 2131231361;
			
			public const int tableRow11 = 2131231362;
			
			public const int tableRow12 = 2131231363;
			
			public const int tableRow13 = 2131231364;
			
			public const int tableRow14 = 2131231365;
			
			public const int tableRow16 = 2131231366;
			
			public const int tableRow16b = 2131231367;
			
			public const int tableRow17 = 2131231368;
			
			public const int tableRow18 = 2131231369;
			
			public const int tableRow19 = 2131231370;
			
			public const int tableRow2 = 2131231371;
			
			public const int tableRow22 = 2131231372;
			
			public const int tableRow23 = 2131231373;
			
			public const int tableRow24 = 2131231374;
			
			public const int tableRow25 = 2131231375;
			
			public const int tableRow26 = 2131231376;
			
			public const int tableRow27 = 2131231377;
			
			public const int tableRow28 = 2131231378;
			
			public const int tableRow29 = 2131231379;
			
			public const int tableRow3 = 2131231380;
			
			public const int tableRow30 = 2131231381;
			
			public const int tableRow31 = 2131231382;
			
			public const int tableRow32 = 2131231383;
			
			public const int tableRow33 = 2131231384;
			
			public const int tableRow34 = 2131231385;
			
			public const int tableRow35 = 2131231386;
			
			public const int tableRow36 = 2131231387;
			
			public const int tableRow37 = 2131231388;
			
			public const int tableRow38 = 2131231389;
			
			public const int tableRow4 = 2131231390;
			
			public const int tableRow5 = 2131231391;
			
			public const int tableRow6 = 2131231392;
			
			public const int tableRow7 = 2131231393;
			
			public const int tableRow8 = 2131231394;
			
			public const int tag_transition_group = 2131231395;
			
			public const int tag_unhandled_key_event_manager = 2131231396;
			
			public const int tag_unhandled_key_listeners = 2131231397;
			
			public const int text = 2131231398;
			
			public const int text2 = 2131231399;
			
			public const int textCopyright = 2131231400;
			
			public const int textInstruction = 2131231401;
			
			public const int textMultiStepResult = 2131231402;
			
			public const int textPatents = 2131231403;
			
			public const int textResult = 2131231404;
			
			public const int textRightArrow = 2131231405;
			
			public const int textSettingsButtonMain = 2131231406;
			
			public const int textSpacerNoButtons = 2131231407;
			
			public const int textSpacerNoTitle = 2131231408;
			
			public const int textStart = 2131231409;
			
			public const int textUserId = 2131231410;
			
			public const int textVersion = 2131231411;
			
			public const int textView1 = 2131231412;
			
			public const int textView16b = 2131231413;
			
			public const int textView1701 = 2131231414;
			
			public const int textView1801 = 2131231415;
			
			public const int textView19 = 2131231416;
			
			public const int textView1901 = 2131231417;
			
			public const int textView22 = 2131231418;
			
			public const int textView2201 = 2131231419;
			
			public const int textView23 = 2131231420;
			
			public const int textView2301 = 2131231421;
			
			public const int textView24 = 2131231422;
			
			public const int textView2401 = 2131231423;
			
			public const int textView25 = 2131231424;
			
			public const int textView2501 = 2131231425;
			
			public const int textView2601 = 2131231426;
			
			public const int textView2701 = 2131231427;
			
			public const int textView2801 = 2131231428;
			
			public const int textView2901 = 2131231429;
			
			public const int textView3001 = 2131231430;
			
			public const int textView3101 = 2131231431;
			
			public const int textView3201 = 2131231432;
			
			public const int textView3301 = 2131231433;
			
			public const int textView3401 = 2131231434;
			
			public const int textView3501 = 2131231435;
			
			public const int textView3601 = 2131231436;
			
			public const int textView3701 = 2131231437;
			
			public const int textView3801 = 2131231438;
			
			public const int textView40 = 2131231439;
			
			public const int textView71 = 2131231440;
			
			public const int textView72 = 2131231441;
			
			public const int textView73 = 2131231442;
			
			public const int textView81 = 2131231443;
			
			public const int textView82 = 2131231444;
			
			public const int textView84 = 2131231445;
			
			public const int textViewAverageLabel = 2131231446;
			
			public const int textViewCalibrate = 2131231447;
			
			public const int textViewDevName = 2131231448;
			
			public const int textViewDialogTest = 2131231449;
			
			public const int textViewInstruction = 2131231450;
			
			public const int textViewMoveStationary = 2131231451;
			
			public const int textViewResultAvg = 2131231452;
			
			public const int textViewWarning = 2131231453;
			
			public const int text_input_password_toggle = 2131231454;
			
			public const int textinput_counter = 2131231455;
			
			public const int textinput_error = 2131231456;
			
			public const int textinput_helper_text = 2131231457;
			
			public const int tickView = 2131231458;
			
			public const int time = 2131231459;
			
			public const int title = 2131231460;
			
			public const int titleDividerNoCustom = 2131231461;
			
			public const int titleView = 2131231462;
			
			public const int title_template = 2131231463;
			
			public const int toolbar = 2131231464;
			
			public const int top = 2131231465;
			
			public const int topPanel = 2131231466;
			
			public const int touch_outside = 2131231467;
			
			public const int transition_current_scene = 2131231468;
			
			public const int transition_layout_save = 2131231469;
			
			public const int transition_position = 2131231470;
			
			public const int transition_scene_layoutid_cache = 2131231471;
			
			public const int transition_transform = 2131231472;
			
			public const int tv2DAAutoMode = 2131231473;
			
			public const int tv2DAreaMode = 2131231474;
			
			public const int tv3DDataOptions = 2131231475;
			
			public const int tv3DPClosePath = 2131231476;
			
			public const int tv3DPDimsLabels = 2131231477;
			
			public const int tv3DPEMail = 2131231478;
			
			public const int tv3DPFormat = 2131231479;
			
			public const int tv3DPoints = 2131231483;
			
			public const int tv3DPOutputMode = 2131231480;
			
			public const int tv3DPShowError = 2131231481;
			
			public const int tv3DPShowLastLeg = 2131231482;
			
			public const int tv3DTraj = 2131231484;
			
			public const int tv3DTrajClosePath = 2131231485;
			
			public const int tv3DVAutoMode = 2131231486;
			
			public const int tv3DVolumeMode = 2131231487;
			
			public const int tvADistanceMeasured = 2131231488;
			
			public const int tvADistanceMeasuredValue = 2131231489;
			
			public const int tvAGoodJob = 2131231490;
			
			public const int tvAImageCredit = 2131231491;
			
			public const int tvAbout = 2131231495;
			
			public const int tvAccGyrExplain = 2131231496;
			
			public const int tvAccelerometer = 2131231497;
			
			public const int tvAchievements = 2131231498;
			
			public const int tvANumMeasurements = 2131231492;
			
			public const int tvANumMeasurementsValue = 2131231493;
			
			public const int tvArcMode = 2131231499;
			
			public const int tvASkillLevel = 2131231494;
			
			public const int tvAutoFinish = 2131231500;
			
			public const int tvBLEExplain = 2131231501;
			
			public const int tvBattVoltage = 2131231502;
			
			public const int tvBluetooth = 2131231503;
			
			public const int tvCCode = 2131231504;
			
			public const int tvCLMainText = 2131231505;
			
			public const int tvCLSubTitle = 2131231506;
			
			public const int tvCMainText = 2131231507;
			
			public const int tvCNumberOf = 2131231508;
			
			public const int tvCTitle = 2131231509;
			
			public const int tvCalibratePhone = 2131231510;
			
			public const int tvCircleMode = 2131231511;
			
			public const int tvConnStatus = 2131231512;
			
			public const int tvDateTime = 2131231513;
			
			public const int tvDeveloperMenu = 2131231514;
			
			public const int tvDigitalLevelMode = 2131231515;
			
			public const int tvDot1 = 2131231516;
			
			public const int tvDot2 = 2131231517;
			
			public const int tvExpand2D = 2131231518;
			
			public const int tvExpand2DArea = 2131231519;
			
			public const int tvExpand3D = 2131231520;
			
			public const int tvExpand3DP = 2131231521;
			
			public const int tvExpand3DTraj = 2131231522;
			
			public const int tvExpand3DVolume = 2131231523;
			
			public const int tvExpandAngle = 2131231524;
			
			public const int tvExpandArc = 2131231525;
			
			public const int tvExpandCircle = 2131231526;
			
			public const int tvExpandDigitalLevel = 2131231527;
			
			public const int tvExpandDistance = 2131231528;
			
			public const int tvExpandGradient = 2131231529;
			
			public const int tvExpandIrShape = 2131231530;
			
			public const int tvExpandIrrCurve = 2131231531;
			
			public const int tvExpandLevel = 2131231532;
			
			public const int tvExpandObject = 2131231533;
			
			public const int tvExpandPolygon = 2131231534;
			
			public const int tvExpandSpace = 2131231535;
			
			public const int tvFWVersion = 2131231536;
			
			public const int tvGyroscope = 2131231537;
			
			public const int tvHPWarn = 2131231538;
			
			public const int tvIrShape = 2131231539;
			
			public const int tvIrrCurve = 2131231540;
			
			public const int tvKeepData = 2131231541;
			
			public const int tvKeepDataSelected = 2131231542;
			
			public const int tvLinkedBravodexs = 2131231543;
			
			public const int tvMAPMainText = 2131231544;
			
			public const int tvMMO = 2131231545;
			
			public const int tvMeasureBravodex = 2131231546;
			
			public const int tvMeasurePhone = 2131231547;
			
			public const int tvMeasurementTips = 2131231548;
			
			public const int tvMeasurementUnits = 2131231549;
			
			public const int tvMeasurementUnitsSelected = 2131231550;
			
			public const int tvMenuItemText = 2131231551;
			
			public const int tvMenuSub = 2131231552;
			
			public const int tvMenuTitle = 2131231553;
			
			public const int tvModCheckInfo = 2131231561;
			
			public const int tvModCheckResult = 2131231562;
			
			public const int tvModCheckResultInfo = 2131231563;
			
			public const int tvModCheckTitle = 2131231564;
			
			public const int tvModMAC = 2131231565;
			
			public const int tvModName = 2131231566;
			
			public const int tvModRegEmail1Label = 2131231567;
			
			public const int tvModRegNameLabel = 2131231568;
			
			public const int tvModRegPasswordLabel = 2131231569;
			
			public const int tvModRegTitle = 2131231570;
			
			public const int tvModSerialNumber = 2131231571;
			
			public const int tvBravodexAccount = 2131231554;
			
			public const int tvBravodexAccountEMail = 2131231555;
			
			public const int tvBravodexDevice = 2131231556;
			
			public const int tvBravodexONE = 2131231557;
			
			public const int tvBravodexONEmore = 2131231558;
			
			public const int tvBravodexSource = 2131231559;
			
			public const int tvBravodexSourceSelected = 2131231560;
			
			public const int tvMode = 2131231572;
			
			public const int tvName = 2131231573;
			
			public const int tvObjectMode = 2131231574;
			
			public const int tvObjectModeP2P = 2131231575;
			
			public const int tvOverlay = 2131231576;
			
			public const int tvPDDepth = 2131231577;
			
			public const int tvPDDepthValue = 2131231578;
			
			public const int tvPDLength = 2131231579;
			
			public const int tvPDLengthValue = 2131231580;
			
			public const int tvPDTitle = 2131231581;
			
			public const int tvPDWidth = 2131231582;
			
			public const int tvPDWidthValue = 2131231583;
			
			public const int tvPassword = 2131231584;
			
			public const int tvPhone = 2131231585;
			
			public const int tvPhoneDimensions = 2131231586;
			
			public const int tvPhoneDimensionsSelected = 2131231587;
			
			public const int tvPhonemore = 2131231588;
			
			public const int tvPolygon = 2131231589;
			
			public const int tvPolygonClosePath = 2131231590;
			
			public const int tvPolygonDimsLabels = 2131231591;
			
			public const int tvPolygonShowLastLeg = 2131231592;
			
			public const int tvRGMHeading = 2131231593;
			
			public const int tvRGMText = 2131231594;
			
			public const int tvResetDefaults = 2131231595;
			
			public const int tvSDSelectDataToSend = 2131231596;
			
			public const int tvSMIDateTime = 2131231597;
			
			public const int tvSMILabel = 2131231598;
			
			public const int tvSMIValue = 2131231599;
			
			public const int tvSavedMeasurementOptions = 2131231600;
			
			public const int tvSelectedBravodexDevice = 2131231601;
			
			public const int tvSensitivity = 2131231602;
			
			public const int tvSensitivitySelected = 2131231603;
			
			public const int tvSounds = 2131231604;
			
			public const int tvSpaceMode = 2131231605;
			
			public const int tvStepDistance = 2131231606;
			
			public const int tvStepDuration = 2131231607;
			
			public const int tvSupport = 2131231608;
			
			public const int tvTFSubText = 2131231609;
			
			public const int tvTFText = 2131231610;
			
			public const int tvTellFriend = 2131231611;
			
			public const int tvTitle = 2131231612;
			
			public const int tvTitle2D = 2131231613;
			
			public const int tvTitle3D = 2131231614;
			
			public const int tvTitleAngle = 2131231615;
			
			public const int tvTitleDistance = 2131231616;
			
			public const int tvTitleGradient = 2131231617;
			
			public const int tvTitleLevel = 2131231618;
			
			public const int tvTutMenuQuestion = 2131231619;
			
			public const int tvTutMenuTitle = 2131231620;
			
			public const int tvTutorial = 2131231621;
			
			public const int tvTutorialLabel = 2131231622;
			
			public const int tvValue = 2131231623;
			
			public const int tvVideoText = 2131231624;
			
			public const int tvWelcomeHeading = 2131231625;
			
			public const int tvWelcomeMessage = 2131231626;
			
			public const int tvWelcomeUnits = 2131231627;
			
			public const int tvWhatMeasure = 2131231628;
			
			public const int uniform = 2131231629;
			
			public const int unknown = 2131231630;
			
			public const int unlabeled = 2131231631;
			
			public const int up = 2131231632;
			
			public const int useLogo = 2131231633;
			
			public const int vArrowDown = 2131231634;
			
			public const int vArrowUp = 2131231635;
			
			public const int vLeftBackground = 2131231636;
			
			public const int vOverlay = 2131231637;
			
			public const int vSMOErase = 2131231638;
			
			public const int vSMOLegacy = 2131231639;
			
			public const int vSMOShowDateTime = 2131231640;
			
			public const int vSeparator = 2131231641;
			
			public const int vTFRateReviewBottomLine = 2131231642;
			
			public const int vidDoubleTap = 2131231643;
			
			public const int videoFrame = 2131231644;
			
			public const int view1 = 2131231645;
			
			public const int view2 = 2131231646;
			
			public const int viewGradient = 2131231647;
			
			public const int viewMiddleBorder = 2131231648;
			
			public const int viewBravodexGrey = 2131231649;
			
			public const int viewPhoneGrey = 2131231650;
			
			public const int view_offset_helper = 2131231651;
			
			public const int visible = 2131231652;
			
			public const int webview = 2131231653;
			
			public const int webviewFader = 2131231654;
			
			public const int withText = 2131231655;
			
			public const int wrap = 2131231656;
			
			public const int wrap_content = 2131231657;
		}
	}
}
#pragma warning restore 1591
