/*
 * Wraps Unity's PlayerPrefs as a lazily created singleton that persists per-device settings and
 * progress: sound and music switches, user ids, tutorial and dialog flags, content version
 * numbers, ad and reward counters, and cached currency values. Each getter reads one string key,
 * most of them declared below, and supplies its own default for a missing key. Each setter writes
 * that key, and most leave the disk write to Unity, while a few call SavePreferenceData to flush
 * at once. ToggleMusic and ToggleSound also push the new state into the SoundManager singleton,
 * and IsPasstedSurvey and saveUserData read the current user data from DataManager.
 */
using data;
using DG.Tweening;
using UnityEngine;

namespace manager
{
	/// <summary>
	/// 사운드, 음악설정, userID 를 저장하는 preference manager
	/// </summary>
	public class PreferenceManager
	{
		/// <summary>
		/// Single shared instance. It is null until getInstance first runs, and null again after
		/// ClearInstance.
		/// </summary>
		private static PreferenceManager instance;

		/// <summary>
		/// Every constant below is a PlayerPrefs key. Changing a string's value does not move data
		/// already on a device: the old key keeps its value, and getters for the new key return
		/// their default.
		/// </summary>
		public static readonly string prefData = "data";
		public static readonly string ID = "userId";
		public static readonly string SHOW_TOO_MANY_BIRD_TYPES_BREED_DIALOG = "show.too.many.bird.types.breed.dialog";
		public static readonly string PREFERENCE_SHOP_ITEMS_VERSION = "preference.shop.items.version";
		public static readonly string PREFERENCE_GOAL_VERSION = "preference.goal.version";
		public static readonly string PREFERENCE_ACHIEVEMENT_VERSION = "preference.achievement.version";
		public static readonly string PREFERENCE_JAST_CONNECTED = "preference.just.connected";
		public static readonly string PREFERENCE_USER_ID = "preference.user.id";
		public static readonly string PREFERENCE_OLD_TUTORIAL_PASSED = "preference.tutorial.passed";
		public static readonly string PREFERENCE_BIRDLAND_USER_ID = "preference.fishadventureseasons.user.id";
		public static readonly string PREFERENCE_HAS_NAME = "preference.has.name";
		public static readonly string PREFERENCE_SHOW_GOOGLE_PLUS_RESTORE_DIALOG = "preference.show.google.plus.restore.dialog";
		public static readonly string PREFERENCE_SHOW_GOOGLE_PLUS_CONNECT_DIALOG = "preference.show.google.plus.connect.dialog";
		public static readonly string PREFERENCE_UNLOCKED_GOODS_SYNCHED = "preference.unlocked.connected";
		public static readonly string PREFERENCE_MUSIC = "preference.music";
		public static readonly string PREFERENCE_SOUND = "preference.sound";
		
		public static readonly string PREFERENCE_LAST_PLAY_TIME = "preference.last.play.time";
		public static readonly string PREFERENCE_PLAY_START_TIME = "preference.play.start.time";
		public static readonly string PREFERENCE_INTERSTATIAL_AD_COUNT = "preference.interstatial.ad.count";
		public static readonly string PREFERENCE_INTERSTATIAL_AD_SERVED = "preference.interstatial.ad.served";
		public static readonly string PREFERENCE_COINS = "preference.coins";
		public static readonly string PREFERENCE_FEATHER = "preference.feather";
		public static readonly string PREFERENCE_EXPERIENCE = "preference.experience";
		public static readonly string PREFERENCE_FOOD = "preference.food";
		public static readonly string PREFERENCE_FIRST_BREED_SPIN = "preference.first.spin";
		public static readonly string PREFERENCE_NOTIFICATION_ENABLED = "preference.notification.enabled";
		public static readonly string PREFERENCE_LAST_NEWS_DATE = "preference.last.news.date";
		public static readonly string PREFERENCE_VISITED_FRIEND = "preference.visited.friend";
		public static readonly string PREFERENCE_REMOVED_FRIENDS = "preference.removed.friend";
		public static readonly string PREFERENCE_LAST_REMOVED_TIME = "preference.removed.time";
		public static readonly string PREFERENCE_VIDEO_JSON = "preference.video.json";

		public static readonly string PREFERENCE_QUALITY = "preference.quality";
		public static readonly string PREFERENCE_QUALITY_BY_USER = "preference.quality.by.user";
		public static readonly string PREFERENCE_QUALITY_COUNT = "preference.quality.count";
		public static readonly string PREFERENCE_LATER_BUTTON_HIDE_COUNT = "preference.later.count";
		
