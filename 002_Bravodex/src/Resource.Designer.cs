#pragma warning disable 1591

namespace Bravodex
{
	
	public partial class Resource
	{
		
		public partial class Color
		{
			
			public const int blue = 2130968576;
			
			public const int bravodex_cyan = 2130968577;
			
			public const int bravodex_darkMidBlue = 2130968578;
			
			public const int bravodexGreen = 2130968579;
			
			public const int bravodexRed = 2130968580;
			
			public const int bravodexWhiteSmoke = 2130968581;
			
			public const int BUTTON_SELECTED = 2130968582;
			
			public const int CellBackground = 2130968583;
			
			public const int colorGaugeBright = 2130968584;
			
			public const int colorRoundRects = 2130968585;
			
			public const int colorTextOffWhite = 2130968586;
			
			public const int colorTicks = 2130968587;
			
			public const int colorTickText = 2130968588;
			
			public const int dr_gold = 2130968589;
			
			public const int dr_goldflash = 2130968590;
			
			public const int dr_green = 2130968591;
			
			public const int dr_greenflash = 2130968592;
			
			public const int earthAzure = 2130968593;
			
			public const int GRAY = 2130968594;
			
			public const int light_green = 2130968595;
			
			public const int red = 2130968596;
			
			public const int text_colour_blue = 2130968597;
			
			public const int textmedium = 2130968598;
		}
		
		public partial class Id
		{
			
			public const int aboutButton = 2131231658;
			
			public const int accessoryButton = 2131231659;
			
			public const int achieveButton = 2131231660;
			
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
			
			public const int activity_logobanner = 2131231661;
			
			public const int ad_bravodex_one_layout = 2131231662;
			
			public const int add = 2131230747;
			
			public const int adLayout1 = 2131230746;
			
			public const int alertTitle = 2131230748;
			
			public const int all = 2131230749;
			
			public const int ALT = 2131230720;
			
			public const int always = 2131230750;
			
			public const int async = 2131230751;
			
			public const int auto = 2131230752;
			
			public const int autoFinToggle = 2131231663;
			
			public const int automatic = 2131230753;
			
			public const int B_Angle = 2131231664;
			
			public const int B_Area = 2131231665;
			
			public const int B_Export = 2131231666;
			
			public const int B_Gradient = 2131231667;
			
			public const int B_ICFP = 2131231668;
			
			public const int B_ISFP = 2131231669;
			
			public const int B_left1 = 2131231670;
			
			public const int B_left2 = 2131231671;
			
			public const int B_left3 = 2131231672;
			
			public const int B_left4 = 2131231673;
			
			public const int B_Linear = 2131231674;
			
			public const int B_MeasureUsingThis = 2131231675;
			
			public const int B_navleft = 2131231676;
			
			public const int B_navright = 2131231677;
			
			public const int b_part_bt_instructions = 2131231678;
			
			public const int B_Remove = 2131231679;
			
			public const int B_Share = 2131231680;
			
			public const int B_Traj3DFP = 2131231681;
			
			public const int B_Volume = 2131231682;
			
			public const int bANext = 2131230754;
			
			public const int bAngle = 2131230757;
			
			public const int bAPrev = 2131230755;
			
			public const int bArea = 2131230758;
			
			public const int barrier = 2131230778;
			
			public const int bAWikiLink = 2131230756;
			
			public const int bCBack = 2131230759;
			
			public const int bCGotIt = 2131230760;
			
			public const int BCheckForUpdate = 2131231683;
			
			public const int bCNext = 2131230761;
			
			public const int beginning = 2131230779;
			
			public const int bExport = 2131230762;
			
			public const int bGradient = 2131230763;
			
			public const int bLinear = 2131230764;
			
			public const int blocking = 2131230780;
			
			public const int bMAPSubmit = 2131230765;
			
			public const int bottom = 2131230781;
			
			public const int box_count = 2131230782;
			
			public const int BPrintInfo = 2131231684;
			
			public const int browser_actions_header_text = 2131230783;
			
			public const int browser_actions_menu_items = 2131230786;
			
			public const int browser_actions_menu_item_icon = 2131230784;
			
			public const int browser_actions_menu_item_text = 2131230785;
			
			public const int browser_actions_menu_view = 2131230787;
			
			public const int bSDHelpTips = 2131230766;
			
			public const int bSDStartConversation = 2131230767;
			
			public const int BSendEmail = 2131231685;
			
			public const int bSMAllTutsDone = 2131230768;
			
			public const int bSMAllTutsReset = 2131230769;
			
			public const int bSMFilterType = 2131230770;
			
			public const int bSMPrintInfo = 2131230771;
			
			public const int bSMQHS2Mode = 2131230772;
			
			public const int bSMVErrMode = 2131230773;
			
			public const int bSMVHS2Mode = 2131230774;
			
			public const int btn_next = 2131231686;
			
			public const int btn_useBravodex = 2131231687;
			
			public const int btnAdBravodexOneClose = 2131231688;
			
			public const int btnAdBravodexOneWebPrem = 2131231689;
			
			public const int BTutAllDone = 2131231690;
			
			public const int BTutAllReset = 2131231691;
			
			public const int BTutFilterType = 2131231692;
			
			public const int bTutMenuGotIt = 2131230775;
			
			public const int bTutMenuHelpTips = 2131230776;
			
			public const int BTutQHS2Mode = 2131231693;
			
			public const int BTutVErrMode = 2131231694;
			
			public const int BTutVHS2Mode = 2131231695;
			
			public const int but1 = 2131231696;
			
			public const int but2 = 2131231697;
			
			public const int but3 = 2131231698;
			
			public const int but_back = 2131231699;
			
			public const int but_next = 2131231700;
			
			public const int but_skip = 2131231701;
			
			public const int butAdd = 2131230788;
			
			public const int butBestFit = 2131230789;
			
			public const int butCancel = 2131230790;
			
			public const int butDelete = 2131230791;
			
			public const int butFree3D = 2131230792;
			
			public const int butInfo = 2131230793;
			
			public const int butIrrCurveFP = 2131230794;
			
			public const int butIrrShapeFP = 2131230795;
			
			public const int butLeft = 2131231702;
			
			public const int butNext = 2131231703;
			
			public const int butPlanView = 2131230796;
			
			public const int butRenew = 2131230797;
			
			public const int butShare = 2131230798;
			
			public const int button = 2131230801;
			
			public const int button0 = 2131231704;
			
			public const int button1 = 2131230802;
			
			public const int buttonAnyMode = 2131230803;
			
			public const int buttonAvgClear = 2131231705;
			
