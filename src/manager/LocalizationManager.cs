/*
 * Loads localized game texts from the server once per run and serves them by key to the rest of
 * the game. GetSupportedLanguageTexts asks HttpClientManager for the texts in the saved or system
 * language. The success callback moves onto the main thread, where InitTextsByLanguage copies each
 * response section into its own dictionary and hands the string constants to StringsConstants,
 * after which the caller's delegate runs. Each getter builds a key from a prefix constant plus an
 * id and returns string.Empty when that key is absent, as every getter does before loading.
 * ClearTexts lets a later load fill the tables again, and SetNewLanguage saves a language and
 * restarts the game.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using util;

namespace manager
{
	public class LocalizationManager : MonoBehaviour
	{
		public delegate void UserInfoByLanguageDelegate();

		/// <summary>
		/// Callback run after a text response has been handled. GetSupportedLanguageTexts replaces
		/// any earlier one.
		/// </summary>
		public UserInfoByLanguageDelegate userInfoByLanguage;
		/// <summary>
		/// Set by the first Awake and read by other code through this static.
		/// </summary>
		public static LocalizationManager instance;
		
		
		/// <summary>
		/// Key prefixes: getters append an id, so each prefix must match the server's keys
		/// character for character. Example: GOAL_TITLE with goal id 7 gives the key goal_title_7.
		/// </summary>
		public static readonly string DOG_DESCRIPTION_BY_SPECIE = "dog_description_byspecie_";
		public static readonly string DOG_TITTLE_BY_ID = "dog_title_";
		public static readonly string ITEM_NAME_BY_ID = "item_name_";
		public static readonly string THEME_NAME_BY_ID = "theme_name_";
		public static readonly string QUEST_STORY_DESCRIPTION = "quest_story_description_";
		public static readonly string QUEST_STORY_TITLE = "quest_story_title_";
		public static readonly string QUEST_STORY_CHAPTER_NAME = "quest_story_chapter_name_";
		public static readonly string QUEST_DAILY_TITLE = "quest_daily_title_";
		public static readonly string QUEST_DAILY_DESCRIPTION = "quest_daily_description_";
		public static readonly string TUTORIAL_SUBSTEP_TEXT = "tutorial_substep_text_";
		public static readonly string GENE_NAME = "gene_name_";
		public static readonly string GOAL_TITLE = "goal_title_";
		public static readonly string GOAL_DESCRIPTION = "goal_description_";
		public static readonly string PROLOG = "prolog_";
		public static readonly string PACK_TITLE = "pack_title_";
		public static readonly string PACK_DESCRIPTION = "pack_descripton_";
		public static readonly string SPECIE = "specie_";
		/// <summary>
		/// A full key rather than a prefix. The dogs entry under it holds nested male and female
		/// name lists.
		/// </summary>
		public static readonly string DOG_NAMES = "names";
		public static readonly string WHEEL="wheel_";
		public static readonly string SPECIAL_OFFER_TITLE="special_offer_title_";
		public static readonly string SPECIAL_OFFER_DESCRIPTION="special_offer_description_";
		public static readonly string DAILY_REWARDS_TITLE = "daily_rewards_title_";
		public static readonly string DAILY_REWARDS_DESCRIPTION = "daily_rewards_description_";

		/// <summary>
		/// Replaced by the response's language field on the first successful load.
		/// </summary>
		private string  currentLanguage = "English";
		/// <summary>
		/// Set at the start of InitTextsByLanguage, so later responses are ignored until ClearTexts
		/// resets it.
		/// </summary>
		private bool    LocalizationManagerInited;

		/// <summary>
		/// The dogs table keeps raw response values because its names entry is a nested collection.
		/// The other tables hold strings with escaped line breaks already converted.
		/// </summary>
		private Dictionary<string, object> dogs = new Dictionary<string, object>();
		private Dictionary<string, string> items = new Dictionary<string, string>();
		private Dictionary<string, string> themes = new Dictionary<string, string>();
		private Dictionary<string, string> goals = new Dictionary<string, string>();
		private Dictionary<string, string> storyQuest = new Dictionary<string, string>();
		private Dictionary<string, string> dailyQuest = new Dictionary<string, string>();
		private Dictionary<string, string> tutorial = new Dictionary<string, string>();
		private Dictionary<string, string> geneNames = new Dictionary<string, string>();
		private Dictionary<string, string> packs = new Dictionary<string, string>();
		private Dictionary<string, string> prologes = new Dictionary<string, string>();
		private Dictionary<string, string> wheels = new Dictionary<string, string>();
		private Dictionary<string, string> specialOffers = new Dictionary<string, string>();
		private Dictionary<string, string> dailyRewards = new Dictionary<string, string>();

		/// <summary>
		/// The first instance becomes the shared one. A later duplicate destroys only its own
		/// component, not its GameObject. DontDestroyOnLoad runs in both branches, so that
		/// GameObject also survives scene loads.
		/// </summary>
		void Awake ()
		{    if (instance == null) {
				instance = this;
			} else {
				Destroy (this);
			}     
			DontDestroyOnLoad (gameObject);
		}

		void Start ()
		{
			
		}
		
		void Update ()
		{
		
		}
		
		/// <summary>
		/// Init the localized texts from the server response
		/// </summary>
		private void InitTextsByLanguage (System.Collections.IDictionary response)
		{   
			try {
				// The flag is set before any parsing. An exception part way through therefore
				// leaves it true, with some tables filled and later ones empty, and further calls
				// do nothing until ClearTexts.
				if (!LocalizationManagerInited) {
					LocalizationManagerInited = true;
					// The server's language is saved as the preference, so GetUserCurrentLanguage
					// returns it on later requests.
					currentLanguage = Util.OptString (response, "language");
					PreferenceManager.getInstance ().SetLocalizationLanguage (currentLanguage);
					var text = string.Empty;
					// Every section except special_offers is required. A missing section, or one
					// that is not a string-keyed dictionary, raises an exception that the catch
					// below logs, and the remaining sections are skipped.
					var viewEntrys = (IDictionary<string, object>)response ["dogs"];
					
					// Dog values are stored as they arrive, without the line-break conversion used
					// for the other sections.
					foreach (var item in viewEntrys) {
						dogs.Add (item.Key, item.Value);			
					}

					var itemList = (IDictionary<string, object>)response ["items"];
					
					foreach (KeyValuePair<string, object> item in itemList) {
						text = item.Value.ToString ();

						// Turns each two-character sequence of a backslash followed by n, as sent
						// by the server, into a real line break. Text written as Hello, backslash,
						// n, World then shows as two lines.
						text = text.Replace ("\\n", "\n");
						// Add meets no duplicate here because a section's own keys are unique and
						// the tables start empty, both on first load and after ClearTexts.
						items.Add (item.Key, text);
						
					}

					var themelist = (IDictionary<string, object>)response ["themes"];
					
					foreach (var item in themelist) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						themes.Add (item.Key, text);
						
					}

					var goalList = (IDictionary<string, object>)response ["goals"];
					
					foreach (KeyValuePair<string, object> item in goalList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						goals.Add (item.Key, text);
						
					}


					var storyQuestList = (IDictionary<string, object>)response ["quest_story"];
					foreach (KeyValuePair<string, object> item in storyQuestList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						storyQuest.Add (item.Key, text);
						
					}

					var dailyQuestList = (IDictionary<string, object>)response ["quest_daily"];

					foreach (KeyValuePair<string, object> item in dailyQuestList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						dailyQuest.Add (item.Key, text);
						
					}

					var tutorialList = (IDictionary<string, object>)response ["tutorial"];
					
					foreach (var item in tutorialList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						tutorial.Add (item.Key, text);
						
					}

					var friendTraitList = (IDictionary<string, object>)response ["gene"];

					foreach (KeyValuePair<string, object> item in friendTraitList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						geneNames.Add (item.Key, text);
						
					}

					var packList = (IDictionary<string, object>)response ["packs"];

					foreach (KeyValuePair<string, object> item in packList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						packs.Add (item.Key, text);
						
					}

					var prologeList = (IDictionary<string, object>)response ["prologes"];
					
					foreach (KeyValuePair<string, object> item in prologeList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						prologes.Add (item.Key, text);
						
					}

					var wheelList=(IDictionary<string,object>)response["wheels"];
					foreach (KeyValuePair<string, object> item in wheelList) {
						text = item.Value.ToString ();
						
						text = text.Replace ("\\n", "\n");
						wheels.Add (item.Key, text);
						
					}

					// Applies the same conversion as the other sections. daily_rewards is required
					// like the rest.
					foreach (KeyValuePair<string, object> item in (IDictionary<string, object>)response["daily_rewards"]) {
						dailyRewards.Add(item.Key, item.Value.ToString().Replace("\\n", "\n"));
					}

					// special_offers is the only optional section. Without it, the special offer
					// getters return string.Empty.
					if(response.Contains("special_offers")){
						var specialOffersList=(IDictionary<string,object>)response["special_offers"];
						foreach (KeyValuePair<string, object> item in specialOffersList) {
							text = item.Value.ToString ();

							text = text.Replace ("\\n", "\n");
							specialOffers.Add (item.Key, text);
							
						}
					}
					
					var stringConstantsList = (IDictionary<string, object>)response["string_constants"];
					// String constants go into a new dictionary passed to StringsConstants.Init
					// rather than into a field here, so ClearTexts leaves them alone until the
					// next successful load passes a new set.
					var initedStringConstants = new Dictionary<string, string>();
					foreach (KeyValuePair<string, object> item in stringConstantsList) {
						text = item.Value.ToString ();

						text = text.Replace ("\\n", "\n");
						initedStringConstants.Add(item.Key, text);
					}
					StringsConstants.Init(initedStringConstants);


				}
			}catch(Exception exception) {
				// Failures are reported to the server log and the Unity console but not rethrown.
				// The success callback therefore still runs the caller's delegate afterwards.
				HttpClientManager.getInstance().SendLog(exception, string.Empty);
				Debug.LogException(exception);
			}
		}

		/// <summary>
		/// Each getter below concatenates a prefix with the id, checks ContainsKey and falls back
		/// to string.Empty. Callers get neither null nor an exception for an unknown id.
		/// </summary>
		public string GetSpecialOfferTitleById (string id)
		{
			if (specialOffers.ContainsKey(SPECIAL_OFFER_TITLE+id)) {
				return specialOffers[SPECIAL_OFFER_TITLE+id];
			}
			return string.Empty;
		}
		
		public string GetSpecialOfferDescriptionById (string id)
		{
			if (specialOffers.ContainsKey(SPECIAL_OFFER_DESCRIPTION+id)) {
				return specialOffers[SPECIAL_OFFER_DESCRIPTION+id];
			}
			return string.Empty;
		}

		/// <summary>
		/// An int id is formatted in decimal, so id 3 looks up daily_rewards_title_3.
		/// </summary>
		public string GetDailyRewardsTitleById (int id)
		{
			if (dailyRewards.ContainsKey(DAILY_REWARDS_TITLE+id)) {
				return dailyRewards[DAILY_REWARDS_TITLE+id];
			}
			return string.Empty;
		}

		public string GetDailyRewardsDescriptionById (int id)
		{
			if (dailyRewards.ContainsKey(DAILY_REWARDS_DESCRIPTION+id)) {
				return dailyRewards[DAILY_REWARDS_DESCRIPTION+id];
			}
			return string.Empty;
		}

		public string GetWheelNameById (int id)
		{
			if (wheels.ContainsKey(  WHEEL+id)) {
				return wheels[WHEEL+id];
			}
			return string.Empty;
		}

		/// <summary>
		/// Chapter and index are joined with an underscore: chapter 2, text 5 gives prolog_2_5.
		/// </summary>
		public string GetPrologByChapterIdAndTextIndex (int chapterId, int index)
		{
			var key = PROLOG + chapterId + "_" + index;
			if (prologes.ContainsKey (key)) {
				return prologes [key];
			}
			return string.Empty;
		}

		public string GetPackNameById (int packId)
		{
			if (packs.ContainsKey(  PACK_TITLE+packId)) {
				return packs[PACK_TITLE+packId];
			}
			return string.Empty;
		}
		
		public string GetPackDescriptionById (int packId)
		{
			if (packs.ContainsKey(  PACK_DESCRIPTION+packId)) {
				return packs[PACK_DESCRIPTION+packId];
			}
			return string.Empty;
		}

		/// <summary>
		/// A long id formats like an int, so goal 12 looks up goal_description_12.
		/// </summary>
		public string GetGoalDescriptionById (long goalId)
		{

			
			if (goals.ContainsKey(  GOAL_DESCRIPTION+goalId)) {
				return goals[GOAL_DESCRIPTION+goalId];
			}
			return string.Empty;
		}
		
		public string GetGoalTitleById (long goalId)
		{

			if (goals.ContainsKey(  GOAL_TITLE+goalId)) {
				return goals[GOAL_TITLE+goalId];
			}
			return string.Empty;
		}

		public string GetGeneNameById (int geneId)
		{	
			if (geneNames.ContainsKey(GENE_NAME+geneId)) {
				return geneNames[GENE_NAME+geneId];
			}
			return string.Empty;
		}
		
		public string GetTutorialSubStepText (int index)
		{	
			if (tutorial.ContainsKey(TUTORIAL_SUBSTEP_TEXT+index)) {
				return tutorial[TUTORIAL_SUBSTEP_TEXT+index];
			}
			return string.Empty;
		}

		public string GetDailyQuestDescriptionById (int questIndex)
		{	 
			if (dailyQuest.ContainsKey(QUEST_DAILY_DESCRIPTION+questIndex)) {
				return dailyQuest[QUEST_DAILY_DESCRIPTION+questIndex];
			}
			return string.Empty;
		}
		
		public string GetDailyQuestTitleById (int questIndex)
		{	
			if (dailyQuest.ContainsKey(QUEST_DAILY_TITLE+questIndex)) {
				return dailyQuest[QUEST_DAILY_TITLE+questIndex];
			}
			return string.Empty;
		}

		public string GetStoryQuestChapterName (int chapterIndex)
		{	 
			if (storyQuest.ContainsKey(QUEST_STORY_CHAPTER_NAME+chapterIndex)) {
				return storyQuest[QUEST_STORY_CHAPTER_NAME+chapterIndex];
			}
			return string.Empty;
		}
		
		public string GetStoryQuestTitleById (int questIndex)
		{	
			if (storyQuest.ContainsKey(QUEST_STORY_TITLE+questIndex)) {
				return storyQuest[QUEST_STORY_TITLE+questIndex];
			}
			return string.Empty;
		}
		
		public string GetStoryQuestDescriptionById (int questIndex)
		{	
			if (storyQuest.ContainsKey(QUEST_STORY_DESCRIPTION+questIndex)) {
				return storyQuest[QUEST_STORY_DESCRIPTION+questIndex];
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Dog entries are objects, so a found value is converted with ToString before it is
		/// returned.
		/// </summary>
		public string GetDogTitleById (string birdId)
		{	
			if (dogs.ContainsKey(DOG_TITTLE_BY_ID+birdId)) {
				return dogs[DOG_TITTLE_BY_ID+birdId].ToString ();
			}
			return string.Empty;
		}

		/// <summary>
		/// Prefers the server's female list inside the names entry and picks one name at random.
		/// The built-in array is used when that entry is absent or its list is empty. Integer
		/// Random.Range excludes its upper bound, so the index runs from 0 to Count minus 1.
		/// </summary>
		public string GetDogFemaleName ()
		{
			var dogFemaleNames = new string[]{
				"Amara",
				"Amina",
				"Anaya",
				"Bella",
				"Bibi",
				"Carma",
				"Cha-Cha",
				"Cherry",
				"Chita",
				"Daisy",
				"Doli",
				"Fala",
				"Fana",
				"Fanta",
				"Foxy",
				"Gia",
				"Ginger",
				"Gracie",
				"Penny",
				"Pepita"
			};
			if (dogs.ContainsKey (DOG_NAMES)) {
				// The names entry must be a dictionary whose female value is a List<object>. A
				// missing female value or one of another type throws here, and this method does
				// not catch it.
				var dogInfos = (IDictionary)dogs [DOG_NAMES];
				var names = (List<object>)dogInfos ["female"];
	
				if (names.Count > 0) {
					var index = UnityEngine.Random.Range (0, names.Count);
					return names [index].ToString ();
				} else {
					return dogFemaleNames [UnityEngine.Random.Range (0, dogFemaleNames.Length)];
				}
			} else {
				return dogFemaleNames [UnityEngine.Random.Range (0, dogFemaleNames.Length)];
			} 
		}

		/// <summary>
		/// Uses the same selection as GetDogFemaleName, with the male list and the larger built-in
		/// array.
		/// </summary>
		public string GetDogMaleName ()
		{
			var dogMaleNames = new string[]{
				"Addie",
				"Aponi",
				"Arturo",
				"Ayo",
				"Bangles",
				"Banjo",
				"Bingo",
				"Bongo",
				"Bowie",
				"Bravo",
				"Brodie",
				"Brutus",
				"Buzz",
				"Caesar",
				"Captain",
				"Carlos",
				"Chaos",
				"Chi-Chi",
				"Chico",
				"Coco",
				"Copernicus",
				"Cowboy",
				"Cracker",
				"Crunch",
				"Cubby",
				"Dali",
				"Dandy",
				"Dante",
				"Dinky",
				"Disco",
				"Ducky",
				"Duke",
				"Dusty",
				"Einstein",
				"Elan",
				"Elmo",
				"Elvis",
				"Ewok",
				"Fargo",
				"Flapper",
				"Flintstone",
				"Flip",
				"Flipper",
				"Fluff",
				"Fly",
				"Gabriel",
				"Ghost",
				"Gizmo",
				"Grumpy",
				"Gusto",
				"Hagar",
				"Hamlet",
				"Hammer",
				"Harley",
				"Hobbit",
				"Hopper",
				"Howdy",
				"Hummer",
				"Hurley",
				"Indigo",
				"Irwin",
				"Pachua",
				"Pip",
				"Pitter",
				"Pocco",
				"Polo",
				"Poppy",
				"Puddin",
				"Rambo",
				"Ranger",
				"Reebok",
				"Rico",
				"Rio",
				"Rocket",
				"Rocko",
				"Rocky",
				"Talky",
				"Tickles",
				"Tiki",
				"Tippy",
				"Tito",
				"Tiva",
				"Tomi",
				"Tongo",
				"Tonto",
				"Topper",
				"Trigger",
				"Tugger",
				"Twinkle",
				"Twinkles",
				"Twister",
				"Yacko",
				"Yapper",
				"Zack",
				"Zipper"
			};
			if (dogs.ContainsKey (DOG_NAMES)) {
				var dogInfos = (IDictionary)dogs [DOG_NAMES];
				var names = (List<object>)dogInfos ["male"];
	
				if (names.Count > 0) {
					var index = UnityEngine.Random.Range (0, names.Count);
					return names [index].ToString ();
				} else {
					return dogMaleNames [UnityEngine.Random.Range (0, dogMaleNames.Length)];
				}
			} else {
				return dogMaleNames [UnityEngine.Random.Range (0, dogMaleNames.Length)];
			} 
		}
		
		public string GetDogSpecieNameBySpecie (string specie)
		{	
			if (dogs.ContainsKey(SPECIE+specie)) {
				return dogs[SPECIE+specie].ToString ();
			}
			return string.Empty;
		}
		
		public string GetDogDecriptionBySpecie (string specie)
		{	
			if (dogs.ContainsKey(DOG_DESCRIPTION_BY_SPECIE+specie)) {
				return dogs[DOG_DESCRIPTION_BY_SPECIE+specie].ToString ();
			}
			return string.Empty;
		} 
		
		
		public string GetItemNameById (string itemId)
		{	
			if (items.ContainsKey( ITEM_NAME_BY_ID+itemId)) {
				return items[ITEM_NAME_BY_ID+itemId];
			}
			return string.Empty;
		}

		public string GetThemeNameById (string themeId)
		{	
			if (themes.ContainsKey( THEME_NAME_BY_ID+themeId)) {
				return themes[THEME_NAME_BY_ID+themeId];
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Stores the delegate, replacing any earlier one, and requests the texts for the current
		/// language. Only a success handler is registered here, and the delegate runs from that
		/// handler.
		/// </summary>
		public void GetSupportedLanguageTexts(UserInfoByLanguageDelegate getUserInfoByLanguage)
		{
			userInfoByLanguage = getUserInfoByLanguage;
			HttpClientManager.RequestObject request = new HttpClientManager.RequestObject();
			request.onSuccess += this.SupportedLanguageTextsAPIOnSuccess;
			HttpClientManager.getInstance().GetSupportedLanguageTexts(
				GetUserCurrentLanguage(),
				request
			);
		}
		
		/// <summary>
		/// The cast, the parse and the delegate call all run inside one main-thread runnable. The
		/// delegate runs even when parsing was skipped because texts were already loaded, and it
		/// must not be null at that point.
		/// </summary>
		private void SupportedLanguageTextsAPIOnSuccess(object response) 
		{
			GlobalScene.instance.RunOnMainThread(new GlobalScene.Runnable(() =>
			{
				InitTextsByLanguage((IDictionary)response);
				userInfoByLanguage();
			}));
		}
		
		/// <summary>
		/// A saved, non-empty preference wins. Otherwise the name of Unity's system language enum
		/// value is used, for example English.
		/// </summary>
		public string GetUserCurrentLanguage()
		{
			if(!PreferenceManager.getInstance().GetLocalizationLanguage().Equals(string.Empty))
			{
				return PreferenceManager.getInstance().GetLocalizationLanguage();
			}
			else
			{
				return UnityEngine.Application.systemLanguage.ToString();
			}
		}

		/// <summary>
		/// Forgets the loaded texts, so that the next load (after a restart) takes them again, in the
		/// saved language.
		/// </summary>
		public void ClearTexts()
		{
			// Resetting the flag lets the next InitTextsByLanguage fill the thirteen tables again.
			// currentLanguage and the values already given to StringsConstants stay as they are
			// until that load.
			LocalizationManagerInited = false;
			dogs.Clear();
			items.Clear();
			themes.Clear();
			goals.Clear();
			storyQuest.Clear();
			dailyQuest.Clear();
			tutorial.Clear();
			geneNames.Clear();
			packs.Clear();
			prologes.Clear();
			wheels.Clear();
			specialOffers.Clear();
			dailyRewards.Clear();
		}

		/// <summary>
		/// Saves the language first, so GetUserCurrentLanguage returns it when the texts are
		/// requested after the restart.
		/// </summary>
		public void SetNewLanguage(string language)
		{
			PreferenceManager.getInstance().SetLocalizationLanguage(language);
			GlobalScene.instance.CleareRunnables();

			GlobalScene.RestartGame();
		}
		
	}
}
