#pragma warning disable 1591

namespace wlandroidui
{
	
	/// <summary>
	///  AUTO-GENERATED Resource class. DO NOT EDIT
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
		}
		
		public class Animation
		{
			
			public const int abc_fade_in = 2130968576;
			
			public const int abc_fade_out = 2130968577;
			
			public const int abc_slide_in_bottom = 2130968578;
			
			public const int abc_slide_in_top = 2130968579;
			
			public const int abc_slide_out_bottom = 2130968580;
			
			public const int abc_slide_out_top = 2130968581;

			static Animation()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Animation()
			{
			}
		}
		
		public class Array
		{
			
			public const int WLSettingArray = 2131492864;
			
			public const int values = 2131492865;

			static Array()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Array()
			{
			}
		}
		
		public class Attribute
		{
			
			public const int actionBarDivider = 2130771988;
			
			public const int actionBarItemBackground = 2130771989;
			
			public const int actionBarSize = 2130771987;
			
			public const int actionBarSplitStyle = 2130771985;
			
			public const int actionBarStyle = 2130771984;
			
			public const int actionBarTabBarStyle = 2130771981;
			
			public const int actionBarTabStyle = 2130771980;
			
			public const int actionBarTabTextStyle = 2130771982;
			
			public const int actionBarWidgetTheme = 2130771986;
			
			public const int actionButtonStyle = 2130771995;
			
			public const int actionDropDownStyle = 2130772044;
			
			public const int actionLayout = 2130772051;
			
			public const int actionMenuTextAppearance = 2130771990;
			
			public const int actionMenuTextColor = 2130771991;
			
			public const int actionModeBackground = 2130772033;
			
			public const int actionModeCloseButtonStyle = 2130772032;
			
			public const int actionModeCloseDrawable = 2130772035;
			
			public const int actionModeCopyDrawable = 2130772037;
			
			public const int actionModeCutDrawable = 2130772036;
			
			public const int actionModeFindDrawable = 2130772041;
			
			public const int actionModePasteDrawable = 2130772038;
			
			public const int actionModePopupWindowStyle = 2130772043;
			
			public const int actionModeSelectAllDrawable = 2130772039;
			
			public const int actionModeShareDrawable = 2130772040;
			
			public const int actionModeSplitBackground = 2130772034;
			
			public const int actionModeStyle = 2130772031;
			
			public const int actionModeWebSearchDrawable = 2130772042;
			
			public const int actionOverflowButtonStyle = 2130771983;
			
			public const int actionProviderClass = 2130772053;
			
			public const int actionViewClass = 2130772052;
			
			public const int activityChooserViewStyle = 2130772081;
			
			public const int background = 2130772020;
			
			public const int backgroundSplit = 2130772022;
			
			public const int backgroundStacked = 2130772021;
			
			public const int buttonBarButtonStyle = 2130771997;
			
			public const int buttonBarStyle = 2130771996;
			
			public const int customNavigationLayout = 2130772023;
			
			public const int disableChildrenWhenDisabled = 2130772057;
			
			public const int displayOptions = 2130772013;
			
			public const int divider = 2130772019;
			
			public const int dividerHorizontal = 2130772000;
			
			public const int dividerPadding = 2130772059;
			
			public const int dividerVertical = 2130771999;
			
			public const int dropDownListViewStyle = 2130772006;
			
			public const int dropdownListPreferredItemHeight = 2130772045;
			
			public const int expandActivityOverflowButtonDrawable = 2130772080;
			
			public const int externalRouteEnabledDrawable = 2130771968;
			
			public const int height = 2130772011;
			
			public const int homeAsUpIndicator = 2130771992;
			
			public const int homeLayout = 2130772024;
			
			public const int icon = 2130772017;
			
			public const int iconifiedByDefault = 2130772063;
			
			public const int indeterminateProgressStyle = 2130772026;
			
			public const int initialActivityCount = 2130772079;
			
			public const int isLightTheme = 2130772062;
			
			public const int itemPadding = 2130772028;
			
			public const int listChoiceBackgroundIndicator = 2130772049;
			
			public const int listPopupWindowStyle = 2130772007;
			
			public const int listPreferredItemHeight = 2130772001;
			
			public const int listPreferredItemHeightLarge = 2130772003;
			
			public const int listPreferredItemHeightSmall = 2130772002;
			
			public const int listPreferredItemPaddingLeft = 2130772004;
			
			public const int listPreferredItemPaddingRight = 2130772005;
			
			public const int logo = 2130772018;
			
			public const int mediaRouteButtonStyle = 2130771969;
			
			public const int mediaRouteConnectingDrawable = 2130771971;
			
			public const int mediaRouteOffDrawable = 2130771970;
			
			public const int mediaRouteOnDrawable = 2130771972;
			
			public const int navigationMode = 2130772012;
			
			public const int paddingEnd = 2130772030;
			
			public const int paddingStart = 2130772029;
			
			public const int panelMenuListTheme = 2130772048;
			
			public const int panelMenuListWidth = 2130772047;
			
			public const int popupMenuStyle = 2130772046;
			
			public const int popupPromptView = 2130772056;
			
			public const int progressBarPadding = 2130772027;
			
			public const int progressBarStyle = 2130772025;
			
			public const int prompt = 2130772054;
			
			public const int queryHint = 2130772064;
			
			public const int searchDropdownBackground = 2130772065;
			
			public const int searchResultListItemHeight = 2130772074;
			
			public const int searchViewAutoCompleteTextView = 2130772078;
			
			public const int searchViewCloseIcon = 2130772066;
			
			public const int searchViewEditQuery = 2130772070;
			
			public const int searchViewEditQueryBackground = 2130772071;
			
			public const int searchViewGoIcon = 2130772067;
			
			public const int searchViewSearchIcon = 2130772068;
			
			public const int searchViewTextField = 2130772072;
			
			public const int searchViewTextFieldRight = 2130772073;
			
			public const int searchViewVoiceIcon = 2130772069;
			
			public const int selectableItemBackground = 2130771998;
			
			public const int showAsAction = 2130772050;
			
			public const int showDividers = 2130772058;
			
			public const int spinnerDropDownItemStyle = 2130772061;
			
			public const int spinnerMode = 2130772055;
			
			public const int spinnerStyle = 2130772060;
			
			public const int subtitle = 2130772014;
			
			public const int subtitleTextStyle = 2130772016;
			
			public const int textAllCaps = 2130772082;
			
			public const int textAppearanceLargePopupMenu = 2130771993;
			
			public const int textAppearanceListItem = 2130772008;
			
			public const int textAppearanceListItemSmall = 2130772009;
			
			public const int textAppearanceSearchResultSubtitle = 2130772076;
			
			public const int textAppearanceSearchResultTitle = 2130772075;
			
			public const int textAppearanceSmallPopupMenu = 2130771994;
			
			public const int textColorSearchUrl = 2130772077;
			
			public const int title = 2130772010;
			
			public const int titleTextStyle = 2130772015;
			
			public const int windowActionBar = 2130771973;
			
			public const int windowActionBarOverlay = 2130771974;
			
			public const int windowFixedHeightMajor = 2130771979;
			
			public const int windowFixedHeightMinor = 2130771977;
			
			public const int windowFixedWidthMajor = 2130771976;
			
			public const int windowFixedWidthMinor = 2130771978;
			
			public const int windowSplitActionBar = 2130771975;

			static Attribute()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}
		
		public class Boolean
		{
			
			public const int abc_action_bar_embed_tabs_pre_jb = 2131165184;
			
			public const int abc_action_bar_expanded_action_views_exclusive = 2131165185;
			
			public const int abc_config_actionMenuItemAllCaps = 2131165189;
			
			public const int abc_config_allowActionMenuItemTextWithIcon = 2131165188;
			
			public const int abc_config_showMenuShortcutsWhenKeyboardPresent = 2131165187;
			
			public const int abc_split_action_bar_is_narrow = 2131165186;

			static Boolean()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Boolean()
			{
			}
		}
		
		public class Color
		{
			
			public const int abc_search_url_text_holo = 2131230723;
			
			public const int abc_search_url_text_normal = 2131230720;
			
			public const int abc_search_url_text_pressed = 2131230722;
			
			public const int abc_search_url_text_selected = 2131230721;

			static Color()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}
		
		public class Dimension
		{
			
			public const int abc_action_bar_default_height = 2131296258;
			
			public const int abc_action_bar_icon_vertical_padding = 2131296259;
			
			public const int abc_action_bar_progress_bar_size = 2131296266;
			
			public const int abc_action_bar_stacked_max_height = 2131296265;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131296257;
			
			public const int abc_action_bar_subtitle_bottom_margin = 2131296263;
			
			public const int abc_action_bar_subtitle_text_size = 2131296261;
			
			public const int abc_action_bar_subtitle_top_margin = 2131296262;
			
			public const int abc_action_bar_title_text_size = 2131296260;
			
			public const int abc_action_button_min_width = 2131296264;
			
			public const int abc_config_prefDialogWidth = 2131296256;
			
			public const int abc_dropdownitem_icon_width = 2131296272;
			
			public const int abc_dropdownitem_text_padding_left = 2131296270;
			
			public const int abc_dropdownitem_text_padding_right = 2131296271;
			
			public const int abc_panel_menu_list_width = 2131296267;
			
			public const int abc_search_view_preferred_width = 2131296269;
			
			public const int abc_search_view_text_min_width = 2131296268;
			
			public const int dialog_fixed_height_major = 2131296275;
			
			public const int dialog_fixed_height_minor = 2131296276;
			
			public const int dialog_fixed_width_major = 2131296273;
			
			public const int dialog_fixed_width_minor = 2131296274;

			static Dimension()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			public const int a = 2130837504;
			
			public const int abc_ab_bottom_solid_dark_holo = 2130837505;
			
			public const int abc_ab_bottom_solid_light_holo = 2130837506;
			
			public const int abc_ab_bottom_transparent_dark_holo = 2130837507;
			
			public const int abc_ab_bottom_transparent_light_holo = 2130837508;
			
			public const int abc_ab_share_pack_holo_dark = 2130837509;
			
			public const int abc_ab_share_pack_holo_light = 2130837510;
			
			public const int abc_ab_solid_dark_holo = 2130837511;
			
			public const int abc_ab_solid_light_holo = 2130837512;
			
			public const int abc_ab_stacked_solid_dark_holo = 2130837513;
			
			public const int abc_ab_stacked_solid_light_holo = 2130837514;
			
			public const int abc_ab_stacked_transparent_dark_holo = 2130837515;
			
			public const int abc_ab_stacked_transparent_light_holo = 2130837516;
			
			public const int abc_ab_transparent_dark_holo = 2130837517;
			
			public const int abc_ab_transparent_light_holo = 2130837518;
			
			public const int abc_cab_background_bottom_holo_dark = 2130837519;
			
			public const int abc_cab_background_bottom_holo_light = 2130837520;
			
			public const int abc_cab_background_top_holo_dark = 2130837521;
			
			public const int abc_cab_background_top_holo_light = 2130837522;
			
			public const int abc_ic_ab_back_holo_dark = 2130837523;
			
			public const int abc_ic_ab_back_holo_light = 2130837524;
			
			public const int abc_ic_cab_done_holo_dark = 2130837525;
			
			public const int abc_ic_cab_done_holo_light = 2130837526;
			
			public const int abc_ic_clear = 2130837527;
			
			public const int abc_ic_clear_disabled = 2130837528;
			
			public const int abc_ic_clear_holo_light = 2130837529;
			
			public const int abc_ic_clear_normal = 2130837530;
			
			public const int abc_ic_clear_search_api_disabled_holo_light = 2130837531;
			
			public const int abc_ic_clear_search_api_holo_light = 2130837532;
			
			public const int abc_ic_commit_search_api_holo_dark = 2130837533;
			
			public const int abc_ic_commit_search_api_holo_light = 2130837534;
			
			public const int abc_ic_go = 2130837535;
			
			public const int abc_ic_go_search_api_holo_light = 2130837536;
			
			public const int abc_ic_menu_moreoverflow_normal_holo_dark = 2130837537;
			
			public const int abc_ic_menu_moreoverflow_normal_holo_light = 2130837538;
			
			public const int abc_ic_menu_share_holo_dark = 2130837539;
			
			public const int abc_ic_menu_share_holo_light = 2130837540;
			
			public const int abc_ic_search = 2130837541;
			
			public const int abc_ic_search_api_holo_light = 2130837542;
			
			public const int abc_ic_voice_search = 2130837543;
			
			public const int abc_ic_voice_search_api_holo_light = 2130837544;
			
			public const int abc_item_background_holo_dark = 2130837545;
			
			public const int abc_item_background_holo_light = 2130837546;
			
			public const int abc_list_divider_holo_dark = 2130837547;
			
			public const int abc_list_divider_holo_light = 2130837548;
			
			public const int abc_list_focused_holo = 2130837549;
			
			public const int abc_list_longpressed_holo = 2130837550;
			
			public const int abc_list_pressed_holo_dark = 2130837551;
			
			public const int abc_list_pressed_holo_light = 2130837552;
			
			public const int abc_list_selector_background_transition_holo_dark = 2130837553;
			
			public const int abc_list_selector_background_transition_holo_light = 2130837554;
			
			public const int abc_list_selector_disabled_holo_dark = 2130837555;
			
			public const int abc_list_selector_disabled_holo_light = 2130837556;
			
			public const int abc_list_selector_holo_dark = 2130837557;
			
			public const int abc_list_selector_holo_light = 2130837558;
			
			public const int abc_menu_dropdown_panel_holo_dark = 2130837559;
			
			public const int abc_menu_dropdown_panel_holo_light = 2130837560;
			
			public const int abc_menu_hardkey_panel_holo_dark = 2130837561;
			
			public const int abc_menu_hardkey_panel_holo_light = 2130837562;
			
			public const int abc_search_dropdown_dark = 2130837563;
			
			public const int abc_search_dropdown_light = 2130837564;
			
			public const int abc_spinner_ab_default_holo_dark = 2130837565;
			
			public const int abc_spinner_ab_default_holo_light = 2130837566;
			
			public const int abc_spinner_ab_disabled_holo_dark = 2130837567;
			
			public const int abc_spinner_ab_disabled_holo_light = 2130837568;
			
			public const int abc_spinner_ab_focused_holo_dark = 2130837569;
			
			public const int abc_spinner_ab_focused_holo_light = 2130837570;
			
			public const int abc_spinner_ab_holo_dark = 2130837571;
			
			public const int abc_spinner_ab_holo_light = 2130837572;
			
			public const int abc_spinner_ab_pressed_holo_dark = 2130837573;
			
			public const int abc_spinner_ab_pressed_holo_light = 2130837574;
			
			public const int abc_tab_indicator_ab_holo = 2130837575;
			
			public const int abc_tab_selected_focused_holo = 2130837576;
			
			public const int abc_tab_selected_holo = 2130837577;
			
			public const int abc_tab_selected_pressed_holo = 2130837578;
			
			public const int abc_tab_unselected_pressed_holo = 2130837579;
			
			public const int abc_textfield_search_default_holo_dark = 2130837580;
			
			public const int abc_textfield_search_default_holo_light = 2130837581;
			
			public const int abc_textfield_search_right_default_holo_dark = 2130837582;
			
			public const int abc_textfield_search_right_default_holo_light = 2130837583;
			
			public const int abc_textfield_search_right_selected_holo_dark = 2130837584;
			
			public const int abc_textfield_search_right_selected_holo_light = 2130837585;
			
			public const int abc_textfield_search_selected_holo_dark = 2130837586;
			
			public const int abc_textfield_search_selected_holo_light = 2130837587;
			
			public const int abc_textfield_searchview_holo_dark = 2130837588;
			
			public const int abc_textfield_searchview_holo_light = 2130837589;
			
			public const int abc_textfield_searchview_right_holo_dark = 2130837590;
			
			public const int abc_textfield_searchview_right_holo_light = 2130837591;
			
			public const int b = 2130837592;
			
			public const int btn_hover = 2130837593;
			
			public const int c = 2130837594;
			
			public const int clickable_textview = 2130837595;
			
			public const int dividerline = 2130837596;
			
			public const int drawer_shadow_dark = 2130837597;
			
			public const int engine = 2130837598;
			
			public const int engine_disabled = 2130837599;
			
			public const int gps = 2130837600;
			
			public const int gps_disabled = 2130837601;
			
			public const int grid = 2130837602;
			
			public const int ic_drawer_light = 2130837603;
			
			public const int Icon = 2130837604;
			
			public const int mr_ic_audio_vol = 2130837605;
			
			public const int mr_ic_media_route_connecting_holo_dark = 2130837606;
			
			public const int mr_ic_media_route_connecting_holo_light = 2130837607;
			
			public const int mr_ic_media_route_disabled_holo_dark = 2130837608;
			
			public const int mr_ic_media_route_disabled_holo_light = 2130837609;
			
			public const int mr_ic_media_route_holo_dark = 2130837610;
			
			public const int mr_ic_media_route_holo_light = 2130837611;
			
			public const int mr_ic_media_route_off_holo_dark = 2130837612;
			
			public const int mr_ic_media_route_off_holo_light = 2130837613;
			
			public const int mr_ic_media_route_on_0_holo_dark = 2130837614;
			
			public const int mr_ic_media_route_on_0_holo_light = 2130837615;
			
			public const int mr_ic_media_route_on_1_holo_dark = 2130837616;
			
			public const int mr_ic_media_route_on_1_holo_light = 2130837617;
			
			public const int mr_ic_media_route_on_2_holo_dark = 2130837618;
			
			public const int mr_ic_media_route_on_2_holo_light = 2130837619;
			
			public const int mr_ic_media_route_on_holo_dark = 2130837620;
			
			public const int mr_ic_media_route_on_holo_light = 2130837621;
			
			public const int recap = 2130837622;
			
			public const int state_radio_button = 2130837623;
			
			public const int Garnebex_logo = 2130837624;
			
			public const int wifi = 2130837625;
			
			public const int wifi_disabled = 2130837626;
			
			public const int cell_border = 2130837627;
			
			public const int drawer_shadow = 2130837628;
			
			public const int ic_drawer = 2130837629;
			
			public const int network3g = 2130837630;
			
			public const int network3goff = 2130837631;
			
			public const int row_selector = 2130837632;
			
			public const int satellite_active = 2130837633;
			
			public const int satellite_error = 2130837634;
			
			public const int table_bg = 2130837635;

			static Drawable()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			public const int SignIn = 2131427551;
			
			public const int SignUp = 2131427550;
			
			public const int action_DVIR_finish = 2131427611;
			
			public const int action_DVIR_new = 2131427609;
			
			public const int action_DVIR_sign = 2131427610;
			
			public const int action_DVIR_viewsign = 2131427612;
			
			public const int action_about = 2131427623;
			
			public const int action_bar = 2131427356;
			
			public const int action_bar_activity_content = 2131427329;
			
			public const int action_bar_container = 2131427355;
			
			public const int action_bar_overlay_layout = 2131427359;
			
			public const int action_bar_root = 2131427354;
			
			public const int action_bar_subtitle = 2131427363;
			
			public const int action_bar_title = 2131427362;
			
			public const int action_context_bar = 2131427357;
			
			public const int action_dvir = 2131427619;
			
			public const int action_edit_save = 2131427626;
			
			public const int action_edit_state_save = 2131427613;
			
			public const int action_edit_trip_save = 2131427614;
			
			public const int action_grid = 2131427624;
			
			public const int action_header = 2131427617;
			
			public const int action_header_new_job = 2131427616;
			
			public const int action_header_pick_date = 2131427615;
			
			public const int action_menu_divider = 2131427330;
			
			public const int action_menu_presenter = 2131427331;
			
			public const int action_mode_close_button = 2131427364;
			
			public const int action_recap = 2131427620;
			
			public const int action_remark = 2131427618;
			
			public const int action_remark_note = 2131427625;
			
			public const int action_report = 2131427622;
			
			public const int action_start_new_job = 2131427627;
			
			public const int action_token = 2131427621;
			
			public const int activity_chooser_view_content = 2131427365;
			
			public const int always = 2131427343;
			
			public const int beginning = 2131427350;
			
			public const int btnDriving = 2131427540;
			
			public const int btnDriving1 = 2131427462;
			
			public const int btnLocationFromGPS = 2131427443;
			
			public const int btnLocationUserInput = 2131427444;
			
			public const int btnLogDriving = 2131427476;
			
			public const int btnLogOffDuty = 2131427474;
			
			public const int btnLogOnDuty = 2131427477;
			
			public const int btnLogSleeper = 2131427475;
			
			public const int btnOffDuty = 2131427538;
			
			public const int btnOffDuty1 = 2131427460;
			
			public const int btnOnDuty = 2131427541;
			
			public const int btnOnDuty1 = 2131427463;
			
			public const int btnSleeper = 2131427539;
			
			public const int btnSleeper1 = 2131427461;
			
			public const int buttonLogin = 2131427547;
			
			public const int buttonLoginCancel = 2131427548;
			
			public const int buttonSingOff = 2131427473;
			
			public const int checkbox = 2131427373;
			
			public const int collapseActionView = 2131427344;
			
			public const int default_activity_button = 2131427368;
			
			public const int dialog = 2131427348;
			
			public const int disableHome = 2131427337;
			
			public const int drawer_layout = 2131427525;
			
			public const int dropdown = 2131427349;
			
			public const int editTextCoDriver = 2131427453;
			
			public const int editTextDVIRComment = 2131427392;
			
			public const int editTextDVIROdometer = 2131427401;
			
			public const int editTextEditDutyLocationCity = 2131427447;
			
			public const int editTextEditDutyNote = 2131427449;
			
			public const int editTextEditDutyOdometer = 2131427439;
			
			public const int editTextEmail = 2131427604;
			
			public const int editTextFirstName = 2131427600;
			
			public const int editTextJob = 2131427451;
			
			public const int editTextLastName = 2131427602;
			
			public const int editTextPassword = 2131427546;
			
			public const int editTextPermitNo = 2131427455;
			
			public const int editTextPhone = 2131427606;
			
			public const int editTextUserName = 2131427544;
			
			public const int edit_query = 2131427376;
			
			public const int end = 2131427351;
			
			public const int expand_activities_button = 2131427366;
			
			public const int expanded_menu = 2131427372;
			
			public const int home = 2131427328;
			
			public const int homeAsUp = 2131427338;
			
			public const int icon = 2131427370;
			
			public const int ifRoom = 2131427345;
			
			public const int image = 2131427367;
			
			public const int imageButtonAddEq = 2131427456;
			
			public const int imageButtonDateBack = 2131427466;
			
			public const int imageButtonDateForward = 2131427468;
			
			public const int imageButtonHoursAvailable = 2131427527;
			
			public const int imageButtonJobEdit = 2131427537;
			
			public const int imageView1 = 2131427549;
			
			public const int imageViewEngine = 2131427470;
			
			public const int imageViewGPS = 2131427469;
			
			public const int imageViewWIFI = 2131427471;
			
			public const int left_drawer = 2131427542;
			
			public const int linearLayout1 = 2131427388;
			
			public const int linearLayoutCoDriver = 2131427531;
			
			public const int linearLayoutDVIRCategory = 2131427403;
			
			public const int linearLayoutDVIRDefects = 2131427402;
			
			public const int linearLayoutDVIRDesc = 2131427410;
			
			public const int linearLayoutDVIRLocationLable = 2131427393;
			
			public const int linearLayoutEditActions = 2131427431;
			
			public const int linearLayoutEditDuty = 2131427428;
			
			public const int linearLayoutEditDutyEquip = 2131427434;
			
			public const int linearLayoutEditDutyLocation = 2131427445;
			
			public const int linearLayoutEditDutyOdometer = 2131427437;
			
			public const int linearLayoutEditDutyTime = 2131427422;
			
			public const int linearLayoutEquipment = 2131427534;
			
			public const int linearLayoutGrid = 2131427465;
			
			public const int linearLayoutGridOdometer1 = 2131427458;
			
			public const int linearLayoutHeader = 2131427480;
			
			public const int linearLayoutHeader1 = 2131427482;
			
			public const int linearLayoutHeader2 = 2131427485;
			
			public const int linearLayoutHeader2_2 = 2131427516;
			
			public const int linearLayoutHeader3 = 2131427490;
			
			public const int linearLayoutHeader4 = 2131427493;
			
			public const int linearLayoutHeader5 = 2131427496;
			
			public const int linearLayoutHeader6 = 2131427499;
			
			public const int linearLayoutHeader7 = 2131427502;
			
			public const int linearLayoutHeader8 = 2131427505;
			
			public const int linearLayoutHoursAvailable = 2131427522;
			
			public const int linearLayoutJob = 2131427528;
			
			public const int linearLayoutLocationLable = 2131427440;
			
			public const int listMode = 2131427334;
			
			public const int listViewCycleList = 2131427598;
			
			public const int listViewEqList = 2131427457;
			
			public const int list_item = 2131427369;
			
			public const int map = 2131427478;
			
			public const int media_route_control_frame = 2131427555;
			
			public const int media_route_disconnect_button = 2131427556;
			
			public const int media_route_list = 2131427552;
			
			public const int media_route_volume_layout = 2131427553;
			
			public const int media_route_volume_slider = 2131427554;
			
			public const int middle = 2131427352;
			
			public const int never = 2131427346;
			
			public const int none = 2131427353;
			
			public const int normal = 2131427335;
			
			public const int plotview = 2131427464;
			
			public const int progress_circular = 2131427332;
			
			public const int progress_horizontal = 2131427333;
			
			public const int radio = 2131427375;
			
			public const int radioGroupOfLocation = 2131427442;
			
			public const int radioGroupOfStatus = 2131427459;
			
			public const int scrollView1 = 2131427421;
			
			public const int scrollViewDVIRCategory = 2131427408;
			
			public const int scrollViewDVIRDesc = 2131427412;
			
			public const int scrollViewDVIRList = 2131427419;
			
			public const int scrollViewHeader = 2131427479;
			
			public const int search_badge = 2131427378;
			
			public const int search_bar = 2131427377;
			
			public const int search_button = 2131427379;
			
			public const int search_close_btn = 2131427384;
			
			public const int search_edit_frame = 2131427380;
			
			public const int search_go_btn = 2131427386;
			
			public const int search_mag_icon = 2131427381;
			
			public const int search_plate = 2131427382;
			
			public const int search_src_text = 2131427383;
			
			public const int search_voice_btn = 2131427387;
			
			public const int shortcut = 2131427374;
			
			public const int showCustom = 2131427339;
			
			public const int showHome = 2131427340;
			
			public const int showTitle = 2131427341;
			
			public const int signatureView = 2131427571;
			
			public const int spinnerDVIREquipID = 2131427395;
			
			public const int spinnerDVIRHour = 2131427397;
			
			public const int spinnerEditDVIRMin = 2131427399;
			
			public const int spinnerEditDutyActionList = 2131427433;
			
			public const int spinnerEditDutyEquipList = 2131427436;
			
			public const int spinnerEditDutyHour = 2131427425;
			
			public const int spinnerEditDutyLocationState = 2131427446;
			
			public const int spinnerEditDutyMin = 2131427427;
			
			public const int spinnerEditDutyStateList = 2131427430;
			
			public const int split_action_bar = 2131427358;
			
			public const int submit_area = 2131427385;
			
			public const int tabMode = 2131427336;
			
			public const int tableDVIRListRow1 = 2131427415;
			
			public const int tableDVIRRow1 = 2131427405;
			
			public const int tableHeaderRow1 = 2131427509;
			
			public const int tableLayoutDVIRCategoryContent = 2131427409;
			
			public const int tableLayoutDVIRCategoryHeader = 2131427404;
			
			public const int tableLayoutDVIRDescContent = 2131427413;
			
			public const int tableLayoutDVIRDescHeader = 2131427411;
			
			public const int tableLayoutDVIRList = 2131427420;
			
			public const int tableLayoutDVIRListHeader = 2131427414;
			
			public const int tableLayoutHeaderTrip = 2131427508;
			
			public const int tableLayoutHoursAvailable = 2131427523;
			
			public const int tableLayoutRecap = 2131427562;
			
			public const int tableLayoutRecapHeader = 2131427561;
			
			public const int tableLayoutRemarkNotes = 2131427557;
			
			public const int tableLayoutRemarks = 2131427563;
			
			public const int tableLayoutTripInfo = 2131427579;
			
			public const int tableLayoutTrips = 2131427572;
			
			public const int tableRecapRow1 = 2131427558;
			
			public const int tableRow1 = 2131427524;
			
			public const int textAboutVersion = 2131427390;
			
			public const int textAboutVersionLabel = 2131427389;
			
			public const int textEmail = 2131427603;
			
			public const int textFirstName = 2131427599;
			
			public const int textLastName = 2131427601;
			
			public const int textPhone = 2131427605;
			
			public const int textView1 = 2131427450;
			
			public const int textView10 = 2131427407;
			
			public const int textView12 = 2131427529;
			
			public const int textView14 = 2131427532;
			
			public const int textView15 = 2131427535;
			
			public const int textView3 = 2131427452;
			
			public const int textView4 = 2131427454;
			
			public const int textViewAvailableHours = 2131427526;
			
			public const int textViewCoDriver = 2131427533;
			
			public const int textViewDVIRCommentDefectLabel = 2131427391;
			
			public const int textViewDVIREquipLabel = 2131427394;
			
			public const int textViewDVIRListDefects = 2131427417;
			
			public const int textViewDVIRListEquipment = 2131427416;
			
			public const int textViewDVIRListSigned = 2131427418;
			
			public const int textViewDVIROdometerLabel = 2131427400;
			
			public const int textViewDVIRTimeLabel = 2131427396;
			
			public const int textViewDVIRTimeSpliter = 2131427398;
			
			public const int textViewEditDutyActionLabel = 2131427432;
			
			public const int textViewEditDutyLocationLabel = 2131427441;
			
			public const int textViewEditDutyNoteLabel = 2131427448;
			
			public const int textViewEditDutyOdometerLabel = 2131427438;
			
			public const int textViewEditDutyStateEquipLabel = 2131427435;
			
			public const int textViewEditDutyStateLabel = 2131427429;
			
			public const int textViewEditDutyTimeLabel = 2131427423;
			
			public const int textViewEditDutyTimeSpliter = 2131427426;
			
			public const int textViewEquipment = 2131427536;
			
			public const int textViewFinishDistance = 2131427589;
			
			public const int textViewFinishDistanceLabel = 2131427588;
			
			public const int textViewGridDate = 2131427467;
			
			public const int textViewHeaderAdd = 2131427481;
			
			public const int textViewHeaderCDLabel = 2131427497;
			
			public const int textViewHeaderCoDriver = 2131427498;
			
			public const int textViewHeaderDC = 2131427492;
			
			public const int textViewHeaderDCLable = 2131427491;
			
			public const int textViewHeaderDate = 2131427487;
			
			public const int textViewHeaderDateLabel = 2131427486;
			
			public const int textViewHeaderDriven = 2131427513;
			
			public const int textViewHeaderDriver = 2131427495;
			
			public const int textViewHeaderDriverLabel = 2131427494;
			
			public const int textViewHeaderEquip = 2131427504;
			
			public const int textViewHeaderEquipLabel = 2131427503;
			
			public const int textViewHeaderFinish = 2131427511;
			
			public const int textViewHeaderHT = 2131427484;
			
			public const int textViewHeaderHTLabel = 2131427483;
			
			public const int textViewHeaderJRLabel = 2131427500;
			
			public const int textViewHeaderJob = 2131427501;
			
			public const int textViewHeaderODLabel = 2131427517;
			
			public const int textViewHeaderPN = 2131427507;
			
			public const int textViewHeaderPNLabel = 2131427506;
			
			public const int textViewHeaderPeasonal = 2131427514;
			
			public const int textViewHeaderStart = 2131427512;
			
			public const int textViewHeaderTTDriven = 2131427520;
			
			public const int textViewHeaderTTLabel = 2131427519;
			
			public const int textViewHeaderTTP = 2131427521;
			
			public const int textViewHeaderTZ = 2131427489;
			
			public const int textViewHeaderTZLabel = 2131427488;
			
			public const int textViewHeaderUnit = 2131427518;
			
			public const int textViewHeaderVehicleDetails = 2131427510;
			
			public const int textViewJob = 2131427530;
			
			public const int textViewName = 2131427543;
			
			public const int textViewPassword = 2131427545;
			
			public const int textViewPersonalDistance = 2131427594;
			
			public const int textViewRecapDate = 2131427406;
			
			public const int textViewRemarksDistance = 2131427566;
			
			public const int textViewRemarksLocation = 2131427564;
			
			public const int textViewRemarksLog = 2131427559;
			
			public const int textViewRemarksLogStatus = 2131427560;
			
			public const int textViewRemarksOdometer = 2131427565;
			
			public const int textViewRemarksStopAction = 2131427567;
			
			public const int textViewReportLink = 2131427569;
			
			public const int textViewReports1 = 2131427568;
			
			public const int textViewReports3 = 2131427570;
			
			public const int textViewSignatureState = 2131427472;
			
			public const int textViewStartDistance = 2131427591;
			
			public const int textViewStartDistanceLabel = 2131427590;
			
			public const int textViewTokenExpiry = 2131427577;
			
			public const int textViewTokenValue = 2131427576;
			
			public const int textViewTotalDistance = 2131427593;
			
			public const int textViewTotalDistanceLabel = 2131427592;
			
			public const int textViewTripCoDriver = 2131427574;
			
			public const int textViewTripEquipment = 2131427575;
			
			public const int textViewTripInfoCoDriver = 2131427580;
			
			public const int textViewTripInfoEquipNo_ = 2131427581;
			
			public const int textViewTripInfoJob = 2131427573;
			
			public const int textViewUserCompany = 2131427583;
			
			public const int textViewUserCompanyAdd = 2131427585;
			
			public const int textViewUserCompanyAddLabel = 2131427584;
			
			public const int textViewUserCompanyLabel = 2131427582;
			
			public const int textViewUserCycleLabel = 2131427597;
			
			public const int textViewUserName = 2131427587;
			
			public const int textViewUserNameLabel = 2131427586;
			
			public const int textViewUserTimeZone = 2131427596;
			
			public const int textViewUserTimeZoneLabel = 2131427595;
			
			public const int textViewWebLink = 2131427578;
			
			public const int textViewtEditDutyDate = 2131427424;
			
			public const int title = 2131427371;
			
			public const int top_action_bar = 2131427360;
			
			public const int up = 2131427361;
			
			public const int useLogo = 2131427342;
			
			public const int viewHeaderTableSeparator = 2131427515;
			
			public const int withText = 2131427347;
			
			public const int yourdetails_back = 2131427607;
			
			public const int yourdetails_next = 2131427608;
			
			public const int Button_signedOff = 2131427628;
			
			public const int CategoryTableLayout = 2131427629;
			
			public const int HoursAvailable_table = 2131427630;
			
			public const int Login_btnCancel = 2131427631;
			
			public const int Login_btnLogin = 2131427632;
			
			public const int Login_password = 2131427633;
			
			public const int Login_userId = 2131427634;
			
			public const int Main_btnDetails = 2131427635;
			
			public const int Main_btnLogin = 2131427636;
			
			public const int Recap_DataTable = 2131427637;
			
			public const int ScrollViewTable = 2131427638;
			
			public const int TextView3 = 2131427639;
			
			public const int action_context_campaign_signin = 2131427640;
			
			public const int action_edit_trip = 2131427641;
			
			public const int action_logbook_DVIR = 2131427642;
			
			public const int action_logbook_about = 2131427643;
			
			public const int action_logbook_inspectionToken = 2131427644;
			
			public const int action_logbook_recap = 2131427645;
			
			public const int action_logbook_remark = 2131427646;
			
			public const int action_logbook_userInfo = 2131427647;
			
			public const int action_navigate_back = 2131427648;
			
			public const int action_save = 2131427649;
			
			public const int action_sig = 2131427650;
			
			public const int action_signo = 2131427651;
			
			public const int btn_Back = 2131427652;
			
			public const int btn_Forward = 2131427653;
			
			public const int coDrivers = 2131427654;
			
			public const int create = 2131427655;
			
			public const int driving = 2131427656;
			
			public const int drivingBtn = 2131427657;
			
			public const int dutyType = 2131427658;
			
			public const int dvir_equiplist = 2131427659;
			
			public const int dvir_odometer_num = 2131427660;
			
			public const int dvir_time_hours = 2131427661;
			
			public const int dvir_time_quarter = 2131427662;
			
			public const int editDVIRComment = 2131427663;
			
			public const int editDuty = 2131427664;
			
			public const int editTripInfo = 2131427665;
			
			public const int hoursavailable = 2131427666;
			
			public const int iv_dataflag = 2131427667;
			
			public const int iv_gpsflag = 2131427668;
			
			public const int logViewButton = 2131427669;
			
			public const int offDuty = 2131427670;
			
			public const int offDutyBtn = 2131427671;
			
			public const int onDuty = 2131427672;
			
			public const int onDutyBtn = 2131427673;
			
			public const int save = 2131427674;
			
			public const int signaturePad1 = 2131427675;
			
			public const int simpleGraphView = 2131427676;
			
			public const int sleeper = 2131427677;
			
			public const int sleepingBtn = 2131427678;
			
			public const int statusRadioGroup = 2131427679;
			
			public const int tableDVIR = 2131427680;
			
			public const int tableNote = 2131427681;
			
			public const int textTitle = 2131427682;
			
			public const int tl_jobsTable = 2131427683;
			
			public const int trailers = 2131427684;
			
			public const int tripRefId = 2131427685;
			
			public const int tv_Date = 2131427686;
			
			public const int tv_SignedTime = 2131427687;
			
			public const int tv_Token = 2131427688;
			
			public const int tv_branch = 2131427689;
			
			public const int tv_coDriver = 2131427690;
			
			public const int tv_cycle = 2131427691;
			
			public const int tv_date = 2131427692;
			
			public const int tv_equipment = 2131427693;
			
			public const int tv_homeTerminal = 2131427694;
			
			public const int tv_jobRef = 2131427695;
			
			public const int tv_timezone = 2131427696;
			
			public const int tv_token_inspection = 2131427697;
			
			public const int tv_touch_person = 2131427698;
			
			public const int tv_touch_total = 2131427699;
			
			public const int tv_userName = 2131427700;
			
			public const int txtToken = 2131427701;
			
			public const int txtTokenExpiry = 2131427702;
			
			public const int txtTokenInfo = 2131427703;
			
			public const int editDuty_state = 2131427704;
			
			public const int editDuty_odometer = 2131427705;
			
			public const int editDuty_city = 2131427706;
			
			public const int editDuty_stateProvince = 2131427707;
			
			public const int editDuty_note = 2131427708;
			
			public const int editDuty_stopAction = 2131427709;
			
			public const int editDuty_btnSave = 2131427710;
			
			public const int editTrip_jobRef = 2131427711;
			
			public const int editTrip_coDriver = 2131427712;
			
			public const int editTrip_equipments = 2131427713;
			
			public const int editTrip_btnSave = 2131427714;
			
			public const int signOff_pad = 2131427715;
			
			public const int signOff_btnSave = 2131427716;
			
			public const int signOff_btnClear = 2131427717;
			
			public const int about_version = 2131427718;

			static Id()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_max_action_buttons = 2131361792;

			static Integer()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			public const int abc_action_bar_decor = 2130903040;
			
			public const int abc_action_bar_decor_include = 2130903041;
			
			public const int abc_action_bar_decor_overlay = 2130903042;
			
			public const int abc_action_bar_home = 2130903043;
			
			public const int abc_action_bar_tab = 2130903044;
			
			public const int abc_action_bar_tabbar = 2130903045;
			
			public const int abc_action_bar_title_item = 2130903046;
			
			public const int abc_action_bar_view_list_nav_layout = 2130903047;
			
			public const int abc_action_menu_item_layout = 2130903048;
			
			public const int abc_action_menu_layout = 2130903049;
			
			public const int abc_action_mode_bar = 2130903050;
			
			public const int abc_action_mode_close_item = 2130903051;
			
			public const int abc_activity_chooser_view = 2130903052;
			
			public const int abc_activity_chooser_view_include = 2130903053;
			
			public const int abc_activity_chooser_view_list_item = 2130903054;
			
			public const int abc_expanded_menu_layout = 2130903055;
			
			public const int abc_list_menu_item_checkbox = 2130903056;
			
			public const int abc_list_menu_item_icon = 2130903057;
			
			public const int abc_list_menu_item_layout = 2130903058;
			
			public const int abc_list_menu_item_radio = 2130903059;
			
			public const int abc_popup_menu_item_layout = 2130903060;
			
			public const int abc_search_dropdown_item_icons_2line = 2130903061;
			
			public const int abc_search_view = 2130903062;
			
			public const int abc_simple_decor = 2130903063;
			
			public const int About = 2130903064;
			
			public const int DrawerListItem = 2130903065;
			
			public const int DVIRComment = 2130903066;
			
			public const int DVIRInfoTab = 2130903067;
			
			public const int DVIRList = 2130903068;
			
			public const int EditDuty = 2130903069;
			
			public const int EditTripInfo = 2130903070;
			
			public const int Graph_Garmin = 2130903071;
			
			public const int Grid = 2130903072;
			
			public const int grid_content_map = 2130903073;
			
			public const int Header = 2130903074;
			
			public const int HoursAvailable = 2130903075;
			
			public const int Log_Garmin = 2130903076;
			
			public const int Login = 2130903077;
			
			public const int Main = 2130903078;
			
			public const int mr_media_route_chooser_dialog = 2130903079;
			
			public const int mr_media_route_controller_dialog = 2130903080;
			
			public const int mr_media_route_list_item = 2130903081;
			
			public const int Note = 2130903082;
			
			public const int Recap = 2130903083;
			
			public const int Remarks = 2130903084;
			
			public const int Reports = 2130903085;
			
			public const int SignOff = 2130903086;
			
			public const int Start = 2130903087;
			
			public const int support_simple_spinner_dropdown_item = 2130903088;
			
			public const int Token = 2130903089;
			
			public const int TripInfo = 2130903090;
			
			public const int UserInformation = 2130903091;
			
			public const int YourDetails = 2130903092;
			
			public const int ActivityDVIR = 2130903093;
			
			public const int ActivityDVIRComment = 2130903094;
			
			public const int ActivityNote = 2130903095;
			
			public const int DVIR = 2130903096;
			
			public const int MainLogbook = 2130903097;
			
			public const int SignaturePadLayout = 2130903098;
			
			public const int UserInfo = 2130903099;
			
			public const int main = 2130903100;
			
			public const int tab_graph_content = 2130903101;
			
			public const int tab_remarks_content = 2130903102;
			
			public const int tab_token_content = 2130903103;
			
			public const int tab_tripinfo_content = 2130903104;

			static Layout()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			public const int DVIRListMenu = 2131558400;
			
			public const int DVIRMenu = 2131558401;
			
			public const int DVIRViewSign = 2131558402;
			
			public const int EditStateMenu = 2131558403;
			
			public const int EditTripMenu = 2131558404;
			
			public const int HeaderMenu = 2131558405;
			
			public const int LogMenu = 2131558406;
			
			public const int main = 2131558407;
			
			public const int RemarkMenu = 2131558408;
			
			public const int save = 2131558409;
			
			public const int StartMenu = 2131558410;
			
			public const int ActionBarMenu_UserInfo = 2131558411;
			
			public const int DVIR = 2131558412;
			
			public const int DVIR_navig = 2131558413;
			
			public const int menu = 2131558414;
			
			public const int menu_create = 2131558415;
			
			public const int menu_save = 2131558416;

			static Menu()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}
		
		public class String
		{
			
			public const int abc_action_bar_home_description = 2131034119;
			
			public const int abc_action_bar_up_description = 2131034120;
			
			public const int abc_action_menu_overflow_description = 2131034121;
			
			public const int abc_action_mode_done = 2131034118;
			
			public const int abc_activity_chooser_view_see_all = 2131034128;
			
			public const int abc_activitychooserview_choose_application = 2131034127;
			
			public const int abc_searchview_description_clear = 2131034124;
			
			public const int abc_searchview_description_query = 2131034123;
			
			public const int abc_searchview_description_search = 2131034122;
			
			public const int abc_searchview_description_submit = 2131034125;
			
			public const int abc_searchview_description_voice = 2131034126;
			
			public const int abc_shareactionprovider_share_with = 2131034130;
			
			public const int abc_shareactionprovider_share_with_application = 2131034129;
			
			public const int app_name = 2131034132;
			
			public const int co_driver = 2131034143;
			
			public const int drawer_close = 2131034146;
			
			public const int drawer_open = 2131034145;
			
			public const int driving = 2131034140;
			
			public const int equipment = 2131034144;
			
			public const int grid = 2131034135;
			
			public const int hello = 2131034131;
			
			public const int job = 2131034141;
			
			public const int mr_media_route_button_content_description = 2131034114;
			
			public const int mr_media_route_chooser_searching = 2131034116;
			
			public const int mr_media_route_chooser_title = 2131034115;
			
			public const int mr_media_route_controller_disconnect = 2131034117;
			
			public const int mr_system_route_name = 2131034112;
			
			public const int mr_user_route_category_name = 2131034113;
			
			public const int off_duty = 2131034138;
			
			public const int on_duty = 2131034137;
			
			public const int permit = 2131034142;
			
			public const int recap = 2131034136;
			
			public const int sign_in = 2131034133;
			
			public const int sign_up = 2131034134;
			
			public const int sleeper = 2131034139;
			
			public const int s_driving = 2131034147;
			
			public const int s_offduty = 2131034148;
			
			public const int s_onduty = 2131034149;
			
			public const int s_sleeping = 2131034150;

			static String()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
		
		public class Style
		{
			
			public const int StateRadioButton = 2131099791;
			
			public const int TextAppearance_AppCompat_Base_CompactMenu_Dialog = 2131099751;
			
			public const int TextAppearance_AppCompat_Base_SearchResult = 2131099761;
			
			public const int TextAppearance_AppCompat_Base_SearchResult_Subtitle = 2131099763;
			
			public const int TextAppearance_AppCompat_Base_SearchResult_Title = 2131099762;
			
			public const int TextAppearance_AppCompat_Base_Widget_PopupMenu_Large = 2131099757;
			
			public const int TextAppearance_AppCompat_Base_Widget_PopupMenu_Small = 2131099758;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult = 2131099764;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult_Subtitle = 2131099766;
			
			public const int TextAppearance_AppCompat_Light_Base_SearchResult_Title = 2131099765;
			
			public const int TextAppearance_AppCompat_Light_Base_Widget_PopupMenu_Large = 2131099759;
			
			public const int TextAppearance_AppCompat_Light_Base_Widget_PopupMenu_Small = 2131099760;
			
			public const int TextAppearance_AppCompat_Light_SearchResult_Subtitle = 2131099705;
			
			public const int TextAppearance_AppCompat_Light_SearchResult_Title = 2131099704;
			
			public const int TextAppearance_AppCompat_Light_Widget_PopupMenu_Large = 2131099700;
			
			public const int TextAppearance_AppCompat_Light_Widget_PopupMenu_Small = 2131099701;
			
			public const int TextAppearance_AppCompat_SearchResult_Subtitle = 2131099703;
			
			public const int TextAppearance_AppCompat_SearchResult_Title = 2131099702;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Menu = 2131099678;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Subtitle = 2131099658;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Subtitle_Inverse = 2131099660;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Title = 2131099657;
			
			public const int TextAppearance_AppCompat_Widget_ActionBar_Title_Inverse = 2131099659;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Subtitle = 2131099682;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Subtitle_Inverse = 2131099684;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Title = 2131099681;
			
			public const int TextAppearance_AppCompat_Widget_ActionMode_Title_Inverse = 2131099683;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Menu = 2131099736;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Subtitle = 2131099738;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Subtitle_Inverse = 2131099740;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Title = 2131099737;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionBar_Title_Inverse = 2131099739;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Subtitle = 2131099733;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Subtitle_Inverse = 2131099735;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Title = 2131099732;
			
			public const int TextAppearance_AppCompat_Widget_Base_ActionMode_Title_Inverse = 2131099734;
			
			public const int TextAppearance_AppCompat_Widget_Base_DropDownItem = 2131099749;
			
			public const int TextAppearance_AppCompat_Widget_DropDownItem = 2131099685;
			
			public const int TextAppearance_AppCompat_Widget_PopupMenu_Large = 2131099698;
			
			public const int TextAppearance_AppCompat_Widget_PopupMenu_Small = 2131099699;
			
			public const int TextAppearance_Widget_AppCompat_Base_ExpandedMenu_Item = 2131099750;
			
			public const int TextAppearance_Widget_AppCompat_ExpandedMenu_Item = 2131099692;
			
			public const int Theme_AppCompat = 2131099771;
			
			public const int Theme_AppCompat_Base_CompactMenu = 2131099783;
			
			public const int Theme_AppCompat_Base_CompactMenu_Dialog = 2131099784;
			
			public const int Theme_AppCompat_CompactMenu = 2131099776;
			
			public const int Theme_AppCompat_CompactMenu_Dialog = 2131099777;
			
			public const int Theme_AppCompat_DialogWhenLarge = 2131099774;
			
			public const int Theme_AppCompat_Light = 2131099772;
			
			public const int Theme_AppCompat_Light_DarkActionBar = 2131099773;
			
			public const int Theme_AppCompat_Light_DialogWhenLarge = 2131099775;
			
			public const int Theme_Base = 2131099778;
			
			public const int Theme_Base_AppCompat = 2131099780;
			
			public const int Theme_Base_AppCompat_Dialog_FixedSize = 2131099787;
			
			public const int Theme_Base_AppCompat_Dialog_Light_FixedSize = 2131099788;
			
			public const int Theme_Base_AppCompat_DialogWhenLarge = 2131099785;
			
			public const int Theme_Base_AppCompat_DialogWhenLarge_Base = 2131099789;
			
			public const int Theme_Base_AppCompat_Light = 2131099781;
			
			public const int Theme_Base_AppCompat_Light_DarkActionBar = 2131099782;
			
			public const int Theme_Base_AppCompat_Light_DialogWhenLarge = 2131099786;
			
			public const int Theme_Base_AppCompat_Light_DialogWhenLarge_Base = 2131099790;
			
			public const int Theme_Base_Light = 2131099779;
			
			public const int Theme_MediaRouter = 2131099650;
			
			public const int Theme_MediaRouter_Light = 2131099651;
			
			public const int Theme_Garnebex_AndroidClient = 2131099792;
			
			public const int Theme_Garnebex_AndroidClient_ActionBar = 2131099793;
			
			public const int Widget_AppCompat_ActionBar = 2131099652;
			
			public const int Widget_AppCompat_ActionBar_Solid = 2131099654;
			
			public const int Widget_AppCompat_ActionBar_TabBar = 2131099669;
			
			public const int Widget_AppCompat_ActionBar_TabText = 2131099675;
			
			public const int Widget_AppCompat_ActionBar_TabView = 2131099672;
			
			public const int Widget_AppCompat_ActionButton = 2131099663;
			
			public const int Widget_AppCompat_ActionButton_CloseMode = 2131099665;
			
			public const int Widget_AppCompat_ActionButton_Overflow = 2131099667;
			
			public const int Widget_AppCompat_ActionMode = 2131099679;
			
			public const int Widget_AppCompat_ActivityChooserView = 2131099708;
			
			public const int Widget_AppCompat_AutoCompleteTextView = 2131099706;
			
			public const int Widget_AppCompat_Base_ActionBar = 2131099710;
			
			public const int Widget_AppCompat_Base_ActionBar_Solid = 2131099712;
			
			public const int Widget_AppCompat_Base_ActionBar_TabBar = 2131099721;
			
			public const int Widget_AppCompat_Base_ActionBar_TabText = 2131099727;
			
			public const int Widget_AppCompat_Base_ActionBar_TabView = 2131099724;
			
			public const int Widget_AppCompat_Base_ActionButton = 2131099715;
			
			public const int Widget_AppCompat_Base_ActionButton_CloseMode = 2131099717;
			
			public const int Widget_AppCompat_Base_ActionButton_Overflow = 2131099719;
			
			public const int Widget_AppCompat_Base_ActionMode = 2131099730;
			
			public const int Widget_AppCompat_Base_ActivityChooserView = 2131099769;
			
			public const int Widget_AppCompat_Base_AutoCompleteTextView = 2131099767;
			
			public const int Widget_AppCompat_Base_DropDownItem_Spinner = 2131099745;
			
			public const int Widget_AppCompat_Base_ListPopupWindow = 2131099753;
			
			public const int Widget_AppCompat_Base_ListView_DropDown = 2131099747;
			
			public const int Widget_AppCompat_Base_ListView_Menu = 2131099752;
			
			public const int Widget_AppCompat_Base_PopupMenu = 2131099755;
			
			public const int Widget_AppCompat_Base_ProgressBar = 2131099742;
			
			public const int Widget_AppCompat_Base_ProgressBar_Horizontal = 2131099741;
			
			public const int Widget_AppCompat_Base_Spinner = 2131099743;
			
			public const int Widget_AppCompat_DropDownItem_Spinner = 2131099688;
			
			public const int Widget_AppCompat_Light_ActionBar = 2131099653;
			
			public const int Widget_AppCompat_Light_ActionBar_Solid = 2131099655;
			
			public const int Widget_AppCompat_Light_ActionBar_Solid_Inverse = 2131099656;
			
			public const int Widget_AppCompat_Light_ActionBar_TabBar = 2131099670;
			
			public const int Widget_AppCompat_Light_ActionBar_TabBar_Inverse = 2131099671;
			
			public const int Widget_AppCompat_Light_ActionBar_TabText = 2131099676;
			
			public const int Widget_AppCompat_Light_ActionBar_TabText_Inverse = 2131099677;
			
			public const int Widget_AppCompat_Light_ActionBar_TabView = 2131099673;
			
			public const int Widget_AppCompat_Light_ActionBar_TabView_Inverse = 2131099674;
			
			public const int Widget_AppCompat_Light_ActionButton = 2131099664;
			
			public const int Widget_AppCompat_Light_ActionButton_CloseMode = 2131099666;
			
			public const int Widget_AppCompat_Light_ActionButton_Overflow = 2131099668;
			
			public const int Widget_AppCompat_Light_ActionMode_Inverse = 2131099680;
			
			public const int Widget_AppCompat_Light_ActivityChooserView = 2131099709;
			
			public const int Widget_AppCompat_Light_AutoCompleteTextView = 2131099707;
			
			public const int Widget_AppCompat_Light_Base_ActionBar = 2131099711;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_Solid = 2131099713;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_Solid_Inverse = 2131099714;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabBar = 2131099722;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabBar_Inverse = 2131099723;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabText = 2131099728;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabText_Inverse = 2131099729;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabView = 2131099725;
			
			public const int Widget_AppCompat_Light_Base_ActionBar_TabView_Inverse = 2131099726;
			
			public const int Widget_AppCompat_Light_Base_ActionButton = 2131099716;
			
			public const int Widget_AppCompat_Light_Base_ActionButton_CloseMode = 2131099718;
			
			public const int Widget_AppCompat_Light_Base_ActionButton_Overflow = 2131099720;
			
			public const int Widget_AppCompat_Light_Base_ActionMode_Inverse = 2131099731;
			
			public const int Widget_AppCompat_Light_Base_ActivityChooserView = 2131099770;
			
			public const int Widget_AppCompat_Light_Base_AutoCompleteTextView = 2131099768;
			
			public const int Widget_AppCompat_Light_Base_DropDownItem_Spinner = 2131099746;
			
			public const int Widget_AppCompat_Light_Base_ListPopupWindow = 2131099754;
			
			public const int Widget_AppCompat_Light_Base_ListView_DropDown = 2131099748;
			
			public const int Widget_AppCompat_Light_Base_PopupMenu = 2131099756;
			
			public const int Widget_AppCompat_Light_Base_Spinner = 2131099744;
			
			public const int Widget_AppCompat_Light_DropDownItem_Spinner = 2131099689;
			
			public const int Widget_AppCompat_Light_ListPopupWindow = 2131099694;
			
			public const int Widget_AppCompat_Light_ListView_DropDown = 2131099691;
			
			public const int Widget_AppCompat_Light_PopupMenu = 2131099696;
			
			public const int Widget_AppCompat_Light_Spinner_DropDown_ActionBar = 2131099687;
			
			public const int Widget_AppCompat_ListPopupWindow = 2131099693;
			
			public const int Widget_AppCompat_ListView_DropDown = 2131099690;
			
			public const int Widget_AppCompat_ListView_Menu = 2131099697;
			
			public const int Widget_AppCompat_PopupMenu = 2131099695;
			
			public const int Widget_AppCompat_ProgressBar = 2131099662;
			
			public const int Widget_AppCompat_ProgressBar_Horizontal = 2131099661;
			
			public const int Widget_AppCompat_Spinner_DropDown_ActionBar = 2131099686;
			
			public const int Widget_MediaRouter_Light_MediaRouteButton = 2131099649;
			
			public const int Widget_MediaRouter_MediaRouteButton = 2131099648;

			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			public static int[] ActionBar = new int[] {
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028};
			
			public const int ActionBar_background = 10;
			
			public const int ActionBar_backgroundSplit = 12;
			
			public const int ActionBar_backgroundStacked = 11;
			
			public const int ActionBar_customNavigationLayout = 13;
			
			public const int ActionBar_displayOptions = 3;
			
			public const int ActionBar_divider = 9;
			
			public const int ActionBar_height = 1;
			
			public const int ActionBar_homeLayout = 14;
			
			public const int ActionBar_icon = 7;
			
			public const int ActionBar_indeterminateProgressStyle = 16;
			
			public const int ActionBar_itemPadding = 18;
			
			public const int ActionBar_logo = 8;
			
			public const int ActionBar_navigationMode = 2;
			
			public const int ActionBar_progressBarPadding = 17;
			
			public const int ActionBar_progressBarStyle = 15;
			
			public const int ActionBar_subtitle = 4;
			
			public const int ActionBar_subtitleTextStyle = 6;
			
			public const int ActionBar_title = 0;
			
			public const int ActionBar_titleTextStyle = 5;
			
			public static int[] ActionBarLayout = new int[] {
					16842931};
			
			public const int ActionBarLayout_android_layout_gravity = 0;
			
			public static int[] ActionBarWindow = new int[] {
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			public const int ActionBarWindow_windowActionBar = 0;
			
			public const int ActionBarWindow_windowActionBarOverlay = 1;
			
			public const int ActionBarWindow_windowFixedHeightMajor = 6;
			
			public const int ActionBarWindow_windowFixedHeightMinor = 4;
			
			public const int ActionBarWindow_windowFixedWidthMajor = 3;
			
			public const int ActionBarWindow_windowFixedWidthMinor = 5;
			
			public const int ActionBarWindow_windowSplitActionBar = 2;
			
			public static int[] ActionMenuItemView = new int[] {
					16843071};
			
			public const int ActionMenuItemView_android_minWidth = 0;
			
			public static int[] ActionMenuView;
			
			public static int[] ActionMode = new int[] {
					2130772011,
					2130772015,
					2130772016,
					2130772020,
					2130772022};
			
			public const int ActionMode_background = 3;
			
			public const int ActionMode_backgroundSplit = 4;
			
			public const int ActionMode_height = 0;
			
			public const int ActionMode_subtitleTextStyle = 2;
			
			public const int ActionMode_titleTextStyle = 1;
			
			public static int[] ActivityChooserView = new int[] {
					2130772079,
					2130772080};
			
			public const int ActivityChooserView_expandActivityOverflowButtonDrawable = 1;
			
			public const int ActivityChooserView_initialActivityCount = 0;
			
			public static int[] CompatTextView = new int[] {
					2130772082};
			
			public const int CompatTextView_textAllCaps = 0;
			
			public static int[] LinearLayoutICS = new int[] {
					2130772019,
					2130772058,
					2130772059};
			
			public const int LinearLayoutICS_divider = 0;
			
			public const int LinearLayoutICS_dividerPadding = 2;
			
			public const int LinearLayoutICS_showDividers = 1;
			
			public static int[] MediaRouteButton = new int[] {
					16843071,
					16843072,
					2130771968};
			
			public const int MediaRouteButton_android_minHeight = 1;
			
			public const int MediaRouteButton_android_minWidth = 0;
			
			public const int MediaRouteButton_externalRouteEnabledDrawable = 2;
			
			public static int[] MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			
			public const int MenuGroup_android_checkableBehavior = 5;
			
			public const int MenuGroup_android_enabled = 0;
			
			public const int MenuGroup_android_id = 1;
			
			public const int MenuGroup_android_menuCategory = 3;
			
			public const int MenuGroup_android_orderInCategory = 4;
			
			public const int MenuGroup_android_visible = 2;
			
			public static int[] MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130772050,
					2130772051,
					2130772052,
					2130772053};
			
			public const int MenuItem_actionLayout = 14;
			
			public const int MenuItem_actionProviderClass = 16;
			
			public const int MenuItem_actionViewClass = 15;
			
			public const int MenuItem_android_alphabeticShortcut = 9;
			
			public const int MenuItem_android_checkable = 11;
			
			public const int MenuItem_android_checked = 3;
			
			public const int MenuItem_android_enabled = 1;
			
			public const int MenuItem_android_icon = 0;
			
			public const int MenuItem_android_id = 2;
			
			public const int MenuItem_android_menuCategory = 5;
			
			public const int MenuItem_android_numericShortcut = 10;
			
			public const int MenuItem_android_onClick = 12;
			
			public const int MenuItem_android_orderInCategory = 6;
			
			public const int MenuItem_android_title = 7;
			
			public const int MenuItem_android_titleCondensed = 8;
			
			public const int MenuItem_android_visible = 4;
			
			public const int MenuItem_showAsAction = 13;
			
			public static int[] MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					16844079};
			
			public const int MenuView_android_headerBackground = 4;
			
			public const int MenuView_android_horizontalDivider = 2;
			
			public const int MenuView_android_itemBackground = 5;
			
			public const int MenuView_android_itemIconDisabledAlpha = 6;
			
			public const int MenuView_android_itemTextAppearance = 1;
			
			public const int MenuView_android_preserveIconSpacing = 7;
			
			public const int MenuView_android_verticalDivider = 3;
			
			public const int MenuView_android_windowAnimationStyle = 0;
			
			public static int[] SearchView = new int[] {
					16843039,
					16843296,
					16843364,
					2130772063,
					2130772064};
			
			public const int SearchView_android_imeOptions = 2;
			
			public const int SearchView_android_inputType = 1;
			
			public const int SearchView_android_maxWidth = 0;
			
			public const int SearchView_iconifiedByDefault = 3;
			
			public const int SearchView_queryHint = 4;
			
			public static int[] Spinner = new int[] {
					16842927,
					16843125,
					16843126,
					16843362,
					16843436,
					16843437,
					2130772054,
					2130772055,
					2130772056,
					2130772057};
			
			public const int Spinner_android_dropDownHorizontalOffset = 4;
			
			public const int Spinner_android_dropDownSelector = 1;
			
			public const int Spinner_android_dropDownVerticalOffset = 5;
			
			public const int Spinner_android_dropDownWidth = 3;
			
			public const int Spinner_android_gravity = 0;
			
			public const int Spinner_android_popupBackground = 2;
			
			public const int Spinner_disableChildrenWhenDisabled = 9;
			
			public const int Spinner_popupPromptView = 8;
			
			public const int Spinner_prompt = 6;
			
			public const int Spinner_spinnerMode = 7;
			
			public static int[] Theme = new int[] {
					2130772044,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049};
			
			public const int Theme_actionDropDownStyle = 0;
			
			public const int Theme_dropdownListPreferredItemHeight = 1;
			
			public const int Theme_listChoiceBackgroundIndicator = 5;
			
			public const int Theme_panelMenuListTheme = 4;
			
			public const int Theme_panelMenuListWidth = 3;
			
			public const int Theme_popupMenuStyle = 2;
			
			public static int[] View = new int[] {
					16842970,
					2130772029,
					2130772030};
			
			public const int View_android_focusable = 0;
			
			public const int View_paddingEnd = 2;
			
			public const int View_paddingStart = 1;
			static Styleable()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