			public const int buttonAvgSave = 2131231706;
			
			public const int buttonAvgSaved = 2131231707;
			
			public const int buttonAvgWarn = 2131231708;
			
			public const int buttonBestFit = 2131231709;
			
			public const int buttonClear = 2131230804;
			
			public const int buttonClearAvg = 2131230805;
			
			public const int buttonClearFilter = 2131231710;
			
			public const int buttonDelete = 2131230806;
			
			public const int ButtonDelete = 2131231711;
			
			public const int buttonExport = 2131230807;
			
			public const int ButtonFilterMode = 2131231712;
			
			public const int ButtonFilterName = 2131231713;
			
			public const int buttonFinish = 2131230808;
			
			public const int buttonFree3D = 2131231714;
			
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
			
			public const int buttonModeBack = 2131231715;
			
			public const int buttonModeFilter = 2131230819;
			
			public const int buttonNameFilter = 2131230820;
			
			public const int buttonOpen = 2131230821;
			
			public const int ButtonOpen = 2131231716;
			
			public const int buttonPanel = 2131230822;
			
			public const int buttonPlanView = 2131231717;
			
			public const int buttonPlay = 2131230823;
			
			public const int buttonPrivacy = 2131230824;
			
			public const int buttonReplay = 2131230825;
			
			public const int buttonRight = 2131230826;
			
			public const int buttonSaveAvg = 2131230827;
			
			public const int buttonSaved = 2131230829;
			
			public const int buttonSavedMeasurements = 2131231718;
			
			public const int buttonSaveNew = 2131230828;
			
			public const int buttonShare = 2131230830;
			
			public const int ButtonShare = 2131231719;
			
			public const int buttonSkip = 2131230831;
			
			public const int buttonsLayout = 2131230835;
			
			public const int buttonStartMeasurement = 2131230832;
			
			public const int buttonSubmit = 2131231720;
			
			public const int buttonVideoLink = 2131230833;
			
			public const int buttonWarnAvg = 2131230834;
			
			public const int buttonWarnings = 2131231721;
			
			public const int butTraj3DFP = 2131230799;
			
			public const int butWarnings = 2131230800;
			
			public const int bVolume = 2131230777;
			
			public const int calibrate = 2131231722;
			
			public const int CalibrateTitle = 2131231723;
			
			public const int cancel_action = 2131230836;
			
			public const int cancel_button = 2131230837;
			
			public const int card_visible_2d = 2131231724;
			
			public const int card_visible_3d = 2131231725;
			
			public const int card_visible_angle = 2131231726;
			
			public const int card_visible_distance = 2131231727;
			
			public const int card_visible_gradient = 2131231728;
			
			public const int card_visible_level = 2131231729;
			
			public const int CB_ArcShowConfidence = 2131231730;
			
			public const int CB_CircleShowConfidence = 2131231731;
			
			public const int cbAM_Confidence = 2131230838;
			
			public const int cbCM_Confidence = 2131230839;
			
			public const int cbSDCalibration = 2131230840;
			
			public const int cbSDMeasurement = 2131230841;
			
			public const int cbSDSettings = 2131230842;
			
			public const int CBSendDataCalibration = 2131231732;
			
			public const int CBSendDataMeasurement = 2131231733;
			
			public const int CBSendDataSettings = 2131231734;
			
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
			
			public const int critImages = 2131231735;
			
			public const int CTRL = 2131230721;
			
			public const int custom = 2131230894;
			
			public const int customPanel = 2131230895;
			
			public const int cv2D = 2131231736;
			
			public const int cv2DAreaMode = 2131230896;
			
			public const int cv2DAreaOption = 2131230897;
			
			public const int cv2DModes = 2131230898;
			
			public const int cv3D = 2131231737;
			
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
			
			public const int CV_3DDataOptions = 2131231738;
			
			public const int CV_3DTraj = 2131231739;
			
			public const int CV_About = 2131231740;
			
			public const int CV_Achievements = 2131231741;
			
			public const int CV_ArcMode = 2131231742;
			
			public const int CV_Area = 2131231743;
			
			public const int CV_AutoFinish = 2131231744;
			
			public const int CV_BravodexAccount = 2131231745;
			
			public const int CV_CalibrationPhone = 2131231746;
			
			public const int CV_CircleMode = 2131231747;
			
			public const int CV_Developer = 2131231748;
			
			public const int CV_DigitalLevel = 2131231749;
			
			public const int CV_Help3DTraj = 2131231750;
			
			public const int CV_HelpArc = 2131231751;
			
			public const int CV_HelpArea2D = 2131231752;
			
			public const int CV_HelpCircle = 2131231753;
			
			public const int CV_HelpDigitalLevel = 2131231754;
			
			public const int CV_HelpIrregularCurve = 2131231755;
			
			public const int CV_HelpIS = 2131231756;
			
			public const int CV_HelpISOutput = 2131231757;
			
			public const int CV_HelpObject = 2131231758;
			
			public const int CV_HelpP3DDimsLabels = 2131231759;
			
			public const int CV_HelpP3DShowError = 2131231760;
			
			public const int CV_HelpP3DShowLastLeg = 2131231761;
			
			public const int CV_HelpPoints3D = 2131231762;
			
			public const int CV_HelpPolygonDimsLabels = 2131231763;
			
			public const int CV_HelpPolygonMode = 2131231764;
			
			public const int CV_HelpPolygonShowLastLeg = 2131231765;
			
			public const int CV_HelpSpace = 2131231766;
			
			public const int CV_HelpVolume3D = 2131231767;
			
			public const int CV_IrregularCurve = 2131231768;
			
			public const int CV_IrregularShape = 2131231769;
			
			public const int CV_KeepData = 2131231770;
			
			public const int CV_MeasurementTips = 2131231771;
			
			public const int CV_MeasurementUnits = 2131231772;
			
			public const int CV_MeasureUsing = 2131231773;
			
			public const int CV_MMO = 2131231774;
			
			public const int CV_ObjectMode = 2131231775;
			
			public const int CV_ObjectModeP2P = 2131231776;
			
			public const int CV_PhoneDimensions = 2131231777;
			
			public const int CV_Points3D = 2131231778;
			
			public const int CV_PolygonMode = 2131231779;
			
			public const int CV_ResetDefaults = 2131231780;
			
			public const int CV_SavedMeasurementOptions = 2131231781;
			
			public const int CV_Sensitivity = 2131231782;
			
			public const int CV_Sounds = 2131231783;
			
			public const int CV_SpaceMode = 2131231784;
			
