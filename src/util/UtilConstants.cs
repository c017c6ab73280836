/*
 * Holds the game's shared settings as static fields: server and store endpoints, version and
 * config identifiers, gameplay thresholds, and format strings for goal text. It also pairs local
 * cache folders under Application.persistentDataPath with remote folders built from
 * STATIC_HOST_URL. Static field initializers run in declaration order when the type is first used,
 * so any field built from another, such as SERVER_URL, CONFIG_VERSION or the composed URLs and
 * paths, must stay below the field it reads. Otherwise it would read null at initialization time.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace util
{
	/// <summary>
	/// Every member is static, so callers reach the values through the class name and never need an
	/// instance.
	/// </summary>
	public class UtilConstants
	{
		/// <summary>
		/// Unlike most fields here, this one is not readonly, so any code can reassign it at
		/// runtime.
		/// </summary>
		public static String APP_URL_GOOGLE_PLAY = "https://play.google.com/store/apps/details?id=com.velvevia.dogworld&hl=en";
		public static String FB_INVITE_PREVIEW_IMAGE_URL = "http://game-c.example/petnew/app_icon_300px.png";

		/// <summary>
		/// Ends with a question mark, so callers append query parameters directly without adding a
		/// separator.
		/// </summary>
		public static readonly string AD_ROTATOR_SERVER_URL = "http://ads.game-b.example/appservice/api.php?";

		public static readonly string HOST_URL = "http://game-a.example/petnew/";
		public static readonly string API_URL = "http://game-a.example/petnew/api.php?";
		public static readonly string API_STAGE_URL = "http://game-a.example/petnew/api.php?";
		public static readonly string STATIC_HOST_URL = "http://static.game-a.example/petnew/";
		public static readonly string RESOURCES_PATH = "http://static.game-a.example/petnew/resources/res_320_480/";
		public static readonly string APP_VERSION = "96";
			
		/// <summary>
		/// Copies API_STAGE_URL once during static initialization; switching which endpoint the app
		/// talks to means changing this assignment.
		/// </summary>
		public static readonly string SERVER_URL = API_STAGE_URL;
		public static readonly string EXCEPTION_HANDLING_URL = "http://game-d.example/exception_handler/exception.php";

		public static readonly int PIXEL_TO_UNIT = 100;
		public static readonly float COLLECT_BUTTON_SHOW_PERCENTAGE = 0.05f;
		public static readonly int RENAME_CHARACTERS_MAX_COUNT = 20;
		public static readonly string FB_APP_ID = "YOUR_FACEBOOK_APP_ID";
        public static readonly string UNITY_PROJECT_ID = "YOUR_UNITY_PROJECT_ID";

		/// <summary>
		/// These four platform identifiers are distinct integers from 1 to 4, so a stored or sent
		/// platform value can be compared against any of them.
		/// </summary>
		public static readonly int GOOGLE_VERSION = 1;
		public static readonly int AMAZON_VERSION = 2;
		public static readonly int WINDOWS_VERSION = 3;
		public static readonly int IOS_VERSION = 4;

		public static readonly int MAX_GOOD_SPIN_COUNT = 5;

		public static readonly int BOOST_MAX_PERCENT = 5;

		public static readonly float DRAG_FISHES_RADIUS = 2;

		public static readonly int HIDE_MAIN_VIEW_PANEL_TIME = 60;

		public static readonly string AMAZON_CONFIG_VERSION = "5";
		public static readonly string GOOGLE_CONFIG_VERSION = "2";

		/// <summary>
		/// Copies GOOGLE_CONFIG_VERSION, so the config version in use is chosen by editing this
		/// line rather than at runtime.
		/// </summary>
		public static readonly string CONFIG_VERSION = UtilConstants.GOOGLE_CONFIG_VERSION;

		public static readonly int SCROLL_TO_MEGA_PACK_LEVEL = 10;

		public static readonly string BONE_PACK_ID = "55";
		public static readonly string COIN_PACK_ID = "56";
		public static readonly string FOOD_PACK_ID = "57";

		public static readonly string MEGA_BONE_PACK_ID = "68";
		public static readonly string MEGA_COIN_PACK_ID = "69";
		public static readonly string MEGA_FOOD_PACK_ID = "70";

		public static readonly string FACEBOOK_PAGE_URL = "https://www.facebook.com/examplegame/";
		public static readonly string TWITTER_PAGE_URL = "https://twitter.com/ExampleGame";
		public static readonly string INSTAGRAM_PAGE_URL = "https://www.instagram.com/examplegame/";

		/// <summary>
		/// This array is empty, so it has Length 0 and any index into it throws
		/// IndexOutOfRangeException; SEX below maps index 0 to "Male" and 1 to "Female".
		/// </summary>
		public static String[] PARROT_NAMES = new String[]{ };
		public static string[] SEX = new string[]{ "Male", "Female" };

		public static readonly float NEST_X = -0.1F;
		public static readonly float NEST_Y = -2.2F;
		public static readonly float MINI_TABLET_DIAGONAL = 6f;
		public static readonly float TABLET_DIAGONAL = 8.9F;
		public static readonly float MOBILE_DIAGONAL = 4.2F;
		public static readonly float SCALE_FOR_BIG_DISPLAYS = 0.82F;

		/// <summary>
		/// Local paths append a segment starting with "/" and have no trailing slash, so callers
		/// must add a separator before a file name, unlike the URLs further down.
		/// </summary>
		public static readonly string LANGUAGES_PATH = Application.persistentDataPath + "/images/language_flags";
		public static readonly string SHOP_ITEM_PATH = Application.persistentDataPath + "/shop_items";
		public static readonly string SHOP_BIRD_PATH = Application.persistentDataPath + "/shop_birds";
		public static readonly string SHOP_BIRD_SMALL_PATH = Application.persistentDataPath + "/shop_birds/heads";
		public static readonly string SHOP_CHEST_PATH = Application.persistentDataPath + "/shop_chests";
		public static readonly string SHOP_BACKGROUND_PATH = Application.persistentDataPath + "/backgrounds";
		public static readonly string CAGES_BACKGROUND_PATH = Application.persistentDataPath + "/backgrounds/dialog";
		public static readonly string ELIXIR_PATH = Application.persistentDataPath + "/elixirs";
		public static readonly string NEWS_PATH = Application.persistentDataPath + "/news";
		public static readonly string DAILY_EVENT_PATH = Application.persistentDataPath + "/daily_events";
		public static readonly string QUEST_ICONS_PATH = Application.persistentDataPath + "/quests";
		public static readonly string AVATAR_ICONS_PATH = Application.persistentDataPath + "/avatars";
		public static readonly string CHARACTER_ICONS_PATH = Application.persistentDataPath + "/characters";
		public static readonly string CHARACTER_SMALL_ICONS_PATH = Application.persistentDataPath + "/characters/small";



		/// <summary>
		/// Remote folder URLs end with "/" so a file name can be appended directly; BIRDS_URL and
		/// SHOP_BIRDS_URL produce the same string.
		/// </summary>
		public static readonly string BIRDS_URL = STATIC_HOST_URL + "birds/";
		public static readonly string ELIXIR_RESOURCES_URL = STATIC_HOST_URL + "resources/elixir/";
		public static readonly string SHOP_ITEMS_URL = STATIC_HOST_URL + "items/";
		public static readonly string SHOP_BACKGROUNDS_URL  = STATIC_HOST_URL + "backgrounds/";
		/// <summary>
		/// Chains on SHOP_BACKGROUNDS_URL, giving STATIC_HOST_URL + "backgrounds/dialog/", which
		/// mirrors the local CAGES_BACKGROUND_PATH folder layout.
		/// </summary>
		public static readonly string CAGES_BACKGROUNDS_URL  = SHOP_BACKGROUNDS_URL + "dialog/";
		public static readonly string SHOP_BIRDS_URL = STATIC_HOST_URL + "birds/";
		public static readonly string SHOP_BIRDS_SMALL_URL = SHOP_BIRDS_URL + "heads/";
		public static readonly string SHOP_CHEST_URL = STATIC_HOST_URL + "chests/";
		public static readonly string QUEST_ICONS_URL = STATIC_HOST_URL + "quests/";
		public static readonly string GOAL_ICON_URL = STATIC_HOST_URL + "images/goal/";
		public static readonly string GOAL_DATA_URL = STATIC_HOST_URL + "goals/goals.txt";
		public static readonly string DAILY_EVENT_URL = STATIC_HOST_URL + "images/daily_events/";
		public static readonly string DECOR_GIF_URL = STATIC_HOST_URL + "images/decor_gifs/";
		public static readonly string AVATAR_ICON_URL = STATIC_HOST_URL + "images/avatars/";
		public static readonly string CHARACTER_ICON_URL = STATIC_HOST_URL + "images/characters/";
		public static readonly string CHARACTER_SMALL_ICON_URL = CHARACTER_ICON_URL + "small/";

		/// <summary>
		/// The verbatim literal keeps the backslashes as path separators instead of treating them
		/// as escape sequences.
		/// </summary>
		public static readonly string SCREENSHOT_PATH = @"C:\Data\Users\Public\Pictures";
		public static readonly string NEWS_URL = "http://game-e.example/apps/game/images/news_tutorial/";
		public static readonly string ASSET_BUNDLES_URL = STATIC_HOST_URL + "resources/asset_bundles/";

		public static readonly string WINDOWS_MARKET_URL = "http://www.windowsphone.com/en-us/store/app/birdland/7b3c5e1e-3f23-4a99-9f0c-3b21d165be1b";
		public static readonly string IOS_APP_STORE_URL = "https://itunes.apple.com/us/app/birdland-pet-game/id969934182?ls=1&mt=8";
		public static readonly string GOOGLE_PLAY_MARKET_URL = "market://details?id=com.velvevia.dogworld";
		public static readonly string AMAZON_APP_STORE_URL = "amzn://apps/android?p=com.velvevia.dogworld";

		/// <summary>
		/// Three distinct values (1, 0, -1) describe the rating prompt state, so a stored integer
		/// can be matched against exactly one of them.
		/// </summary>
		public static readonly int APP_RATED = 1;
		public static readonly int APP_CAN_RATE = 0;
		public static readonly int NEVER_SHOW_RATE = (-1);


		// Paths
		public static readonly String WALL_PATH = "/wall";
		/// <summary>
		/// Like WALL_PATH, this is a bare relative fragment with no base folder; callers must
		/// prefix it themselves.
		/// </summary>
		public static readonly String GROUND_PATH = "/ground";
		public static readonly String CEILING_PATH = "/ceiling";
		public static readonly String GOAL_DATA_PATH = Application.persistentDataPath + "/goals";
		/// <summary>
		/// Resolves to persistentDataPath + "/goals/goals.txt", the local counterpart of
		/// GOAL_DATA_URL.
		/// </summary>
		public static readonly String GOAL_DATA_FILE_PATH = GOAL_DATA_PATH + "/goals.txt";
		public static readonly String GOAL_ICON_PATH = GOAL_DATA_PATH + "/goal_icons";
		public static readonly String ACHIEVEMENT_DATA_PATH = Application.persistentDataPath + "/achievements";
		/// <summary>
		/// Built from GOAL_DATA_PATH rather than ACHIEVEMENT_DATA_PATH, so it resolves to
		/// persistentDataPath + "/goals/achievements.txt".
		/// </summary>
		public static readonly String ACHIEVEMENT_DATA_FILE_PATH = GOAL_DATA_PATH + "/achievements.txt";

		public static readonly int DEFAULT_DIFFERENT_BIRD_BY_CAGE_COUNT = 7;
		public static readonly string VALENTINE_THEME_ID = "28";
		public static readonly string GIFT_BOX_ID = "419";

		public static readonly int TOAST_TEXT_MIN_LIMIT = 21;
		public static readonly float TOAST_TIME = 2.5F;
		public static readonly float TOAST_TIME_LONG = 1.5F;
		public static readonly float ELIXIR_TOAST_TIME = 0.7f;
		public static readonly float TOAST_TIME_SLOW = 3.4f;

		public static readonly int PASSED_TIME_SECONDS_REALOAD = 90;
		public static readonly int EGG_BUTTONS_LEVEL = 3;
		public static readonly int FRIENDS_BUTTON_LEVEL = 2;
		public static readonly int CAGES_BUTTON_LEVEL = 3;
		public static readonly int CHAT_BUTTON_LEVEL = 4;
		public static readonly int FEATURED_BUTTON_LEVEL = 4;
		public static readonly int FRIENDS_LIMIT = 50;
		public static readonly int CLUB_EXP_MAX_LEVEL = 50;
		public static readonly int CLUB_EXP_ADMIN = 10;

		public static readonly int ANIMATED_COIN_COUNT = 20;
		public static readonly int ANIMATED_DIAMOND_COUNT = 20;

		public static readonly int LATER_BUTTON_HIDE_COUNT = 2;

		/// <summary>
		/// The position of each entry is the goal type index, so inserting or removing an entry
		/// shifts every later index. Entries are composite format strings: for example,
		/// string.Format(GOALS_DESCRIPTION[8], 5) yields "Become Level 5". Placeholder counts vary
		/// from none (entry 25) to three (entries 0, 1, 9), and supplying fewer arguments than
		/// placeholders throws FormatException. The array is not readonly and its elements are
		/// writable.
		/// </summary>
		public static String[] GOALS_DESCRIPTION = new String[] {
			"Have {0} of {1} Fish in tank {2}",						// 0
			"Have {0} of {1} Item in tank {2}",						// 1
			"Get {0} of {1} Fish",									// 2
			"Get {0} of {1} Item",									// 3
			"Have {0} Tank(s)",										// 4
			"Breed {0} Fish of {1} species",						// 5
			"Get {0} of {1} Theme",									// 6
			"Buy {0} Theme",										// 7
			"Become Level {0}",										// 8
			"Have {0} Fish of {1} species in tank {2}",				// 9
			"Have {0} of any Fish in tank {1}",						// 10
			"Have {0} of any Item in tank {1}",						// 11
			"Visit and help {0} friends",							// 12
			"Love {0} fish",										// 13
			"Fill in {0} feeders",									// 14
			"Clean {0} tanks",										// 15
			"Pass mini game {0} time(s)",							// 16
			"Spend {0} coins",										// 17
			"Adopt {0} fish",										// 18
			"Expand tank {0}",										// 19
			"Empty {0} chests",										// 20
			"Breed {0} fish",										// 21
			"Expand your {0} tank to level {1}",					// 22
			"Have any theme in tank {0}",							// 23
			"Have {0} friends",										// 24
			"Join Club",											// 25
			"Spin the wheel {0} times",								// 26
			"Put {0} Gifts",										// 27
			"description 29",										// 28 dummy
			"decription 30",										// 29 dummy
			"Sell {0} fish"											// 30
		};

		/// <summary>
		/// Rarity keys stored as string identifiers; code compares or looks up by these values, not
		/// by the field names.
		/// </summary>
		public static readonly String CARD_COMMON = "card_common";
        public static readonly String CARD_UNCOMMON = "card_uncommon";
        public static readonly String CARD_RARE = "card_rare";
        public static readonly String CARD_EPIC = "card_epic";
        public static readonly String CARD_LEGENDARY = "card_legendary";

        /// <summary>
        /// Sprite or image keys are the string values, not the field names, so DIAMOND_IMAGE looks
        /// up "feather" and FOOD_IMAGE looks up "hungerIcon".
        /// </summary>
        public static readonly String EXP_IMAGE = "exp";
        public static readonly String COIN_IMAGE = "coin";
        public static readonly String DIAMOND_IMAGE = "feather";
        public static readonly String FOOD_IMAGE = "hungerIcon";
        public static readonly String BONE_IMAGE = "bone";
	}
}