		public static readonly string PREFERENCE_APPPAUSED_TIME = "preference.appPaused.time";
		
		public static readonly string PREFERENCE_CROSS_BREED_COUNT = "preference.cross.breed.count";
		public static readonly string PREFERENCE_CROSS_BREED_GOT_SHEPHARD = "preference.cross.breed.got.shephard";
		
		public static readonly string PREFERENCE_DIALOG_QUEUE = "preference.dialogQueue";
		public static readonly string PREFERENCE_IS_TUTORIAL_PASSED = "preference.is.tutorial.passed";
		public static readonly string PREFERENCE_TUTORIAL_STEP_INDEX = "preference.tutorial.step.index";
		public static readonly string PREFERENCE_TUTORIAL_REWARD_COUNT = "preference.tutorial.reward.count";
		public static readonly string TUTORIAL_VERSION = "tutorial_version";
		public static readonly string PREFERENCE_IS_GESTURE_TUTORIAL_PASSED = "preference.is.gesture.tutorial.passed";
		public static readonly string PREFERENCE_GESTURE_TUTORIAL_STEP = "preference.gesture.tutorial.step";
		
		public static readonly string PREFERENCE_MUSTE_SHOW_PROLOGE_DIALOG = "preference.prologueDialog";
		
		public static readonly string PREFERENCE_SHOW_QUEST_BUTTON = "preference.show.quest.button";
		public static readonly string PREFERENCE_SHOW_CLOSEUP_NEW_ICON = "preference.show.closeup.new.icon";

		public static readonly string CAROUSEL_REWARD_DOG_ID = "carousel.reward.dog.id";
		public static readonly string CAROUSEL_REWARD_COUNT = "carousel.reward.count";
		
		public static readonly string SURVEY = "preference.survey";

		public static readonly string LOCALIZATION_LANGUAGE = "localization.language";
		public static readonly string CHEST_DIRECTORY_DELETED = "chest.Directory.deleted";
		public static readonly string RATE_DIALOG_SHOWED_COUNT = "rate.dialog.showed.count";
		
		public static readonly string LAST_SEND_MAIL_DATE = "last.send.mail.date";
		public static readonly string PREFERENCE_WHEEL_INDEX = "preference.wheel.index";

		/// <summary>
		/// Last sound state set by ToggleSound, 1 for on and 0 for off. The empty constructor does
		/// not load it, so it stays 0 until a toggle runs; GetSound reads the stored value instead.
		/// </summary>
		public int isPlaySound;

		/// <summary>
		/// Last music state set by ToggleMusic, 1 for on and 0 for off. Like isPlaySound, it is not
		/// loaded from PlayerPrefs when the instance is created.
		/// </summary>
		public int isPlayMusic;

		public PreferenceManager()
		{
		}

		public static PreferenceManager getInstance()
		{
			// Creates the instance on the first call and returns that same one afterward. Since
			// all settings live in PlayerPrefs, a new instance made after ClearInstance reads the
			// same stored values and only loses the two in-memory flags.
			return instance ?? (instance = new PreferenceManager());
		}
		
		public static void ClearInstance()
		{
			// Dropping the instance deletes no stored key; only DeleteAll does that.
			instance = null;
		}

		/// <summary>
		///음악 on/off
		/// </summary>
		public void ToggleMusic(AudioSource music, AudioSource dialogMusic)
		{
			// Without a music source nothing changes, not even the stored setting.
			if (music == null)
			{
				return;
			}

			//현재 재생상태 업데이트.
			isPlayMusic = music.isPlaying ? 1 : 0;

			// A missing key reads as 0, so on a fresh install the first toggle turns music on. A
			// stored 0 gives 1, a stored 1 gives 0, and any other value also gives 1.
			if (GetMusic() != 1)
			{
				isPlayMusic = 1;
			}
			else
			{
				isPlayMusic = 0;
			}

			// SoundManager's muteMuisc receives the same 1/0 value that is stored, so 1 here means
			// music plays.
			SoundManager.getInstance().muteMuisc = isPlayMusic;

			PlayerPrefs.SetInt(PREFERENCE_MUSIC, isPlayMusic);

			// Re-reads the value just written, so the mute state of the music source and of any
			// current dialog music matches what is stored.
			if (GetMusic() == 1) //음악 재생중.
			{
				music.mute = false;
				// Dialog music is muted or unmuted only when SoundManager currently holds one.
				if (SoundManager.getInstance().currentDialogMusic != null)
				{
					SoundManager.getInstance().currentDialogMusic.mute = false;
				}
			}
			else //음악 중지
			{
				music.mute = true;
				if (SoundManager.getInstance().currentDialogMusic != null)
				{
					SoundManager.getInstance().currentDialogMusic.mute = true;
				}
			}
		}