			public const int CV_Support = 2131231785;
			
			public const int CV_TellFriend = 2131231786;
			
			public const int CV_Tutorial = 2131231787;
			
			public const int CV_Volume = 2131231788;
			
			public const int cvAbout = 2131230914;
			
			public const int cvAchievements = 2131230915;
			
			public const int cvAMOutputOption = 2131230913;
			
			public const int cvAngle = 2131231789;
			
			public const int cvAngleModes = 2131230916;
			
			public const int cvArcMode = 2131230917;
			
			public const int cvAutoFinish = 2131230918;
			
			public const int cvCalibrationPhone = 2131230920;
			
			public const int cvCircleMode = 2131230921;
			
			public const int cvCMOutputOption = 2131230919;
			
			public const int cvDeveloperMenu = 2131230922;
			
			public const int cvDigitalLevelMode = 2131230923;
			
			public const int cvDigitalLevelOption = 2131230924;
			
			public const int cvDistance = 2131231790;
			
			public const int cvDistanceModes = 2131230925;
			
			public const int cvGradient = 2131231791;
			
			public const int cvGradientModes = 2131230926;
			
			public const int cvIrrCurve = 2131230930;
			
			public const int cvIrrCurveFP = 2131230931;
			
			public const int cvIrShape = 2131230927;
			
			public const int cvIrShapeOption = 2131230928;
			
			public const int cvIrShapeOutput = 2131230929;
			
			public const int cvKeepData = 2131230932;
			
			public const int cvLevel = 2131231792;
			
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
			
			public const int deviceRecyclerView = 2131231793;
			
			public const int dimensions = 2131230965;
			
			public const int direct = 2131230966;
			
			public const int disableHome = 2131230967;
			
			public const int display_always = 2131230968;
			
			public const int EditAlgNum = 2131231794;
			
			public const int EditDialogTest = 2131231795;
			
			public const int EditDimLineFactor = 2131231796;
			
			public const int EditMaxMoveTime = 2131231797;
			
			public const int EditMinBatteryVoltageThreshold = 2131231798;
			
			public const int EditMinDurFL = 2131231799;
			
			public const int EditMinDurPL = 2131231800;
			
			public const int EditMinDurSL = 2131231801;
			
			public const int EditNoJerkWindow = 2131231802;
			
			public const int EditParam1 = 2131231803;
			
			public const int EditParam2 = 2131231804;
			
			public const int EditParam3 = 2131231805;
			
			public const int EditParam4 = 2131231806;
			
			public const int EditRefPtX = 2131231807;
			
			public const int EditRefPtY = 2131231808;
			
			public const int EditRefPtZ = 2131231809;
			
			public const int EditSampFreq = 2131231810;
			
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
			
			public const int editTextConfirmEmail = 2131231811;
			
			public const int editTextDialogTest = 2131230988;
			
			public const int edit_query = 2131230989;
			
			public const int editTextEmail = 2131231812;
			
			public const int editTextFirstName = 2131231813;
			
			public const int editTextLastName = 2131231814;
			
			public const int EditThJerk = 2131231815;
			
			public const int EditThStaticAcc = 2131231816;
			
			public const int EditThStaticGyr = 2131231817;
			
			public const int end = 2131230990;
			
			public const int end_padder = 2131230991;
			
			public const int enterAlways = 2131230992;
			
			public const int enterAlwaysCollapsed = 2131230993;
			
			public const int et3DPEmail = 2131230994;
			
			public const int ET_FPDistance = 2131231818;
			
			public const int ET_FPTime = 2131231819;
			
			public const int ET_Password = 2131231820;
			
			public const int ET_Smaltz_Product_Line = 2131231821;
			
			public const int ET_Smaltz_SKU = 2131231822;
			
			public const int ET_Username = 2131231823;
			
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
			
			public const int finishButton = 2131231824;
			
			public const int @fixed = 2131231012;
			
			public const int fl_Timer = 2131231825;
			
			public const int flTimer = 2131231013;
			
			public const int forever = 2131231014;
			
			public const int frameAverageResult = 2131231015;
			
			public const int frameAvgResult = 2131231826;
			
			public const int frameLayout1 = 2131231016;
			
			public const int frameLayoutDepth = 2131231017;
			
			public const int frameLayoutLeft = 2131231018;
			
			public const int frameLayoutLength = 2131231019;
			
			public const int frameLayoutRight = 2131231020;
			
			public const int frameLayoutWidth = 2131231021;
			
			public const int frameResultsTable = 2131231022;
			
			public const int frameVideo = 2131231827;
			
			public const int FUNCTION = 2131230722;
			
			public const int ghost_view = 2131231023;
			
			public const int gifImageView = 2131231828;
			
			public const int gone = 2131231024;
			
			public const int group_divider = 2131231025;
			
			public const int guideView = 2131231829;
			
			public const int guideView1 = 2131231026;
			
			public const int guideline = 2131231027;
			
			public const int guideline1 = 2131231028;
			
			public const int guideline2 = 2131231029;
			
			public const int guideline3 = 2131231030;
			
			public const int guidelineH = 2131231031;
			
			public const int HelpImage = 2131231830;
			
			public const int home = 2131231032;
			
			public const int homeAsUp = 2131231033;
			
			public const int hsvPDDepth = 2131231034;
			
			public const int hsvPDLength = 2131231035;
			
			public const int hsvPDWidth = 2131231036;
			
			public const int IB_GenPassword = 2131231831;
			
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
			
			public const int imgCalibrate = 2131231832;
			
			public const int imgCalibrateConf1 = 2131231833;
			
			public const int imgCalibrateConf2 = 2131231834;
			
			public const int imgCalibrateConf3 = 2131231835;
			
			public const int imgCalibrateConf4 = 2131231836;
			
			public const int imgCalibrateConf5 = 2131231837;
			
			public const int imgCalibrateConf6 = 2131231838;
			
			public const int info = 2131231060;
			
			public const int inline = 2131231061;
			
			public const int instruction = 2131231839;
			
			public const int invisible = 2131231062;
			
			public const int italic = 2131231063;
			
			public const int item_touch_helper_previous_elevation = 2131231064;
			
			public const int IV_CalibratedPhone = 2131231840;
			
			public const int iv_device = 2131231841;
			
			public const int iv_device1 = 2131231842;
			
			public const int iv_GreenMan = 2131231843;
			
			public const int IV_HPWarn = 2131231844;
			
			public const int IV_HPWarnArea = 2131231845;
			
			public const int IV_HPWarnGradient = 2131231846;
			
			public const int IV_HPWarnVolume = 2131231847;
			
