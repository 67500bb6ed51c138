/*
 * Gathers integer action and resource identifiers as compile-time constants in one static class,
 * with no methods and no state that changes at run time. The values form bands: 32768 to 57343 is
 * split into six back-to-back ranges, a separate span runs from 23040 to 24575, and many smaller
 * groups are marked by BEGIN and END pairs that callers can use for range tests. Some names carry
 * the same value as another name, either as a group marker sitting on its first member or as two
 * prefixes for one id. Some group END markers are inclusive and others sit one past the last
 * member, so check each pair before writing a range test against it.
 */
namespace Hsl.Define;


/// <summary>
/// Being static, the class cannot be instantiated. Every member is a const, so the C# compiler
/// copies each value into any assembly that uses it, and a changed number here takes effect
/// elsewhere only after those assemblies are rebuilt.
/// </summary>
public static class HslAID
{
    /// <summary>
    /// Start of the widest band, 0x8000 in hex. The six ranges from here to HNCAID_DYNAMIC_END
    /// follow one another with no gap and no overlap, each beginning one above the previous end.
    /// HSLAID_ACTION_BEGIN carries this same value.
    /// </summary>
    public const int HNCAID_BASE = 32768;

    /// <summary>
    /// Inclusive end, 0xC7FF, so this range holds 51199 - 32768 + 1 = 18432 values. The
    /// HNCAID_COMMON and HNCAID_COMMONAPP ranges, the shape engine range, the touch-frame ids, the
    /// keyboard ids and the HSLAID edit, insert and show groups all fall inside it.
    /// </summary>
    public const int HNCAID_BASE_END = 51199;

    /// <summary>
    /// Opens at 0xC800, exactly one above HNCAID_BASE_END. Apart from its own END marker, no
    /// constant in this class has a value from 51200 to 53247; HSLAID_PREVIEW and the HSLAID
    /// print-preview ids sit in the FRAME range instead.
    /// </summary>
    public const int HNCAID_PREVIEW = 51200;

    /// <summary>
    /// Inclusive end, 0xCFFF, giving 2048 values; the FRAME range starts one higher at 53248.
    /// </summary>
    public const int HNCAID_PREVIEW_END = 53247;

    /// <summary>
    /// Start of a 2560-value range that ends at 55807. HSLAID_FRAME_ACTION_BEGIN has the same
    /// value, and the HSLAID workspace, view, pane, show, help, macro, preview, file, pop-up, test
    /// and STT ids further down all lie between here and HNCAID_FRAME_END.
    /// </summary>
    public const int HNCAID_FRAME = 53248;

    /// <summary>
    /// Inclusive end, 0xD9FF. A test for this band reads id &gt;= 53248 &amp;&amp; id &lt;= 55807:
    /// 55807 passes, while 55808 fails and belongs to the user-action range.
    /// </summary>
    public const int HNCAID_FRAME_END = 55807;

    /// <summary>
    /// Holds 256 values, 55808 up to 55808 + 255 = 56063. No other constant in this class takes a
    /// value inside it.
    /// </summary>
    public const int HNCAID_USERACTION_START = 55808;

    /// <summary>
    /// Inclusive end, 0xDAFF; the add-on range starts one higher.
    /// </summary>
    public const int HNCAID_USERACTION_END = 56063;

    /// <summary>
    /// HNCAID_ADDONDLL_START and HSLAID_ADDON_START have the same value, so the three names compare
    /// equal. A switch cannot list more than one of them as separate case labels, since C# rejects
    /// duplicate case values.
    /// </summary>
    public const int HNCAID_ADDON_START = 56064;

    /// <summary>
    /// Inclusive end, 56064 + 255 = 56319. HNCAID_ADDONDLL_END and HSLAID_ADDON_END repeat it.
    /// </summary>
    public const int HNCAID_ADDON_END = 56319;

    /// <summary>
    /// Opens the last band at 0xDC00, one above the add-on end; its 1024 values run to 57343.
    /// </summary>
    public const int HNCAID_DYNAMIC = 56320;

    /// <summary>
    /// Equal to HNCAID_END, so the dynamic range closes the whole block that starts at HNCAID_BASE.
    /// </summary>
    public const int HNCAID_DYNAMIC_END = 57343;

    /// <summary>
    /// Top of the block: 57343 - 32768 + 1 = 24576 ids. A value above this or below 32768 lies
    /// outside all six ranges. The constants that follow, down to the theme-set group, are such
    /// values and lie between 23040 and 24575.
    /// </summary>
    public const int HNCAID_END = 57343;

    /// <summary>
    /// First of the low frame ids, 23984 (0x5DB0), inside the span marked by HNCAID_HNCFRMAE_BEGIN
    /// and _END. HSLAID_REMOVE_RECENT_FILE_LIST repeats this value, so both names denote one id.
    /// </summary>
    public const int HNCAID_RECENTFILE_EMPTY = 23984;

    /// <summary>
    /// The next value after HNCAID_RECENTFILE_EMPTY. HSLAID_RECENTFILE_NOTEXIST_DEL has the same
    /// number.
    /// </summary>
    public const int HNCAID_RECENTFILE_NOTEXIST_DEL = 23985;

    /// <summary>
    /// Starts a run at 24096 (0x5E20) that climbs by one through HNCAID_SHOW_ALL_WORKSPACE at
    /// 24105. The two IDS_ values and the fold buttons declared further down continue it at 24106
    /// to 24109 and at 24111.
    /// </summary>
    public const int HNCAID_WORKSPACE_LIST = 24096;

    public const int HNCAID_SHOW_FLOAT_TABFRAME = 24097;

    public const int HNCAID_WORKSPACE_SET_VIEW = 24098;

    public const int HNCAID_SHOW_TOP_WORKSPACE = 24099;

    public const int HNCAID_SHOW_LEFT_WORKSPACE = 24100;

    public const int HNCAID_SHOW_BOTTOM_WORKSPACE = 24101;

    public const int HNCAID_SHOW_RIGHT_WORKSPACE = 24102;

    public const int HNCAID_FRAME_CUSTOMIZE_TOOLBAR = 24103;

    public const int HNCAID_FRAME_CUSTOMIZE_THEME = 24104;

    /// <summary>
    /// Last of the ten-value run 24096 to 24105. Declaration order here does not follow numeric
    /// order: the values 24106 to 24111 are declared after the 24192 group.
    /// </summary>
    public const int HNCAID_SHOW_ALL_WORKSPACE = 24105;

    /// <summary>
    /// Marker for the customize group, equal to its first member HNCAID_CUST_RESTORE_BUTTON. With
    /// HNCAID_CUST_ACTION_END at 24121 it bounds ten ids. Both ends are members, so the test is id
    /// &gt;= 24112 &amp;&amp; id &lt;= 24121.
    /// </summary>
    public const int HNCAID_CUST_ACTION_BEGIN = 24112;

    /// <summary>
    /// Shares 24112 (0x5E30) with HNCAID_CUST_ACTION_BEGIN; each of the next nine members is one
    /// higher than the one before.
    /// </summary>
    public const int HNCAID_CUST_RESTORE_BUTTON = 24112;

    public const int HNCAID_CUST_RENAME_BUTTON = 24113;

    public const int HNCAID_CUST_VIEW_NAME = 24114;

    public const int HNCAID_CUST_VIEW_ICON = 24115;

    public const int HNCAID_CUST_VIEW_ICON_NAME = 24116;

    public const int HNCAID_CUST_INSERT_SEPERATOR = 24117;

    public const int HNCAID_CUST_BUTTON_COPY = 24118;

    public const int HNCAID_CUST_BUTTON_CUT = 24119;

    public const int HNCAID_CUST_BUTTON_ERASE = 24120;

    public const int HNCAID_CUST_BUTTON_PASTE = 24121;

    /// <summary>
    /// Inclusive end: it equals HNCAID_CUST_BUTTON_PASTE rather than the next free value. The shape
    /// and effect groups further down instead put END one past their last member. A new customize
    /// id placed after PASTE needs this marker raised too, or range tests will leave it out.
    /// </summary>
    public const int HNCAID_CUST_ACTION_END = 24121;

    /// <summary>
    /// Continues right after the customize group at 24122. The values run to 24126 without a gap,
    /// and 24127 has no name.
    /// </summary>
    public const int HNCAID_FRAME_WINDOW_LIST = 24122;

    /// <summary>
    /// Its prefix differs, but its value continues the same one-step run as the action ids around
    /// it.
    /// </summary>
    public const int HNCNOTIFY_TOOLBAR_SHOW = 24123;

    /// <summary>
    /// The two IDR_ values, 24124 and 24125, are numbered inside the same run, so a range test over
    /// 24122 to 24126 includes them along with the action ids.
    /// </summary>
    public const int IDR_CUST_CONTEXT = 24124;

    public const int IDR_CONTEXT_MENU = 24125;

    public const int HNCAID_DOCKING_ALL_FLOAT_WORKSPACE = 24126;

    /// <summary>
    /// 24128 is also HNCAID_IMAGE_TILE_IMAGE_TILE_ITEM on the next line. Equal const values make
    /// the two names indistinguishable at run time, and a switch that lists both as case labels
    /// does not compile.
    /// </summary>
    public const int HNCAID_CUST_QUICK_ADD = 24128;

    public const int HNCAID_IMAGE_TILE_IMAGE_TILE_ITEM = 24128;

    /// <summary>
    /// Scroll marker equal to its first member, the up button. The down button and the drop-down
    /// button follow at 24130 and 24131.
    /// </summary>
    public const int HNCAID_IMAGE_TILE_SCROLL_BEGIN = 24129;

    public const int HNCAID_IMAGE_TILE_SCROLL_UP_BTN = 24129;

    public const int HNCAID_IMAGE_TILE_SCROLL_DOWN_BTN = 24130;

    public const int HNCAID_IMAGE_TILE_DROP_DOWN_BUTTON = 24131;

    /// <summary>
    /// 24132 to 24135 continue the run after the image-tile ids. HSLAID_HNCADDONMANAGER later
    /// reuses 24133.
    /// </summary>
    public const int HNCAID_TOOLBOX_INIT = 24132;

    public const int HNCAID_FRAME_HNCADDONMANAGER = 24133;

    public const int HNCAID_FRAME_TOOLBOX_FOLDBTN = 24134;

    public const int HNCAID_FRAME_TOOLBOX_CLOSEBTN = 24135;

    /// <summary>
    /// Jumps to 24192 (0x5E80), so 24136 to 24191 have no name. The toolbar button ids here climb
    /// by one to 24197.
    /// </summary>
    public const int HNCAID_TBGRIP_BTN_ID = 24192;

    public const int HNCAID_TBEXT_BTN_ID = 24193;

    public const int HNCAID_TBMENUTRANSFORM_BTN_ID = 24194;

    public const int HNCAID_TOOLBOXTAB_HELP_LIST = 24195;

    public const int HNCAID_TBMENURESIZEXY_BTN_ID = 24196;

    public const int HNCAID_TBMENURESIZEY_BTN_ID = 24197;

    /// <summary>
    /// Declared after 24197 but numbered 24106, directly after HNCAID_SHOW_ALL_WORKSPACE. It and
    /// the next constant fill 24106 and 24107 of the workspace run.
    /// </summary>
    public const int IDS_HIDE_ALL_WORKSPACE = 24106;

    public const int IDS_SHOW_ALL_WORKSPACE = 24107;

    /// <summary>
    /// 24108 and 24109 follow. 24110 has no name, and the unfold button takes 24111, just below
    /// HNCAID_CUST_ACTION_BEGIN.
    /// </summary>
    public const int HNCAID_WORKSPACE_FOLDBTN = 24108;

    public const int HNCAID_TOOLBOX_FOLDBTN = 24109;

    public const int HNCAID_TOOLBOX_UNFOLDBTN = 24111;

    /// <summary>
    /// Starts a small run at 23344. This id, the toolbox-tab help id and the four window-arrange
    /// ids fill 23344 to 23349.
    /// </summary>
    public const int HNCAID_RECENT_GROUP_ITEM = 23344;

    /// <summary>
    /// 23345 is also the value of HNCAID_BUILD_OPTION_DIALOG, so the two compare equal and cannot
    /// both be case labels of one switch.
    /// </summary>
    public const int HNCAID_TOOLBOXTAB_HELP = 23345;

    /// <summary>
    /// The theme-set resource ids run from 23456 to 23463 without gaps. Like the ids above them,
    /// they lie in the 23040 to 24575 span, not in the block that starts at 32768.
    /// </summary>
    public const int IDS_THEMESET_HOFFICE8 = 23456;

    public const int IDS_THEMESET_HOFFICE8_USA = 23457;

    public const int IDS_THEMESET_MSO2010 = 23458;

    public const int IDS_THEMESET_MSO2010_USA = 23459;

    public const int IDS_THEMESET_HOFFICE7 = 23460;

    public const int IDS_THEMESET_MSO2003 = 23461;

    public const int IDS_THEMESET_MSO2003_USA = 23462;

    public const int IDS_THEMESET_HOFFICE9 = 23463;

    /// <summary>
    /// Start of the common range at 40960 (0xA000), inside the HNCAID_BASE range. It begins one
    /// above HSLAID_SHAPE_ENGINE_END, so shape engine ids and common ids cannot overlap.
    /// </summary>
    public const int HNCAID_COMMON_START = 40960;

    /// <summary>
    /// Inclusive end, 0xAFFF, for 4096 values. HNCAID_ADDONDLL_WORKSPACE_START and _END lie inside
    /// it.
    /// </summary>
    public const int HNCAID_COMMON_END = 45055;

    /// <summary>
    /// Begins one above the common range and, like it, spans 4096 values. The touch-frame ids sit
    /// in its upper part, and END_TOUCH_FRAME_ACTION_ID equals its end.
    /// </summary>
    public const int HNCAID_COMMONAPP_START = 45056;

    /// <summary>
    /// Inclusive end, 0xBFFF. The keyboard ids start at 49152, one above this, so they fall outside
    /// both common ranges while staying inside HNCAID_BASE to HNCAID_BASE_END.
    /// </summary>
    public const int HNCAID_COMMONAPP_END = 49151;

    /// <summary>
    /// First member of the common range, equal to HNCAID_COMMON_START and to HSLAID_HELP, so any of
    /// the three names matches an id of 40960.
    /// </summary>
    public const int HNCAID_HELP_CONTENTS = 40960;

    public const int HNCAID_SEARCHADDRESS = 40961;

    public const int HNCAID_CHANGEROME = 40962;

    public const int HNCAID_GETROME_STRING = 40963;

    public const int HNCAID_CHANGEROME_STRING = 40964;

    public const int HNCAID_CHANGEROMEUSER = 40965;

    public const int HNCAID_CHANGEROMEUSER_INSERT = 40966;

    /// <summary>
    /// 40967, 40968, 40969 and 40972 are repeated by the HSLAID constants with the same suffixes
    /// further down, so each pair is one id under two prefixes.
    /// </summary>
    public const int HNCAID_INSERT_PICTURE_PROPERTY_DLG = 40967;

    public const int HNCAID_INSERT_CLIPART_PROPERTY_DLG = 40968;

    public const int HNCAID_INSERT_CLIPBOARD_PROPERTY_DLG = 40969;

    public const int HNCAID_TWITTER_UPLOAD = 40970;

    public const int HNCAID_TWITTER_ACCOUNT_MANAGE = 40971;

    public const int HNCAID_INSERT_SCREENTSHOT_IMAGE = 40972;

    /// <summary>
    /// 40973 ends the first common run. 40974 and 40975 have no name, and the next run starts at
    /// 40976 (0xA010).
    /// </summary>
    public const int HNCAID_INSERT_SCAN_IMAGE = 40973;

    /// <summary>
    /// Six ids run from 40976 to 40981 without a gap.
    /// </summary>
    public const int HNCAID_SNS_MENUEX = 40976;

    public const int HNCAID_SNS_MANAGE_ACCOUNT = 40977;

    public const int HNCAID_SNS_UPLOAD_TWITTER = 40978;

    public const int HNCAID_SNS_UPLOAD_FACEBOOK = 40979;

    public const int HNCAID_SNS_UPLOAD_ME2DAY = 40980;

    public const int HNCAID_SNS_MENUEX_POPUP = 40981;

    /// <summary>
    /// 40992 (0xA020) starts another run. The HSLAID constant with the same suffix repeats it, so
    /// both prefixes name one common-range id.
    /// </summary>
    public const int HNCAID_NETFFICE_MANAGE_ACCOUNT = 40992;

    /// <summary>
    /// 40993 is a common-range id, while HSLAID_CHANGE_GLOBAL_SETTING is 53372 in the FRAME range.
    /// Matching suffixes do not mean matching values.
    /// </summary>
    public const int HNCAID_CHANGE_GLOBAL_SETTING = 40993;

    /// <summary>
    /// The four window-arrange ids take 23346 to 23349, right after 23344 and 23345.
    /// HSLAID_WINDOW_TILE_HORZ, HSLAID_WINDOW_CASCADE and HSLAID_WINDOW_ARRANGE reuse 23346, 23348
    /// and 23349; 23347 has no HSLAID counterpart.
    /// </summary>
    public const int HNCAID_WINDOW_ARRANGE_HORZ = 23346;

    public const int HNCAID_WINDOW_ARRANGE_VERT = 23347;

    public const int HNCAID_WINDOW_ARRANGE_CASCADE = 23348;

    public const int HNCAID_WINDOW_ARRANGE_ICON = 23349;

    /// <summary>
    /// Holds 256 values, 44032 (0xAC00) to 44287 (0xACFF), nested inside the common range. Since
    /// 44032 is above 40960 and 44287 is below 45055, an id here also passes a test against
    /// HNCAID_COMMON_START and _END.
    /// </summary>
    public const int HNCAID_ADDONDLL_WORKSPACE_START = 44032;

    public const int HNCAID_ADDONDLL_WORKSPACE_END = 44287;

    /// <summary>
    /// Repeats HNCAID_ADDON_START, so a check against either pair of add-on markers gives the same
    /// answer.
    /// </summary>
    public const int HNCAID_ADDONDLL_START = 56064;

    public const int HNCAID_ADDONDLL_END = 56319;

    /// <summary>
    /// Start of the low frame span, 23040 (0x5A00). It lies well below HNCAID_BASE, so these ids
    /// cannot overlap the 32768 to 57343 block.
    /// </summary>
    public const int HNCAID_HNCFRMAE_BEGIN = 23040;

    /// <summary>
    /// Inclusive end, 0x5FFF, for a span of 1536 values. It holds the toolbox-tab range 23072 to
    /// 23295, the tab-frame button ids from 23296, the window-arrange and theme-set ids, and the
    /// ids from 23984 to 24197 above.
    /// </summary>
    public const int HNCAID_HNCFRMAE_END = 24575;

    /// <summary>
    /// Shares 23345 with HNCAID_TOOLBOXTAB_HELP.
    /// </summary>
    public const int HNCAID_BUILD_OPTION_DIALOG = 23345;

    /// <summary>
    /// The tab-frame buttons take 23296 to 23301, starting one above END_TOOLBOXTAB_ID at 23295.
    /// The HSLAID names with the same suffixes repeat each of these six values.
    /// </summary>
    public const int HNCAID_LEFT_TABFRAME_WSPUSHPINBTN = 23296;

    public const int HNCAID_LEFT_TABFRAME_TABPUSHPINBTN = 23297;

    public const int HNCAID_LEFT_TABFRAME_FOLDBTN = 23298;

    public const int HNCAID_RIGHT_TABFRAME_WSPUSHPINBTN = 23299;

    public const int HNCAID_RIGHT_TABFRAME_TABPUSHPINBTN = 23300;

    public const int HNCAID_RIGHT_TABFRAME_FOLDBTN = 23301;

    /// <summary>
    /// 23302 is skipped. The format toolbar fold button and the tab close id take 23303 and 23304,
    /// and HSLAID_TAB_CLOSE repeats 23304.
    /// </summary>
    public const int HNCAID_FORMAT_TOOLBAR_FOLDBTN = 23303;

    public const int HNCAID_TAB_CLOSE = 23304;

    /// <summary>
    /// Equal to HNCAID_FRAME, 53248. The HSLAID ids from HSLAID_ANIMATION onward start one above
    /// it.
    /// </summary>
    public const int HSLAID_FRAME_ACTION_BEGIN = 53248;

    /// <summary>
    /// Equal to HNCAID_BASE, 32768. The first HSLAID id in that band, HSLAID_CCL_INSERT, is 32769.
    /// </summary>
    public const int HSLAID_ACTION_BEGIN = 32768;

    /// <summary>
    /// 53249 to 53253 step by one. The workspace view ids resume at 53258, so 53254 to 53257 have
    /// no name.
    /// </summary>
    public const int HSLAID_ANIMATION = 53249;

    public const int HSLAID_LAYOUT = 53250;

    public const int HSLAID_TRANSITION = 53251;

    public const int HSLAID_DESIGN = 53252;

    public const int HSLAID_DIC = 53253;

    /// <summary>
    /// Runs 53258 to 53261, then jumps to 53264; 53262 and 53263 have no name.
    /// </summary>
    public const int HSLAID_WS_VIEW_ANIMATION = 53258;

    public const int HSLAID_WS_VIEW_LAYOUT = 53259;

    public const int HSLAID_WS_VIEW_TRANSITION = 53260;

    public const int HSLAID_WS_VIEW_DESIGN = 53261;

    /// <summary>
    /// The values climb by one from 53264 to 53277. 53278 is skipped, and 53279 to 53283 follow.
    /// </summary>
    public const int HSLAID_WS_VIEW_CLIPBOARD = 53264;

    public const int HSLAID_CALL_WS_ANIMATION = 53265;

    /// <summary>
    /// The left, top, right and bottom tab-frame menu and close ids take 53266 to 53273, but not in
    /// one fixed order. Left and right put the menu id first; top and bottom put the close id
    /// first. A side's close id therefore cannot be found by adding a fixed offset to its menu id.
    /// </summary>
    public const int HSLAID_LEFT_TABFRAME_MENUBTN = 53266;

    public const int HSLAID_LEFT_TABFRAME_CLOSE = 53267;

    public const int HSLAID_TOP_TABFRAME_CLOSE = 53268;

    public const int HSLAID_TOP_TABFRAME_MENUBTN = 53269;

    public const int HSLAID_RIGHT_TABFRAME_MENUBTN = 53270;

    public const int HSLAID_RIGHT_TABFRAME_CLOSE = 53271;

    public const int HSLAID_BOTTOM_TABFRAME_CLOSE = 53272;

    public const int HSLAID_BOTTOM_TABFRAME_MENUBTN = 53273;

    public const int HSLAID_WORKSPACE_LIST = 53274;

    public const int HSLAID_WORKSPACE_TOGGLE = 53275;

    public const int HSLAID_WS_VIEW_DIC = 53276;

    public const int HSLAID_WS_VIEW_SELECTION = 53277;

    public const int HSLAID_ANIMATION_WORKSPACE_SETFOCUS = 53279;

    public const int HSLAID_WS_VIEW_USERCATALOG = 53280;

    public const int HSLAID_WS_TEXT_TRANSLATE = 53281;

    public const int HSLAID_WS_PLUGIN = 53282;

    public const int HSLAID_WS_COMMENT = 53283;

    /// <summary>
    /// The six HSLAID tab-frame buttons at 23296 to 23301 match the HNCAID ones exactly, so either
    /// name resolves to the same id, and they lie in the low frame span, not the FRAME range.
    /// </summary>
    public const int HSLAID_LEFT_TABFRAME_WSPUSHPINBTN = 23296;

    public const int HSLAID_LEFT_TABFRAME_TABPUSHPINBTN = 23297;

    public const int HSLAID_LEFT_TABFRAME_FOLDBTN = 23298;

    public const int HSLAID_RIGHT_TABFRAME_WSPUSHPINBTN = 23299;

    public const int HSLAID_RIGHT_TABFRAME_TABPUSHPINBTN = 23300;

    public const int HSLAID_RIGHT_TABFRAME_FOLDBTN = 23301;