		/// <summary>
		/// 사운드 on/off
		/// </summary>
		public void ToggleSound()
		{
			// Same flip as ToggleMusic: a missing or 0 value becomes 1, and a stored 1 becomes 0.
			if (GetSound() != 1)
			{
				//꺼져있으면 켬.
				isPlaySound = 1;
			}
			else
			{
				//켜져있으면 끔
				isPlaySound = 0;
			}

			// SoundManager's muteSound field gets the same 1/0 value that is written to
			// PlayerPrefs.
			SoundManager.getInstance().muteSound = isPlaySound;

			PlayerPrefs.SetInt(PREFERENCE_SOUND, isPlaySound);

			// Chooses mute or unmute from the freshly stored value, so the audio state follows the
			// saved setting.
			if (GetSound() != 1)
			{
				SoundManager.getInstance().MuteSounds();
			}
			else
			{
				SoundManager.getInstance().UnMuteSounds();
			}
		}

		public void SetAppPausedTime(string time)
		{
			// The time is kept as whatever string the caller passes. GetAppPausedTime returns an
			// empty string if none was ever set.
			PlayerPrefs.SetString(PREFERENCE_APPPAUSED_TIME, time);
		}

		public string GetAppPausedTime()
		{
			return PlayerPrefs.GetString(PREFERENCE_APPPAUSED_TIME);
		}

		public void SetQualityByUser()
		{
			// Only ever writes 1. Within this class, only DeleteAll resets it, after which
			// GetQualityByUser returns 0 again.
			PlayerPrefs.SetInt(PREFERENCE_QUALITY_BY_USER, 1);
		}

		public int GetQualityByUser()
		{
			return PlayerPrefs.GetInt(PREFERENCE_QUALITY_BY_USER, 0);
		}

		public void SetQualityCnt(int count)
		{
			PlayerPrefs.SetInt(PREFERENCE_QUALITY_COUNT, count);
		}

		public int GetQualityCnt()
		{
			// A missing key reads as 0.
			return PlayerPrefs.GetInt(PREFERENCE_QUALITY_COUNT);
		}

		public void SetLaterCnt(int count)
		{
			PlayerPrefs.SetInt(PREFERENCE_LATER_BUTTON_HIDE_COUNT, count);
		}

		public int GetLaterCnt()
		{
			return PlayerPrefs.GetInt(PREFERENCE_LATER_BUTTON_HIDE_COUNT);
		}

		public void SetQuality(string quality)
		{
			PlayerPrefs.SetString(PREFERENCE_QUALITY, quality);
		}

		public string GetQuality()
		{
			// Returns an empty string when no quality was ever stored.
			return PlayerPrefs.GetString(PREFERENCE_QUALITY);
		}

		public int GetMusic()
		{
			// Returns 0 when never set, which ToggleMusic treats as off.
			return PlayerPrefs.GetInt(PREFERENCE_MUSIC);
		}

		public void SetMusic(int val)
		{
			PlayerPrefs.SetInt(PREFERENCE_MUSIC, val);
		}

		public int GetSound()
		{
			return PlayerPrefs.GetInt(PREFERENCE_SOUND);
		}

		public void SetVisitedFriend(string id, string val)
		{
			// The id is appended with no separator, so id "42" uses the key
			// "preference.visited.friend42", and each friend gets a separate key.
			PlayerPrefs.SetString(PREFERENCE_VISITED_FRIEND + id, val);
		}

		public string GetVisitedFriend(string id)
		{
			// Empty when no value was stored for that friend.
			return PlayerPrefs.GetString(PREFERENCE_VISITED_FRIEND + id, string.Empty);
		}

		public void SetSound(int val)
		{
			PlayerPrefs.SetInt(PREFERENCE_SOUND, val);
		}

		/// <summary>
		/// This user id uses the key "userId", which is separate from the PREFERENCE_USER_ID key
		/// used by SetSocialinUserId.
		/// </summary>
		public static void SetUserId(string userId)
		{
			PlayerPrefs.SetString(ID, userId);
		}

		public static string GetUserID()
		{
			return PlayerPrefs.GetString(ID);
		}