			public const int iv_RedMan = 2131231848;
			
			public const int iv_SignalImage = 2131231849;
			
			public const int iv_TB_Foreground = 2131231850;
			
			public const int IV_Tick = 2131231851;
			
			public const int IV_Warn = 2131231852;
			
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
			
			public const int layout_Logo_Banner = 2131231853;
			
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
			
			public const int ll_Button_List = 2131231854;
			
			public const int ll_content_2d = 2131231855;
			
			public const int ll_content_3d = 2131231856;
			
			public const int ll_content_angle = 2131231857;
			
			public const int ll_content_distance = 2131231858;
			
			public const int ll_content_gradient = 2131231859;
			
			public const int ll_content_level = 2131231860;
			
			public const int LL_SummaryOverview2DA = 2131231861;
			
			public const int LL_SummaryOverview3DP = 2131231862;
			
			public const int LL_SummaryOverview3DT = 2131231863;
			
			public const int LL_SummaryOverview3DV = 2131231864;
			
			public const int LL_SummaryOverviewArc = 2131231865;
			
			public const int LL_SummaryOverviewCircle = 2131231866;
			
			public const int LL_SummaryOverviewDigitalLevel = 2131231867;
			
			public const int LL_SummaryOverviewIC = 2131231868;
			
			public const int LL_SummaryOverviewIS = 2131231869;
			
			public const int LL_SummaryOverviewObject = 2131231870;
			
			public const int LL_SummaryOverviewPolygon = 2131231871;
			
			public const int LL_SummaryOverviewSpace = 2131231872;
			
			public const int llBottomButtons = 2131231110;
			
			public const int llBravodexButton = 2131231111;
			
			public const int llExpandableContainer01 = 2131231873;
			
			public const int llExpandableContainer02 = 2131231874;
			
			public const int llExpandableContainer03 = 2131231875;
			
			public const int llExpandableContainer04 = 2131231876;
			
			public const int llExpandableContainer05 = 2131231877;
			
			public const int llExpandableContainer06 = 2131231878;
			
			public const int llResultInfo = 2131231112;
			
			public const int llTutRGM = 2131231113;
			
			public const int loadingIndicator = 2131231114;
			
			public const int LoadingIndicator = 2131231879;
			
			public const int logo_banner = 2131231880;
			
			public const int logoAnimation = 2131231881;
			
			public const int LogoBanner = 2131231882;
			
			public const int logoBanner = 2131231883;
			
			public const int logobanner_tutmenu = 2131231884;
			
			public const int logoBannerAnimation = 2131231115;
			
			public const int logoBannerButtonLeft = 2131231116;
			
			public const int logoBannerButtonRight = 2131231117;
			
			public const int logoBannerView1 = 2131231118;
			
			public const int logobview = 2131231885;
			
			public const int m3dClose3DPath = 2131231119;
			
			public const int m3dDataFormat = 2131231120;
			
			public const int m3dEmail = 2131231121;
			
			public const int m3dOutputMode = 2131231122;
			
			public const int main_logobanner = 2131231886;
			
			public const int mainFrameLayout1 = 2131231123;
			
			public const int MainHelpRadioButtonGuide = 2131231887;
			
			public const int MainHelpRadioButtonSendData = 2131231888;
			
			public const int MainHelpRadioButtonTutorial = 2131231889;
			
			public const int MainHelpRadioButtonYoutube = 2131231890;
			
			public const int MainText = 2131231891;
			
			public const int mainText = 2131231892;
			
			public const int masked = 2131231124;
			
			public const int mbvPDDepth = 2131231125;
			
			public const int mbvPDLength = 2131231126;
			
			public const int mbvPDWidth = 2131231127;
			
			public const int measTipToggle = 2131231893;
			
			public const int media_actions = 2131231128;
			
			public const int menuFrame = 2131231129;
			
			public const int message = 2131231130;
			
			public const int messenger_send_button = 2131231131;
			
			public const int META = 2131230723;
			
			public const int miAerialPhoto = 2131231894;
			
			public const int miCaliper = 2131231895;
			
			public const int miCrossSection = 2131231896;
			
			public const int miDataExchange = 2131231897;
			
			public const int middle = 2131231132;
			
			public const int miDigitalLevel = 2131231898;
			
			public const int miGradientDegPerMeter = 2131231899;
			
			public const int miGradientDegrees = 2131231900;
			
			public const int miHeight = 2131231901;
			
			public const int miIrregularArea = 2131231902;
			
			public const int miLaserLevel = 2131231903;
			
			public const int miLevel = 2131231904;
			
			public const int miLineMeasure = 2131231905;
			
			public const int miMapMeasure = 2131231906;
			
			public const int miMeasuringWheel = 2131231907;
			
			public const int mini = 2131231133;
			
			public const int miOpenAngle = 2131231908;
			
			public const int miOpenAngle3D = 2131231909;
			
			public const int miPondVolume = 2131231910;
			
			public const int miProtractor = 2131231911;
			
			public const int miProtractor3D = 2131231912;
			
			public const int miRulerRigid = 2131231913;
			
			public const int miRulerTape = 2131231914;
			
			public const int miSendFeedback = 2131231915;
			
			public const int miSep01 = 2131231916;
			
			public const int miSep02 = 2131231917;
			
			public const int miSep03 = 2131231918;
			
			public const int miSquare = 2131231919;
			
			public const int miSurfaceArea = 2131231920;
			
			public const int miThreadGauge = 2131231921;
			
			public const int mmi_3dpoints_r3 = 2131231922;
			
			public const int mmi_angle_r4 = 2131231923;
			
			public const int mmi_averagepoints_r3 = 2131231924;
			
			public const int mmi_canopydepth_r3 = 2131231925;
			
			public const int mmi_classicbravodex_r3 = 2131231926;
			
			public const int mmi_collect3dpoints_r3 = 2131231927;
			
			public const int mmi_collectflightpoints_r3 = 2131231928;
			
			public const int mmi_collectpoints_r3 = 2131231929;
			
			public const int mmi_collectpoints_r3_area = 2131231930;
			
			public const int mmi_collectpoints_r3_path = 2131231931;
			
			public const int mmi_collectpoints_r3_volume = 2131231932;
			
			public const int mmi_corridor_r3 = 2131231933;
			
			public const int mmi_decliningangle_r3 = 2131231934;
			
			public const int mmi_distance_r3 = 2131231935;
			
			public const int mmi_elevationangle_r3 = 2131231936;
			
			public const int mmi_gradient_r3 = 2131231937;
			