    /// <summary>
    /// New run at 53312 (0xD040), which is HNCAID_FRAME + 64. The values step by one to 53328, skip
    /// 53329 and 53330, then resume at 53331 and run through 53340.
    /// </summary>
    public const int HSLAID_MAIN_MASTER = 53312;

    public const int HSLAID_HANDOUT_MASTER = 53313;

    public const int HSLAID_NOTE_MASTER = 53314;

    public const int HSLAID_NORMAL_VIEW = 53315;

    public const int HSLAID_SORTER_VIEW = 53316;

    public const int HSLAID_SLIDENOTE_VIEW = 53317;

    public const int HSLAID_CLOSE_MASTER = 53318;

    /// <summary>
    /// 53319 lies in the FRAME range. It is not inside HNCAID_PREVIEW to HNCAID_PREVIEW_END, so a
    /// test against that range returns false for it.
    /// </summary>
    public const int HSLAID_PREVIEW = 53319;

    public const int HSLAID_COLORTYPE_SELECT = 53320;

    /// <summary>
    /// The three toolbox color-type choices take 53321 to 53323. HSLAID_COLORTYPE_AUTO, _GRAYSCALE
    /// and _BW later take 53688 to 53690, so the two triples are separate ids.
    /// </summary>
    public const int HSLAID_TBOX_COLORTYPE_AUTO = 53321;

    public const int HSLAID_TBOX_COLORTYPE_GRAYSCALE = 53322;

    public const int HSLAID_TBOX_COLORTYPE_BW = 53323;

    public const int HSLAID_ZOOM = 53324;

    public const int HSLAID_ZOOM_COMBO = 53325;

    public const int HSLAID_ZOOM_IN = 53326;

    public const int HSLAID_ZOOM_OUT = 53327;

    public const int HSLAID_GRID_DLG = 53328;

    public const int HSLAID_TOGGLE_TIP = 53331;

    public const int HSLAID_TOGGLE_GUIDELINE = 53332;

    public const int HSLAID_TOGGLE_VISIBLE_RULER = 53333;

    public const int HSLAID_VISIBLE_RULER = 53334;

    public const int HSLAID_MAINVIEW_ZOOM = 53335;

    public const int HSLAID_NEXT_PANE = 53336;

    public const int HSLAID_PREV_PANE = 53337;

    public const int HSLAID_OUTLINETAB_CHANGE = 53338;

    public const int HSLAID_TBOX_WINDOW_CHANGE = 53339;

    public const int HSLAID_TBOX_WINDOW_CATALOG = 53340;

    /// <summary>
    /// These three window ids are not part of the frame run. 23348, 23346 and 23349 repeat the
    /// HNCAID window-arrange cascade, horizontal and icon values, and they are declared out of
    /// numeric order.
    /// </summary>
    public const int HSLAID_WINDOW_CASCADE = 23348;

    public const int HSLAID_WINDOW_TILE_HORZ = 23346;

    public const int HSLAID_WINDOW_ARRANGE = 23349;

    /// <summary>
    /// Resumes the frame run at 53344; 53341 to 53343 have no name. 53344 to 53354 follow one by
    /// one.
    /// </summary>
    public const int HSLAID_WINDOWLIST = 53344;

    public const int HSLAID_OPENWINDOW_LIST = 53345;

    public const int HSLAID_NORMAL_VIEW_RESTORE = 53346;

    public const int HSLAID_FIT_ZOOM = 53347;

    public const int HSLAID_TEN_PERCENT_ZOOM = 53348;

    public const int HSLAID_OUTLINE_VIEW = 53349;

    public const int HSLAID_STATUSBAR_NORMAL_VIEW = 53350;

    public const int HSLAID_STATUSBAR_SORTER_VIEW = 53351;

    public const int HSLAID_COLOR_TYPE_GROUP_BUTTON_GROUP = 53352;

    public const int HSLAID_VIEW_DIRECTION_BUTTON_GROUP = 53353;

    public const int HSLAID_SLIDENOTETEXT_VIEW = 53354;

    /// <summary>
    /// 53360 starts the next run after 53355 to 53359 go unnamed. It climbs by one to 53377, except
    /// that HSLAID_HNCADDONMANAGER in the middle takes 24133 from the low frame span.
    /// </summary>
    public const int HSLAID_TOOLBAR = 53360;

    /// <summary>
    /// 53361 differs from HNCAID_FRAME_CUSTOMIZE_THEME, which is 24104. The suffix matches, but the
    /// two names denote separate ids.
    /// </summary>
    public const int HSLAID_FRAME_CUSTOMIZE_THEME = 53361;

    public const int HSLAID_KEYBOARD_CATALOG = 53362;

    public const int HSLAID_KEYBOARD_CHANGE = 53363;

    public const int HSLAID_KEYBOARD_VIEW = 53364;

    public const int HSLAID_KEYBOARD_MAKE = 53365;

    public const int HSLAID_KEYBOARD_CONFIG = 53366;

    public const int HSLAID_AUTO_CORRECT = 53367;

    public const int HSLAID_CUSTOMIZE = 53368;

    /// <summary>
    /// Repeats HNCAID_FRAME_HNCADDONMANAGER at 24133 instead of taking the next frame value, which
    /// goes to the following constant at 53369.
    /// </summary>
    public const int HSLAID_HNCADDONMANAGER = 24133;

    public const int HSLAID_HNCDIC = 53369;

    public const int HSLAID_LINK_MS_FILE_HANSHOW = 53370;

    public const int HSLAID_LINK_MS_FILE_PPT = 53371;

    public const int HSLAID_CHANGE_GLOBAL_SETTING = 53372;

    public const int HSLAID_TEXTTO3D = 53373;

    public const int HSLAID_HIM_KEYBOARD_BUTTON_GROUP = 53374;

    public const int HSLAID_USER_CONFIG_DLG = 53375;

    public const int HSLAID_DRAMEZA_ASSET_DLG = 53376;

    public const int HSLAID_SMART_TOOLS = 53377;

    /// <summary>
    /// 53392 opens a run that ends at 53399; 53378 to 53391 have no name.
    /// </summary>
    public const int HSLAID_INTERNET_FAX_CATALOG = 53392;

    public const int HSLAID_SEND_FAX = 53393;

    public const int HSLAID_RESULT_FAX = 53394;

    public const int HSLAID_DOWNLOAD_DOCTEMPLATE = 53395;

    public const int HSLAID_MELLEVAN_DRIVE = 53396;

    public const int HSLAID_ONLINE_OPTION_MELLEVAN_SHARE = 53397;

    public const int HSLAID_TFDRIVE_LOGINOUT = 53398;

    public const int HSLAID_TFDRIVE_ADD_SERVICE = 53399;

    /// <summary>
    /// Repeats the common-range value 40992 from the HNCAID constant with the same suffix.
    /// </summary>
    public const int HSLAID_NETFFICE_MANAGE_ACCOUNT = 40992;

    /// <summary>
    /// Status-bar pane ids fill 53408 to 53418 (0xD0A0 to 0xD0AA) one by one.
    /// </summary>
    public const int HSLAID_PANE_VIEWMODE = 53408;

    public const int HSLAID_PANE_VIEWMODECTRL = 53409;

    public const int HSLAID_PANE_PAGEINFO = 53410;

    public const int HSLAID_PANE_MASTERNAME = 53411;

    public const int HSLAID_PANE_POSINFO = 53412;

    public const int HSLAID_PANE_DESC = 53413;

    public const int HSLAID_PANE_OBJINFO = 53414;

    public const int HSLAID_PANE_ZOOM = 53415;

    public const int HSLAID_PANE_ZOOM_FIT_PAGE = 53416;

    public const int HSLAID_PANE_ZOOM_INC = 53417;

    public const int HSLAID_PANE_ZOOM_DEC = 53418;

    /// <summary>
    /// Show ids begin at 53440 and step by one through 53457. 53458 is skipped, and the run picks
    /// up again at 53459.
    /// </summary>
    public const int HSLAID_PLAY_SHOW = 53440;

    public const int HSLAID_PREVIEW_TRANSITION_SHOW = 53441;

    public const int HSLAID_PREVIEW_SHAPE_ANIMATION_SHOW = 53442;

    public const int HSLAID_RUN_SHOW = 53443;

    public const int HSLAID_RUN_SHOWS = 53444;

    public const int HSLAID_CURRENT_SHOW = 53445;

    public const int HSLAID_REHEARSAL = 53446;

    public const int HSLAID_THEME_SHOW_GROUP_UI = 53447;

    public const int HSLAID_THEME_SHOW = 53448;

    public const int HSLAID_STAMP1_GROUP_UI = 53449;

    public const int HSLAID_STAMP2_GROUP_UI = 53450;

    public const int HSLAID_SHOW_MONITOR_COMBO = 53451;

    public const int HSLAID_TBOX_SHOWCUSTOM_CATALOG = 53452;

    public const int HSLAID_REHEARSAL_GO = 53453;

    public const int HSLAID_REHEARSAL_PAUSE = 53454;

    public const int HSLAID_REHEARSAL_REPEAT = 53455;

    public const int HSLAID_REHEARSAL_TIME = 53456;

    public const int HSLAID_REHEARSAL_TOTAL_TIME = 53457;

    /// <summary>
    /// From 53459 the values run without a break to 53487.
    /// </summary>
    public const int HSLAID_SHOWS_ADD_CONFIG_ITEM = 53459;

    public const int HSLAID_SHOW_MEDIA_CTRLS = 53460;

    public const int HSLAID_TBOX_RECORD_SHOW = 53461;

    public const int HSLAID_RECORD_SHOW = 53462;

    public const int HSLAID_RECORD_SHOW_CREATEMOVIE = 53463;

    public const int HSLAID_RECORD_SHOW_CURRENT_PAGE = 53464;

    public const int HSLAID_REMOVE_RECORD_TIME_CURRENT_PAGE = 53465;

    public const int HSLAID_REMOVE_RECORD_TIME = 53466;

    public const int HSLAID_REMOVE_RECORD_NARRATION_CURRENT_PAGE = 53467;

    public const int HSLAID_REMOVE_RECORD_NARRATION = 53468;

    public const int HSLAID_SHOW_SLIDE_LIST_DLG = 53469;

    public const int HSLAID_PREVIEW_STOP_SHAPE_ANIMATION_SHOW = 53470;

    public const int HSLAID_STAMP_GROUP_UI_CATALOG = 53471;

    public const int HSLAID_STATUSBAR_CURRENT_SHOW = 53472;

    public const int HSLAID_THEME_SHOW_BUTTON_GROUP = 53473;

    public const int HSLAID_RECORD_SHOW_BUTTON_GROUP = 53474;

    public const int HSLAID_REMOVE_RECORD_SHOW_BUTTON_GROUP = 53475;

    public const int HSLAID_STAMP_BUTTON_GROUP = 53476;

    /// <summary>
    /// The STAMP1_GROUP and STAMP2_GROUP values, 53477 and 53478, are separate from the _GROUP_UI
    /// pair at 53449 and 53450.
    /// </summary>
    public const int HSLAID_STAMP1_GROUP = 53477;

    public const int HSLAID_STAMP2_GROUP = 53478;

    public const int HSLAID_REMOVE_RECORD_NARRATION_BY_SHOW = 53479;

    /// <summary>
    /// The recording controls sit next to each other at 53480 to 53486, so a range test from
    /// HSLAID_RECORDSHOW_RECORD to HSLAID_RECORDSHOW_ONOFF_PREVIEW_CAMERA covers all seven.
    /// </summary>
    public const int HSLAID_RECORDSHOW_RECORD = 53480;

    public const int HSLAID_RECORDSHOW_STOP = 53481;

    public const int HSLAID_RECORDSHOW_PAUSE = 53482;

    public const int HSLAID_RECORDSHOW_RESUME = 53483;

    public const int HSLAID_RECORDSHOW_ONOFF_CAMERA = 53484;

    public const int HSLAID_RECORDSHOW_ONOFF_MIC = 53485;

    public const int HSLAID_RECORDSHOW_ONOFF_PREVIEW_CAMERA = 53486;

    public const int HSLAID_SETUP_RECORD_SHOW = 53487;

    /// <summary>
    /// Unlike its neighbours from 53489 up, this name takes 40960, the value of
    /// HNCAID_HELP_CONTENTS and HNCAID_COMMON_START. It therefore lies in the common range rather
    /// than the FRAME range, and 53488 has no name.
    /// </summary>
    public const int HSLAID_HELP = 40960;

    /// <summary>
    /// 53489 to 53494 follow one by one. 53495 is skipped, then 53496 to 53499 complete the run.
    /// </summary>
    public const int HSLAID_HELP_INDEX = 53489;

    public const int HSLAID_ONLINE_SUPPORT = 53490;

    public const int HSLAID_HOMEPAGE = 53491;

    public const int HSLAID_HANCM = 53492;

    public const int HSLAID_REGISTER = 53493;

    public const int HSLAID_ABOUT = 53494;

    public const int HSLAID_APP_UPDATE = 53496;

    public const int HSLAID_HELP_DRAMEZA = 53497;

    public const int HSLAID_BETA_SUPPORT = 53498;

    public const int HSLAID_BUY_PRODUCT = 53499;

    /// <summary>
    /// 53600 (0xD160) starts a six-id run to 53605; 53500 to 53599 have no name.
    /// </summary>
    public const int HSLAID_LINK_OLE = 53600;

    public const int HSLAID_MACRO_RUNNER_DLG = 53601;

    public const int HSLAID_MACRO_EDIT = 53602;

    public const int HSLAID_MACRO_DELETE = 53603;

    public const int HSLAID_VBA_EDITOR_DLG = 53604;

    public const int HSLAID_MACRO_SECURITY_DLG = 53605;

    /// <summary>
    /// Two ids at 53648 and 53649, that is 0xD190 and 0xD191.
    /// </summary>
    public const int HSLAID_GOTO_FONT_NAME = 53648;

    public const int HSLAID_GOTO_FONT_SIZE = 53649;

    /// <summary>
    /// Print-preview ids begin at 53680 (0xD1B0) and climb by one without a gap to 53722.
    /// </summary>
    public const int HSLAID_GOTO_PREV_PAGE = 53680;

    public const int HSLAID_GOTO_NEXT_PAGE = 53681;

    /// <summary>
    /// Although the names say preview, these ids lie in the FRAME range. The PREVIEW range ends at
    /// 53247, which is 433 below 53680.
    /// </summary>
    public const int HSLAID_PREVIEW_TARGET = 53682;

    public const int HSLAID_PREVIEW_ZOOM = 53683;

    public const int HSLAID_PREVIEW_ZOOMIN = 53684;

    public const int HSLAID_PREVIEW_ZOOMOUT = 53685;

    public const int HSLAID_LANDSCAPE = 53686;

    public const int HSLAID_PORTRAIT = 53687;

    /// <summary>
    /// 53688 to 53690 are separate from the toolbox color-type trio at 53321 to 53323.
    /// </summary>
    public const int HSLAID_COLORTYPE_AUTO = 53688;

    public const int HSLAID_COLORTYPE_GRAYSCALE = 53689;

    public const int HSLAID_COLORTYPE_BW = 53690;

    public const int HSLAID_FIT_PAGE = 53691;

    public const int HSLAID_PREVIEW_ADJUSTPAPER = 53692;

    public const int HSLAID_PRINT_BORDER = 53693;

    public const int HSLAID_PREVIEW_SLIDEOUTLINE = 53694;

    public const int HSLAID_PRINT_HIDDEN = 53695;

    public const int HSLAID_PREVIEW_HIDEPRINT = 53696;

    public const int HSLAID_PRINT_HORZ = 53697;

    public const int HSLAID_PRINT_VERT = 53698;

    public const int HSLAID_NOTELINE = 53699;

    public const int HSLAID_CLOSE_PREVIEW = 53700;

    public const int HSLAID_TBOX_PREVIEW_WATERMARK = 53701;

    public const int HSLAID_GOTO_FIRST_PAGE = 53702;

    public const int HSLAID_GOTO_LAST_PAGE = 53703;

    public const int HSLAID_PREVIEW_ZOOMIN_SHOTCUT = 53704;

    public const int HSLAID_PREVIEW_ZOOMOUT_SHOTCUT = 53705;

    public const int HSLAID_PRINT_MEMO = 53706;

    public const int HSLAID_PREVIEW_MEMOPRINT = 53707;

    public const int HSLAID_PRINT_ORDER_CATALOG = 53708;

    public const int HSLAID_PRINT_INK = 53709;

    public const int HSLAID_PREVIEW_INKPRINT = 53710;

    /// <summary>
    /// The preview targets sit at 53711 to 53719 in the order slide, handout 1, 2, 3, 4, 6, 9,
    /// slide note, outline. The number in a handout name is not an offset: HANDOUT_6 is 53716, only
    /// one above HANDOUT_4.
    /// </summary>
    public const int HSLAID_PREVIEW_TARGET_SLIDE = 53711;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_1 = 53712;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_2 = 53713;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_3 = 53714;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_4 = 53715;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_6 = 53716;

    public const int HSLAID_PREVIEW_TARGET_HANDOUT_9 = 53717;

    public const int HSLAID_PREVIEW_TARGET_SLIDE_NOTE = 53718;

    public const int HSLAID_PREVIEW_TARGET_OUTLINE = 53719;

    public const int HSLAID_PREVIEW_TARGET_BUTTON_GROUP = 53720;

    public const int HSLAID_PRINT_ORDER_BUTTON_GROUP = 53721;

    public const int HSLAID_EDIT_CURRENT_PAGE = 53722;

    /// <summary>
    /// File ids start at 53760 (0xD200). The run skips 53773, 53777, 53784, 53792 and 53802 to
    /// 53807, then resumes at 53808.
    /// </summary>
    public const int HSLAID_NEW_DOCUMENT = 53760;

    public const int HSLAID_OPEN_DOCUMENT = 53761;

    public const int HSLAID_OPEN_DOCUMENT_EX = 53762;

    public const int HSLAID_CLOSE_DOCUMENT = 53763;

    public const int HSLAID_CLOSE_DOCUMENT_MENU = 53764;

    public const int HSLAID_CLOSE_EXIT_DOCUMENT = 53765;

    public const int HSLAID_SAVE_DOCUMENT = 53766;

    public const int HSLAID_SAVE_AS_DOCUMENT = 53767;

    public const int HSLAID_SAVE_HTML = 53768;

    public const int HSLAID_SAVE_HTML_OPTION = 53769;

    public const int HSLAID_SAVE_HTML_TITLE = 53770;

    public const int HSLAID_SAVE_HTML_SAVE = 53771;

    public const int HSLAID_DOCUMENT_FINDER = 53772;

    public const int HSLAID_CD_PACKAGE = 53774;

    public const int HSLAID_CD_PACKAGE_OPTION = 53775;

    public const int HSLAID_SEND_MAIL = 53776;

    public const int HSLAID_PRINT_TO_PDF = 53778;

    public const int HSLAID_PRINT_TO_PDF_BY_OPTION = 53779;

    public const int HSLAID_PDF_SETTING = 53780;

    public const int HSLAID_LOBBY = 53781;

    public const int HSLAID_AUTO_SAVE_DOCUMENT = 53782;

    public const int HSLAID_OPEN_AUTO_SAVE_DOCUMENT = 53783;

    public const int HSLAID_SELECT_THEME_LOBBY = 53785;

    public const int HSLAID_EXECUTE_HANGUL = 53786;

    public const int HSLAID_EXECUTE_NEXEL = 53787;

    public const int HSLAID_NEW_DOCUMENT_EX = 53788;

    public const int HSLAID_RECENT_FILE = 53789;

    public const int HSLAID_RECENT_FILELIST = 53790;

    public const int HSLAID_EXIT_APP = 53791;

    public const int HSLAID_SAVE_MOBILE = 53793;

    public const int HSLAID_SAVE_DOCUMENT_EX = 53794;

    public const int HSLAID_CONVERT_BRAILLE = 53795;

    public const int HSLAID_CONVERT_BRAILLE_OPTION = 53796;

    public const int HSLAID_CONVERT_BRAILLE_SELECT = 53797;

    public const int HSLAID_CREATE_MOVIE = 53798;

    public const int HSLAID_EXECUTE_HWORD = 53799;

    public const int HSLAID_FILE_SAVE_AS_TEMP = 53800;

    public const int HSLAID_SLIDES_TO_PICTURE = 53801;

    public const int HSLAID_OPEN_DOCUMENT_MELLEVAN = 53808;

    public const int HSLAID_SAVE_AS_DOCUMENT_MELLEVAN = 53809;

    public const int HSLAID_TOOL_CONFIG_ACCOUNT = 53810;

    public const int HSLAID_AUTO_SAVE_HANCOMSPACE = 53811;

    /// <summary>
    /// 53824 follows after 53812 to 53823 go unnamed. Together with the ids after the recent-file
    /// names, this run reaches 53831.
    /// </summary>
    public const int HSLAID_ADD_CD_PACKAGE_ITEM = 53824;

    public const int HSLAID_SAVE_IMAGE_DOCUMENT = 53825;

    public const int HSLAID_CHANGE_FRAME_THEME = 53826;

    /// <summary>
    /// Not in the file run. These three repeat low frame values: 23304 from HNCAID_TAB_CLOSE, and
    /// 23984 and 23985 from the recent-file HNCAID names. They are declared between 53826 and
    /// 53827.
    /// </summary>
    public const int HSLAID_TAB_CLOSE = 23304;

    public const int HSLAID_REMOVE_RECENT_FILE_LIST = 23984;

    public const int HSLAID_RECENTFILE_NOTEXIST_DEL = 23985;

    public const int HSLAID_PRINT_DIALOG = 53827;

    public const int HSLAID_PDFCONVERTER_MENU = 53828;

    public const int HSLAID_CONVERT_BRAILLE_GROUP = 53829;

    public const int HSLAID_SEND_TO_TALKAFE = 53830;

    public const int HSLAID_CREATE_MOVIE_SETUP = 53831;

    /// <summary>
    /// Pop-up ids fill 54016 (0xD300) to 54033 without a gap. In the first fourteen, each even
    /// value is a pop-up and the odd value one above it is its _EP form.
    /// </summary>
    public const int HSLAID_VIEW_GROUP_POP_UP = 54016;

    public const int HSLAID_VIEW_GROUP_POP_UP_EP = 54017;

    public const int HSLAID_SHOW_SET_GROUP_POP_UP = 54018;

    public const int HSLAID_SHOW_SET_GROUP_POP_UP_EP = 54019;

    public const int HSLAID_MONITOR_GROUP_POP_UP = 54020;

    public const int HSLAID_MONITOR_GROUP_POP_UP_EP = 54021;

    public const int HSLAID_EFFECT_GROUP_POP_UP = 54022;

    public const int HSLAID_EFFECT_GROUP_POP_UP_EP = 54023;

    public const int HSLAID_HANDOUT_OBJECT_GROUP_POP_UP = 54024;

    public const int HSLAID_HANDOUT_OBJECT_GROUP_POP_UP_EP = 54025;

    public const int HSLAID_NOTES_OBJECT_GROUP_POP_UP = 54026;

    public const int HSLAID_NOTES_OBJECT_GROUP_POP_UP_EP = 54027;

    public const int HSLAID_PREVIEW_SET_GROUP_POP_UP = 54028;

    public const int HSLAID_PREVIEW_SET_GROUP_POP_UP_EP = 54029;

    /// <summary>
    /// The constant without the _EP suffix, HSLAID_TBOX_TABLEOPTION_CATALOG, is 33185 in the table
    /// group, so the two forms are far apart here.
    /// </summary>
    public const int HSLAID_TBOX_TABLEOPTION_CATALOG_EP = 54030;

    public const int HSLAID_MEDIA_PLAY_TYPE_GROUP_POP_UP_EP = 54031;

    public const int HSLAID_TBOX_TALRETEC_COMM = 54032;

    public const int HSLAID_TBOX_TEXT_TRANSLATE_MENUEX = 54033;