		public static bool CheckUserId()
		{
			// True only when a non-empty id is stored; a missing key yields the empty default and
			// so false.
			return PlayerPrefs.GetString(ID, string.Empty) != string.Empty;
		}

		public int IsShowTooManyTypeBirdBreedDialog()
		{
			// Defaults to 1 when never set, so this reads 1 until a caller stores another value.
			return PlayerPrefs.GetInt(SHOW_TOO_MANY_BIRD_TYPES_BREED_DIALOG, 1);
		}

		public void SetShowTooManyTypeBirdBreedDialog(int val)
		{
			PlayerPrefs.SetInt(SHOW_TOO_MANY_BIRD_TYPES_BREED_DIALOG, val);
		}

		public void SetScore(int value)
		{
			// The score is stored under the generic key held in prefData.
			PlayerPrefs.SetInt(prefData, value);
		}

		public int GetScore()
		{
			return PlayerPrefs.GetInt(prefData);
		}

		/// <summary>
		/// 기기의 로컬 데이터를 전부 삭제
		/// </summary>
		public void DeleteAll()
		{
			// Removes every PlayerPrefs key, not only those declared here, including the user id
			// and sound settings. Afterward each getter returns its default, for example -1 coins
			// and notifications enabled.
			PlayerPrefs.DeleteAll();
		}

		public bool isUnlockedGoodSynched()
		{
			return false;
		}

		public bool isRouletteGoodsSynched()
		{
			return false;
		}

		public int GetShopItemsVersion()
		{
			// Returns -1 when never set, which differs from any non-negative version number.
			return PlayerPrefs.GetInt(PREFERENCE_SHOP_ITEMS_VERSION, -1);
		}

		public void SetShopItemsVersion(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_SHOP_ITEMS_VERSION, value);
		}