			public const int mmi_height_r3 = 2131231938;
			
			public const int mmi_heightatslopedistance_r3 = 2131231939;
			
			public const int mmi_hornheightdifference_r3 = 2131231940;
			
			public const int mmi_levelplane_r3 = 2131231941;
			
			public const int mmi_levelpoint_r3 = 2131231942;
			
			public const int mmi_levelpointpoint_r3 = 2131231943;
			
			public const int mmi_measurewheel_r3 = 2131231944;
			
			public const int mmi_parallelline_r3 = 2131231945;
			
			public const int mmi_reclineangle_r3 = 2131231946;
			
			public const int mmi_scale_r3 = 2131231947;
			
			public const int mmi_selectpoints_r3 = 2131231948;
			
			public const int mmi_slopeparallelline_r3 = 2131231949;
			
			public const int modeAnimation = 2131231134;
			
			public const int modeBackButton = 2131231135;
			
			public const int modeBravodex = 2131231950;
			
			public const int modeClickOverlay = 2131231951;
			
			public const int modeImage = 2131231952;
			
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
			
			public const int MoveStat = 2131231953;
			
			public const int mtrl_child_content_container = 2131231166;
			
			public const int mtrl_internal_children_alpha_tag = 2131231167;
			
			public const int multiply = 2131231168;
			
			public const int my_logo_banner = 2131231954;
			
			public const int navigation_header_container = 2131231169;
			
			public const int never = 2131231170;
			
			public const int never_display = 2131231171;
			
			public const int none = 2131231172;
			
			public const int normal = 2131231173;
			
			public const int notification_background = 2131231174;
			
			public const int notification_main_column = 2131231175;
			
			public const int notification_main_column_container = 2131231176;
			
			public const int numberPicker1 = 2131231177;
			
			public const int numberPickerModeList = 2131231955;
			
			public const int open_graph = 2131231178;
			
			public const int outline = 2131231179;
			
			public const int overlayGuide = 2131231956;
			
			public const int packed = 2131231180;
			
			public const int page = 2131231181;
			
			public const int parallax = 2131231182;
			
			public const int parent = 2131231183;
			
			public const int parentPanel = 2131231184;
			
			public const int parent_matrix = 2131231185;
			
			public const int pauseImage = 2131231186;
			
			public const int PB_Connecting = 2131231957;
			
			public const int pbBusySpinner = 2131231187;
			
			public const int percent = 2131231188;
			
			public const int phoneDimensions = 2131231958;
			
			public const int pin = 2131231189;
			
			public const int progressBar1 = 2131231190;
			
			public const int progress_bar = 2131231191;
			
			public const int progress_circular = 2131231192;
			
			public const int progress_horizontal = 2131231193;
			
			public const int radio = 2131231194;
			
			public const int radio_feedback = 2131231959;
			
			public const int radio_generate_pdf = 2131231960;
			
			public const int radio_help = 2131231961;
			
			public const int radio_overlay = 2131231962;
			
			public const int radio_sensitivity_high = 2131231963;
			
			public const int radio_sensitivity_low = 2131231964;
			
			public const int radio_sensitivity_medium = 2131231965;
			
			public const int radio_tutorial = 2131231966;
			
			public const int radioButton1 = 2131231195;
			
			public const int radioButton2 = 2131231196;
			
			public const int radioButton3 = 2131231197;
			
			public const int radioButton4 = 2131231198;
			
			public const int RadioButtonEmail = 2131231967;
			
			public const int RadioButtonFAQ = 2131231968;
			
			public const int RadioButtonVideo = 2131231969;
			
			public const int radioGroup1 = 2131231199;
			
			public const int RadModeElit = 2131231970;
			
			public const int RadModeLow = 2131231971;
			
			public const int RadModeMedium = 2131231972;
			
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
			
			public const int RB_ArcMode = 2131231973;
			
			public const int RB_ArcMode3Point = 2131231974;
			
			public const int RB_ArcMode4Point = 2131231975;
			
			public const int RB_ArcMode5Point = 2131231976;
			
			public const int RB_ArcModeMOP_ARC_MODE_I = 2131231977;
			
			public const int RB_ArcModeMOP_ARC_MODE_II = 2131231978;
			
			public const int RB_CircleMode = 2131231979;
			
			public const int RB_CircleMode3Point = 2131231980;
			
			public const int RB_CircleMode4Point = 2131231981;
			
			public const int RB_CircleMode5Point = 2131231982;
			
			public const int RB_CircleModeFit = 2131231983;
			
			public const int RB_DigitalLevel = 2131231984;
			
			public const int RB_DigitalLevelIndisMasl = 2131231985;
			
			public const int RB_DigitalLevelIndisNm = 2131231986;
			
			public const int RB_DimsLabelsDist = 2131231987;
			
			public const int RB_DimsLabelsLabels = 2131231988;
			
			public const int RB_DimsLabelsNone = 2131231989;
			
			public const int RB_FPDistance = 2131231990;
			
			public const int RB_FPTime = 2131231991;
			
			public const int RB_ISMode = 2131231992;
			
			public const int RB_ISModeContinuous = 2131231993;
			
			public const int RB_ISModeFlightPoints = 2131231994;
			
			public const int RB_ISModeMerged = 2131231995;
			
			public const int RB_ISModeSeperate = 2131231996;
			
			public const int RB_ISOutput = 2131231997;
			
			public const int RB_ObjectMode = 2131231998;
			
			public const int RB_ObjectP2P = 2131231999;
			
			public const int RB_ObjectP2Pts = 2131232000;
			
			public const int RB_P3DDimsLabels = 2131232001;
			
			public const int RB_PolygonDimsLabels = 2131232002;
			
			public const int RB_PolygonDimsLabelsDist = 2131232003;
			
			public const int RB_PolygonDimsLabelsLabels = 2131232004;
			
			public const int RB_PolygonDimsLabelsNone = 2131232005;
			
			public const int RB_SpaceMode = 2131232006;
			
			public const int RB_SpaceP2P = 2131232007;
			
			public const int RB_SpacePts = 2131232008;
			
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
			
			public const int rbHelp1 = 2131232009;
			
			public const int rbHelp2 = 2131232010;
			
			public const int rbHelp3 = 2131232011;
			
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
			
			public const int relative_lyt = 2131232012;
			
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
			
			public const int resetDefaultsButton = 2131232013;
			
			public const int ResultCell1 = 2131232014;
			
			public const int ResultCell2 = 2131232015;
			
			public const int ResultCell3 = 2131232016;
			
			public const int ResultCell4 = 2131232017;
			