    /// <summary>
    /// Seven ids take 54272 (0xD400) to 54278.
    /// </summary>
    public const int HSLAID_RUN_EZPHOTOLITE = 54272;

    public const int HSLAID_RUN_ALBUMMAKER_TO_EZPHOTOLITE = 54273;

    public const int HSLAID_TOOLS_DOC_AUTH_REGISTER_DLG = 54274;

    public const int HSLAID_TOOLS_DOC_AUTH_UPDATE_DLG = 54275;

    public const int HSLAID_TOOLS_DOC_AUTH_HISTORY_DLG = 54276;

    public const int HSLAID_PDF_SECURITY_DLG = 54277;

    public const int HSLAID_RUN_HCM_SET_UI = 54278;

    /// <summary>
    /// Touch-frame range from 48384 (0xBD00) to 49151. It lies inside HNCAID_COMMONAPP_START to
    /// _END and ends at the same value.
    /// </summary>
    public const int BEGIN_TOUCH_FRAME_ACTION_ID = 48384;

    /// <summary>
    /// Inclusive, since it equals HNCAID_COMMONAPP_END. The named touch ids use only 48384 to 48406
    /// and 48896 to 48903 of its 768 values.
    /// </summary>
    public const int END_TOUCH_FRAME_ACTION_ID = 49151;

    /// <summary>
    /// Equal to BEGIN_TOUCH_FRAME_ACTION_ID. The image-tile, line and text ids climb by one from
    /// here to 48406.
    /// </summary>
    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_INSERT_SHAPE = 48384;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_INSERT_WORDSHOP = 48385;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_INSERT_TABLE = 48386;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_INSERT_CHART = 48387;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_CHAR_BULLET = 48388;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_PICTURE_BULLET = 48389;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_EFFECT_SHADOW = 48390;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_EFFECT_REFLECTION = 48391;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_EFFECT_NEON = 48392;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_EFFECT_EDGE = 48393;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_SHAPE_STYLE = 48394;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_WORDSHOP_STYLE = 48395;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_WORDSHOP_FORM = 48396;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_TABLE_TEMPLATE = 48397;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_PICTURE_STYLE = 48398;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_CHART_TYPE = 48399;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_EDIT_CHART_STYLE = 48400;

    public const int HSLAID_TOUCH_FRAME_IMAGE_TILE_TRANSITION_TYPE = 48401;

    public const int HSLAID_TOUCH_FRAME_LINE_THICKNESS = 48402;

    public const int HSLAID_TOUCH_FRAME_LINE_TYPE = 48403;

    public const int HSLAID_TOUCH_FRAME_ARROW_TYPE = 48404;

    public const int HSLAID_TOUCH_FRAME_TEXT_FACE_NAME = 48405;

    public const int HSLAID_TOUCH_FRAME_TEXT_FONT_SIZE = 48406;

    /// <summary>
    /// Second touch run at 48896 (0xBF00), 512 above the range start; 48407 to 48895 have no name.
    /// </summary>
    public const int HSLAID_TOUCH_FRAME_EDIT = 48896;

    public const int HSLAID_TOUCH_FRAME_TRANSITION = 48897;

    public const int HSLAID_TOUCH_FRAME_RUN_SHOW = 48898;

    public const int HSLAID_TOUCH_FRAME_UNDO = 48899;

    public const int HSLAID_TOUCH_FRAME_REDO = 48900;

    public const int HSLAID_TOUCH_FRAME_FILE = 48901;

    public const int HSLAID_TOUCH_FRAME_DELETE = 48902;

    public const int HSLAID_TOUCH_FRAME_INSERT = 48903;

    /// <summary>
    /// 55040 (0xD700) is one below HSLAID_TESTACTION_BEGIN, so it lies outside the numbered test
    /// range even though it shares the prefix.
    /// </summary>
    public const int HSLAID_TESTACTION = 55040;

    /// <summary>
    /// Equal to HSLAID_TESTACTION_1. With HSLAID_TESTACTION_END it bounds the nine numbered ids
    /// inclusively: id &gt;= 55041 &amp;&amp; id &lt;= 55049. For these ids, id - 55040 gives the
    /// suffix; for example 55044 gives 4.
    /// </summary>
    public const int HSLAID_TESTACTION_BEGIN = 55041;

    public const int HSLAID_TESTACTION_1 = 55041;

    public const int HSLAID_TESTACTION_2 = 55042;

    public const int HSLAID_TESTACTION_3 = 55043;

    public const int HSLAID_TESTACTION_4 = 55044;

    public const int HSLAID_TESTACTION_5 = 55045;

    public const int HSLAID_TESTACTION_6 = 55046;

    public const int HSLAID_TESTACTION_7 = 55047;

    public const int HSLAID_TESTACTION_8 = 55048;

    public const int HSLAID_TESTACTION_9 = 55049;

    /// <summary>
    /// Inclusive end, equal to HSLAID_TESTACTION_9.
    /// </summary>
    public const int HSLAID_TESTACTION_END = 55049;

    /// <summary>
    /// Marker equal to its first member at 55552 (0xD900). The six ids run to 55557, all below
    /// HNCAID_FRAME_END at 55807.
    /// </summary>
    public const int HSLAID_STT_BEGIN = 55552;

    public const int HSLAID_STT_ENABLE = 55552;

    public const int HSLAID_STT_VISIBLE = 55553;

    public const int HSLAID_STT_SAVECONTENTS = 55554;

    public const int HSLAID_STT_DISPLAY_POSITION = 55555;

    public const int HSLAID_STT_DISPLAY_TEXTSIZE = 55556;

    public const int HSLAID_STT_SERVICE_STARTSTOP = 55557;

    /// <summary>
    /// First HSLAID id in the base band, 32769, one above HSLAID_ACTION_BEGIN. The run goes to
    /// 32782, skips 32783, and continues from 32784 to 32792.
    /// </summary>
    public const int HSLAID_CCL_INSERT = 32769;

    public const int HSLAID_SETUP_PAGE = 32770;

    public const int HSLAID_DOCUMENT_INFO = 32771;

    public const int HSLAID_PASSWORD = 32772;

    public const int HSLAID_OPEN_PASSWORD = 32773;

    public const int HSLAID_SETUP_PAGE_DIALOG = 32774;

    public const int HSLAID_CD_PACKAGE_PASSWORD = 32775;

    public const int HSLAID_RWPASSWORD = 32776;

    public const int HSLAID_OPEN_READ_PASSWORD = 32777;

    public const int HSLAID_OPEN_WRITE_PASSWORD = 32778;

    public const int HSLAID_PASSWORD_DIALOG = 32779;

    public const int HSLAID_REMOTE_FILE_COPY = 32780;

    public const int HSLAID_FILE_LOG = 32781;

    public const int HSLAID_DOCUMENT_SECURITY = 32782;

    public const int HSLAID_PRINT = 32784;

    public const int HSLAID_PRINT_DOCUMENT = 32785;

    public const int HSLAID_PRINT_PDF = 32786;

    public const int HSLAID_PRINT_TO_FILE = 32787;

    /// <summary>
    /// The slide-size ids take 32788 to 32791, between the print ids and HSLAID_PRINT_SELECT_SLIDES
    /// at 32792.
    /// </summary>
    public const int HSLAID_SLIDE_SIZE_UI = 32788;

    public const int HSLAID_SLIDE_SIZE_43_UI = 32789;

    public const int HSLAID_SLIDE_SIZE_169_UI = 32790;

    public const int HSLAID_SLIDE_SIZE_WIDE_169_UI = 32791;

    public const int HSLAID_PRINT_SELECT_SLIDES = 32792;

    /// <summary>
    /// 32800 comes after 32793 to 32799 go unnamed. The two XML utility ids declared near the end
    /// of the class take 32801 and 32802.
    /// </summary>
    public const int HSLAID_KOGL_INSERT = 32800;

    /// <summary>
    /// Edit ids begin at 32928 (0x80A0) and step by one without a gap to 32986.
    /// </summary>
    public const int HSLAID_FIND = 32928;

    public const int HSLAID_REPLACE = 32929;

    public const int HSLAID_REMOVE_MASTER = 32930;

    public const int HSLAID_EDIT_REPEAT_LAST_FIND = 32931;

    public const int HSLAID_EDIT_EXEC_REPLACE = 32932;

    public const int HSLAID_EDIT_ALL_REPLACE = 32933;

    public const int HSLAID_UNDO = 32934;

    public const int HSLAID_REDO = 32935;

    public const int HSLAID_CUT = 32936;

    public const int HSLAID_COPY = 32937;

    public const int HSLAID_PASTE = 32938;

    public const int HSLAID_TBOX_PASTE_CATALOG = 32939;

    public const int HSLAID_PASTE_SPECIAL = 32940;

    public const int HSLAID_DELETE = 32941;

    public const int HSLAID_SELECT_ALL = 32942;

    public const int HSLAID_DUPLICATE = 32943;

    public const int HSLAID_COPY_PROPERTY = 32944;

    public const int HSLAID_EDIT_EASYFIND = 32945;

    public const int HSLAID_TBOX_BACKWARDFIND = 32946;

    public const int HSLAID_TBOX_FORWARDFIND = 32947;

    public const int HSLAID_SMARTTAG_ORIGINAL = 32948;

    public const int HSLAID_SMARTTAG_CURRENT_THEME = 32949;

    public const int HSLAID_SMARTTAG_ONLY_TEXT = 32950;

    public const int HSLAID_SELECT_NEXT_PLACEHOLDER = 32951;

    public const int HSLAID_EDIT_TEXT_TITLEPLACEHOLDER = 32952;

    public const int HSLAID_TBOX_FINDCATALOG = 32953;

    public const int HSLAID_TBOX_FINDGOING = 32954;

    public const int HSLAID_REPLACE_PRIVATE_INFO = 32955;

    public const int HSLAID_SEARCH_PRIVATE_INFO = 32956;

    public const int HSLAID_FIND_PRIVATE_INFO = 32957;

    public const int HSLAID_REPLACE_EDIT_PRIVATE_INFO = 32958;

    public const int HSLAID_ALL_REPLACE_EDIT_PRIVATE_INFO = 32959;

    public const int HSLAID_TBOX_COPY_PROPERTY_CATALOG = 32960;

    public const int HSLAID_SETUP_COPY_PROPERTY = 32961;

    public const int HSLAID_COPY_PROPERTY_MULTI = 32962;

    public const int HSLAID_PASTE_WORKSPACE = 32963;

    public const int HSLAID_UNSELECT = 32964;

    public const int HSLAID_SELECT_WORD = 32965;

    public const int HSLAID_COPY_SHAPE_STYLE = 32966;

    public const int HSLAID_PASTE_SHAPE_STYLE = 32967;

    public const int HSLAID_LAST_WORK_EXCUTE = 32968;

    public const int HSLAID_TBOX_PASTE_CATALOG_2013 = 32969;

    public const int HSLAID_PRIVATE_INFO_CATALOG = 32970;

    public const int HSLAID_DELETE_SHAPE = 32971;

    public const int HSLAID_PASTE_TO_IMAGE = 32972;

    public const int HSLAID_TBOX_COPY_CATALOG = 32973;

    public const int HSLAID_EDIT_FIND_ALL = 32974;

    public const int HSLAID_EDIT_QUICKFIND = 32975;

    public const int HSLAID_INSERT_FILE = 32976;

    public const int HSLAID_START_SMART_SEARCH_PEN = 32977;

    public const int HSLAID_SMART_SEARCH = 32978;

    public const int HSLAID_CANCEL_SEARCH_PEN = 32979;

    public const int HSLAID_INSERT_NOTE_STRING = 32980;

    public const int HSLAID_SMARTTAG_PASTE_IMAGE = 32981;

    public const int HSLAID_LOCK_SHAPE_OBJECT = 32982;

    public const int HSLAID_UNLOCK_SHAPE_OBJECT = 32983;

    public const int HSLAID_LOCK_SHAPE_OBJECT_ALL = 32984;

    public const int HSLAID_UNLOCK_SHAPE_OBJECT_ALL = 32985;

    public const int HSLAID_COPY_PROPERTY_SINGLE = 32986;

    /// <summary>
    /// These ids start at 33024 (0x8100) and run to 33033. 33034 to 33039 have no name, then 33040
    /// to 33044 follow.
    /// </summary>
    public const int HSLAID_VISIBLE_INK = 33024;

    public const int HSLAID_TBOX_VISIBLE_INK = 33025;

    public const int HSLAID_OUTLINE_ALL_FOLD = 33026;

    public const int HSLAID_OUTLINE_ALL_EXPEND = 33027;

    public const int HSLAID_OUTLINE_FOLD = 33028;

    public const int HSLAID_OUTLINE_EXPEND = 33029;

    public const int HSLAID_PARAGRAPH_UP = 33030;

    public const int HSLAID_PARAGRAPH_DOWN = 33031;

    public const int HSLAID_LTR_VIEW = 33032;

    public const int HSLAID_RTL_VIEW = 33033;

    public const int HSLAID_TBOX_VIEW_DIRECTION_CATALOG = 33040;

    public const int HSLAID_SETUP_SLIDE_SIZE = 33041;

    public const int HSLAID_SLIDE_DIRECTION_BUTTON_GROUP = 33042;

    public const int HSLAID_SLIDE_SIZE_BUTTON_GROUP = 33043;

    public const int HSLAID_SPLIT_SCREEN = 33044;

    /// <summary>
    /// 33056 and 33057 stand alone between 33044 and the text-direction ids at 33091.
    /// </summary>
    public const int HSLAID_OUTLINE_SHOW_TEXT_FORMAT = 33056;

    public const int HSLAID_OUTLINE_REMOVE_SLIDE = 33057;

    /// <summary>
    /// 33091 to 33097 are consecutive. The right-to-left form of the vertical direction comes at
    /// 33104, so 33098 to 33103 have no name.
    /// </summary>
    public const int HSLAID_TEXTBOX_DIRECTION = 33091;

    public const int HSLAID_TBOX_TEXTDIR_HORIZON = 33092;

    public const int HSLAID_TBOX_TEXTDIR_VERTICAL = 33093;

    public const int HSLAID_TBOX_TEXTDIR_90 = 33094;

    public const int HSLAID_TBOX_TEXTDIR_270 = 33095;

    public const int HSLAID_TBOX_TEXTDIR_SERO = 33096;

    public const int HSLAID_SET_TEXT_DIRECTION = 33097;

    public const int HSLAID_TBOX_TEXTDIR_SERO_RTL = 33104;

    /// <summary>
    /// Table ids begin at 33120 (0x8160). 33122 is skipped; from 33123 the run is unbroken to
    /// 33183, then 33184 and 33198 are skipped before the table group reaches 33212.
    /// </summary>
    public const int HSLAID_ADD_TABLE_DLG = 33120;

    public const int HSLAID_ADD_TABLE_UI = 33121;

    public const int HSLAID_DRAW_TABLE_UI = 33123;

    public const int HSLAID_ERASE_TABLE_UI = 33124;

    public const int HSLAID_TABLE_BRUSH_COLOR_UI = 33125;

    public const int HSLAID_TABLE_BACKGROUND_BRUSH_COLOR_UI = 33126;

    public const int HSLAID_FILL_TABLE_BACKGROUND_EMPTY = 33127;

    public const int HSLAID_FILL_TABLE_BACKGROUND_COLOR = 33128;

    public const int HSLAID_FILL_TABLE_BACKGROUND_IMAGE = 33129;

    public const int HSLAID_TABLE_PEN_COLOR_UI = 33130;

    public const int HSLAID_TABLE_PEN_THICKNESS_UI = 33131;

    public const int HSLAID_TABLE_DASH_STYLE_UI = 33132;

    public const int HSLAID_OUTLINE_CELL = 33133;

    public const int HSLAID_TABLE_STYLE_TILE_UI = 33134;

    public const int HSLAID_TABLE_STYLE_GROUP_UI = 33135;

    public const int HSLAID_REMOVE_TABLE_STYLE = 33136;

    public const int HSLAID_MERGE_CELL = 33137;

    public const int HSLAID_SPLIT_CELL = 33138;

    public const int HSLAID_CELL_WIDTH_UI = 33139;

    public const int HSLAID_CELL_HEIGHT_UI = 33140;

    public const int HSLAID_SET_CELL_WIDTH = 33141;

    public const int HSLAID_SET_CELL_HEIGHT = 33142;

    public const int HSLAID_INSERT_LEFT_COL = 33143;

    public const int HSLAID_INSERT_RIGHT_COL = 33144;

    public const int HSLAID_INSERT_UP_ROW = 33145;

    public const int HSLAID_INSERT_DOWN_ROW = 33146;

    public const int HSLAID_REMOVE_COL = 33147;

    public const int HSLAID_REMOVE_ROW = 33148;

    public const int HSLAID_EQUALIZE_ROW_HEIGHT = 33149;

    public const int HSLAID_EQUALIZE_COL_WIDTH = 33150;

    public const int HSLAID_TABLE_EFFECT_UI = 33151;

    public const int HSLAID_INSERT_TABLE_PLACEHOLDER = 33152;

    public const int HSLAID_SET_TABLE_STYLE = 33153;

    public const int HSLAID_TABLE_STYLE_KEEP_USER = 33154;

    public const int HSLAID_SET_DEFAULT_TABLE_STYLE = 33155;

    public const int HSLAID_RESIZE_DEC_WIDTH = 33156;

    public const int HSLAID_RESIZE_DEC_HEIGHT = 33157;

    public const int HSLAID_RESIZE_INC_WIDTH = 33158;

    public const int HSLAID_RESIZE_INC_HEIGHT = 33159;

    public const int HSLAID_FORCED_RESIZE_DEC_WIDTH = 33160;

    public const int HSLAID_FORCED_RESIZE_DEC_HEIGHT = 33161;

    public const int HSLAID_FORCED_RESIZE_INC_WIDTH = 33162;

    public const int HSLAID_FORCED_RESIZE_INC_HEIGHT = 33163;

    public const int HSLAID_MOVE_CELL_LEFT = 33164;

    public const int HSLAID_MOVE_CELL_TOP = 33165;

    public const int HSLAID_MOVE_CELL_RIGHT = 33166;

    public const int HSLAID_MOVE_CELL_BOTTOM = 33167;

    public const int HSLAID_VISIBLE_TABLE_TOOL = 33168;

    public const int HSLAID_MOVE_NEXT_CELL = 33169;

    public const int HSLAID_MOVE_PREVIOUS_CELL = 33170;

    public const int HSLAID_SELECT_FIRST_CELL = 33171;

    public const int HSLAID_SELECT_ALL_COL_CELL = 33172;

    public const int HSLAID_SELECT_ALL_ROW_CELL = 33173;

    public const int HSLAID_SELECT_CELL_BLOCK_EXT = 33174;

    public const int HSLAID_REMOVE_ROWCOL_ENU_UI = 33175;

    public const int HSLAID_CURRENT_CELL_EDIT = 33176;

    public const int HSLAID_TABLE_INSERTLINE = 33177;

    public const int HSLAID_TABLE_DELETELINE = 33178;

    public const int HSLAID_MOVE_CELL_BLOCK_LEFT = 33179;

    public const int HSLAID_MOVE_CELL_BLOCK_RIGHT = 33180;

    public const int HSLAID_MOVE_CELL_BLOCK_UP = 33181;

    public const int HSLAID_MOVE_CELL_BLOCK_DOWN = 33182;

    public const int HSLAID_SELECT_ALL_CELL = 33183;

    /// <summary>
    /// The table option ids 33186 to 33191 follow their catalog at 33185. The cell-margin choices
    /// 33193 to 33197 follow their catalog at 33192 in the same way.
    /// </summary>
    public const int HSLAID_TBOX_TABLEOPTION_CATALOG = 33185;

    public const int HSLAID_TBOX_TABLEOPTION_HEADERROW = 33186;

    public const int HSLAID_TBOX_TABLEOPTION_HEADERCOL = 33187;

    public const int HSLAID_TBOX_TABLEOPTION_LASTROW = 33188;

    public const int HSLAID_TBOX_TABLEOPTION_LASTCOL = 33189;

    public const int HSLAID_TBOX_TABLEOPTION_LINEROW = 33190;

    public const int HSLAID_TBOX_TABLEOPTION_LINECOL = 33191;

    public const int HSLAID_TBOX_CELLMARGIN_CATALOG = 33192;

    public const int HSLAID_TBOX_CELLMARGIN_NORMAL = 33193;

    public const int HSLAID_TBOX_CELLMARGIN_WIDE = 33194;

    public const int HSLAID_TBOX_CELLMARGIN_NARROW = 33195;

    public const int HSLAID_TBOX_CELLMARGIN_NOT = 33196;

    public const int HSLAID_TBOX_CELLMARGIN_ETC = 33197;

    public const int HSLAID_TBOX_TABLE_VIEW_GUIDELINE = 33199;

    public const int HSLAID_DIRECTION_SIGN = 33200;

    public const int HSLAID_TABLE_BORDER_OPTION_UI = 33201;

    public const int HSLAID_SELECT_TABLE = 33202;

    public const int HSLAID_SET_OUTLINE_CELL = 33203;

    /// <summary>
    /// The five arithmetic ids 33204 to 33208 are consecutive, so id - 33204 runs from 0 for add to
    /// 4 for average in declaration order.
    /// </summary>
    public const int HSLAID_TABLE_ADD = 33204;

    public const int HSLAID_TABLE_SUB = 33205;

    public const int HSLAID_TABLE_MUL = 33206;

    public const int HSLAID_TABLE_DIV = 33207;

    public const int HSLAID_TABLE_AVG = 33208;

    public const int HSLAID_TABLE_OPERATION_UI = 33209;

    public const int HSLAID_TABLE_AUTO_FILL = 33210;

    public const int HSLAID_TABLE_AUTO_FILL_DLG = 33211;

    public const int HSLAID_AUTO_FILL_LIST = 33212;

    /// <summary>
    /// List slots from 33216 (0x81C0) to 33231 (0x81CF), both inclusive: 16 values that no other
    /// constant uses. The id before them is 33212, so 33213 to 33215 have no name.
    /// </summary>
    public const int HSLAID_AUTO_FILL_LIST_BEGIN = 33216;

    /// <summary>
    /// Inclusive end; HSLAID_TABLE_AUTO_FILL_UI takes the next value, 33232.
    /// </summary>
    public const int HSLAID_AUTO_FILL_LIST_END = 33231;

    public const int HSLAID_TABLE_AUTO_FILL_UI = 33232;

    public const int HSLAID_TABLE_STYLE_DLG = 33233;

    public const int HSLAID_TABLE_LINE_CATALOG = 33234;

    public const int HSLAID_TABLE_STYLE_GROUP_UI_2013 = 33235;

    public const int HSLAID_OUTLINE_CELL_EX = 33236;

    public const int HSLAID_TEXT_ALIGN_CATALOG_TABLE_UI = 33237;

    public const int HSLAID_TEXTBOX_DIRECTION_TABLE_UI = 33238;

    public const int HSLAID_TABLE_BORDER_COLOR = 33239;

    public const int HSLAID_TABLE_BORDER_EMPTY = 33240;

    public const int HSLAID_TABLE_DASH_STYLE = 33241;

    public const int HSLAID_TABLE_PEN_WIDTH_STYLE = 33242;

    /// <summary>
    /// Picture ids run from 33253 to 33261; 33243 to 33252 have no name after the table group.
    /// 33262 and 33263 are skipped before 33264.
    /// </summary>
    public const int HSLAID_INSERT_PICTURE_PLACEHOLDER = 33253;

    public const int HSLAID_INSERT_CLIPART_PLACEHOLDER = 33254;

    public const int HSLAID_INSERT_PICTURE_OBJECT_PLACEHOLDER = 33255;

    public const int HSLAID_INSERT_MULTI_IMAGE_DLG = 33256;

    public const int HSLAID_INC_CONTRAST = 33257;

    public const int HSLAID_DEC_CONTRAST = 33258;

    public const int HSLAID_INC_BRIGHT = 33259;

    public const int HSLAID_DEC_BRIGHT = 33260;

    public const int HSLAID_PICTURE_PROPERTY_DLG = 33261;