		public void SetWheelIndex(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_WHEEL_INDEX, value);
		}

		public void SetSocialinUserId(string val)
		{
			PlayerPrefs.SetString(PREFERENCE_USER_ID, val);
		}

		public string GetSocialinUserId()
		{
			// Returns the string "-1" rather than an empty string when no id is stored.
			return PlayerPrefs.GetString(PREFERENCE_USER_ID, "-1");
		}

		public int GetGoalVersion()
		{
			return PlayerPrefs.GetInt(PREFERENCE_GOAL_VERSION, -1);
		}

		public void SetGoalVersion(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_GOAL_VERSION, value);
		}
		
		public int GetRemovedFriendsCount()
		{
			return PlayerPrefs.GetInt(PREFERENCE_REMOVED_FRIENDS, 0);
		}
		
		public void SetRemovedFriendsCount(int val)
		{
			PlayerPrefs.SetInt(PREFERENCE_REMOVED_FRIENDS, val);
		}

		public long GetLastRemovedTime()
		{
			// PlayerPrefs has no 64-bit integer setter, so longs are stored as decimal strings and
			// parsed back. The "0" default keeps a missing key parseable, but a stored non-numeric
			// string makes long.Parse throw FormatException.
			return long.Parse(PlayerPrefs.GetString(PREFERENCE_LAST_REMOVED_TIME, "0"));
		}

		public void SetLastRemovedTime(long val)
		{
			PlayerPrefs.SetString(PREFERENCE_LAST_REMOVED_TIME, val.ToString());
		}

		public int GetAchievementVersion()
		{
			return PlayerPrefs.GetInt(PREFERENCE_ACHIEVEMENT_VERSION, -1);
		}

		public void SetAchievementVersion(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_ACHIEVEMENT_VERSION, value);
		}

		public int getFreeBreedSpinCount()
		{
			// Defaults to 1 before any value is stored.
			return PlayerPrefs.GetInt(PREFERENCE_FIRST_BREED_SPIN, 1);
		}

		public void SetFreetBreedSpeenCount(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_FIRST_BREED_SPIN, value);
		}

		public bool IsJustConnected()
		{
			// The -1 default makes a never-set flag read as false; only a stored positive value
			// reads true.
			return PlayerPrefs.GetInt(PREFERENCE_JAST_CONNECTED, -1) > 0;
		}

		public void SetJustConnected(bool value)
		{
			var intValue = value ? 1 : 0;
			PlayerPrefs.SetInt(PREFERENCE_JAST_CONNECTED, intValue);
		}

		public bool IsOldTutorialPassed()
		{
			return PlayerPrefs.GetInt(PREFERENCE_OLD_TUTORIAL_PASSED, 0) > 0;
		}

		public void SetOldTutorialPassed(bool isPassed)
		{
			if (isPassed)
			{
				PlayerPrefs.SetInt(PREFERENCE_OLD_TUTORIAL_PASSED, 1);
			}
			else
			{
				PlayerPrefs.SetInt(PREFERENCE_OLD_TUTORIAL_PASSED, 0);
			}
		}

		public bool IsPasstedSurvey()
		{
			
			// The stored value is the last survey version passed, 0 if none. Example: a stored 2
			// against a config surveyVersion of 3 returns false, and after SetSurveyPassted(3) it
			// returns true. DataManager's userData and configData must be loaded before this call.
			if (PlayerPrefs.GetInt(SURVEY) >= DataManager.GetInstanse().userData.configData.surveyVersion)
			{
				return true;
			}

			return false;
		}

		public void SetSurveyPassted(int passted)
		{
			PlayerPrefs.SetInt(SURVEY, passted);
		}

		public bool IsNotificationsEnabled()
		{
			// Defaults to 1, so notifications count as enabled until turned off. Any stored value
			// other than 1 reads as disabled.
			if (PlayerPrefs.GetInt(PREFERENCE_NOTIFICATION_ENABLED, 1) == 1)
			{
				return true;
			}

			return false;
		}

		public void SetNotificationsEnabled(bool enabled)
		{
			if (enabled)
			{
				PlayerPrefs.SetInt(PREFERENCE_NOTIFICATION_ENABLED, 1);
			}
			else
			{
				PlayerPrefs.SetInt(PREFERENCE_NOTIFICATION_ENABLED, 0);
			}
		}

		public void SetUnlockedGoodSynched(bool value)
		{
			if (value)
			{
				PlayerPrefs.SetInt(PREFERENCE_UNLOCKED_GOODS_SYNCHED, 1);
			}
			else
			{
				PlayerPrefs.SetInt(PREFERENCE_UNLOCKED_GOODS_SYNCHED, 0);
			}
		}

		public string GetBirdlandUserId()
		{
			// With a null default, a missing id comes back as null rather than an empty string.
			return PlayerPrefs.GetString(PREFERENCE_BIRDLAND_USER_ID, null);
		}

		public void SetBirdlandUserId(string id)
		{
			PlayerPrefs.SetString(PREFERENCE_BIRDLAND_USER_ID, id);
		}

		public bool HasName()
		{
			return PlayerPrefs.GetInt(PREFERENCE_HAS_NAME, 0) > 0;
		}

		public void SetHasName(bool val)
		{
			if (val)
			{
				PlayerPrefs.SetInt(PREFERENCE_HAS_NAME, 1);
			}
			else
			{
				PlayerPrefs.SetInt(PREFERENCE_HAS_NAME, 0);
			}
            // Flushes to disk at once, so the flag survives even if the app ends before
            // PlayerPrefs is saved otherwise.
            SavePreferenceData();
        }

		public bool IsGooglePlusRestoreDialogViewed()
		{
			return PlayerPrefs.GetInt(PREFERENCE_SHOW_GOOGLE_PLUS_RESTORE_DIALOG, 0) > 0;
		}

		public void SetGooglePlusRestoreDialogViewed(bool value)
		{
			var intValue = value ? 1 : 0;
			PlayerPrefs.SetInt(PREFERENCE_SHOW_GOOGLE_PLUS_RESTORE_DIALOG, intValue);
		}

		public bool IsGooglePlusConnectDialogViewed()
		{
			return PlayerPrefs.GetInt(PREFERENCE_SHOW_GOOGLE_PLUS_CONNECT_DIALOG, 0) > 0;
		}

		public void SetGooglePlusConnectDialogViewed(bool value)
		{
			var intValue = value ? 1 : 0;
			PlayerPrefs.SetInt(PREFERENCE_SHOW_GOOGLE_PLUS_CONNECT_DIALOG, intValue);
		}

		public long GetLastPlayTime()
		{
			// Stored as a string for the same reason as GetLastRemovedTime. For example,
			// SetLastPlayTime(12345) writes "12345", and this returns 12345.
			return long.Parse(PlayerPrefs.GetString(PREFERENCE_LAST_PLAY_TIME, "0"));
		}

		public void SetLastPlayTime(long value)
		{
			PlayerPrefs.SetString(PREFERENCE_LAST_PLAY_TIME, value.ToString());
		}

		public long GetPlayStartTime()
		{
			return long.Parse(PlayerPrefs.GetString(PREFERENCE_PLAY_START_TIME, "0"));
		}

		public void SetPlayStartTime(long value)
		{
			PlayerPrefs.SetString(PREFERENCE_PLAY_START_TIME, value.ToString());
		}

		public int GetInterstatialAdCount(int adId)
		{
			// The key gets a dot and the ad id, so adId 3 reads
			// "preference.interstatial.ad.count.3". Each ad keeps its own count, which is 0 when
			// unset.
			return PlayerPrefs.GetInt(PREFERENCE_INTERSTATIAL_AD_COUNT + "." + adId, 0);
		}

		public void SetInterstatialAdCount(int adId, int count)
		{
			PlayerPrefs.SetInt(PREFERENCE_INTERSTATIAL_AD_COUNT + "." + adId, count);
		}

		public void SetInterstatialAdServed(int adId, bool value)
		{
			int intValue = value ? 1 : 0;
			// The served flag uses its own per-ad key with the same dot suffix, stored as 1 or 0.
			PlayerPrefs.SetInt(PREFERENCE_INTERSTATIAL_AD_SERVED + "." + adId, intValue);
		}

		public int getCoins()
		{
			// -1 marks no cached value. ClearUserData writes the same -1, so it can be told apart
			// from a real balance of 0.
			return PlayerPrefs.GetInt(PREFERENCE_COINS, -1);
		}

		public int getFeather()
		{
			return PlayerPrefs.GetInt(PREFERENCE_FEATHER, -1);
		}

		/// <summary>
		/// Experience is kept as a string, with a default of "-1".
		/// </summary>
		public string getExperience()
		{
			return PlayerPrefs.GetString(PREFERENCE_EXPERIENCE, "-1");
		}

		public int GetFood()
		{
			// int.Parse throws FormatException if the stored string is not an integer.
			return int.Parse(PlayerPrefs.GetString(PREFERENCE_FOOD, "-1"));
		}

		public void ClearUserData()
		{
			// Puts the cached currencies back to the -1 "no value" marker that the getters also
			// use as their default.
			PlayerPrefs.SetInt(PREFERENCE_COINS, -1);
			PlayerPrefs.SetInt(PREFERENCE_FEATHER, -1);
			PlayerPrefs.SetString(PREFERENCE_EXPERIENCE, "-1");
			// Food is stored here as a string, and GetFood parses it back, so GetFood returns -1
			// after this call.
			PlayerPrefs.SetString(PREFERENCE_FOOD, "-1");
		}

		public void saveUserData(bool saveExp, bool saveMoney, bool saveFeather, bool food, bool bone)
		{
			// Returns early when DataManager has no instance, leaving every stored value
			// untouched.
			if (DataManager.GetInstanse() == null)
			{
				return;
			}

			var userData = DataManager.GetInstanse().userData;
			// Each flag picks which field to copy from the current user data; a field whose flag
			// is false keeps its previously stored value.
			if (saveMoney)
				PlayerPrefs.SetInt(PREFERENCE_COINS, userData.coin);

			if (saveFeather)
				PlayerPrefs.SetInt(PREFERENCE_FEATHER, userData.feather);

			if (saveExp)
				PlayerPrefs.SetString(PREFERENCE_EXPERIENCE, userData.experience.ToString());

			if (food)
				PlayerPrefs.SetString(PREFERENCE_FOOD, userData.food.ToString());

			if (bone)
				PlayerPrefs.SetString(PREFERENCE_FOOD, userData.bone.ToString());

			// The user id is written on every call that gets past the DataManager check, whatever
			// the flags are.
			SetUserId(userData.id);
		}

		public void SetLastNewsReleasedDate(long value)
		{
			PlayerPrefs.SetString(PREFERENCE_LAST_NEWS_DATE, value.ToString());
		}

		public long GetPLastNewsReleaseedDate()
		{
			return long.Parse(PlayerPrefs.GetString(PREFERENCE_LAST_NEWS_DATE, "0"));
		}

		public void SetFirstVideoTimeAndCount(string json)
		{
			PlayerPrefs.SetString(PREFERENCE_VIDEO_JSON, json);
		}

		public string GetFirstVideoTimeAndCount()
		{
			return PlayerPrefs.GetString(PREFERENCE_VIDEO_JSON);
		}

		public void SetAdCountByName(string adName, int count)
		{
			// The ad name is used as the key itself, so it shares one key space with every other
			// preference; a name equal to a constant above would read or overwrite that setting.
			PlayerPrefs.SetInt(adName, count);
		}

		public int GetAdCountByName(string adName)
		{
			// Returns 0 for an ad name never stored.
			return PlayerPrefs.GetInt(adName);
		}

		public void SetCrossTypeBreedCount(int value)
		{
			PlayerPrefs.SetInt(PREFERENCE_CROSS_BREED_COUNT, value);
		}

		public int GetCrossTypeBreedCount()
		{
			return PlayerPrefs.GetInt(PREFERENCE_CROSS_BREED_COUNT, 0);
		}

		public bool CheckIfGotShephardFromCrossBreed()
		{
			// The -1 default makes a never-set flag read as false.
			return PlayerPrefs.GetInt(PREFERENCE_CROSS_BREED_GOT_SHEPHARD, -1) > 0;
		}

		public void SetGotShephardFromCrossBreed(bool value)
		{
			var intValue = value ? 1 : 0;
			PlayerPrefs.SetInt(PREFERENCE_CROSS_BREED_GOT_SHEPHARD, intValue);
		}

		public void SaveRewardsList(string rewardsList)
		{
			PlayerPrefs.SetString(PREFERENCE_DIALOG_QUEUE, rewardsList);
            // Flushes immediately after storing the reward list.
            SavePreferenceData();
        }

		public string GetRewardsList()
		{
			// An empty string means the list was never saved or was cleared by CleareRewards.
			return PlayerPrefs.GetString(PREFERENCE_DIALOG_QUEUE);
		}

		public void CleareRewards()
		{
			PlayerPrefs.SetString(PREFERENCE_DIALOG_QUEUE, string.Empty);
		}

		public bool MusteShowPrologeDialog()
		{
			// Reads as the opposite of the stored flag. A missing or 0 value means the prologue
			// must still show; SetPrologDialogPassed(true) stores 1, so this then returns false.
			return PlayerPrefs.GetInt(PREFERENCE_MUSTE_SHOW_PROLOGE_DIALOG, 0) == 0;
		}

		public void SetPrologDialogPassed(bool value)
		{
			PlayerPrefs.SetInt(PREFERENCE_MUSTE_SHOW_PROLOGE_DIALOG, value ? 1 : 0);
		}

		public bool IsTutorialPassed()
		{
			// Any non-zero stored value counts as passed.
			return PlayerPrefs.GetInt(PREFERENCE_IS_TUTORIAL_PASSED, 0) != 0;
		}

		public void SetTutorialPassed(bool value)
		{
			PlayerPrefs.SetInt(PREFERENCE_IS_TUTORIAL_PASSED, value ? 1 : 0);
            // Flushes at once so the passed state is written to disk straight away.
            SavePreferenceData();
        }

		public int GetTutorialStepIndex()
		{
			return PlayerPrefs.GetInt(PREFERENCE_TUTORIAL_STEP_INDEX);
		}

		public void SetTutorialStepIndex(int index)
		{
			PlayerPrefs.SetInt(PREFERENCE_TUTORIAL_STEP_INDEX, index);
		}

		public bool IsTutorialRewardReceived(string rewardName)
		{
			// The reward name is the key itself; a reward counts as received only when exactly 1
			// is stored under that name.
			return PlayerPrefs.GetInt(rewardName, 0) == 1;
		}

		public void SetTutorialRewardReceived(string rewardName)
		{
			PlayerPrefs.SetInt(rewardName, 1);
		}

		public void SetTutorialRequirement(string requirement)
		{
			// Requirement names share that same key space with reward names and all other
			// preferences.
			PlayerPrefs.SetInt(requirement, 1);
		}

		public bool IsTutorialRequirement(string requirement)
		{
			return PlayerPrefs.GetInt(requirement, 0) == 1;
		}

		public bool IsTutorialFirstBreed()
		{
			// This literal key is not among the constants above; a missing key reads 0 and so
			// false.
			return PlayerPrefs.GetInt("tutorial_first_breed") == 1;
		}

		public void SetTutorialFirstBreed(bool isBreed)
		{
			PlayerPrefs.SetInt("tutorial_first_breed", isBreed ? 1 : 0);
		}

		public bool IsTutorialFirstQuestFail()
		{
			return PlayerPrefs.GetInt("tutorial_first_quest_fail") == 1;
		}

		public void SetTutorialFirstQuestFail(bool isFail)
		{
			PlayerPrefs.SetInt("tutorial_first_quest_fail", isFail ? 1 : 0);
		}

		public void SetTutorialVersion(int version)
		{
			PlayerPrefs.SetInt(TUTORIAL_VERSION, version);
		}

		public int GetTutorialVersion()
		{
			// Returns -1 until a tutorial version has been stored.
			return PlayerPrefs.GetInt(TUTORIAL_VERSION, -1);
		}

		public void SetGestureTutorialPassed(bool value)
		{
			PlayerPrefs.SetInt(PREFERENCE_IS_GESTURE_TUTORIAL_PASSED, value ? 1 : 0);
		}

		public bool IsGestureTutorialPassed()
		{
			return true;
		}

		public void SetGestureTutorialStep(int step)
		{
			PlayerPrefs.SetInt(PREFERENCE_GESTURE_TUTORIAL_STEP, step);
		}

		public int GetGestureTutorialStep()
		{
			return PlayerPrefs.GetInt(PREFERENCE_GESTURE_TUTORIAL_STEP, 0);
		}

		public void SetShowQuestButton(bool showQuestButton)
		{
			PlayerPrefs.SetInt(PREFERENCE_SHOW_QUEST_BUTTON, showQuestButton ? 1 : 0);
		}

		public bool GetShowQuestButton()
		{
			// A missing key reads 0, so the quest button flag is false until set.
			return PlayerPrefs.GetInt(PREFERENCE_SHOW_QUEST_BUTTON) == 1;
		}

		public void SetShowCloseupIcon(bool showCloseupIcon)
		{
			PlayerPrefs.SetInt(PREFERENCE_SHOW_CLOSEUP_NEW_ICON, showCloseupIcon ? 1 : 0);
		}

		public bool GetShowCloseupIcon()
		{
			return PlayerPrefs.GetInt(PREFERENCE_SHOW_CLOSEUP_NEW_ICON) == 1;
		}

		public void SetCarouselRewardDogID(int dogID)
		{
			PlayerPrefs.SetInt(CAROUSEL_REWARD_DOG_ID, dogID);
		}

		public int GetCarouselRewardDogID()
		{
			// Returns -1 when nothing is stored, including after ClearCarouselRewardDogID.
			return PlayerPrefs.GetInt(CAROUSEL_REWARD_DOG_ID, -1);
		}

		public void ClearCarouselRewardDogID()
		{
			// Deletes the key instead of writing -1; the getter then falls back to its -1 default.
			PlayerPrefs.DeleteKey(CAROUSEL_REWARD_DOG_ID);
		}

		public void SetCarouselRewardCount(int count)
		{
			PlayerPrefs.SetInt(CAROUSEL_REWARD_COUNT, count);
		}

		public int GetCarouselRewardCount()
		{
			return PlayerPrefs.GetInt(CAROUSEL_REWARD_COUNT, -1);
		}

		public void ClearCarouselRewardCount()
		{
			PlayerPrefs.DeleteKey(CAROUSEL_REWARD_COUNT);
		}

		public void SavePreferenceData()
		{
			// Writes pending PlayerPrefs changes to persistent storage. It is called by
			// SetHasName, SaveRewardsList and SetTutorialPassed; other setters leave the write to
			// Unity's own save.
			PlayerPrefs.Save();
		}

		public void SetLocalizationLanguage(string lang)
		{
			PlayerPrefs.SetString(LOCALIZATION_LANGUAGE, lang);
		}

		public string GetLocalizationLanguage()
		{
			// Returns an empty string when no language has been chosen.
			return PlayerPrefs.GetString(LOCALIZATION_LANGUAGE, string.Empty);
		}

		public int IsChestDirectoryDetelted()
		{
			// Returns -1 before SetChestDirectoryDetelted runs and 1 afterward, as an int rather
			// than a bool.
			return PlayerPrefs.GetInt(CHEST_DIRECTORY_DELETED, -1);
		}

		public void SetChestDirectoryDetelted()
		{
			PlayerPrefs.SetInt(CHEST_DIRECTORY_DELETED, 1);
		}

		public int GetRateDialogShowedCount()
		{
			return PlayerPrefs.GetInt(RATE_DIALOG_SHOWED_COUNT, 0);
		}

		public void SetRateDialogShowedCount(int count)
		{
			PlayerPrefs.SetInt(RATE_DIALOG_SHOWED_COUNT, count);
		}

		public void SetLastMailSendDate(int lastMailSendDate)
		{
			// Stored as a plain int whose format is set by the caller; the getter returns 0 when
			// it was never set.
			PlayerPrefs.SetInt(LAST_SEND_MAIL_DATE, lastMailSendDate);
		}

		public int GetLastMailSendDate()
		{
			return PlayerPrefs.GetInt(LAST_SEND_MAIL_DATE, 0);
		}
	}
}