			public const int ResultCell5 = 2131232018;
			
			public const int resultCellView1 = 2131231251;
			
			public const int resultCellView2 = 2131231252;
			
			public const int resultCellView3 = 2131231253;
			
			public const int resultCellView4 = 2131231254;
			
			public const int resultCellView5 = 2131231255;
			
			public const int rg3DPDimsLabels = 2131231256;
			
			public const int rg3DPFormat = 2131231257;
			
			public const int rg3DPOutputMode = 2131231258;
			
			public const int RG_FP = 2131232019;
			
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
			
			public const int RV_List = 2131232020;
			
			public const int rvMenu = 2131231272;
			
			public const int rvModList = 2131231273;
			
			public const int rvRecyclerView = 2131232021;
			
			public const int save_image_matrix = 2131231274;
			
			public const int save_non_transition_alpha = 2131231275;
			
			public const int save_scale_type = 2131231276;
			
			public const int savedMeasOpt = 2131232022;
			
			public const int sbSMOEraseAll = 2131231277;
			
			public const int sbSMOLegacy = 2131231278;
			
			public const int sbSMOMeasurements = 2131231279;
			
			public const int sbTFFollowTw = 2131231280;
			
			public const int sbTFLikeFB = 2131231281;
			
			public const int sbTFRateReview = 2131231282;
			
			public const int sbTFShare = 2131231283;
			
			public const int screen = 2131231284;
			
			public const int scroll = 2131231285;
			
			public const int scroll_tutmenu = 2131232023;
			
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
			
			public const int secret = 2131232024;
			
			public const int select_dialog_listview = 2131231302;
			
			public const int selected = 2131231303;
			
			public const int sensitivity = 2131232025;
			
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
			
			public const int skiaview = 2131232026;
			
			public const int skillBarView1 = 2131231320;
			
			public const int small = 2131231321;
			
			public const int smallLabel = 2131231322;
			
			public const int snackbar_action = 2131231323;
			
			public const int snackbar_text = 2131231324;
			
			public const int snap = 2131231325;
			
			public const int snapMargins = 2131231326;
			
			public const int sofSMOShowDateTime = 2131231327;
			
			public const int soundToggle = 2131232027;
			
			public const int space1 = 2131231328;
			
			public const int Space1 = 2131232028;
			
			public const int space2 = 2131231329;
			
			public const int Space2 = 2131232029;
			
			public const int space3 = 2131231330;
			
			public const int Space3 = 2131232030;
			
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
			
			public const int statDot1 = 2131232031;
			
			public const int statDot2 = 2131232032;
			
			public const int status_bar_latest_event_content = 2131231341;
			
			public const int stretch = 2131231342;
			
			public const int subTextView = 2131231343;
			
			public const int submenuarrow = 2131231344;
			
			public const int submit_area = 2131231345;
			
			public const int SubTitle = 2131232033;
			
			public const int supportButton = 2131232034;
			
			public const int SV_MMO = 2131232035;
			
			public const int svCardViews = 2131231346;
			
			public const int sw2DAAutoMode = 2131231347;
			
			public const int sw3DPClosePath = 2131231348;
			
			public const int sw3DPShowError = 2131231349;
			
			public const int sw3DPShowLastLeg = 2131231350;
			
			public const int sw3DTrajClosePath = 2131231351;
			
			public const int sw3DVAutoMode = 2131231352;
			
			public const int SW_Auto2DA = 2131232036;
			
			public const int SW_Auto3DV = 2131232037;
			
			public const int SW_AutoFinish = 2131232038;
			
			public const int SW_MeasurementTips = 2131232039;
			
			public const int SW_ObjectModeP2P = 2131232040;
			
			public const int SW_P3DClosePath = 2131232041;
			
			public const int SW_P3DShowError = 2131232042;
			
			public const int SW_P3DShowLastLeg = 2131232043;
			
			public const int SW_PolygonClosePath = 2131232044;
			
			public const int SW_PolygonShowLastLeg = 2131232045;
			
			public const int SW_Sounds = 2131232046;
			
			public const int SW_Traj3DClosePath = 2131232047;
			
			public const int swAutoFinish = 2131231353;
			
			public const int SwitchAllCritiques = 2131232048;
			
			public const int SwitchAllowRate = 2131232049;
			
			public const int SwitchDebugMode = 2131232050;
			
			public const int SwitchFloatData = 2131232051;
			
			public const int SwitchHappy = 2131232052;
			
			public const int SwitchHightPrecision = 2131232053;
			
			public const int SwitchOverrideRefPt = 2131232054;
			
			public const int SwitchRate = 2131232055;
			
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
			
			public const int tellFriendButton = 2131232056;
			
			public const int text = 2131231398;
			
			public const int text2 = 2131231399;
			
			public const int textCopyright = 2131231400;
			
			public const int textInstruction = 2131231401;
			
			public const int textMultiStepResult = 2131231402;
			
			public const int textPatents = 2131231403;
			
			public const int textResult = 2131231404;
			
			public const int textResultTextView = 2131232057;
			
			public const int textRightArrow = 2131231405;
			
			public const int textSettingsButtonMain = 2131231406;
			
			public const int textSpacerNoButtons = 2131231407;
			
			public const int textSpacerNoTitle = 2131231408;
			
			public const int textStart = 2131231409;
			
			public const int textUserId = 2131231410;
			
			public const int textVersion = 2131231411;
			
			public const int textView1 = 2131231412;
			
			public const int TextView1 = 2131232058;
			
			public const int textView16b = 2131231413;
			
			public const int textView1701 = 2131231414;
			
			public const int textView1801 = 2131231415;
			
			public const int textView19 = 2131231416;
			
			public const int textView1901 = 2131231417;
			
			public const int TextView2 = 2131232059;
			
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
			
			public const int textViewAvgLabel = 2131232060;
			
			public const int textViewAvgResult = 2131232061;
			
			public const int textViewCalibrate = 2131231447;
			
			public const int textViewDevName = 2131231448;
			
			public const int textViewDialogTest = 2131231449;
			
			public const int textViewHeader = 2131232062;
			
			public const int textViewInstruction = 2131231450;
			
			public const int textViewMAINMENUTOP1 = 2131232063;
			
			public const int textViewModeMenuItemText = 2131232064;
			
			public const int textViewModeMenuItemTitle = 2131232065;
			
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
			
			public const int tut_label = 2131232066;
			
			public const int tutorialButton = 2131232067;
			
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
			
			public const int TV_BattVolt = 2131232068;
			
			public const int TV_BravodexAccount = 2131232069;
			