    public const int HSLAID_TBOX_PICTURE_ANTIWAR = 33264;

    public const int HSLAID_TBOX_PICTURE_REPAINT = 33265;

    public const int HSLAID_INSERT_CLIPART_ITEM = 33266;

    public const int HSLAID_RUN_ALBUMMAKER = 33267;

    public const int HSLAID_RUN_PICTURESTYLER = 33268;

    public const int HSLAID_RUN_VIDEOEDITOR = 33269;

    public const int HSLAID_INSERT_ALBUM = 33270;

    public const int HSLAID_INSERT_STYLEDPICTURE = 33271;

    public const int HSLAID_INSERT_EDITEDVIDEO = 33272;

    public const int HSLAID_TBOX_PICTURE_CATALOG = 33273;

    /// <summary>
    /// These four repeat the HNCAID values 40967, 40968, 40969 and 40972 from the common range, so
    /// they fall outside the 33xxx picture run declared around them.
    /// </summary>
    public const int HSLAID_INSERT_PICTURE_PROPERTY_DLG = 40967;

    public const int HSLAID_INSERT_CLIPART_PROPERTY_DLG = 40968;

    public const int HSLAID_INSERT_CLIPBOARD_PROPERTY_DLG = 40969;

    public const int HSLAID_INSERT_SCREENTSHOT_IMAGE = 40972;

    /// <summary>
    /// Wordshop and equation ids fill 33280 (0x8200) to 33303 one by one.
    /// </summary>
    public const int HSLAID_INSERT_WORDSHOP = 33280;

    public const int HSLAID_WORDSHOP_FACE_NAME = 33281;

    public const int HSLAID_WORDSHOP_FONT_SIZE = 33282;

    public const int HSLAID_WORDSHOP_FONT_BOLD = 33283;

    public const int HSLAID_WORDSHOP_FONT_ITALIC = 33284;

    public const int HSLAID_TEXTEDIT_WORDSHOP = 33285;

    public const int HSLAID_TEMPLATE_WORDSHOP = 33286;

    public const int HSLAID_FORM_WORDSHOP = 33287;

    public const int HSLAID_SHAPE_WORDSHOP = 33288;

    public const int HSLAID_CHANGE_WORDSHOP_STYLE = 33289;

    public const int HSLAID_TBOX_WORDSHOP_FILLTEXT = 33290;

    public const int HSLAID_TBOX_WORDSHOP_TEXTOUTLINE = 33291;

    public const int HSLAID_TBOX_WORDSHOP_OUTLINETYPE = 33292;

    public const int HSLAID_TBOX_WORDSHOP_OUTLINEWIDTH = 33293;

    public const int HSLAID_TBOX_WORDSHOP_FORMS = 33294;

    public const int HSLAID_WORDSHOPSTYLE_IMAGE_GROUP_UI = 33295;

    public const int HSLAID_TBOX_WORDSHOPFORM_IMAGE_GROUP = 33296;

    public const int HSLAID_CHANGE_WORDSHOPSTYLE_GROUP_UI = 33297;

    public const int HSLAID_WORDSHOP_STYLE_DLG = 33298;

    public const int HSLAID_INSERT_WORDSHOPSTYLE = 33299;

    public const int HSLAID_TBOX_NEW_INSERT_WORDSHOPSTYLE = 33300;

    public const int HSLAID_INSERT_NEW_WORDSHOPSTYLE = 33301;

    public const int HSLAID_INSERT_EQUATION = 33302;

    public const int HSLAID_INSERT_EQUATION_EDITOR = 33303;

    /// <summary>
    /// Media ids start at 33376 (0x8260). The run skips 33381, 33391, 33395 to 33399, 33418 to
    /// 33423 and 33433, and it ends at 33439.
    /// </summary>
    public const int HSLAID_TBOX_INSERTVIDEO = 33376;

    public const int HSLAID_TBOX_INSERTAUDIO = 33377;

    public const int HSLAID_INSERT_MULTIMEDIA = 33378;

    public const int HSLAID_TBOX_PREVIEW_MEDIA = 33379;

    public const int HSLAID_INSERT_MEDIA_PLACEHOLDER = 33380;

    public const int HSLAID_MEDIA_REPEAT_PLAY = 33382;

    public const int HSLAID_MEDIA_AUTOPLAY = 33383;

    public const int HSLAID_MEDIA_CLICKPLAY = 33384;

    public const int HSLAID_TBOX_MEDIA_ALLSLIDEPLAY = 33385;

    public const int HSLAID_TBOX_MEDIA_VOLUME_LOW = 33386;

    public const int HSLAID_TBOX_MEDIA_VOLUME_MID = 33387;

    public const int HSLAID_TBOX_MEDIA_VOLUME_HIGH = 33388;

    public const int HSLAID_TBOX_MEDIA_VOLUME_NOT = 33389;

    public const int HSLAID_TBOX_MEDIA_VOLUME_CATALOG = 33390;

    public const int HSLAID_TBOX_MEDIA_FULLSC_PLAY = 33392;

    public const int HSLAID_MEDIA_PLAY_TYPE = 33393;

    public const int HSLAID_MEDIA_PLAY_TYPE_COMBO = 33394;

    public const int HSLAID_TBOX_AUDIO_CATALOG = 33400;

    public const int HSLAID_INSERT_AUDIO_RECORDER = 33401;

    public const int HSLAID_INSERT_NARRATION = 33402;

    public const int HSLAID_TBOX_VIDEO_CATALOG = 33403;

    public const int HSLAID_TB_MEDIA_OPTION_MENU = 33404;

    public const int HSLAID_MEDIA_PLAY_PROPERTY = 33405;

    public const int HSLAID_TBOX_MEDIA_HIDE_OBJECT = 33406;

    public const int HSLAID_TBOX_AUDIO_HIDE_OBJECT = 33407;

    public const int HSLAID_TOOLBAR_MEDIA_HIDE_OBJECT = 33408;

    public const int HSLAID_INSERT_WEB_VIDEO = 33409;

    public const int HSLAID_PREVIEW_OPEN_MEDIA = 33410;

    public const int HSLAID_MEDIA_VOLUME = 33411;

    public const int HSLAID_MEDIA_VOLUME_MUTE = 33412;

    public const int HSLAID_TBOX_MEDIA_PLAY_UI = 33413;

    public const int HSLAID_MEDIA_PLAY = 33414;

    public const int HSLAID_MEDIA_PAUSE = 33415;

    public const int HSLAID_OPEN_MEDIA_SHOW = 33416;

    /// <summary>
    /// HSLAID_MEDIA_NEXT at 33417 and HSLAID_MEDIA_PREV at 33424 are not adjacent, so moving
    /// between them by plus or minus one does not work.
    /// </summary>
    public const int HSLAID_MEDIA_NEXT = 33417;

    public const int HSLAID_MEDIA_PREV = 33424;

    public const int HSLAID_MEDIA_MUTE = 33425;

    public const int HSLAID_MEDIA_PLAY_ALL_SLIDE = 33426;

    public const int HSLAID_MEDIA_REWIND_AFTER_PLAYING = 33427;

    public const int HSLAID_MEDIA_PLAY_BY_DEFAULT = 33428;

    public const int HSLAID_MEDIA_PLAY_IN_BACKGROUND = 33429;

    public const int HSLAID_MEDIA_PLAY_SETTING = 33430;

    public const int HSLAID_MODIFY_VIDEOPATH = 33431;

    public const int HSLAID_MODIFY_AUDIOPATH = 33432;

    public const int HSLAID_INSERT_MULTIMEDIA_BUTTON_GROUP = 33434;

    public const int HSLAID_TRIM_VIDEO = 33435;

    public const int HSLAID_SAVEAS_MEDIA = 33436;

    public const int HSLAID_MEDIA_FADE_IN = 33437;

    public const int HSLAID_MEDIA_FADE_OUT = 33438;

    public const int HSLAID_TRIM_AUDIO = 33439;

    /// <summary>
    /// Three ids from 33440 (0x82A0) to 33442.
    /// </summary>
    public const int HSLAID_INSERT_OLE = 33440;

    public const int HSLAID_OLE_VERB = 33441;

    public const int HSLAID_ACTIVEX_PROPERTY_DLG = 33442;

    /// <summary>
    /// Comment ids fill 33488 (0x82D0) to 33509 one by one.
    /// </summary>
    public const int HSLAID_INSERT_COMMENT = 33488;

    public const int HSLAID_VISIBLE_COMMENT = 33489;

    public const int HSLAID_PREV_COMMENT = 33490;

    public const int HSLAID_NEXT_COMMENT = 33491;

    public const int HSLAID_EDIT_COMMENT = 33492;

    public const int HSLAID_REMOVE_COMMENT = 33493;

    public const int HSLAID_CLEAR_COMMENT = 33494;

    public const int HSLAID_COPY_COMMENT = 33495;

    public const int HSLAID_COPY_ALL_COMMENT = 33496;

    public const int HSLAID_SAVE_COMMENT = 33497;

    public const int HSLAID_REMOVE_COMMENT_MAIN = 33498;

    public const int HSLAID_COMMENT_CLIP_CATALOG = 33499;

    public const int HSLAID_TBOX_COMMENT_STYLE = 33500;

    public const int HSLAID_COMMENT_COLOR_GROUP_UI = 33501;

    public const int HSLAID_COMMENT_ALPHA_GROUP_UI = 33502;

    public const int HSLAID_CLEAR_ALL_COMMENT = 33503;

    public const int HSLAID_FIRST_COMMENT = 33504;

    public const int HSLAID_LAST_COMMENT = 33505;

    public const int HSLAID_COMMENT_COLOR = 33506;

    public const int HSLAID_COMMENT_ALPHA = 33507;

    public const int HSLAID_DELETE_MEMO_BUTTON_GROUP = 33508;

    public const int HSLAID_MEMO_STYLE_BUTTON_GROUP = 33509;

    /// <summary>
    /// Chart ids begin at 33536 (0x8300). 33546 is skipped; otherwise the values run without a gap
    /// to 33584.
    /// </summary>
    public const int HSLAID_HORZBARTYPE_CHART_LIST = 33536;

    public const int HSLAID_VERTBARTYPE_CHART_LIST = 33537;

    public const int HSLAID_RANGETYPE_CHART_LIST = 33538;

    public const int HSLAID_CIRCLETYPE_CHART_LIST = 33539;

    public const int HSLAID_SCATTERTYPE_CHART_LIST = 33540;

    public const int HSLAID_ETCTYPE_CHART_LIST = 33541;

    public const int HSLAID_CHANGE_DATA_CHART = 33542;

    public const int HSLAID_CHART_ROW = 33543;

    public const int HSLAID_CHART_COL = 33544;

    public const int HSLAID_CHART_STYLE_TILE_UI = 33545;

    public const int HSLAID_CHART_STYLE_TYPE_UI = 33547;

    public const int HSLAID_CHART_COLORSET_LIST_UI = 33548;

    public const int HSLAID_CHART_PROP_FORM = 33549;

    public const int HSLAID_CHART_PROP_BACKGROUND = 33550;

    public const int HSLAID_CHART_PROP_SYSTEM_CATALOG = 33551;

    public const int HSLAID_CHART_PROP_PIVOT_CATALOG = 33552;

    public const int HSLAID_CHART_PROP_REMARK_CATALOG = 33553;

    public const int HSLAID_CHART_PROP_TITLE_CATALOG = 33554;

    public const int HSLAID_CHART_PROP_SYSTEM_SYSTEM = 33555;

    public const int HSLAID_CHART_PROP_SYSTEM_SYSTEMNAME = 33556;

    public const int HSLAID_CHART_PROP_SYSTEM_DATA = 33557;

    public const int HSLAID_CHART_PROP_SYSTEM_DATANAME = 33558;

    public const int HSLAID_CHART_PROP_PIVOT_PIVOT = 33559;

    public const int HSLAID_CHART_PROP_PIVOT_NAME = 33560;

    public const int HSLAID_CHART_PROP_PIVOT_TITLE = 33561;

    /// <summary>
    /// The REMARK and TITLE position groups share one layout of top, bottom, left center, right
    /// center and not used, followed by one extra id. They start at 33562 and 33568, so the same
    /// position sits 6 apart; for example, bottom is 33563 and 33569.
    /// </summary>
    public const int HSLAID_CHART_PROP_REMARK_TOP = 33562;

    public const int HSLAID_CHART_PROP_REMARK_BOTTOM = 33563;

    public const int HSLAID_CHART_PROP_REMARK_LEFTCENTER = 33564;

    public const int HSLAID_CHART_PROP_REMARK_RIGHTCENTER = 33565;

    public const int HSLAID_CHART_PROP_REMARK_NOTUSED = 33566;

    public const int HSLAID_CHART_PROP_REMARK_FORM = 33567;

    public const int HSLAID_CHART_PROP_TITLE_TOP = 33568;

    public const int HSLAID_CHART_PROP_TITLE_BOTTOM = 33569;

    public const int HSLAID_CHART_PROP_TITLE_LEFTCENTER = 33570;

    public const int HSLAID_CHART_PROP_TITLE_RIGHTCENTER = 33571;

    public const int HSLAID_CHART_PROP_TITLE_NOTUSED = 33572;

    public const int HSLAID_CHART_PROP_TITLE_EDIT = 33573;

    public const int HSLAID_CHART_STYLE_ALL_BG_TYPE_UI = 33574;

    public const int HSLAID_CHART_ALL_BACKGROUND_NONE = 33575;

    public const int HSLAID_CHART_ALL_BACKGROUND_CONFIG = 33576;

    public const int HSLAID_CHART_STYLE_FIELD_BG_TYPE_UI = 33577;

    public const int HSLAID_CHART_FIELD_BACKGROUND_NONE = 33578;

    public const int HSLAID_CHART_FIELD_BACKGROUND_CONFIG = 33579;

    public const int HSLAID_INSERT_CHART = 33580;

    public const int HSLAID_CHART_PROPERTY = 33581;

    public const int HSLAID_CHART_TEXT_PROPERTY_TOOLBAR = 33582;

    public const int HSLAID_SET_DATA_NEW_CHART = 33583;

    public const int HSLAID_INSERT_CHART_PLACEHOLDER = 33584;

    /// <summary>
    /// Size and shape ids run from 33632 (0x8360) to 33669 without a gap.
    /// </summary>
    public const int HSLAID_TABLE_WIDTH_UI = 33632;

    public const int HSLAID_MEDIA_WIDTH_UI = 33633;

    public const int HSLAID_WORDSHOP_WIDTH_UI = 33634;

    public const int HSLAID_TABLE_HEIGHT_UI = 33635;

    public const int HSLAID_MEDIA_HEIGHT_UI = 33636;

    public const int HSLAID_WORDSHOP_HEIGHT_UI = 33637;

    public const int HSLAID_OBJECT_ALIGN_MODE = 33638;

    public const int HSLAID_PAGE_ALIGN_MODE = 33639;

    public const int HSLAID_SET_ALIGN_MODE = 33640;

    public const int HSLAID_SHAPE_DEFAULT_PROPERTY = 33641;

    public const int HSLAID_LINE_DEFAULT_PROPERTY = 33642;

    public const int HSLAID_TEXTBOX_DEFAULT_PROPERTY = 33643;

    public const int HSLAID_EXECUTE_BUTTON_UI = 33644;

    public const int HSLAID_SHAPE_DEFAULT_PROPERTY_UI = 33645;

    public const int HSLAID_LINE_DEFAULT_PROPERTY_UI = 33646;

    public const int HSLAID_DRAW_AND_RESIZE = 33647;

    /// <summary>
    /// These four are ordered width increase, width decrease, height increase, height decrease. The
    /// HSLAID_RESIZE table ids at 33156 to 33159 order their names differently: width decrease,
    /// height decrease, width increase, height increase.
    /// </summary>
    public const int HSLAID_SHAPE_WIDTH_INCREASE = 33648;

    public const int HSLAID_SHAPE_WIDTH_DECREASE = 33649;

    public const int HSLAID_SHAPE_HEIGHT_INCREASE = 33650;

    public const int HSLAID_SHAPE_HEIGHT_DECREASE = 33651;

    public const int HSLAID_FIILOVERLAY_FILE_REMOVE = 33652;

    public const int HSLAID_TBOX_SHAPE_LINE_STYLE = 33653;

    public const int HSLAID_TBOX_LINE_STYLE_NO_ARROW = 33654;

    public const int HSLAID_TBOX_LINE_STYLE = 33655;

    public const int HSLAID_TBOX_GROUPING_CATALOG = 33656;

    public const int HSLAID_SHAPE_PROPERTY_DLG = 33657;

    public const int HSLAID_TBOX_SHAPE_EFFECT_CATALOG = 33658;

    public const int HSLAID_TBOX_TEXT_OUTLINE_STYLE = 33659;

    public const int HSLAID_INSERT_ELLIPSE_SHAPE = 33660;

    public const int HSLAID_INSERT_POLYGON_SHAPE = 33661;

    public const int HSLAID_INSERT_LINE_SHAPE = 33662;

    public const int HSLAID_ADD_SHAPE = 33663;

    public const int HSLAID_TBOX_TEXT_OUTLINE_STYLE_NO_SEPARATOR = 33664;

    public const int HSLAID_TBOX_LINE_STYLE_NO_SEPARATOR = 33665;

    public const int HSLAID_SHAPE_ALIGN_WIDTH = 33666;

    public const int HSLAID_SHAPE_ALIGN_HEIGHT = 33667;

    public const int HSLAID_SHAPE_ALIGN_SIZE = 33668;

    public const int HSLAID_EXECUTE_BUTTON_SHAPE_BUTTON_GROUP = 33669;

    /// <summary>
    /// The combine ids take 33776 (0x83F0) to 33780. 33781 and 33787 have no name, and the catalog
    /// and move ids take 33782 to 33789.
    /// </summary>
    public const int HSLAID_COMBINE_AND = 33776;

    public const int HSLAID_COMBINE_OR = 33777;

    public const int HSLAID_COMBINE_XOR = 33778;

    public const int HSLAID_COMBINE_SUBTRACE = 33779;

    public const int HSLAID_COMBINE_BREAKAPART = 33780;

    public const int HSLAID_ORDER_CATALOG = 33782;

    public const int HSLAID_MOVE_CATALOG = 33783;

    public const int HSLAID_ALIGN_CATALOG = 33784;

    public const int HSLAID_ROTATION_CATALOG = 33785;

    public const int HSLAID_MOVE = 33786;

    public const int HSLAID_SIZE = 33788;

    public const int HSLAID_TBOX_POSITION_CATALOG = 33789;

    /// <summary>
    /// Text ids begin at 33792 (0x8400). The run skips 33830, 33832, 33843, 33881 to 33903, 33914
    /// to 33919 and 33935, and it ends at 33949.
    /// </summary>
    public const int HSLAID_EDIT_TEXT = 33792;

    public const int HSLAID_ADD_TEXT = 33793;

    public const int HSLAID_INSERT_SYMBOL = 33794;

    public const int HSLAID_INSERT_RECENT_SYMBOL = 33795;

    public const int HSLAID_FONT = 33796;

    public const int HSLAID_BULLET = 33797;

    public const int HSLAID_ALIGN_TEXT_LEFT = 33798;

    public const int HSLAID_ALIGN_TEXT_CENTER = 33799;

    public const int HSLAID_ALIGN_TEXT_RIGHT = 33800;

    public const int HSLAID_ALIGN_TEXT_SHARE = 33801;

    public const int HSLAID_ALIGN_TEXT_EVEN = 33802;

    public const int HSLAID_ALIGN_TEXT_TOP = 33803;

    public const int HSLAID_ALIGN_TEXT_MIDDLE = 33804;

    public const int HSLAID_ALIGN_TEXT_BOTTOM = 33805;

    public const int HSLAID_PARA_LINEGAP = 33806;

    public const int HSLAID_REPLACE_TYPEFACE = 33807;

    public const int HSLAID_FACE_NAME = 33808;

    public const int HSLAID_FONT_SIZE = 33809;

    public const int HSLAID_SMALL_FONT = 33810;

    public const int HSLAID_LARGE_FONT = 33811;

    /// <summary>
    /// SMALL_FONT_1 and LARGE_FONT_1, at 33812 and 33813, are separate ids from SMALL_FONT and
    /// LARGE_FONT at 33810 and 33811.
    /// </summary>
    public const int HSLAID_SMALL_FONT_1 = 33812;

    public const int HSLAID_LARGE_FONT_1 = 33813;

    public const int HSLAID_FONT_BOLD = 33814;

    public const int HSLAID_FONT_ITALIC = 33815;

    public const int HSLAID_FONT_UNDERLINE = 33816;

    public const int HSLAID_FONT_SHADOW = 33817;

    public const int HSLAID_FONT_STRIKE = 33818;

    public const int HSLAID_FONT_EMBOSSED = 33819;

    public const int HSLAID_TEXT_COLOR = 33820;

    public const int HSLAID_LETTER_SPACE_INC = 33821;

    public const int HSLAID_LETTER_SPACE_DEC = 33822;

    public const int HSLAID_INDENT_INCREASE = 33823;

    public const int HSLAID_INDENT_DECREASE = 33824;

    public const int HSLAID_WIDE_SPACE = 33825;

    public const int HSLAID_NARROW_SPACE = 33826;

    public const int HSLAID_CHECK_SPELL = 33827;

    public const int HSLAID_INSERT_HANJA = 33828;

    public const int HSLAID_CHANGECHAR_HANGUL = 33829;

    public const int HSLAID_EXIT_TEXT_EDIT = 33831;

    public const int HSLAID_DOWN_FONT = 33833;

    public const int HSLAID_UP_FONT = 33834;

    public const int HSLAID_NUMBER_BULLET = 33835;

    public const int HSLAID_CHARACTER_BULLET = 33836;

    public const int HSLAID_REMOVE_UPDOWN_FONT = 33837;

    public const int HSLAID_NORMAL_FONT = 33838;

    public const int HSLAID_TBOX_CHANGECHAR_ALLUPCHAR = 33839;

    public const int HSLAID_TBOX_CHANGECHAR_ALLDOWNCHAR = 33840;

    public const int HSLAID_TBOX_CHANGECHAR_UPDOWN = 33841;

    public const int HSLAID_TBOX_CHANGECHAR_FIRSTUP = 33842;

    public const int HSLAID_CHARACTER_BULLET_GROUP_UI = 33844;

    public const int HSLAID_NUMBER_BULLET_GROUP_UI = 33845;

    /// <summary>
    /// The multi-paragraph ids 33846 to 33850 are consecutive. The numbered ones sit at 33847,
    /// 33848 and 33849, so suffix n maps to 33846 + n.
    /// </summary>
    public const int HSLAID_TBOX_MULTIPARA = 33846;

    public const int HSLAID_TBOX_MULTIPARA_1 = 33847;

    public const int HSLAID_TBOX_MULTIPARA_2 = 33848;

    public const int HSLAID_TBOX_MULTIPARA_3 = 33849;

    public const int HSLAID_TBOX_MULTIPARA_OVER = 33850;

    public const int HSLAID_TBOX_CHANGECHAR_FIRSTWORDUP = 33851;

    public const int HSLAID_TBOX_CHANGECHAR_FIRSTCHARUP = 33852;

    public const int HSLAID_TBOX_CHANGECHAR_CATALOG = 33853;

    public const int HSLAID_TBOX_LINESPACE_COMBO = 33854;

    public const int HSLAID_PARA = 33855;

    public const int HSLAID_UP_DOWN_FONT = 33856;

    public const int HSLAID_FONT_DIALOG = 33857;

    public const int HSLAID_PARA_DIALOG = 33858;

    public const int HSLAID_DELETE_NEXT = 33859;

    public const int HSLAID_DELETE_PREV = 33860;

    public const int HSLAID_ALIGN_TEXT_ENU_UI = 33861;

    public const int HSLAID_REPLACE_ENU_UI = 33862;

    public const int HSLAID_REPLACE_FONT_TYPEFACE = 33863;

    public const int HSLAID_TEXT_ALIGN_HORZ = 33864;

    public const int HSLAID_TEXT_ALIGN_VERT = 33865;

    public const int HSLAID_TEXT_LINESPACE = 33866;

    public const int HSLAID_SET_TEXT_FACE_NAME = 33867;

    public const int HSLAID_SET_TEXT_FONT_SIZE = 33868;

    public const int HSLAID_SET_NUMBER_BULLET = 33869;

    public const int HSLAID_SET_CHARACTER_BULLET = 33870;

    public const int HSLAID_DELETE_FONT_PROPERTY = 33871;

    public const int HSLAID_SWITCH_HANYONG = 33872;

    public const int HSLAID_CHANGECHAR_CATALOG = 33873;

    public const int HSLAID_TEXT_ALIGN_CATALOG = 33874;

    public const int HSLAID_INPUT_SPECIAL_LETTER = 33875;

    public const int HSLAID_FILL_TEXT_HIGHLIGHT = 33876;

    public const int HSLAID_EMPTY_TEXT_HIGHLIGHT = 33877;

    public const int HSLAID_CHANGE_TEXT_HIGHLIGHT_MODE = 33878;

    public const int HSLAID_CHANGE_TEXT_HIGHLIGHT_SECOND_MODE = 33879;

    public const int HSLAID_CANCEL_TEXT_HIGHLIGHT_MODE = 33880;

    public const int HSLAID_FONT_STYLE = 33904;

    public const int HSLAID_CHARACTER_BULLET_DLG = 33905;

    public const int HSLAID_NUMBER_BULLET_DLG = 33906;

    public const int HSLAID_TEXT_UNDERLINE_COLOR = 33907;

    public const int HSLAID_FONT_UNDERLINE_TYPE = 33908;

    public const int HSLAID_TBOX_LINEBREAK = 33909;

    public const int HSLAID_TBOX_EASTASIAN_LINEBREAK = 33910;

    public const int HSLAID_TBOX_HANGING_PUNCTUATION = 33911;

    public const int HSLAID_TBOX_TEXT_KUMIMOJI = 33912;

    /// <summary>
    /// 33913 is followed by 33920, so the left-to-right and right-to-left paragraph ids are seven
    /// apart, not adjacent.
    /// </summary>
    public const int HSLAID_TBOX_TEXT_PARA_LTR = 33913;

    public const int HSLAID_TBOX_TEXT_PARA_RTL = 33920;

    public const int HSLAID_FONT_DBLSTRIKE = 33921;

    public const int HSLAID_PICTURE_BULLET_GROUP_UI = 33922;

    public const int HSLAID_TEXT_COLOR_UI = 33923;

    public const int HSLAID_TEXT_TRANSLATE_APPLY = 33924;

    public const int HSLAID_TEXT_TRANSLATE = 33925;

    public const int HSLAID_INSERT_RECENT_SYMBOL_UI = 33926;

    /// <summary>
    /// Case ids run from 33927 to 33934. 33935 has no name before the inset margin group at 33936.
    /// </summary>
    public const int HSLAID_TEXT_CHANGE_CASE = 33927;

    public const int HSLAID_TEXT_SENTENCE_CASE = 33928;

    public const int HSLAID_TEXT_LOWER_CASE = 33929;

    public const int HSLAID_TEXT_UPPER_CASE = 33930;

    public const int HSLAID_TEXT_CAPITALIZE_EACH_WORD = 33931;

    public const int HSLAID_TEXT_TOGGLE_CASE = 33932;

    public const int HSLAID_TEXT_CHANGE_CASE_DLG = 33933;

    public const int HSLAID_TEXT_SENTENCE_CASE_ONLY = 33934;

    /// <summary>
    /// The inset margin id is followed by its four sides at 33937 to 33940, in the order left, top,
    /// right, bottom.
    /// </summary>
    public const int HSLAID_TEXT_INSET_MARGIN = 33936;

    public const int HSLAID_TEXT_INSET_MARGIN_LEFT = 33937;

    public const int HSLAID_TEXT_INSET_MARGIN_TOP = 33938;

    public const int HSLAID_TEXT_INSET_MARGIN_RIGHT = 33939;

    public const int HSLAID_TEXT_INSET_MARGIN_BOTTOM = 33940;

    public const int HSLAID_TEXT_IN_OBJECT_SIZE = 33941;

    public const int HSLAID_TEXT_AUTO_FIT = 33942;

    public const int HSLAID_SLIDE_TRANSLATE_APPLY = 33943;

    public const int HSLAID_TRANSLATE_INSERT = 33944;

    public const int HSLAID_TRANSLATE_INSERT_ALL = 33945;

    public const int HSLAID_TRANSLATE_COPY = 33946;

    public const int HSLAID_INSERT_HANJA_PERSONS_NAME = 33947;

    public const int HSLAID_TEXT_HIGHLIGHT = 33948;

    public const int HSLAID_TEXT_HIGHLIGHT_EMPTY = 33949;

    /// <summary>
    /// Design ids start at 33952 (0x84A0) and run without a gap to 33999. 34000 has no name, and
    /// the run resumes at 34001 and 34002.
    /// </summary>
    public const int HSLAID_APPLY_DESIGN_SELECT_SLIDE = 33952;

    public const int HSLAID_APPLY_DESIGN_ALL_SLIDE = 33953;

    public const int HSLAID_DESIGN_EFFECT_GROUP_UI = 33954;

    public const int HSLAID_DESIGN_FONT_GROUP_UI = 33955;

    /// <summary>
    /// The first seven scope ids of the effect and font groups mirror each other (ALL_PAGE,
    /// AGREE_PAGE, MASTER, ALL_MASTER, ALL_NOTES, NOTES_MASTER, HANDOUT_MASTER), starting at 33956
    /// and 33964. Matching scopes differ by 8; for example, NOTES_MASTER is 33961 and 33969. The
    /// trailing edit, delete and new ids do not mirror.
    /// </summary>
    public const int HSLAID_DESIGN_EFFECT_ALL_PAGE = 33956;

    public const int HSLAID_DESIGN_EFFECT_AGREE_PAGE = 33957;

    public const int HSLAID_DESIGN_EFFECT_MASTER = 33958;

    public const int HSLAID_DESIGN_EFFECT_ALL_MASTER = 33959;

    public const int HSLAID_DESIGN_EFFECT_ALL_NOTES = 33960;

    public const int HSLAID_DESIGN_EFFECT_NOTES_MASTER = 33961;

    public const int HSLAID_DESIGN_EFFECT_HANDOUT_MASTER = 33962;

    public const int HSLAID_DESIGN_EFFECT_DELETE = 33963;

    public const int HSLAID_DESIGN_FONT_ALL_PAGE = 33964;

    public const int HSLAID_DESIGN_FONT_AGREE_PAGE = 33965;

    public const int HSLAID_DESIGN_FONT_MASTER = 33966;

    public const int HSLAID_DESIGN_FONT_ALL_MASTER = 33967;

    public const int HSLAID_DESIGN_FONT_ALL_NOTES = 33968;

    public const int HSLAID_DESIGN_FONT_NOTES_MASTER = 33969;

    public const int HSLAID_DESIGN_FONT_HANDOUT_MASTER = 33970;

    public const int HSLAID_DESIGN_FONT_EDIT = 33971;

    public const int HSLAID_DESIGN_FONT_DELETE = 33972;

    public const int HSLAID_DESIGN_FONT_NEW = 33973;

    public const int HSLAID_THEME_GROUP_UI = 33974;

    public const int HSLAID_THEME_GALLERY = 33975;

    public const int HSLAID_THEME_SELECT_SLIDE_MASTER = 33976;

    public const int HSLAID_THEME_NEW_SLIDE_MASTER = 33977;

    public const int HSLAID_THEME_AGREE_SLIDE_PAGE = 33978;

    public const int HSLAID_THEME_ALL_SLIDE_PAGE = 33979;

    public const int HSLAID_THEME_SELECT_SLIDE_PAGE = 33980;

    public const int HSLAID_SET_DEFAULT_THEME = 33981;

    public const int HSLAID_DELETE_THEME = 33982;

    public const int HSLAID_FIND_THEME = 33983;

    public const int HSLAID_SAVE_CURRENT_THEME = 33984;

    /// <summary>
    /// The color-set scope list adds SELECT_PAGE, SELECT_LAYOUT and NOTE, so the offsets of the
    /// effect and font scopes do not carry over to these ids.
    /// </summary>
    public const int HSLAID_COLORSET_LIST_UI = 33985;

    public const int HSLAID_COLORSET_LIST_NEW = 33986;

    public const int HSLAID_COLORSET_LIST_REDO = 33987;

    public const int HSLAID_COLORSET_ALL_PAGE = 33988;

    public const int HSLAID_COLORSET_AGREE_PAGE = 33989;

    public const int HSLAID_COLORSET_SELECT_PAGE = 33990;

    public const int HSLAID_COLORSET_MASTER = 33991;

    public const int HSLAID_COLORSET_ALL_MASTER = 33992;

    public const int HSLAID_COLORSET_SELECT_LAYOUT = 33993;

    public const int HSLAID_COLORSET_ALL_NOTES = 33994;

    public const int HSLAID_COLORSET_NOTE = 33995;

    public const int HSLAID_COLORSET_NOTES_MASTER = 33996;

    public const int HSLAID_COLORSET_HANDOUT_MASTER = 33997;

    public const int HSLAID_COLORSET_EDIT = 33998;

    public const int HSLAID_COLORSET_DELETE = 33999;

    public const int HSLAID_APPLY_DESIGN_AGREE_SLIDE = 34001;

    public const int HSLAID_THEME_SPECIFIED_PAGES = 34002;

    /// <summary>
    /// Master and layout ids begin at 34048 (0x8500). The run skips 34090, 34092, 34106 to 34111
    /// and 34122 to 34127, and it ends at 34137.
    /// </summary>
    public const int HSLAID_INSERT_MASTER = 34048;

    public const int HSLAID_INSERT_LAYOUT_GROUP_UI = 34049;

    public const int HSLAID_INSERT_SLIDE_LAYOUT = 34050;

    public const int HSLAID_CHANGE_MASTER_NAME = 34051;

    public const int HSLAID_DELETE_MASTER = 34052;

    public const int HSLAID_KEEP_MASTER = 34053;

    public const int HSLAID_MASTER_LAYOUT = 34054;

    public const int HSLAID_INSERT_LAYOUT_OBJECT = 34055;

    public const int HSLAID_HEADER_TITLE = 34056;

    public const int HSLAID_FOOTER_BOTTOM = 34057;

    public const int HSLAID_INSERT_OBJECT_LAYOUT = 34058;

    public const int HSLAID_INSERT_VERTICAL_OBJECT_LAYOUT = 34059;

    public const int HSLAID_INSERT_TEXT_LAYOUT = 34060;

    public const int HSLAID_INSERT_VERTICAL_TEXT_LAYOUT = 34061;

    public const int HSLAID_INSERT_TABLE_LAYOUT = 34062;

    public const int HSLAID_INSERT_PICTURE_LAYOUT = 34063;

    public const int HSLAID_INSERT_MEDIA_LAYOUT = 34064;

    public const int HSLAID_INSERT_CLIPART_LAYOUT = 34065;

    public const int HSLAID_OTHER_LAYOUT = 34066;

    public const int HSLAID_COPY_SELECTED_SLIDE = 34067;

    public const int HSLAID_SLIDE_DIR_CATALOG = 34068;

    public const int HSLAID_SLIDE_WIDE = 34069;

    public const int HSLAID_SLIDE_SLIM = 34070;

    public const int HSLAID_BACKGROUND_STYLE_UI = 34071;

    public const int HSLAID_BACKGROUND_PROPERTY_UI = 34072;

    public const int HSLAID_BACKGROUND_PROPERTY = 34073;

    public const int HSLAID_SHOW_BACKGROUND = 34074;

    public const int HSLAID_ORIGINAL_SLIDE_PAGE = 34075;

    public const int HSLAID_BACKGROUND_STYLE_ALL_PAGE = 34076;

    public const int HSLAID_BACKGROUND_STYLE_ALL_MASTER = 34077;

    public const int HSLAID_BACKGROUND_STYLE_ALL_LAYOUT = 34078;

    public const int HSLAID_BACKGROUND_STYLE_SELECT_PAGE = 34079;

    public const int HSLAID_BACKGROUND_STYLE_AGREE_PAGE = 34080;

    public const int HSLAID_BACKGROUND_STYLE_SELECT_MASTER = 34081;

    public const int HSLAID_BACKGROUND_STYLE_SELECT_LAYOUT = 34082;

    public const int HSLAID_ORIGINAL_BG_STYLE = 34083;

    public const int HSLAID_MOVE_SLIDE_MASTER = 34084;

    public const int HSLAID_MOVE_SLIDE_LAYOUT = 34085;

    public const int HSLAID_SET_SLIDE_LAYOUT_TYPE = 34086;

    public const int HSLAID_APPLY_DESIGN_SELECT_SLIDEMASTER = 34087;

    public const int HSLAID_APPLY_DESIGN_INSERT_NEW_SLIDEMASTER = 34088;

    public const int HSLAID_BACKGROUND_STYLE_ENU_UI = 34089;

    public const int HSLAID_INSERT_PLACEHOLDER_OBJECT = 34091;

    public const int HSLAID_CLEAN_SLIDE_MASTER = 34093;

    public const int HSLAID_DELETE_SPECIFIED_MASTER = 34094;

    public const int HSLAID_BACKGROUND_STYLE_SPECIFIED_PAGE = 34095;

    public const int HSLAID_APPLY_DESIGN_SPECIFIED_SLIDE = 34096;

    public const int HSLAID_SLIDE_DIR_CATALOG_2013 = 34097;

    public const int HSLAID_CLEAN_SLIDE_MASTER_AT_SAVE = 34098;

    public const int HSLAID_BACKGROUND_GRADIENT_PRESET = 34099;

    public const int HSLAID_BACKGROUND_GRADIENT_DIRECTION = 34100;

    public const int HSLAID_BACKGROUND_GRADIENT_ANGLE = 34101;

    public const int HSLAID_BACKGROUND_GRADIENT_STOP = 34102;

    public const int HSLAID_BACKGROUND_HATCH_PRESET = 34103;

    public const int HSLAID_BACKGROUND_HATCH_FOREGROUND_COLOR = 34104;

    public const int HSLAID_BACKGROUND_HATCH_FOREGROUND_ALPHA = 34105;

    public const int HSLAID_BACKGROUND_HATCH_BACKGROUND_COLOR = 34112;

    public const int HSLAID_BACKGROUND_HATCH_BACKGROUND_ALPHA = 34113;

    public const int HSLAID_BACKGROUND_TEXTURE_PRESET = 34114;

    public const int HSLAID_BACKGROUND_IMAGE = 34115;

    public const int HSLAID_BACKGROUND_INSERT_CLIPART = 34116;

    public const int HSLAID_BACKGROUND_INSERT_CLIPBOARD = 34117;

    public const int HSLAID_BACKGROUND_IMAGE_TRANSPARENCY = 34118;

    public const int HSLAID_BACKGROUND_IMAGE_TILE = 34119;

    public const int HSLAID_BACKGROUND_IMAGE_STRETCH = 34120;

    public const int HSLAID_BACKGROUND_COLOR_EFFECT = 34121;

    public const int HSLAID_BACKGROUND_DUOTONE = 34128;

    public const int HSLAID_BACKGROUND_BRIGHTNESS = 34129;

    public const int HSLAID_BACKGROUND_CONTRAST = 34130;

    public const int HSLAID_BACKGROUND_WATERMARK = 34131;

    public const int HSLAID_BACKGROUND_COLOR_AUTO = 34132;

    public const int HSLAID_INSERT_CHART_LAYOUT = 34133;

    public const int HSLAID_BACKGROUND_COLOR_TEMPERATURE = 34134;

    public const int HSLAID_BACKGROUND_SHARPEN_SOFTEN = 34135;

    public const int HSLAID_BACKGROUND_COLOR_SATURATION = 34136;

    public const int HSLAID_BACKGROUND_REPAINT_PRESET = 34137;

    /// <summary>
    /// Slide ids run unbroken from 34144 (0x8560) to 34187.
    /// </summary>
    public const int HSLAID_INSERT_NEWSLIDE_GROUP_UI = 34144;

    public const int HSLAID_INSERT_NEWSLIDE = 34145;

    public const int HSLAID_INSERT_SLIDE = 34146;

    public const int HSLAID_INSERT_SLIDE_TOOLBAR = 34147;

    public const int HSLAID_INSERT_TITLEMASTER = 34148;

    public const int HSLAID_DUPLICATE_SLIDE = 34149;

    public const int HSLAID_INSERT_DEFAULT_SLIDE_PAGE = 34150;

    public const int HSLAID_INSERT_SLIDE_THEME_DESIGN_UI = 34151;

    public const int HSLAID_INSERT_ALL_SLIDE_THEME_DESIGN = 34152;

    public const int HSLAID_CHANGE_LAYOUT_GROUP_UI = 34153;

    public const int HSLAID_APPLY_LAYOUT_WS_UI = 34154;

    public const int HSLAID_CHANGE_LAYOUT_WS = 34155;

    public const int HSLAID_INSERT_SLIDE_LAYOUT_WS = 34156;

    public const int HSLAID_TBOX_REMOVE_SLIDE = 34157;

    public const int HSLAID_REMOVE_SLIDE = 34158;

    public const int HSLAID_HEADER_FOOTER = 34159;

    public const int HSLAID_TBOX_INSERTDATE = 34160;

    public const int HSLAID_TBOX_INSERTSLIDENUM = 34161;

    public const int HSLAID_INSERT_DATE_TIME = 34162;

    public const int HSLAID_INSERT_PAGE_NUMBER = 34163;

    public const int HSLAID_INSERT_DATETIME_TEXT = 34164;

    public const int HSLAID_INSERT_SLIDE_NUMBER_TEXT = 34165;

    public const int HSLAID_MOVE_PREV_PAGE = 34166;

    public const int HSLAID_MOVE_NEXT_PAGE = 34167;

    public const int HSLAID_MOVE_FIRST_PAGE = 34168;

    public const int HSLAID_MOVE_LAST_PAGE = 34169;

    public const int HSLAID_MOVE_SLIDE_PAGE = 34170;

    public const int HSLAID_HEADER_FOOTER_PRINT = 34171;

    public const int HSLAID_INSERT_SLIDE_THEME_DESIGN = 34172;

    public const int HSLAID_CHANGE_SLIDE_LAYOUT = 34173;

    public const int HSLAID_INSERT_SLIDE_PAGE = 34174;

    public const int HSLAID_TBOX_SLIDE_SECTION_UI = 34175;

    public const int HSLAID_CHANGE_PAGE_NAME = 34176;

    /// <summary>
    /// The section ids carry the HNCAID prefix although they sit inside the HSLAID slide run. The
    /// prefix has no effect on how they compare; they fill 34177 to 34186.
    /// </summary>
    public const int HNCAID_SLIDE_SECTION_ADD = 34177;

    public const int HNCAID_SLIDE_SECTION_RENAME = 34178;

    public const int HNCAID_SLIDE_SECTION_REMOVE = 34179;

    public const int HNCAID_SLIDE_SECTION_REMOVE_ALL = 34180;

    public const int HNCAID_SLIDE_SECTION_DECREASE_SCALE_ALL = 34181;

    public const int HNCAID_SLIDE_SECTION_INCREASE_SCALE_ALL = 34182;

    public const int HNCAID_SLIDE_SECTION_REMOVE_AND_SLIDES = 34183;

    public const int HNCAID_SLIDE_SECTION_MOVE_UP = 34184;

    public const int HNCAID_SLIDE_SECTION_MOVE_DOWN = 34185;

    public const int HNCAID_SLIDE_SECTION_MOVE = 34186;

    public const int HSLAID_INSERT_NEWSLIDE_GROUP_UI_2013 = 34187;

    /// <summary>
    /// Notes and handout ids fill 34208 (0x85A0) to 34238 without a gap.
    /// </summary>
    public const int HSLAID_SLIDE_NOTE_LAYOUT = 34208;

    public const int HSLAID_SLIDE_NOTE_MASTER_LAYOUT = 34209;

    public const int HSLAID_HANDOUT_MASTER_LAYOUT = 34210;

    public const int HSLAID_INSERT_NOTES_MASTER = 34211;

    public const int HSLAID_INSERT_NOTE_SLIDE = 34212;

    public const int HSLAID_INSERT_HANDOUT_MASTER = 34213;

    public const int HSLAID_HANDOUTMASTER_DIR_CATALOG = 34214;

    public const int HSLAID_TBOX_HANDOUTNOTE_WIDE = 34215;

    public const int HSLAID_TBOX_HANDOUTNOTE_SLIM = 34216;

    public const int HSLAID_SLIDECOUNT_IN_ONEPAGE = 34217;

    /// <summary>
    /// The slides-per-page ids 34218 to 34224 go 1, 2, 3, 4, 6, 9 and outline. The count in a name
    /// is not an offset: SLIDE_6 is 34222, only one above SLIDE_4.
    /// </summary>
    public const int HSLAID_SLIDE_1_IN_ONEPAGE = 34218;

    public const int HSLAID_SLIDE_2_IN_ONEPAGE = 34219;

    public const int HSLAID_SLIDE_3_IN_ONEPAGE = 34220;

    public const int HSLAID_SLIDE_4_IN_ONEPAGE = 34221;

    public const int HSLAID_SLIDE_6_IN_ONEPAGE = 34222;

    public const int HSLAID_SLIDE_9_IN_ONEPAGE = 34223;

    public const int HSLAID_SLIDE_OUTLINE_IN_ONEPAGE = 34224;

    public const int HSLAID_HEADER_ONOFF = 34225;

    public const int HSLAID_FOOTER_ONOFF = 34226;

    public const int HSLAID_SLIDENUM_ONOFF = 34227;

    public const int HSLAID_DATE_ONOFF = 34228;

    public const int HSLAID_SLIDEIMAGE_ONOFF = 34229;

    public const int HSLAID_BODYTEXT_ONOFF = 34230;

    public const int HSLAID_BACKGROUND_STYLE_HANDOUT_MASTER = 34231;

    public const int HSLAID_BACKGROUND_STYLE_NOTES_MASTER = 34232;

    public const int HSLAID_BACKGROUND_STYLE_ALL_NOTES = 34233;

    public const int HSLAID_BACKGROUND_STYLE_SELECT_NOTE = 34234;

    public const int HSLAID_NOTEMASTER_DIR_CATALOG = 34235;

    public const int HSLAID_HANDOUT_DIRECTION_BUTTON_GROUP = 34236;

    public const int HSLAID_NOTE_DIRECTION_BUTTON_GROUP = 34237;

    public const int HSLAID_HANDOUT_SLIDE_COUNT_BUTTON_GROUP = 34238;

    /// <summary>
    /// Show-setup ids begin at 34304 (0x8600). 34313 to 34316 have no name; after that the run is
    /// continuous to 34361, then jumps to 34368.
    /// </summary>
    public const int HSLAID_HIDE_SLIDE = 34304;

    public const int HSLAID_ICON_SLIDEHIDE = 34305;

    public const int HSLAID_HYPERLINK = 34306;

    public const int HSLAID_REMOVE_HYPERLINK = 34307;

    public const int HSLAID_SETUP_EXE = 34308;

    public const int HSLAID_TRANSITION_IMAGE_GROUP = 34309;

    public const int HSLAID_TRANSITION2D3D = 34310;

    public const int HSLAID_CHECK_USE_REHEARSAL = 34311;

    public const int HSLAID_USE_PRESENTATOR = 34312;

    public const int HSLAID_SLIDESHOW_STAMP_OTHERCALL = 34317;

    public const int HSLAID_CUSTOM_SHOW = 34318;

    public const int HSLAID_ADD_EDIT_SHOW_CONFIG = 34319;

    public const int HSLAID_COPY_SHOW_CONFIG = 34320;

    public const int HSLAID_DEL_SHOW_CONFIG = 34321;