			public const int TV_ConnStatus = 2131232070;
			
			public const int tv_device = 2131232071;
			
			public const int tv_device1 = 2131232072;
			
			public const int tv_DeviceName = 2131232073;
			
			public const int TV_File_Name = 2131232074;
			
			public const int TV_FWVersion = 2131232075;
			
			public const int TV_HPWarn = 2131232076;
			
			public const int TV_KeepData = 2131232077;
			
			public const int tv_line1 = 2131232078;
			
			public const int tv_line2 = 2131232079;
			
			public const int TV_MACAddress = 2131232080;
			
			public const int TV_Measure_Roof_Ampere = 2131232081;
			
			public const int TV_Measure_Roof_Watts = 2131232082;
			
			public const int TV_MeasurementUnits = 2131232083;
			
			public const int TV_MeasureUsing = 2131232084;
			
			public const int TV_MenuItem = 2131232085;
			
			public const int TV_MenuSub = 2131232086;
			
			public const int TV_MenuTitle = 2131232087;
			
			public const int TV_ModName = 2131232088;
			
			public const int TV_PhoneDimensions = 2131232089;
			
			public const int tv_selectedDevice = 2131232090;
			
			public const int tv_SelectMode = 2131232091;
			
			public const int TV_Sensitivity = 2131232092;
			
			public const int TV_SerialNumber = 2131232093;
			
			public const int TV_Smaltz_HandDelta_Txt = 2131232094;
			
			public const int TV_SummaryExpander2DA = 2131232095;
			
			public const int TV_SummaryExpander3DP = 2131232096;
			
			public const int TV_SummaryExpander3DT = 2131232097;
			
			public const int TV_SummaryExpander3DV = 2131232098;
			
			public const int TV_SummaryExpanderArc = 2131232099;
			
			public const int TV_SummaryExpanderCircle = 2131232100;
			
			public const int TV_SummaryExpanderDigitalLevel = 2131232101;
			
			public const int TV_SummaryExpanderIC = 2131232102;
			
			public const int TV_SummaryExpanderIS = 2131232103;
			
			public const int TV_SummaryExpanderObject = 2131232104;
			
			public const int TV_SummaryExpanderPolygon = 2131232105;
			
			public const int TV_SummaryExpanderSpace = 2131232106;
			
			public const int TV_SummarySettingP3DClosePath = 2131232107;
			
			public const int TV_SummarySettingP3DShowError = 2131232108;
			
			public const int TV_SummarySettingP3DShowLastLeg = 2131232109;
			
			public const int TV_SummarySettingPolygonClosePath = 2131232110;
			
			public const int TV_SummarySettingPolygonShowLastLeg = 2131232111;
			
			public const int TV_SummarySettingT3DClosePath = 2131232112;
			
			public const int tv_tabletWarning = 2131232113;
			
			public const int tv_tabletWarning1 = 2131232114;
			
			public const int tv_tabletWarning1_1 = 2131232115;
			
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
			
			public const int tvExpand01 = 2131232116;
			
			public const int tvExpand02 = 2131232117;
			
			public const int tvExpand03 = 2131232118;
			
			public const int tvExpand04 = 2131232119;
			
			public const int tvExpand05 = 2131232120;
			
			public const int tvExpand06 = 2131232121;
			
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
			
			public const int tvTouchOnce = 2131232122;
			
			public const int tvTutMenuQuestion = 2131231619;
			
			public const int tvTutMenuTitle = 2131231620;
			
			public const int tvTutorial = 2131231621;
			
			public const int tvTutorialLabel = 2131231622;
			
			public const int TVUserID = 2131232123;
			
			public const int tvValue = 2131231623;
			
			public const int tvVideoText = 2131231624;
			
			public const int tvWelcomeHeading = 2131231625;
			
			public const int tvWelcomeMessage = 2131231626;
			
			public const int tvWelcomeUnits = 2131231627;
			
			public const int tvWhatMeasure = 2131231628;
			
			public const int txt_expand_2d = 2131232124;
			
			public const int txt_expand_3d = 2131232125;
			
			public const int txt_expand_angle = 2131232126;
			
			public const int txt_expand_distance = 2131232127;
			
			public const int txt_expand_gradient = 2131232128;
			
			public const int txt_expand_level = 2131232129;
			
			public const int txtCode = 2131232130;
			
			public const int txtMain = 2131232131;
			
			public const int txtMain2 = 2131232132;
			
			public const int txtMainText = 2131232133;
			
			public const int txtNum = 2131232134;
			
			public const int txtTitle = 2131232135;
			
			public const int uniform = 2131231629;
			
			public const int units = 2131232136;
			
			public const int unknown = 2131231630;
			
			public const int unlabeled = 2131231631;
			
			public const int up = 2131231632;
			
			public const int useLogo = 2131231633;
			
			public const int vArrowDown = 2131231634;
			
			public const int vArrowUp = 2131231635;
			
			public const int videoView1 = 2131232137;
			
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
			
			public const int vTutMenuArrowDown = 2131232138;
			
			public const int vTutMenuArrowUp = 2131232139;
			
			public const int warning = 2131232140;
			
			public const int webview = 2131231653;
			
			public const int webviewFader = 2131231654;
			
			public const int withText = 2131231655;
			
			public const int wrap = 2131231656;
			
			public const int wrap_content = 2131231657;
		}
		
		public partial class Layout
		{
			
			public const int AboutActivity = 2131361837;
			
			public const int AccessoryPromoContactForm = 2131361792;
			
			public const int AchievementsActivity = 2131361838;
			
			public const int activity_drawmeasurement = 2131361793;
			
			public const int activity_drawmeasurement_land = 2131361794;
			
			public const int activity_introwebview = 2131361795;
			
			public const int activity_login_register = 2131361796;
			
			public const int activity_main = 2131361797;
			
			public const int Activity_PhoneSupport = 2131361798;
			
			public const int activity_preferences_about_2020 = 2131361799;
			
			public const int ActivityMeasureUsing = 2131361839;
			
			public const int ActivityMenu = 2131361800;
			
			public const int ActivityModuleList = 2131361840;
			
			public const int ActivityPairBravodexBLE = 2131361801;
			
			public const int ActivitySavedMeasurements = 2131361802;
			
			public const int ActivityVerifyBravodex = 2131361841;
			
			public const int ActivityVideoCal = 2131361842;
			
			public const int bravodex_rowcell_lv_savedmeasurement = 2131361803;
			
			public const int calhelp = 2131361804;
			
			public const int calibrate = 2131361805;
			