    public const int HSLAID_SETUP_SHOW = 34322;

    public const int HSLAID_SHOW_SLIDE = 34323;

    /// <summary>
    /// The effect dialog ids come in two sets of four (appear, emphasis, finish, move path)
    /// starting at 34324 and 34328, so each change form is 4 above its plain form.
    /// </summary>
    public const int HSLAID_ANIMATION_ETC_APPEAR_DLG = 34324;

    public const int HSLAID_ANIMATION_ETC_EMPHASIS_DLG = 34325;

    public const int HSLAID_ANIMATION_ETC_FINISH_DLG = 34326;

    public const int HSLAID_ANIMATION_ETC_MOVEPATH_DLG = 34327;

    public const int HSLAID_ANIMATION_ETC_CHANGE_APPEAR_DLG = 34328;

    public const int HSLAID_ANIMATION_ETC_CHANGE_EMPHASIS_DLG = 34329;

    public const int HSLAID_ANIMATION_ETC_CHANGE_FINISH_DLG = 34330;

    public const int HSLAID_ANIMATION_ETC_CHANGE_MOVEPATH_DLG = 34331;

    public const int HSLAID_APPLY_ANIMATION_ETC = 34332;

    public const int HSLAID_SETUP_THEME_SHOW = 34333;

    public const int HSLAID_TBOX_ANIMATION_PLAY = 34334;

    public const int HSLAID_TBOX_ANIMATION_APPEAR = 34335;

    public const int HSLAID_TBOX_ANIMATION_EMPHASIS = 34336;

    public const int HSLAID_TBOX_ANIMATION_FINISH = 34337;

    public const int HSLAID_TBOX_ANIMATION_MOVEPATH = 34338;

    public const int HSLAID_TBOX_TRASITION_3D = 34339;

    public const int HSLAID_TBOX_TRASITION_2D = 34340;

    public const int HSLAID_TBOX_SLIDEVIEW = 34341;

    public const int HSLAID_TBOX_EMPHASIS_COLOR = 34342;

    public const int HSLAID_TBOX_CLEARNESS = 34343;

    public const int HSLAID_TBOX_COMBO_SLIDE_FIX = 34344;

    public const int HSLAID_TBOX_CHECK_RT_EFFECT = 34345;

    public const int HSLAID_ANIMATION_EFFECT_DLG = 34346;

    public const int HSLAID_ANIMATION_TIMING_DLG = 34347;

    public const int HSLAID_ANIMATION_CHANGE_EVENT_PROPERTY = 34348;

    public const int HSLAID_ANIMATION_REMOVE_EVENT = 34349;

    public const int HSLAID_APPLY_MOTIONPATH_ANIMATION = 34350;

    public const int HSLAID_ANIMATION_MOVE_EVENT = 34351;

    public const int HSLAID_ANIMATION_CHANGE_START_BY = 34352;

    public const int HSLAID_ANIMATION_CHANGE_DURATION = 34353;

    public const int HSLAID_ANIMATION_CHANGE_DELAY = 34354;

    public const int HSLAID_EMPHASIS_COLOR = 34355;

    public const int HSLAID_ANIMATION_CHANGE_PATH_DIRECTION = 34356;

    public const int HSLAID_ANIMATION_CLOSE_PATH = 34357;

    public const int HSLAID_ANIMATION_OPEN_PATH = 34358;

    public const int HSLAID_ANIMATION_CHANGE_TRIGGER = 34359;

    public const int HSLAID_COPY_ANIMATION = 34360;

    public const int HSLAID_COPY_ANIMATION_MULTI = 34361;

    public const int HSLAID_HYPERLINK_EDIT = 34368;

    public const int HSLAID_HYPERLINK_OPEN = 34369;

    public const int HSLAID_ANIMATION_IMAGE_GROUP = 34370;

    public const int HSLAID_TBOX_ANIMATION = 34371;

    public const int HSLAID_ANIMATION_OPTION_MENUEX = 34372;

    /// <summary>
    /// 34373 has no name. From here, counting the option-set range, the run continues without a gap
    /// to 34426.
    /// </summary>
    public const int HSLAID_ANIMATION_PREVIEW = 34374;

    public const int HSLAID_ANIMATION_OPTION_LIST = 34375;

    public const int HSLAID_TBOX_ADD_ANIMATION = 34376;

    public const int HSLAID_ANIMATION_COLOR_OPTION = 34377;

    public const int HSLAID_TBOX_ANIMATION_START_BY_COMBO = 34378;

    public const int HSLAID_TBOX_ANIMATION_SPEED_COMBO = 34379;

    public const int HSLAID_TBOX_ANIMATION_DELAY_COMBO = 34380;

    public const int HSLAID_TBOX_ANIMATION_ORDER_UP = 34381;

    public const int HSLAID_TBOX_ANIMATION_ORDER_DOWN = 34382;

    public const int HSLAID_ANIMATION_CURRENT_PAGE_PLAY = 34383;

    public const int HSLAID_TRANSITION_CURRENT_PAGE_PLAY = 34384;

    public const int HSLAID_TRANSITION_OPTION_MENUEX = 34385;

    public const int HSLAID_TRANSITION_OPTION_LIST = 34386;

    public const int HSLAID_TRANSITION_PREVIEW = 34387;

    public const int HSLAID_TBOX_TRANSITION_SOUND_COMBO = 34388;

    public const int HSLAID_TBOX_TRANSITION_SPEED_COMBO = 34389;

    public const int HSLAID_APPLY_TRANSITION_CUR_PAGE = 34390;

    public const int HSLAID_APPLY_TRANSITION_ALL_PAGE = 34391;

    public const int HSLAID_TOX_APPLY_TRANSITION_ALL_PAGE = 34392;

    /// <summary>
    /// Two IDS_ values sit inside the same run at 34393 and 34394, so a range test over the
    /// transition toolbox ids includes them.
    /// </summary>
    public const int IDS_TBOX_TRANSITION_SPEED_STR = 34393;

    public const int IDS_TBOX_TRANSITION_SOUND_STR = 34394;

    public const int HSLAID_TBOX_TRANSITION_CHECK_REPACT = 34395;

    public const int HSLAID_TBOX_TRANSITION_CHECK_MOUSECLICK = 34396;

    public const int HSLAID_TBOX_TRANSITION_CHECK_DELAYED = 34397;

    public const int HSLAID_TBOX_TRANSITION_DELAYED_COMBO = 34398;

    public const int HSLAID_TRANSITION_COLOR_OPTION = 34399;

    /// <summary>
    /// Option slots from 34400 (0x8660) to 34415 (0x866F), both inclusive: 16 values between
    /// HSLAID_TRANSITION_COLOR_OPTION at 34399 and HSLAID_TRANSITION_OPTION_EDIT_TYPE at 34416.
    /// </summary>
    public const int HSLAID_TRANSITION_OPTION_SET_BEGIN = 34400;

    public const int HSLAID_TRANSITION_OPTION_SET_END = 34415;

    public const int HSLAID_TRANSITION_OPTION_EDIT_TYPE = 34416;

    public const int HSLAID_PLAY_SHOW_WITH_TRANSITION = 34417;

    public const int HSLAID_ANIMATION_BUILDLIST_RESET = 34418;

    public const int HSLAID_TBOX_ANIMATION_START_BY_COMBO_2007 = 34419;

    public const int HSLAID_TBOX_ANIMATION_SPEED_COMBO_2007 = 34420;

    public const int HSLAID_TBOX_ANIMATION_DELAY_COMBO_2007 = 34421;

    public const int HSLAID_TRANSITION_SPEED = 34422;

    public const int HSLAID_TRANSITION_DELAYED = 34423;

    public const int HSLAID_TBOX_TRANSITION_SOUND = 34424;

    public const int HSLAID_ANIMATION_PATH_ROTATION = 34425;

    public const int HSLAID_CLICK_HYPERLINK = 34426;

    /// <summary>
    /// Running-show ids start at 34464 (0x86A0). 34479, 34484, 34526 to 34530 and 34532 have no
    /// name, and the last id is 34535.
    /// </summary>
    public const int HSLAID_VISIBLE_SPEAKER_NOTE = 34464;

    public const int HSLAID_SHOW_BREAK_BLACK_SCREEN = 34465;

    public const int HSLAID_SHOW_BREAK_WHITE_SCREEN = 34466;

    public const int HSLAID_SHOW_VISIBLE_INK = 34467;

    public const int HSLAID_SHOW_VISIBLE_MEMO = 34468;

    public const int HSLAID_SHOW_ADD_MEMO = 34469;

    public const int HSLAID_SHOW_INK_PEN = 34470;

    public const int HSLAID_SHOW_INK_SIGN_PEN = 34471;

    public const int HSLAID_SHOW_INK_MARKER_SIGN_PEN = 34472;

    public const int HSLAID_SHOW_INK_MARKER_PEN = 34473;

    public const int HSLAID_SHOW_INK_ERASER = 34474;

    public const int HSLAID_SHOW_INK_ERASE = 34475;

    public const int HSLAID_SHOW_INK_COLOR = 34476;

    public const int HSLAID_SHOW_CURSOR_ARROW = 34477;

    public const int HSLAID_SHOW_IMAGE_CURSOR_FINGER = 34478;

    public const int HSLAID_SHOW_IMAGE_CURSOR_ARROW = 34480;

    public const int HSLAID_SHOW_IMAGE_CURSOR_O = 34481;

    public const int HSLAID_SHOW_IMAGE_CURSOR_X = 34482;

    public const int HSLAID_SHOW_IMAGE_CURSOR_CAT = 34483;

    public const int HSLAID_SHOW_IMAGE_CURSOR_STAR = 34485;

    public const int HSLAID_SHOW_IMAGE_CURSOR_BATON = 34486;

    public const int HSLAID_SHOW_SPOTLIGHTING = 34487;

    public const int HSLAID_SHOW_LASER_CURSOR_SPOT = 34488;

    public const int HSLAID_SHOW_LASER_CURSOR_UNDERLINE = 34489;

    public const int HSLAID_SHOW_ARROW_MODE_AUTO = 34490;

    public const int HSLAID_SHOW_ARROW_MODE_SHOW = 34491;

    public const int HSLAID_SHOW_ARROW_MODE_HIDE = 34492;

    /// <summary>
    /// SHOW_STAMP_1 and SHOW_STAMP_2, at 34493 and 34494, are separate from the STAMP1 and STAMP2
    /// group ids in the FRAME range.
    /// </summary>
    public const int HSLAID_SHOW_STAMP_1 = 34493;

    public const int HSLAID_SHOW_STAMP_2 = 34494;

    public const int HSLAID_SHOW_ERASE_STAMP = 34495;

    public const int HSLAID_SHOW_EMPASIS_EFFECT_START = 34496;

    public const int HSLAID_SHOW_EMPASIS_EFFECT_STOP = 34497;

    public const int HSLAID_SHOW_HELP = 34498;

    public const int HSLAID_SHOW_AUTO_TRANSITION = 34499;

    public const int HSLAID_SHOW_QUIT = 34500;

    public const int HSLAID_SHOW_QUIT_RUN_SHOW = 34501;

    public const int HSLAID_SHOW_GOTO_NEXT = 34502;

    public const int HSLAID_SHOW_GOTO_PREVIOUS = 34503;

    public const int HSLAID_SHOW_ABSOLUTE_GOTO_NEXT = 34504;

    public const int HSLAID_SHOW_PAUSE = 34505;

    public const int HSLAID_SHOW_RESUME = 34506;

    public const int HSLAID_SHOW_NEXT_PAGE = 34507;

    public const int HSLAID_SHOW_PREV_PAGE = 34508;

    public const int HSLAID_SHOW_FIRST_PAGE = 34509;

    public const int HSLAID_SHOW_LAST_PAGE = 34510;

    public const int HSLAID_SHOW_NEXT_HIDE_PAGE = 34511;

    public const int HSLAID_SHOW_EDIT_COMMENT = 34512;

    public const int HSLAID_SHOW_COPY_COMMENT = 34513;

    public const int HSLAID_SHOW_REMOVE_COMMENT = 34514;

    public const int HSLAID_SHOW_SHAPE_ANIMATION_LINK = 34515;

    public const int HSLAID_SHOW_SHAPE_HYPERLINK = 34516;

    public const int HSLAID_SHOW_SYNC = 34517;

    public const int HSLAID_SHOW_TRAY_WINDOW = 34518;

    public const int HSLAID_SHOW_SLIDE_SHOW_POPUP_MENU = 34519;

    public const int HSLAID_SHOW_ARROW_SHOW_HIDE = 34520;

    public const int HSLAID_SHOW_LAST_WORKING_PAGE = 34521;

    public const int HSLAID_SHOW_UPDATE_VIEW = 34522;

    public const int HSLAID_SHOW_CHANGE_DISPLAY = 34523;

    public const int HSLAID_SHOW_INK_COLOR_UI = 34524;

    public const int HSLAID_SHOW_MEMO_GROUP = 34525;

    public const int HSLAID_SHOW_STAMP = 34531;

    public const int HSLAID_SHOW_PEN_WIDTH_STYLE = 34533;

    public const int HSLAID_SHOW_SPOTLIGHTING_ZOOM_IN = 34534;

    public const int HSLAID_CUSTOM_SHOW_BY_NAME = 34535;

    /// <summary>
    /// Viewer ids fill 34560 (0x8700) to 34567. The preview-handler ids follow at 34592 to 34594.
    /// </summary>
    public const int HSLAID_OPEN_DOCUMENT_VIEWER = 34560;

    public const int HSLAID_VIEWER_CHECK_SLIDE_HIDE = 34561;

    public const int HSLAID_VIEWER_RUN_SHOWS = 34562;

    public const int HSLAID_HOMEPAGE_VIEWER = 34563;

    public const int HSLAID_PRINT_VIEWER = 34564;

    public const int HSLAID_OPEN_PASSWORD_VIEWER = 34565;

    public const int HSLAID_PRINT_COMMAND_VIEWER = 34566;

    public const int HSLAID_MESSAGEBOX_VIEWER = 34567;

    public const int HSLAID_SHOW_PREVIEW_HANDLER_NEXT_PAGE = 34592;

    public const int HSLAID_SHOW_PREVIEW_HANDLER_PREV_PAGE = 34593;

    public const int HSLAID_SHOW_PREVIEW_HANDLER_COPY = 34594;

    /// <summary>
    /// Ink ids fill 34720 (0x87A0) to 34734. 34735 is skipped, and the size ids take 34736 to
    /// 34740.
    /// </summary>
    public const int HSLAID_INK_PROPERTY_DLG = 34720;

    public const int HSLAID_INK_SAVE_PICTURE = 34721;

    public const int HSLAID_INK_OUTLINE = 34722;

    public const int HSLAID_INK_OUTLINE_COLOR = 34723;

    public const int HSLAID_INK_OUTLINE_EMPTY = 34724;

    public const int HSLAID_SET_INK_PEN_THICKNESS = 34725;

    public const int HSLAID_SET_INK_WIDTH = 34726;

    public const int HSLAID_SET_INK_HEIGHT = 34727;

    public const int HSLAID_INK_WIDTH_RATIO = 34728;

    public const int HSLAID_INK_HEIGHT_RATIO = 34729;

    public const int HSLAID_INK_POSITION_X = 34730;

    public const int HSLAID_INK_POSITION_Y = 34731;

    public const int HSLAID_INK_TOGGLE_FIXED_ASPECT = 34732;

    public const int HSLAID_INK_REPLACE_TEXT_TITLE = 34733;

    public const int HSLAID_INK_REPLACE_TEXT_CONTENT = 34734;

    public const int HSLAID_INK_ORIGIN_SIZE = 34736;

    public const int HSLAID_INK_SIZE_HALF = 34737;

    public const int HSLAID_INK_SIZE_TWO_THIRD = 34738;

    public const int HSLAID_INK_SIZE_ONE_HALF = 34739;

    public const int HSLAID_INK_SIZE_DOUBLE = 34740;

    /// <summary>
    /// Configuration and tool ids fill 34816 (0x8800) to 34827.
    /// </summary>
    public const int HSLAID_SETUP_CONFIG = 34816;

    public const int HSLAID_DEV_MENU = 34817;

    public const int HSLAID_MESSAGEBOX = 34818;

    public const int HSLAID_TEST_NEWCHART = 34819;

    public const int HSLAID_EASTER_EGG = 34820;

    public const int HSLAID_RESET_ENVIRONMENT = 34821;

    public const int HSLAID_REMOVE_SEARCH_HISTORY = 34822;

    public const int HSLAID_SAVE_CONFIG = 34823;

    public const int HSLAID_EQUATION_GROUP_UI = 34824;

    public const int HSLAID_TTS_INPUT = 34825;

    public const int HSLAID_TTS_NOTETEXT = 34826;

    public const int HSLAID_TTS_PREVIEW = 34827;

    /// <summary>
    /// Declared here but numbered 32801 and 32802, next to HSLAID_KOGL_INSERT at 32800.
    /// </summary>
    public const int HSLAID_UTIL_XML_EDITOR = 32801;

    public const int HSLAID_UTIL_XML_SAVE_EXSHOW = 32802;

    /// <summary>
    /// Navigator ids start at 35072 (0x8900). The list and index ids take the first two values, and
    /// numbered page slots follow.
    /// </summary>
    public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_LIST = 35072;

    public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX = 35073;

    /// <summary>
    /// Page slots 35074 to 35583 inclusive: 35583 - 35074 + 1 = 510 values, and the document list
    /// takes 35584 right after. A slot's zero-based position is id - 35074, so 35080 is position 6.
    /// </summary>
    public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_BEGIN = 35074;

    public const int HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_END = 35583;

    public const int HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_LIST = 35584;

    /// <summary>
    /// Document slots 35585 to 35823 inclusive, 239 values. The document page list and index take
    /// 35824 and 35825 right after.
    /// </summary>
    public const int HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_BEGIN = 35585;

    public const int HSLAID_SHOW_GOTO_NAVIGATOR_DOCUMENT_END = 35823;

    public const int HSLAID_SHOW_GOTO_DOCUMENT_PAGE_LIST = 35824;

    public const int HSLAID_SHOW_GOTO_DOCUMENT_PAGE_INDEX = 35825;

    /// <summary>
    /// Four effect groups sit back to back with inclusive ends. Appear runs from 35840 (0x8C00) to
    /// 35850, 11 values; emphasis, finish and move path have 10 each and end at 35880. Each BEGIN
    /// is one above the previous END.
    /// </summary>
    public const int HSLAID_ANIMATION_APPEAR_BEGIN = 35840;

    public const int HSLAID_ANIMATION_APPEAR_END = 35850;

    public const int HSLAID_ANIMATION_EMPHASIS_BEGIN = 35851;

    public const int HSLAID_ANIMATION_EMPHASIS_END = 35860;

    public const int HSLAID_ANIMATION_FINISH_BEGIN = 35861;

    public const int HSLAID_ANIMATION_FINISH_END = 35870;

    public const int HSLAID_ANIMATION_MOVEPATH_BEGIN = 35871;

    public const int HSLAID_ANIMATION_MOVEPATH_END = 35880;

    /// <summary>
    /// The four _ETC ids at 35892 to 35895 and the four _LIST ids at 35896 to 35899 follow the same
    /// appear, emphasis, finish, move path order. 35881 to 35891 have no name.
    /// </summary>
    public const int HSLAID_ANIMATION_APPEAR_ETC = 35892;

    public const int HSLAID_ANIMATION_EMPHASIS_ETC = 35893;

    public const int HSLAID_ANIMATION_FINISH_ETC = 35894;

    public const int HSLAID_ANIMATION_MOVEPATH_ETC = 35895;

    public const int HSLAID_ANIMATION_APPEAR_LIST = 35896;

    public const int HSLAID_ANIMATION_EMPHASIS_LIST = 35897;

    public const int HSLAID_ANIMATION_FINISH_LIST = 35898;

    public const int HSLAID_ANIMATION_MOVEPATH_LIST = 35899;

    /// <summary>
    /// The custom show list id is 35900, and its slots run from 35901 to 36023 inclusive, 123
    /// values.
    /// </summary>
    public const int HSLAID_CUSTOM_SHOW_LIST = 35900;

    public const int HSLAID_CUSTOM_SHOW_BEGIN = 35901;

    public const int HSLAID_CUSTOM_SHOW_END = 36023;

    public const int HSLAID_ANIMATION_MOVEPATH_USERDEFINED_LINE = 36024;

    public const int HSLAID_ANIMATION_MOVEPATH_USERDEFINED_FREELINE = 36025;

    /// <summary>
    /// The change groups repeat the effect groups 192 higher: 35840 + 192 = 36032 for appear. Each
    /// BEGIN, END and _ETC id keeps the same offset; for example, move path begins at 35871 + 192 =
    /// 36063.
    /// </summary>
    public const int HSLAID_ANIMATION_CHANGE_APPEAR_BEGIN = 36032;

    public const int HSLAID_ANIMATION_CHANGE_APPEAR_END = 36042;

    public const int HSLAID_ANIMATION_CHANGE_EMPHASIS_BEGIN = 36043;

    public const int HSLAID_ANIMATION_CHANGE_EMPHASIS_END = 36052;

    public const int HSLAID_ANIMATION_CHANGE_FINISH_BEGIN = 36053;

    public const int HSLAID_ANIMATION_CHANGE_FINISH_END = 36062;

    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_BEGIN = 36063;

    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_END = 36072;

    public const int HSLAID_ANIMATION_CHANGE_APPEAR_ETC = 36084;

    public const int HSLAID_ANIMATION_CHANGE_EMPHASIS_ETC = 36085;

    public const int HSLAID_ANIMATION_CHANGE_FINISH_ETC = 36086;

    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_ETC = 36087;

    /// <summary>
    /// These two are 64 above the user-defined line ids at 36024 and 36025, not 192, so the shared
    /// offset of the change groups does not apply to them.
    /// </summary>
    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_USERDEFINED_LINE = 36088;

    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH_USERDEFINED_FREELINE = 36089;

    /// <summary>
    /// The four effect kinds at 36256 to 36259 and their change forms at 36261 to 36264 differ by
    /// 5, with 36260 unnamed between them.
    /// </summary>
    public const int HSLAID_ANIMATION_APPEAR = 36256;

    public const int HSLAID_ANIMATION_EMPHASIS = 36257;

    public const int HSLAID_ANIMATION_FINISH = 36258;

    public const int HSLAID_ANIMATION_MOVEPATH = 36259;

    public const int HSLAID_ANIMATION_CHANGE_APPEAR = 36261;

    public const int HSLAID_ANIMATION_CHANGE_EMPHASIS = 36262;

    public const int HSLAID_ANIMATION_CHANGE_FINISH = 36263;

    public const int HSLAID_ANIMATION_CHANGE_MOVEPATH = 36264;

    /// <summary>
    /// Option slots sit back to back with inclusive ends: 36272 to 36282 (11 values), then text
    /// 36283 to 36287 and opacity 36288 to 36292 (5 each).
    /// </summary>
    public const int HSLAID_ANIMATION_OPTION_SET_BEGIN = 36272;

    public const int HSLAID_ANIMATION_OPTION_SET_END = 36282;

    public const int HSLAID_TEXT_ANIMATION_OPTION_SET_BEGIN = 36283;

    public const int HSLAID_TEXT_ANIMATION_OPTION_SET_END = 36287;

    public const int HSLAID_OPACITY_ANIMATION_OPTION_SET_BEGIN = 36288;

    public const int HSLAID_OPACITY_ANIMATION_OPTION_SET_END = 36292;

    /// <summary>
    /// The ids with the JS infix run from 36352 (0x8E00) to 36378; 36370 is the only value skipped.
    /// </summary>
    public const int HSLAID_JS_TBOX_TAKE_OFF_DOCUMENT_CATALOG = 36352;

    public const int HSLAID_JS_TBOX_DBCLICK_TAKE_OFF_DOCUMENT_CATALOG = 36353;

    public const int HSLAID_JS_PRINT_TAKE_OFF_DOCUMENT = 36354;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_DAKANEGI = 36355;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_STAIRS = 36356;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_BRIGHT = 36357;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT = 36358;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_DOWN = 36359;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT_DOWN = 36360;

    public const int HSLAID_JS_TAKE_OFF_DOCUMENT_ANIMATION_DISAPPEAR_FLY_BRIGHT_RIGHT_UP = 36361;

    public const int HSLAID_JS_OUTLINETEXT_IMPORT = 36362;

    public const int HSLAID_JS_IMGTOOL_PALETTE = 36363;

    public const int HSLAID_JS_IMGTOOL_EXCHANGE_IMAGE = 36364;

    public const int HSLAID_JS_VIEWERPAGE = 36365;

    public const int HSLAID_JS_ONLINE_UPDATE = 36366;

    public const int HSLAID_JS_OPEN_PPT = 36367;

    public const int HSLAID_JS_SAVE_PPT = 36368;

    public const int HSLAID_JS_SAVE_IMAGE = 36369;

    public const int HSLAID_JS_SAVE_IMAGE_OPTION = 36371;

    public const int HSLAID_JS_INSERT_GRCTXT = 36372;

    public const int HSLAID_JS_INSERT_CHART = 36373;

    public const int HSLAID_JS_INSERT_SCHEDULE = 36374;

    public const int HSLAID_JS_INSERT_PICTURE = 36375;

    public const int HSLAID_JS_TOOLMENULIST = 36376;

    public const int HSLAID_JS_HELP_PDF = 36377;

    public const int HSLAID_JS_ADD_DESIGN_FILE = 36378;

    /// <summary>
    /// Automatic insert ids take 36608 (0x8F00) to 36614; 36613 has no name.
    /// </summary>
    public const int HSLAID_AUTO_ADD_TABLE = 36608;

    public const int HSLAID_AUTO_INSERT_SHAPE = 36609;

    public const int HSLAID_AUTO_INSERT_IMAGE = 36610;

    public const int HSLAID_AUTO_INSERT_VIDEO = 36611;

    public const int HSLAID_AUTO_INSERT_AUDIO = 36612;

    public const int HSLAID_AUTO_INSERT_TEXT_OBJECT = 36614;

    /// <summary>
    /// Start of the shape engine range at 36864 (0x9000). It ends at 40959, one below
    /// HNCAID_COMMON_START, and every shape change, shadow, glow, soft edge, reflection, border,
    /// image effect and style id below lies inside it.
    /// </summary>
    public const int HSLAID_SHAPE_ENGINE_BEGIN = 36864;

    /// <summary>
    /// CATALOGS sits at 37377 (0x9201), one below CATALOG_BEGIN. The eight catalogs take 37378 to
    /// 37385, and CATALOG_END is 37386, one past the last, so the test for them reads id &gt;=
    /// 37378 &amp;&amp; id &lt; 37386.
    /// </summary>
    public const int HSLAID_SHAPE_CHANGE_CATALOGS = 37377;

    public const int HSLAID_SHAPE_CHANGE_CATALOG_BEGIN = 37378;

    public const int HSLAID_CHANGE_RECT_CATALOG = 37378;

    public const int HSLAID_CHANGE_DEFAULT_CATALOG = 37379;

    public const int HSLAID_CHANGE_ARROW_CATALOG = 37380;

    public const int HSLAID_CHANGE_MATH_CATALOG = 37381;

    public const int HSLAID_CHANGE_FLOWCHART_CATALOG = 37382;

    public const int HSLAID_CHANGE_STAR_CATALOG = 37383;

    public const int HSLAID_CHANGE_CALLOUT_CATALOG = 37384;

    public const int HSLAID_CHANGE_BUTTON_CATALOG = 37385;

    /// <summary>
    /// Exclusive end, unlike HNCAID_CUST_ACTION_END: 37386 is not a catalog id.
    /// </summary>
    public const int HSLAID_SHAPE_CHANGE_CATALOG_END = 37386;

    /// <summary>
    /// The shape ids are split into eight back-to-back groups. Each group END equals the next
    /// group's BEGIN and first member, so group tests read id &gt;= BEGIN &amp;&amp; id &lt; END.
    /// With &lt;=, the next group's first shape would match two groups.
    /// </summary>
    public const int HSLAID_CHANGE_SHAPE_BEGIN = 37633;

    /// <summary>
    /// Rect group: 37633 to 37641, nine shapes.
    /// </summary>
    public const int HSLAID_CHANGE_RECT_BEGIN = 37633;

    public const int HSLAID_CHANGE_RECT = 37633;

    public const int HSLAID_CHANGE_ROUND_RECT = 37634;

    public const int HSLAID_CHANGE_SNIP1_RECT = 37635;

    public const int HSLAID_CHANGE_SNIP2_SAME_RECT = 37636;

    public const int HSLAID_CHANGE_SNIP2_DIAG_RECT = 37637;

    public const int HSLAID_CHANGE_SNIP_ROUND_RECT = 37638;

    public const int HSLAID_CHANGE_ROUND1_RECT = 37639;

    public const int HSLAID_CHANGE_ROUND2_SAME_RECT = 37640;

    public const int HSLAID_CHANGE_ROUND2_DIAG_RECT = 37641;

    /// <summary>
    /// Shares 37642 with HSLAID_CHANGE_DEFAULT_BEGIN and HSLAID_CHANGE_ELLIPSE, so 37642 is the
    /// ellipse and not a rect shape.
    /// </summary>
    public const int HSLAID_CHANGE_RECT_END = 37642;

    /// <summary>
    /// Default group: 37642 to 37682, that is 37683 - 37642 = 41 shapes.
    /// </summary>
    public const int HSLAID_CHANGE_DEFAULT_BEGIN = 37642;

    public const int HSLAID_CHANGE_ELLIPSE = 37642;

    public const int HSLAID_CHANGE_TRIANGLE = 37643;

    public const int HSLAID_CHANGE_RT_TRIANGLE = 37644;

    public const int HSLAID_CHANGE_PARALLELOGRAM = 37645;

    public const int HSLAID_CHANGE_TRAPEZOID = 37646;

    public const int HSLAID_CHANGE_DIAMOND = 37647;

    public const int HSLAID_CHANGE_PENTAGON = 37648;

    public const int HSLAID_CHANGE_HEXAGON = 37649;

    public const int HSLAID_CHANGE_HEPTAGON = 37650;

    public const int HSLAID_CHANGE_OCTAGON = 37651;

    public const int HSLAID_CHANGE_DECAGON = 37652;

    public const int HSLAID_CHANGE_DODECAGON = 37653;

    public const int HSLAID_CHANGE_PIE = 37654;

    public const int HSLAID_CHANGE_CHORD = 37655;

    public const int HSLAID_CHANGE_TEARDROP = 37656;

    public const int HSLAID_CHANGE_FRAME = 37657;

    public const int HSLAID_CHANGE_HALF_FRAME = 37658;

    public const int HSLAID_CHANGE_CORNER = 37659;

    public const int HSLAID_CHANGE_DIAG_STRIPE = 37660;

    public const int HSLAID_CHANGE_PLUS = 37661;

    public const int HSLAID_CHANGE_PLAQUE = 37662;

    public const int HSLAID_CHANGE_CAN = 37663;

    public const int HSLAID_CHANGE_CUBE = 37664;

    public const int HSLAID_CHANGE_BEVEL = 37665;

    public const int HSLAID_CHANGE_DONUT = 37666;

    public const int HSLAID_CHANGE_NO_SMOKING = 37667;

    public const int HSLAID_CHANGE_BLOCK_ARC = 37668;

    public const int HSLAID_CHANGE_FOLDED_CORNER = 37669;

    public const int HSLAID_CHANGE_SMILEY_FACE = 37670;

    public const int HSLAID_CHANGE_HEART = 37671;

    public const int HSLAID_CHANGE_LIGHTNING_BOLT = 37672;

    public const int HSLAID_CHANGE_SUN = 37673;

    public const int HSLAID_CHANGE_MOON = 37674;

    public const int HSLAID_CHANGE_CLOUD = 37675;

    public const int HSLAID_CHANGE_ARC = 37676;

    public const int HSLAID_CHANGE_BRACKET_PAIR = 37677;

    public const int HSLAID_CHANGE_BRACE_PAIR = 37678;

    public const int HSLAID_CHANGE_LEFT_BRACKET = 37679;

    public const int HSLAID_CHANGE_RIGHT_BRACKET = 37680;

    public const int HSLAID_CHANGE_LEFT_BRACE = 37681;

    public const int HSLAID_CHANGE_RIGHT_BRACE = 37682;

    /// <summary>
    /// Shares 37683 with HSLAID_CHANGE_ARROW_BEGIN and HSLAID_CHANGE_RIGHT_ARROW.
    /// </summary>
    public const int HSLAID_CHANGE_DEFAULT_END = 37683;

    /// <summary>
    /// Arrow group: 37683 to 37709, 27 shapes. Its END, 37710, is the first math shape.
    /// </summary>
    public const int HSLAID_CHANGE_ARROW_BEGIN = 37683;

    public const int HSLAID_CHANGE_RIGHT_ARROW = 37683;

    public const int HSLAID_CHANGE_LEFT_ARROW = 37684;

    public const int HSLAID_CHANGE_UP_ARROW = 37685;

    public const int HSLAID_CHANGE_DOWN_ARROW = 37686;

    public const int HSLAID_CHANGE_LEFT_RIGHT_ARROW = 37687;

    public const int HSLAID_CHANGE_UP_DOWN_ARROW = 37688;

    public const int HSLAID_CHANGE_QUAD_ARROW = 37689;

    public const int HSLAID_CHANGE_LEFT_RIGHT_UP_ARROW = 37690;

    public const int HSLAID_CHANGE_BENT_ARROW = 37691;

    public const int HSLAID_CHANGE_UTURN_ARROW = 37692;

    public const int HSLAID_CHANGE_LEFT_UP_ARROW = 37693;

    public const int HSLAID_CHANGE_BENT_UP_ARROW = 37694;

    public const int HSLAID_CHANGE_CURVED_RIGHT_ARROW = 37695;

    public const int HSLAID_CHANGE_CURVED_LEFT_ARROW = 37696;

    public const int HSLAID_CHANGE_CURVED_UP_ARROW = 37697;

    public const int HSLAID_CHANGE_CURVED_DOWN_ARROW = 37698;

    public const int HSLAID_CHANGE_STRIPED_RIGHT_ARROW = 37699;

    public const int HSLAID_CHANGE_NOTCHED_RIGHT_ARROW = 37700;

    public const int HSLAID_CHANGE_HOME_PLATE = 37701;

    public const int HSLAID_CHANGE_CHEVRON = 37702;

    public const int HSLAID_CHANGE_RIGHT_ARROW_CALLOUT = 37703;

    public const int HSLAID_CHANGE_DOWN_ARROW_CALLOUT = 37704;

    public const int HSLAID_CHANGE_LEFT_ARROW_CALLOUT = 37705;

    public const int HSLAID_CHANGE_UP_ARROW_CALLOUT = 37706;

    public const int HSLAID_CHANGE_LEFT_RIGHT_ARROW_CALLOUT = 37707;

    public const int HSLAID_CHANGE_QUAD_ARROW_CALLOUT = 37708;

    public const int HSLAID_CHANGE_CIRCUL_ARARROW = 37709;

    public const int HSLAID_CHANGE_ARROW_END = 37710;

    /// <summary>
    /// Math group: 37710 to 37715, six shapes.
    /// </summary>
    public const int HSLAID_CHANGE_MATH_BEGIN = 37710;

    public const int HSLAID_CHANGE_MATH_PLUS = 37710;

    public const int HSLAID_CHANGE_MATH_MINUS = 37711;

    public const int HSLAID_CHANGE_MATH_MULTIPLY = 37712;

    public const int HSLAID_CHANGE_MATH_DIVIDE = 37713;

    public const int HSLAID_CHANGE_MATH_EQUAL = 37714;

    public const int HSLAID_CHANGE_MATH_NOT_EQUAL = 37715;

    public const int HSLAID_CHANGE_MATH_END = 37716;

    /// <summary>
    /// Flowchart group: 37716 to 37743, 28 shapes.
    /// </summary>
    public const int HSLAID_CHANGE_FLOWCHART_BEGIN = 37716;

    public const int HSLAID_CHANGE_FLOW_CHART_PROCESS = 37716;

    public const int HSLAID_CHANGE_FLOW_CHART_ALTERNATE_PROCESS = 37717;

    public const int HSLAID_CHANGE_FLOW_CHART_DECISION = 37718;

    public const int HSLAID_CHANGE_FLOW_CHART_INPUT_OUTPUT = 37719;

    public const int HSLAID_CHANGE_FLOW_CHART_PREDEFINED_PROCESS = 37720;

    public const int HSLAID_CHANGE_FLOW_CHART_INTERNAL_STORAGE = 37721;

    public const int HSLAID_CHANGE_FLOW_CHART_DOCUMENT = 37722;

    public const int HSLAID_CHANGE_FLOW_CHART_MULTIDOCUMENT = 37723;

    public const int HSLAID_CHANGE_FLOW_CHART_TERMINATOR = 37724;

    public const int HSLAID_CHANGE_FLOW_CHART_PREPARATION = 37725;

    public const int HSLAID_CHANGE_FLOW_CHART_MANUAL_INPUT = 37726;

    public const int HSLAID_CHANGE_FLOW_CHART_MANUAL_OPERATION = 37727;

    public const int HSLAID_CHANGE_FLOW_CHART_CONNECTOR = 37728;

    public const int HSLAID_CHANGE_FLOW_CHART_OFFPAGE_CONNECTOR = 37729;

    public const int HSLAID_CHANGE_FLOW_CHART_PUNCHED_CARD = 37730;

    public const int HSLAID_CHANGE_FLOW_CHART_PUNCHED_TAPE = 37731;

    public const int HSLAID_CHANGE_FLOW_CHART_SUMMING_JUNCTION = 37732;

    public const int HSLAID_CHANGE_FLOW_CHART_OR = 37733;

    public const int HSLAID_CHANGE_FLOW_CHART_COLLATE = 37734;

    public const int HSLAID_CHANGE_FLOW_CHART_SORT = 37735;

    public const int HSLAID_CHANGE_FLOW_CHART_EXTRACT = 37736;

    public const int HSLAID_CHANGE_FLOW_CHART_MERGE = 37737;

    public const int HSLAID_CHANGE_FLOW_CHART_ONLINE_STORAGE = 37738;

    public const int HSLAID_CHANGE_FLOW_CHART_DELAY = 37739;

    public const int HSLAID_CHANGE_FLOW_CHART_MAGNETIC_TAPE = 37740;

    public const int HSLAID_CHANGE_FLOW_CHART_MAGNETIC_DISK = 37741;

    public const int HSLAID_CHANGE_FLOW_CHART_MAGNETIC_DRUM = 37742;

    public const int HSLAID_CHANGE_FLOW_CHART_DISPLAY = 37743;

    public const int HSLAID_CHANGE_FLOWCHART_END = 37744;

    /// <summary>
    /// Star group: 37744 to 37763, 20 shapes. The point counts in the names do not step evenly, so
    /// STAR10 at 37751 is only one above STAR8.
    /// </summary>
    public const int HSLAID_CHANGE_STAR_BEGIN = 37744;

    public const int HSLAID_CHANGE_IRREGULAR_SEAL1 = 37744;

    public const int HSLAID_CHANGE_IRREGULAR_SEAL2 = 37745;

    public const int HSLAID_CHANGE_STAR4 = 37746;

    public const int HSLAID_CHANGE_STAR5 = 37747;

    public const int HSLAID_CHANGE_STAR6 = 37748;

    public const int HSLAID_CHANGE_STAR7 = 37749;

    public const int HSLAID_CHANGE_STAR8 = 37750;

    public const int HSLAID_CHANGE_STAR10 = 37751;

    public const int HSLAID_CHANGE_STAR12 = 37752;

    public const int HSLAID_CHANGE_STAR16 = 37753;

    public const int HSLAID_CHANGE_STAR24 = 37754;

    public const int HSLAID_CHANGE_STAR32 = 37755;

    public const int HSLAID_CHANGE_RIBBON2 = 37756;

    public const int HSLAID_CHANGE_RIBBON = 37757;

    public const int HSLAID_CHANGE_ELLIPSE_RIBBON2 = 37758;

    public const int HSLAID_CHANGE_ELLIPSE_RIBBON = 37759;

    public const int HSLAID_CHANGE_VERTICAL_SCROLL = 37760;

    public const int HSLAID_CHANGE_HORIZONTAL_SCROLL = 37761;

    public const int HSLAID_CHANGE_WAVE = 37762;

    public const int HSLAID_CHANGE_DOUBLE_WAVE = 37763;

    public const int HSLAID_CHANGE_STAR_END = 37764;

    /// <summary>
    /// Callout group: 37764 to 37779, 16 shapes.
    /// </summary>
    public const int HSLAID_CHANGE_CALLOUT_BEGIN = 37764;

    public const int HSLAID_CHANGE_WEDGE_RECT_CALLOUT = 37764;

    public const int HSLAID_CHANGE_WEDGE_ROUND_RECT_CALLOUT = 37765;

    public const int HSLAID_CHANGE_WEDGE_ELLIPSE_CALLOUT = 37766;

    public const int HSLAID_CHANGE_CLOUD_CALLOUT = 37767;

    public const int HSLAID_CHANGE_BORDER_CALLOUT1 = 37768;

    public const int HSLAID_CHANGE_BORDER_CALLOUT2 = 37769;

    public const int HSLAID_CHANGE_BORDER_CALLOUT3 = 37770;

    public const int HSLAID_CHANGE_ACCENT_CALLOUT1 = 37771;

    public const int HSLAID_CHANGE_ACCENT_CALLOUT2 = 37772;

    public const int HSLAID_CHANGE_ACCENT_CALLOUT3 = 37773;

    public const int HSLAID_CHANGE_CALLOUT1 = 37774;

    public const int HSLAID_CHANGE_CALLOUT2 = 37775;

    public const int HSLAID_CHANGE_CALLOUT3 = 37776;

    public const int HSLAID_CHANGE_ACCENT_BORDER_CALLOUT1 = 37777;

    public const int HSLAID_CHANGE_ACCENT_BORDER_CALLOUT2 = 37778;

    public const int HSLAID_CHANGE_ACCENT_BORDER_CALLOUT3 = 37779;

    public const int HSLAID_CHANGE_CALLOUT_END = 37780;

    /// <summary>
    /// Button group: 37780 to 37791, 12 shapes. HSLAID_CHANGE_BUTTON_END at 37792 is one past the
    /// last.
    /// </summary>
    public const int HSLAID_CHANGE_BUTTON_BEGIN = 37780;

    public const int HSLAID_CHANGE_ACTION_BUTTON_BACK_PREVIOUS = 37780;

    public const int HSLAID_CHANGE_ACTION_BUTTON_FORWARD_NEXT = 37781;

    public const int HSLAID_CHANGE_ACTION_BUTTON_BEGINNING = 37782;

    /// <summary>
    /// HSLAID_CHANGE_ACTION_BUTTON_END is a member of the button group at 37783, not a range
    /// marker. The group's own end is HSLAID_CHANGE_BUTTON_END.
    /// </summary>
    public const int HSLAID_CHANGE_ACTION_BUTTON_END = 37783;

    public const int HSLAID_CHANGE_ACTION_BUTTON_HOME = 37784;

    public const int HSLAID_CHANGE_ACTION_BUTTON_INFORMATION = 37785;

    public const int HSLAID_CHANGE_ACTION_BUTTON_RETURN = 37786;

    public const int HSLAID_CHANGE_ACTION_BUTTON_MOVIE = 37787;

    public const int HSLAID_CHANGE_ACTION_BUTTON_DOCUMENT = 37788;

    public const int HSLAID_CHANGE_ACTION_BUTTON_SOUND = 37789;

    public const int HSLAID_CHANGE_ACTION_BUTTON_HELP = 37790;

    public const int HSLAID_CHANGE_ACTION_BUTTON_BLANK = 37791;

    public const int HSLAID_CHANGE_BUTTON_END = 37792;

    /// <summary>
    /// Outer end of the shape change ids at 37888 (0x9400); nothing is named from 37792 to 37887.
    /// </summary>
    public const int HSLAID_CHANGE_SHAPE_END = 37888;

    /// <summary>
    /// Shadow catalogs: CATALOGS at 38145, CATALOG_BEGIN at 38146, the three named catalogs at
    /// 38147 to 38149 and CATALOG_END at 38150. Here BEGIN is one below the first named catalog, so
    /// id &gt; 38146 &amp;&amp; id &lt; 38150 matches exactly those three.
    /// </summary>
    public const int HSLAID_SHADOW_CATALOGS = 38145;

    public const int HSLAID_SHADOW_CATALOG_BEGIN = 38146;

    public const int HSLAID_OUTER_SHADOW_CATALOG = 38147;

    public const int HSLAID_INNER_SHADOW_CATALOG = 38148;

    public const int HSLAID_PERSPECTIVE_CATALOG = 38149;

    public const int HSLAID_SHADOW_CATALOG_END = 38150;

    /// <summary>
    /// The shadow presets form three back-to-back groups of 9, 9 and 5, each END equal to the next
    /// BEGIN: outer 38161 to 38169, inner 38170 to 38178, perspective 38179 to 38183.
    /// </summary>
    public const int HSLAID_SHADOW_BEGIN = 38161;

    public const int HSLAID_OUTER_SHADOW_BEGIN = 38161;

    /// <summary>
    /// The outer shadows run from bottom right to top left, and the inner group runs from top left
    /// to bottom right. The same direction therefore has no fixed distance between groups: bottom
    /// right is 38161 outer and 38178 inner.
    /// </summary>
    public const int HSLAID_BOTTOM_RIGHT_OUTER_SHADOW = 38161;

    public const int HSLAID_BOTTOM_OUTER_SHADOW = 38162;

    public const int HSLAID_BOTTOM_LEFT_OUTER_SHADOW = 38163;

    public const int HSLAID_RIGHT_OUTER_SHADOW = 38164;

    public const int HSLAID_CENTER_OUTER_SHADOW = 38165;

    public const int HSLAID_LEFT_OUTER_SHADOW = 38166;

    public const int HSLAID_TOP_RIGHT_OUTER_SHADOW = 38167;

    public const int HSLAID_TOP_OUTER_SHADOW = 38168;

    public const int HSLAID_TOP_LEFT_OUTER_SHADOW = 38169;

    public const int HSLAID_OUTER_SHADOW_END = 38170;

    public const int HSLAID_INNER_SHADOW_BEGIN = 38170;

    public const int HSLAID_TOP_LEFT_INNER_SHADOW = 38170;

    public const int HSLAID_TOP_INNER_SHADOW = 38171;

    public const int HSLAID_TOP_RIGHT_INNER_SHADOW = 38172;

    public const int HSLAID_LEFT_INNER_SHADOW = 38173;

    public const int HSLAID_CENTER_INNER_SHADOW = 38174;

    public const int HSLAID_RIGHT_INNER_SHADOW = 38175;

    public const int HSLAID_BOTTOM_LEFT_INNER_SHADOW = 38176;

    public const int HSLAID_BOTTOM_INNER_SHADOW = 38177;

    public const int HSLAID_BOTTOM_RIGHT_INNER_SHADOW = 38178;

    public const int HSLAID_INNER_SHADOW_END = 38179;

    public const int HSLAID_PERSPECTIVE_BEGIN = 38179;

    public const int HSLAID_TOP_LEFT_PERSPECTIVE = 38179;

    public const int HSLAID_TOP_RIGHT_PERSPECTIVE = 38180;

    public const int HSLAID_BOTTOM_PERSPECTIVE = 38181;

    public const int HSLAID_BOTTOM_LEFT_PERSPECTIVE = 38182;

    public const int HSLAID_BOTTOM_RIGHT_PERSPECTIVE = 38183;

    public const int HSLAID_PERSPECTIVE_END = 38184;