			public const int caseDimensQuestion_layout = 2131361806;
			
			public const int cell_critique_image = 2131361807;
			
			public const int ConfirmHelpDialog = 2131361808;
			
			public const int critique_layout = 2131361809;
			
			public const int critique_layout_land = 2131361810;
			
			public const int dialog_flightpoints = 2131361811;
			
			public const int dialog_savedmeasurements_listmodefilter = 2131361812;
			
			public const int dialog_sensitivity = 2131361813;
			
			public const int howWorks_layout = 2131361814;
			
			public const int layout_MMO = 2131361815;
			
			public const int layout_tutmenu = 2131361816;
			
			public const int LayoutModuleDetail = 2131361817;
			
			public const int ListElementPairBravodex = 2131361818;
			
			public const int MainHelpView = 2131361819;
			
			public const int MeasuringGreyman = 2131361820;
			
			public const int MeasuringLeftLandscape = 2131361821;
			
			public const int MeasuringRightLandscape = 2131361822;
			
			public const int menu_item = 2131361823;
			
			public const int Menu_SecretMenu = 2131361824;
			
			public const int Menu_SendData = 2131361825;
			
			public const int NotCompatActivity = 2131361843;
			
			public const int PhoneDimensionsActivity = 2131361844;
			
			public const int SavedMeasurementsOptionsActivity = 2131361845;
			
			public const int select_mode_help = 2131361826;
			
			public const int SensitivityLayout = 2131361827;
			
			public const int SettingsLayout = 2131361828;
			
			public const int TellFriendActivity = 2131361846;
			
			public const int UniversalBravodex = 2131361829;
			
			public const int UniversalBravodexLandscape = 2131361830;
			
			public const int UniversalBravodexLandscape2 = 2131361831;
			
			public const int view_busy = 2131361832;
			
			public const int view_logobanner = 2131361833;
			
			public const int view_measuremodeitem = 2131361834;
			
			public const int view_resultcell = 2131361835;
			
			public const int Wait_Dialog = 2131361836;
			
			public const int WelcomeUnitsActivity = 2131361847;
		}
		
		public partial class Raw
		{
			
			public const int angle_iso = 2131492864;
			
			public const int angle_phone = 2131492865;
			
			public const int area2d_hold = 2131492866;
			
			public const int brett_hold = 2131492867;
			
			public const int brett_hold_hx = 2131492868;
			
			public const int brett_phone = 2131492869;
			
			public const int gradient_iso = 2131492870;
			
			public const int handle_phone = 2131492871;
			
			public const int hlevel_hold = 2131492872;
			
			public const int hlevel_iso = 2131492873;
			
			public const int hx_hold = 2131492874;
			
			public const int incline_iso = 2131492875;
			
			public const int Mode_Area_Archaeology_Sample = 2131492876;
			
			public const int Mode_Area_dBExposure_Sample = 2131492877;
			
			public const int Mode_Area_dBExposure_Simple = 2131492878;
			
			public const int Mode_Area_Perimeter = 2131492879;
			
			public const int Mode_Area_SoundLevel_Sample = 2131492880;
			
			public const int Mode_Area_SoundLevel_Simple = 2131492881;
			
			public const int Mode_Area_Wallpaper = 2131492882;
			
			public const int Mode_Area_Wallpaper_V2 = 2131492883;
			
			public const int Mode_Distance_HumanEyeHeight_Phone = 2131492884;
			
			public const int Mode_Distance_HumanEyeHeight_Phone2 = 2131492885;
			
			public const int Mode_Distance_HumanEyeHeight_Phone3 = 2131492886;
			
			public const int Mode_Distance_Manhole_Phone = 2131492887;
			
			public const int Mode_Distance_ShadowRatios_30 = 2131492888;
			
			public const int Mode_Distance_Slope_Phone = 2131492889;
			
			public const int Mode_GolfSlope_Sample = 2131492890;
			
			public const int Mode_Object_MetalDetecting = 2131492891;
			
			public const int Mode_Object_MetalDetecting_V2 = 2131492892;
			
			public const int Mode_Object_Pitch_Simple = 2131492893;
			
			public const int Mode_Slope_Downhill_Phone = 2131492894;
			
			public const int Mode_Slope_SubSurfaceDrain_Phone = 2131492895;
			
			public const int part_platform = 2131492896;
			
			public const int piperun_hold = 2131492897;
			
			public const int plumb_phone = 2131492898;
			
			public const int ramp_phone = 2131492899;
			
			public const int space_hold = 2131492900;
			
			public const int thickness_iso = 2131492901;
			
			public const int vid_move_angle_phone = 2131492902;
			
			public const int vid_move_angle_small_info_v2 = 2131492903;
			
			public const int vid_move_area2d_small_info_v2 = 2131492904;
			
			public const int vid_move_calibrations = 2131492905;
			
			public const int vid_move_gradient_large_info_v2 = 2131492906;
			
			public const int vid_move_gradient_small_info_v2 = 2131492907;
			
			public const int vid_move_height_large_info_v2 = 2131492908;
			
			public const int vid_move_height_phone = 2131492909;
			
			public const int vid_move_height_small_info_v2 = 2131492910;
			
			public const int vid_move_hlevel_dist_small_info_v2 = 2131492911;
			
			public const int vid_move_hlevel_small_info_v2 = 2131492912;
			
			public const int vid_move_incline_phone = 2131492913;
			
			public const int vid_move_incline_small_info_v2 = 2131492914;
			
			public const int vid_move_obj_large_info = 2131492915;
			
			public const int vid_move_obj_large_phone = 2131492916;
			
			public const int vid_move_obj_small_force = 2131492917;
			
			public const int vid_move_obj_small_force_hx = 2131492918;
			
			public const int vid_move_obj_small_phone = 2131492919;
			
			public const int vid_move_piperun_small_info_v2 = 2131492920;
			
			public const int vid_move_space_large_info_v2 = 2131492921;
			
			public const int vid_move_space_large_phone = 2131492922;
			
			public const int vid_move_space_small_info_v2 = 2131492923;
			
			public const int vid_move_space_small_phone = 2131492924;
			
			public const int vid_move_thickness_small_info_v2 = 2131492925;
			
			public const int vid_move_vlevel_small_info_v2 = 2131492926;
			
			public const int vid_move_volume3d_small_v2 = 2131492927;
			
			public const int vid_wakeup = 2131492928;
			
			public const int vlevel_hold = 2131492929;
			
			public const int vlevel_iso = 2131492930;
			
			public const int volume3d_hold = 2131492931;
		}
	}
}
#pragma warning restore 1591