    /// <summary>
    /// 38185 is one above HSLAID_PERSPECTIVE_END rather than equal to it. The 23 presets end at
    /// 38183, so 38184 lies below this marker without being a preset.
    /// </summary>
    public const int HSLAID_SHADOW_END = 38185;

    /// <summary>
    /// The glow catalog ids 38186 to 38189 follow a CATALOG, BEGIN, EFFECT_CATALOG, END pattern,
    /// which the soft edge and reflection groups repeat.
    /// </summary>
    public const int HSLAID_GLOW_CATALOG = 38186;

    public const int HSLAID_GLOW_CATALOG_BEGIN = 38187;

    public const int HSLAID_GLOW_EFFECT_CATALOG = 38188;

    public const int HSLAID_GLOW_CATALOG_END = 38189;

    /// <summary>
    /// 24 glow presets, 38190 to 38213, ordered by size and then by color: COLORc_POINTs = 38190 +
    /// 6 * k + (c - 1), where k is 0, 1, 2 or 3 for the sizes 5, 8, 11 and 18. For example,
    /// COLOR3_POINT11 is 38190 + 12 + 2 = 38204.
    /// </summary>
    public const int HSLAID_GLOW_BEGIN = 38190;

    public const int HSLAID_COLOR1_POINT5_GLOW = 38190;

    public const int HSLAID_COLOR2_POINT5_GLOW = 38191;

    public const int HSLAID_COLOR3_POINT5_GLOW = 38192;

    public const int HSLAID_COLOR4_POINT5_GLOW = 38193;

    public const int HSLAID_COLOR5_POINT5_GLOW = 38194;

    public const int HSLAID_COLOR6_POINT5_GLOW = 38195;

    public const int HSLAID_COLOR1_POINT8_GLOW = 38196;

    public const int HSLAID_COLOR2_POINT8_GLOW = 38197;

    public const int HSLAID_COLOR3_POINT8_GLOW = 38198;

    public const int HSLAID_COLOR4_POINT8_GLOW = 38199;

    public const int HSLAID_COLOR5_POINT8_GLOW = 38200;

    public const int HSLAID_COLOR6_POINT8_GLOW = 38201;

    public const int HSLAID_COLOR1_POINT11_GLOW = 38202;

    public const int HSLAID_COLOR2_POINT11_GLOW = 38203;

    public const int HSLAID_COLOR3_POINT11_GLOW = 38204;

    public const int HSLAID_COLOR4_POINT11_GLOW = 38205;

    public const int HSLAID_COLOR5_POINT11_GLOW = 38206;

    public const int HSLAID_COLOR6_POINT11_GLOW = 38207;

    public const int HSLAID_COLOR1_POINT18_GLOW = 38208;

    public const int HSLAID_COLOR2_POINT18_GLOW = 38209;

    public const int HSLAID_COLOR3_POINT18_GLOW = 38210;

    public const int HSLAID_COLOR4_POINT18_GLOW = 38211;

    public const int HSLAID_COLOR5_POINT18_GLOW = 38212;

    public const int HSLAID_COLOR6_POINT18_GLOW = 38213;

    /// <summary>
    /// Exclusive end, one past COLOR6_POINT18 at 38213.
    /// </summary>
    public const int HSLAID_GLOW_END = 38214;

    public const int HSLAID_SOFTEDGE_CATALOG = 38215;

    public const int HSLAID_SOFTEDGE_CATALOG_BEGIN = 38216;

    public const int HSLAID_SOFTEDGE_EFFECT_CATALOG = 38217;

    public const int HSLAID_SOFTEDGE_CATALOG_END = 38218;

    /// <summary>
    /// Six soft-edge presets from 38219 to 38224; HSLAID_SOFTEDGE_END at 38225 is one past the
    /// last.
    /// </summary>
    public const int HSLAID_SOFTEDGE_BEGIN = 38219;

    public const int HSLAID_POINT1_SOFTEDGE = 38219;

    public const int HSLAID_POINT2_SOFTEDGE = 38220;

    public const int HSLAID_POINT5_SOFTEDGE = 38221;

    public const int HSLAID_POINT10_SOFTEDGE = 38222;

    public const int HSLAID_POINT25_SOFTEDGE = 38223;

    public const int HSLAID_POINT50_SOFTEDGE = 38224;

    public const int HSLAID_SOFTEDGE_END = 38225;

    public const int HSLAID_REFLECTION_CATALOG = 38226;

    public const int HSLAID_REFLECTION_CATALOG_BEGIN = 38227;

    public const int HSLAID_REFLECTION_EFFECT_CATALOG = 38228;

    public const int HSLAID_REFLECTION_CATALOG_END = 38229;

    /// <summary>
    /// Nine reflection presets: TYPEn = 38229 + n, so TYPE9 is 38238, and the END marker at 38239
    /// is one past it.
    /// </summary>
    public const int HSLAID_REFLECTION_BEGIN = 38230;

    public const int HSLAID_TYPE1_REFLECTION = 38230;

    public const int HSLAID_TYPE2_REFLECTION = 38231;

    public const int HSLAID_TYPE3_REFLECTION = 38232;

    public const int HSLAID_TYPE4_REFLECTION = 38233;

    public const int HSLAID_TYPE5_REFLECTION = 38234;

    public const int HSLAID_TYPE6_REFLECTION = 38235;

    public const int HSLAID_TYPE7_REFLECTION = 38236;

    public const int HSLAID_TYPE8_REFLECTION = 38237;

    public const int HSLAID_TYPE9_REFLECTION = 38238;

    public const int HSLAID_REFLECTION_END = 38239;

    /// <summary>
    /// Image border id at 38657 (0x9701), one below its BEGIN. TYPEn = 38657 + n, so TYPE28 is
    /// 38685, and HSLAID_IMAGE_BORDER_END at 38686 is one past it.
    /// </summary>
    public const int HSLAID_IMAGE_BORDER = 38657;

    public const int HSLAID_IMAGE_BORDER_BEGIN = 38658;

    public const int HSLAID_IMAGE_BORDER_TYPE1 = 38658;

    public const int HSLAID_IMAGE_BORDER_TYPE2 = 38659;

    public const int HSLAID_IMAGE_BORDER_TYPE3 = 38660;

    public const int HSLAID_IMAGE_BORDER_TYPE4 = 38661;

    public const int HSLAID_IMAGE_BORDER_TYPE5 = 38662;

    public const int HSLAID_IMAGE_BORDER_TYPE6 = 38663;

    public const int HSLAID_IMAGE_BORDER_TYPE7 = 38664;

    public const int HSLAID_IMAGE_BORDER_TYPE8 = 38665;

    public const int HSLAID_IMAGE_BORDER_TYPE9 = 38666;

    public const int HSLAID_IMAGE_BORDER_TYPE10 = 38667;

    public const int HSLAID_IMAGE_BORDER_TYPE11 = 38668;

    public const int HSLAID_IMAGE_BORDER_TYPE12 = 38669;

    public const int HSLAID_IMAGE_BORDER_TYPE13 = 38670;

    public const int HSLAID_IMAGE_BORDER_TYPE14 = 38671;

    public const int HSLAID_IMAGE_BORDER_TYPE15 = 38672;

    public const int HSLAID_IMAGE_BORDER_TYPE16 = 38673;

    public const int HSLAID_IMAGE_BORDER_TYPE17 = 38674;

    public const int HSLAID_IMAGE_BORDER_TYPE18 = 38675;

    public const int HSLAID_IMAGE_BORDER_TYPE19 = 38676;

    public const int HSLAID_IMAGE_BORDER_TYPE20 = 38677;

    public const int HSLAID_IMAGE_BORDER_TYPE21 = 38678;

    public const int HSLAID_IMAGE_BORDER_TYPE22 = 38679;

    public const int HSLAID_IMAGE_BORDER_TYPE23 = 38680;

    public const int HSLAID_IMAGE_BORDER_TYPE24 = 38681;

    public const int HSLAID_IMAGE_BORDER_TYPE25 = 38682;

    public const int HSLAID_IMAGE_BORDER_TYPE26 = 38683;

    public const int HSLAID_IMAGE_BORDER_TYPE27 = 38684;

    public const int HSLAID_IMAGE_BORDER_TYPE28 = 38685;

    public const int HSLAID_IMAGE_BORDER_END = 38686;

    /// <summary>
    /// Image effect catalogs: two ids below BEGIN at 38736 and 38737, BEGIN itself at 38738, the
    /// three named catalogs at 38739 to 38741 and CATALOG_END at 38742.
    /// </summary>
    public const int HSLAID_IMAGE_EFFECTS_CATALOGS_2013 = 38736;

    public const int HSLAID_IMAGE_EFFECTS_CATALOGS = 38737;

    public const int HSLAID_IMAGE_EFFECTS_CATALOG_BEGIN = 38738;

    public const int HSLAID_COLOR_MODE_CATALOG = 38739;

    public const int HSLAID_DARK_CATALOG = 38740;

    public const int HSLAID_BRIGHT_CATALOG = 38741;

    public const int HSLAID_IMAGE_EFFECTS_CATALOG_END = 38742;

    /// <summary>
    /// 38752 sits between the image effect catalogs and the presets.
    /// </summary>
    public const int HSLAID_TBOX_IMAGE_CROP_CATALOG = 38752;

    /// <summary>
    /// The presets begin at 38753. Color mode runs from 38753 to just below 38757, with only FADE
    /// named at 38754; dark runs from 38758 to 38764 and bright from 38766 to 38772, each END one
    /// past its last TYPE. Unlike the shape groups, each END is one below the next BEGIN, so 38757
    /// and 38765 belong to no group.
    /// </summary>
    public const int HSLAID_IMAGE_EFFECTS_BEGIN = 38753;

    public const int HSLAID_COLOR_MODE_BEGIN = 38753;

    public const int HSLAID_FADE = 38754;

    public const int HSLAID_COLOR_MODE_END = 38757;

    public const int HSLAID_DARK_BEGIN = 38758;

    /// <summary>
    /// TYPEn_DARK = 38757 + n, so TYPE7_DARK is 38764.
    /// </summary>
    public const int HSLAID_TYPE1_DARK = 38758;

    public const int HSLAID_TYPE2_DARK = 38759;

    public const int HSLAID_TYPE3_DARK = 38760;

    public const int HSLAID_TYPE4_DARK = 38761;

    public const int HSLAID_TYPE5_DARK = 38762;

    public const int HSLAID_TYPE6_DARK = 38763;

    public const int HSLAID_TYPE7_DARK = 38764;

    public const int HSLAID_DARK_END = 38765;

    public const int HSLAID_BRIGHT_BEGIN = 38766;

    /// <summary>
    /// TYPEn_BRIGHT = 38765 + n, so TYPE7_BRIGHT is 38772.
    /// </summary>
    public const int HSLAID_TYPE1_BRIGHT = 38766;

    public const int HSLAID_TYPE2_BRIGHT = 38767;

    public const int HSLAID_TYPE3_BRIGHT = 38768;

    public const int HSLAID_TYPE4_BRIGHT = 38769;

    public const int HSLAID_TYPE5_BRIGHT = 38770;

    public const int HSLAID_TYPE6_BRIGHT = 38771;

    public const int HSLAID_TYPE7_BRIGHT = 38772;

    public const int HSLAID_BRIGHT_END = 38773;

    /// <summary>
    /// Outer end of the image effect ids at 38912 (0x9800).
    /// </summary>
    public const int HSLAID_IMAGE_EFFECTS_END = 38912;

    /// <summary>
    /// Style catalogs: CATALOGS at 38913, then STYLEn_CATALOG = 38913 + n for n from 1 to 6.
    /// CATALOG_BEGIN therefore equals STYLE1_CATALOG, and CATALOG_END at 38920 is one past
    /// STYLE6_CATALOG.
    /// </summary>
    public const int HSLAID_STYLE_CATALOGS = 38913;

    public const int HSLAID_STYLE_CATALOG_BEGIN = 38914;

    public const int HSLAID_STYLE1_CATALOG = 38914;

    public const int HSLAID_STYLE2_CATALOG = 38915;

    public const int HSLAID_STYLE3_CATALOG = 38916;

    public const int HSLAID_STYLE4_CATALOG = 38917;

    public const int HSLAID_STYLE5_CATALOG = 38918;

    public const int HSLAID_STYLE6_CATALOG = 38919;

    public const int HSLAID_STYLE_CATALOG_END = 38920;

    /// <summary>
    /// Six style groups of seven ids each: DARK1, then ACCENT1 to ACCENT6. STYLEn_BEGIN = 38929 + 7
    /// * (n - 1), and each STYLEn_END equals the next group's BEGIN. For example, STYLE4_ACCENT2 is
    /// 38929 + 21 + 2 = 38952.
    /// </summary>
    public const int HSLAID_STYLE_BEGIN = 38929;

    public const int HSLAID_STYLE1_BEGIN = 38929;

    public const int HSLAID_STYLE1_DARK1 = 38929;

    public const int HSLAID_STYLE1_ACCENT1 = 38930;

    public const int HSLAID_STYLE1_ACCENT2 = 38931;

    public const int HSLAID_STYLE1_ACCENT3 = 38932;

    public const int HSLAID_STYLE1_ACCENT4 = 38933;

    public const int HSLAID_STYLE1_ACCENT5 = 38934;

    public const int HSLAID_STYLE1_ACCENT6 = 38935;

    /// <summary>
    /// Equal to HSLAID_STYLE2_BEGIN and HSLAID_STYLE2_DARK1, so 38936 is a STYLE2 member, not a
    /// STYLE1 one.
    /// </summary>
    public const int HSLAID_STYLE1_END = 38936;

    public const int HSLAID_STYLE2_BEGIN = 38936;

    public const int HSLAID_STYLE2_DARK1 = 38936;

    public const int HSLAID_STYLE2_ACCENT1 = 38937;

    public const int HSLAID_STYLE2_ACCENT2 = 38938;

    public const int HSLAID_STYLE2_ACCENT3 = 38939;

    public const int HSLAID_STYLE2_ACCENT4 = 38940;

    public const int HSLAID_STYLE2_ACCENT5 = 38941;

    public const int HSLAID_STYLE2_ACCENT6 = 38942;

    public const int HSLAID_STYLE2_END = 38943;

    public const int HSLAID_STYLE3_BEGIN = 38943;

    public const int HSLAID_STYLE3_DARK1 = 38943;

    public const int HSLAID_STYLE3_ACCENT1 = 38944;

    public const int HSLAID_STYLE3_ACCENT2 = 38945;

    public const int HSLAID_STYLE3_ACCENT3 = 38946;

    public const int HSLAID_STYLE3_ACCENT4 = 38947;

    public const int HSLAID_STYLE3_ACCENT5 = 38948;

    public const int HSLAID_STYLE3_ACCENT6 = 38949;

    public const int HSLAID_STYLE3_END = 38950;

    public const int HSLAID_STYLE4_BEGIN = 38950;

    public const int HSLAID_STYLE4_DARK1 = 38950;

    public const int HSLAID_STYLE4_ACCENT1 = 38951;

    public const int HSLAID_STYLE4_ACCENT2 = 38952;

    public const int HSLAID_STYLE4_ACCENT3 = 38953;

    public const int HSLAID_STYLE4_ACCENT4 = 38954;

    public const int HSLAID_STYLE4_ACCENT5 = 38955;

    public const int HSLAID_STYLE4_ACCENT6 = 38956;

    public const int HSLAID_STYLE4_END = 38957;

    public const int HSLAID_STYLE5_BEGIN = 38957;

    public const int HSLAID_STYLE5_DARK1 = 38957;

    public const int HSLAID_STYLE5_ACCENT1 = 38958;

    public const int HSLAID_STYLE5_ACCENT2 = 38959;

    public const int HSLAID_STYLE5_ACCENT3 = 38960;

    public const int HSLAID_STYLE5_ACCENT4 = 38961;

    public const int HSLAID_STYLE5_ACCENT5 = 38962;

    public const int HSLAID_STYLE5_ACCENT6 = 38963;

    public const int HSLAID_STYLE5_END = 38964;

    public const int HSLAID_STYLE6_BEGIN = 38964;

    public const int HSLAID_STYLE6_DARK1 = 38964;

    public const int HSLAID_STYLE6_ACCENT1 = 38965;

    public const int HSLAID_STYLE6_ACCENT2 = 38966;

    public const int HSLAID_STYLE6_ACCENT3 = 38967;

    public const int HSLAID_STYLE6_ACCENT4 = 38968;

    public const int HSLAID_STYLE6_ACCENT5 = 38969;

    public const int HSLAID_STYLE6_ACCENT6 = 38970;

    /// <summary>
    /// One past STYLE6_ACCENT6. No style group follows, and the outer end is 39168.
    /// </summary>
    public const int HSLAID_STYLE6_END = 38971;

    /// <summary>
    /// Outer end at 39168 (0x9900); the shape engine range still extends beyond it to 40959.
    /// </summary>
    public const int HSLAID_STYLE_END = 39168;

    /// <summary>
    /// Inclusive end at 0x9FFF. 40960, one higher, is HNCAID_COMMON_START.
    /// </summary>
    public const int HSLAID_SHAPE_ENGINE_END = 40959;

    /// <summary>
    /// Keyboard ids from 49152 (0xC000) to 49157, one above HNCAID_COMMONAPP_END. They lie outside
    /// both common ranges and the touch range, yet still inside HNCAID_BASE to HNCAID_BASE_END.
    /// </summary>
    public const int HSLAID_CTRL_LEFT = 49152;

    public const int HSLAID_CTRL_RIGHT = 49153;

    public const int HSLAID_CTRL_UP = 49154;

    public const int HSLAID_CTRL_DOWN = 49155;

    public const int HSLAID_TAB = 49156;

    public const int HSLAID_SHIFT_TAB = 49157;

    /// <summary>
    /// Toolbox tab range from 23072 (0x5A20) to 23295 (0x5AFF), 224 values inside the low frame
    /// span. The first tab, FILE, is 23073, one above this marker.
    /// </summary>
    public const int BEGIN_TOOLBOXTAB_ID = 23072;

    public const int END_TOOLBOXTAB_ID = 23295;

    /// <summary>
    /// Tab ids step by one from 23073 to 23081, jump to 23088 and run to 23093, then jump to 23105.
    /// </summary>
    public const int HSLAID_TBOXTAB_FILE = 23073;

    public const int HSLAID_TBOXTAB_EDIT = 23074;

    public const int HSLAID_TBOXTAB_VIEW = 23075;

    public const int HSLAID_TBOXTAB_INSERT = 23076;

    public const int HSLAID_TBOXTAB_FORM = 23077;

    public const int HSLAID_TBOXTAB_ANIMATION = 23078;

    public const int HSLAID_TBOXTAB_NEW_ANIMATION = 23079;

    public const int HSLAID_TBOXTAB_TRANSITION = 23080;

    public const int HSLAID_TBOXTAB_SLIDESHOW = 23081;

    public const int HSLAID_TBOXTAB_TOOL = 23088;

    public const int HSLAID_TBOXTAB_HELP = 23089;

    public const int HSLAID_TBOXTAB_MASTERPAGE = 23090;

    public const int HSLAID_TBOXTAB_HANDOUTMASTER = 23091;

    public const int HSLAID_TBOXTAB_NOTEMASTER = 23092;

    public const int HSLAID_TBOXTAB_PREVIEW = 23093;

    public const int HSLAID_TBOXTAB_TABLE = 23105;

    public const int HSLAID_TBOXTAB_SHAPEOBJECT = 23106;

    public const int HSLAID_TBOXTAB_PICTURE = 23107;

    public const int HSLAID_TBOXTAB_WORDSHOP = 23108;

    public const int HSLAID_TBOXTAB_MEDIA = 23109;

    /// <summary>
    /// HSLAID_TBOXTAB_AUDIO and HSLAID_TBOXTAB_CHART are both 23110, so the two names compare equal
    /// and cannot both be case labels in one switch. The double-underscore chart names take 23111
    /// and 23112.
    /// </summary>
    public const int HSLAID_TBOXTAB_AUDIO = 23110;

    public const int HSLAID_TBOXTAB_CHART = 23110;

    public const int HSLAID_TBOXTAB__CHART = 23111;

    public const int HSLAID_TBOXTAB__CHART_DESIGN = 23112;

    /// <summary>
    /// Further tab sets take 23121 to 23129, 23136 to 23143 and 23152 to 23160, each stepping by
    /// one.
    /// </summary>
    public const int HSLAID_TBOXTAB_MSO2010_FILE_USA = 23121;

    public const int HSLAID_TBOXTAB_MSO2010_HOME_USA = 23122;

    public const int HSLAID_TBOXTAB_MSO2010_INSERT_USA = 23123;

    public const int HSLAID_TBOXTAB_MSO2010_DESIGN_USA = 23124;

    public const int HSLAID_TBOXTAB_MSO2010_TRANSITION_USA = 23125;

    public const int HSLAID_TBOXTAB_MSO2010_ANIMATIONS_USA = 23126;

    public const int HSLAID_TBOXTAB_MSO2010_SLIDESHOW_USA = 23127;

    public const int HSLAID_TBOXTAB_MSO2010_REVIEW_USA = 23128;

    public const int HSLAID_TBOXTAB_MSO2010_VIEW_USA = 23129;

    public const int HSLAID_TBOXTAB_FILE_USA = 23136;

    public const int HSLAID_TBOXTAB_EDIT_USA = 23137;

    public const int HSLAID_TBOXTAB_VIEW_USA = 23138;

    public const int HSLAID_TBOXTAB_INSERT_USA = 23139;

    public const int HSLAID_TBOXTAB_FORM_USA = 23140;

    public const int HSLAID_TBOXTAB_ANIMATION_USA = 23141;

    public const int HSLAID_TBOXTAB_SLIDESHOW_USA = 23142;

    public const int HSLAID_TBOXTAB_TOOL_USA = 23143;

    public const int HSLAID_TBOXTAB_MSO2010_FILE = 23152;

    public const int HSLAID_TBOXTAB_MSO2010_HOME = 23153;

    public const int HSLAID_TBOXTAB_MSO2010_INSERT = 23154;

    public const int HSLAID_TBOXTAB_MSO2010_DESIGN = 23155;

    public const int HSLAID_TBOXTAB_MSO2010_TRANSITIONS = 23156;

    public const int HSLAID_TBOXTAB_MSO2010_ANIMATIONS = 23157;

    public const int HSLAID_TBOXTAB_MSO2010_SLIDESHOW = 23158;

    public const int HSLAID_TBOXTAB_MSO2010_REVIEW = 23159;

    public const int HSLAID_TBOXTAB_MSO2010_VIEW = 23160;

    /// <summary>
    /// Touch-frame tabs fill 23161 to 23179 without a gap, right after the preceding set and below
    /// END_TOOLBOXTAB_ID.
    /// </summary>
    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_FORMAT = 23161;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_CHART = 23162;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_PICTURE = 23163;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_SHAPE = 23164;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_TABLE = 23165;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_WORDSHOP = 23166;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_TRANSITION = 23167;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_INSERT = 23168;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_FILE = 23169;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_THEME = 23170;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_THEME_GROUP_UI = 23171;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_OUTLINE_CELL = 23172;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_INSERT_SLIDE = 23173;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_TABLE_DASH_STYLE_UI = 23174;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_TABLE_PEN_THICKNESS_UI = 23175;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_TABLE_STYLE_GROUP_UI_2013 = 23176;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_SHAPE_STYLE_GROUP_UI = 23177;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_CHANGE_LAYOUT_GROUP_UI = 23178;

    public const int HSLAID_TBOXTAB_TOUCH_FRAME_EDIT_MEDIA = 23179;

    /// <summary>
    /// Repeats HNCAID_ADDON_START and HNCAID_ADDONDLL_START at 56064, so one add-on range goes
    /// under three prefixes.
    /// </summary>
    public const int HSLAID_ADDON_START = 56064;

    /// <summary>
    /// Repeats the add-on end, 56319. All three add-on end markers are inclusive, as
    /// HNCAID_ADDON_END is.
    /// </summary>
    public const int HSLAID_ADDON_END = 56319;
}
