/*
 * Builds the player's in-memory profile from a server JSON dictionary. set reads the user_info
 * block plus the current_cage and config blocks, then any optional sections present, such as
 * friends, clan levels, cards, tokens and gifts. It fills the public fields and hands offers,
 * inventory, chests and friend requests to their singleton managers. All parsing is one ordered
 * pass inside a single try, so an exception stops it partway and leaves the later fields unfilled.
 * After loading, the lookup and update methods change the same lists in place. Two one-second
 * timers advance the server time and the gift claim countdowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using manager;
using util;

namespace data {
	public class UserData {
		
		//*****public member****
		public static readonly string NO_CLAN_ID = "0";
		public string firstName;
		public string lastName;
		public string id;
		public string fbId = string.Empty;
		public string networkId;
		public string picUrl;
		public string avatar;
		public string googlePlusId = string.Empty;
		public bool isFirstTime;
		public bool hasGiftBox;
		public bool hasHalloweenVase;
		public bool hasHalloweenTheme;
		public bool hasChristmasBag;
		public bool hasEasterBasket;
		public int level;
		public long experience;
		public int coin;
		/// <summary>
		/// Set to the same value as coin when set loads the profile, and again when clear resets
		/// it.
		/// </summary>
		public int coinSynced;
		public int feather;
		public int food;
		public int bone;
		public bool isChestEmpty;
		public int userInventoryType;
		/// <summary>
		/// Index 0 is the current cage, added first by set. userFriendData.Cages points to this
		/// same list.
		/// </summary>
		public IList<CageData> cages = new List<CageData>();
		public CageData cageData {
			get; set;
		}

		public IList<MessageLogData> messageLogData;

		public ConfigData configData;

		public DogConfigData dogConfigData;

		public string currentTheme;

		public int curCage;

		public int oldLastOnline;

	    public string registrationDate;
	    public int age;
	    public string gender;
	    public bool isCheater;
        
		public List<FriendData> friendsDataList = new List<FriendData>();
        public FriendData userFriendData;
        public FriendData currentFriend;

		public IList<ClanLevelData> clanLevelDataList = new List<ClanLevelData>();
	    public IList<ClubBoostData> ClubBoostDataList = new List<ClubBoostData>();

		/// <summary>
		/// Stays null until GetClaimedGoasIds finds a non-empty completed_goals string.
		/// </summary>
		public long[] claimedGoalsIds;

		public List<string> userUnlockedPetIds = new List<string>();

		public IList<CardData> userCardDataList = new List<CardData>();

	    public IList<TokenData> userTokenDataList = new List<TokenData>();

	    public List<string> completedCardIds = new List<string>();

		public string[] userThemeIds;
		/// <summary>
		/// set fills only userThemeIds; nothing in this class writes to this dictionary.
		/// </summary>
		public Dictionary<String, bool> userThemeIdsDic = new Dictionary<String, bool>();

	    public List<int> giftBlockedFriends = new List<int>();
	    public List<GiftData> giftsList = new List<GiftData>();
	    public Timer claimTimer;
	    public int remainingTimeForGiftingPhase = 0;

		public IList<BreedLogData> logDataList = new List<BreedLogData>();

		public IList<ElixirData> elixirDataList = new List<ElixirData>();

		public ClanData clanData;

		public string clanRole = string.Empty;

		public long serverTime;

		private Timer serverTimeTimer;

		/// <summary>
		/// Keeps the user_info block so GetClaimedGoasIds can read completed_goals after set has
		/// run.
		/// </summary>
		private IDictionary userJs;

        public Dictionary<string, int> userItemsCount = new Dictionary<string, int>();
        
        public IDictionary<String, RewardData> dailyRewards = new Dictionary<string, RewardData>(); 
        public List<RewardData> dailyRewardsList = new List<RewardData>();

		/// <summary>
		/// Stays null unless the profile contains a rewarded_ads list.
		/// </summary>
		public List<int> rewardedAdIds;

		public UserFoodContractData userFoodContractData;
        //social media
        public int appRateState;

        public string lastClaimedRewardDay;

        public int remainigTimeForHelp = 0;

	    public List<string> userHelpedFriendIds = new List<string>();

	    public int isPayingUser;
        public int fbLiked;
        public int instagram;
		public int twitter;

	    public int currentQuestChapterOnLoading = 1;
        public bool canSendMail = true;

	    public Dictionary<int, UserProgressiveEvent> userProgressiveEvents = new Dictionary<int, UserProgressiveEvent>();

	    public void CalculateCanSendMail()
	    {
	        int lastTime = PreferenceManager.getInstance().GetLastMailSendDate();
	        // Current time in whole seconds since the Unix epoch, on the same scale as the stored
	        // last send time.
	        int curTime = (int)(DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;
	        // A strict one-day gap is needed: last 1000 and now 87400 give exactly 86400, so
	        // canSendMail is false; one second later it becomes true.
	        canSendMail = (curTime - lastTime > 86400) ? true : false;
	    }
		//******Methods*****
		public UserData() {
		}
		
		public UserData (IDictionary userJson) {
			set(userJson);
		}
		
		public void set(IDictionary userJson) {
			try{
				// user_info is required. Its uid, names, pic_url, level, experience, money,
				// feather, food, bone, first_time, open_chest and has_easter_basket values are
				// read with ToString and Parse, so a missing or non-numeric value throws and ends
				// the parse.
				IDictionary userInfoJson = (IDictionary)userJson["user_info"];
				userJs = userInfoJson;
				id = userInfoJson["uid"].ToString();
				firstName = userInfoJson["first_name"].ToString();
				lastName = userInfoJson["last_name"].ToString();
				picUrl = userInfoJson["pic_url"].ToString();
				avatar = Util.OptString(userInfoJson, "picture");
				// Any non-zero value counts as true; the other flags below follow the same rule.
				hasGiftBox = int.Parse(userInfoJson["has_gift_box"].ToString()) == 0 ? false : true;
				hasHalloweenVase = Util.OptInt(userInfoJson, "has_halloween_vase") == 0 ? false : true;
				hasHalloweenTheme = Util.OptInt(userInfoJson, "has_halloween_theme") == 0 ? false : true;
				fbId = Util.OptString(userInfoJson, "fb_id", string.Empty);
				googlePlusId = Util.OptString(userInfoJson, "google_plus_id", string.Empty);

			    age = Util.OptInt(userInfoJson, "age");
			    gender = Util.OptString(userInfoJson, "gender");
			    registrationDate = Util.OptString(userInfoJson, "registration_date", string.Empty);

				level = int.Parse(userInfoJson["level"].ToString());
				experience = long.Parse(userInfoJson["experience"].ToString());
				// The loaded money sets both the working coin count and its synced copy.
				coinSynced = coin = int.Parse(userInfoJson["money"].ToString());
				feather = int.Parse(userInfoJson["feather"].ToString());
				food = int.Parse(userInfoJson["food"].ToString());
				bone = int.Parse(userInfoJson["bone"].ToString());
				isFirstTime = int.Parse(userInfoJson["first_time"].ToString()) == 0 ? false : true;
				// Inverted flag: open_chest 0 means the chest is empty, and any other value means
				// it is not.
				isChestEmpty = int.Parse(userInfoJson["open_chest"].ToString()) == 0 ? true : false;
				hasEasterBasket = int.Parse(userInfoJson["has_easter_basket"].ToString()) == 0 ? false : true;
				hasChristmasBag = Util.OptInt(userInfoJson, "has_chrismtas_bag") == 0 ? false : true;
				// Defaults to inventory type 1 when the key is absent.
				userInventoryType = Util.OptInt(userInfoJson, "inventory", 1);
				oldLastOnline = Util.OptInt(userInfoJson, "old_last_online");
				appRateState = Util.OptInt(userInfoJson, "app_review_state", UtilConstants.APP_CAN_RATE);
                fbLiked = Util.OptInt(userInfoJson, "fb_liked", 0);
                instagram= Util.OptInt(userInfoJson, "instagram", 0);
				twitter = Util.OptInt (userInfoJson, "twitter", 0);
				lastClaimedRewardDay = Util.OptString(userInfoJson, "last_claimed_reward_day");
				isPayingUser = Util.OptInt(userInfoJson, "is_paying_user");
			    currentQuestChapterOnLoading = Util.OptInt(userInfoJson, "current_chapter_id");

				IDictionary dailyRewardsJson = (IDictionary)userInfoJson["daily_rewards"];
				DailyRewardData reward = null;
				IDictionary rewardJson = null;
				// Each key of daily_rewards becomes the reward's day string. The reward goes into
				// both the keyed dictionary and the list, which keeps the dictionary's enumeration
				// order.
				foreach (DictionaryEntry rewardJsonData in dailyRewardsJson) {
					rewardJson = (IDictionary)rewardJsonData.Value;
					reward = new DailyRewardData(rewardJson);
					// Object equality, so a reward_type holding a different value or type than
					// ORDINARY falls through to ROULETTE.
					if (rewardJson["reward_type"].Equals(DailyRewardData.ORDINARY)) {
						reward.rewardType = DailyRewardData.ORDINARY;
					}else{
						reward.rewardType = DailyRewardData.ROULETTE;
					}
						reward.day = rewardJsonData.Key.ToString();
					dailyRewards.Add(rewardJsonData.Key.ToString(), reward);
					dailyRewardsList.Add(reward);
				}

			    // The current cage is parsed and added before the other cages, which fixes it at
			    // index 0 with position argument 0.
			    IDictionary currentCage = (IDictionary) userJson["current_cage"];
			    cageData = new CageData(currentCage, 0);
                cages.Add(cageData);
				// The player's current theme is the current room's floor.
				currentTheme = cageData.getCurrentThemeByType("floor").themeId;
				
				IList cagesJson = userInfoJson["user_cages"] as IList;
				userFriendData = new FriendData ();
				userFriendData.Id = id;
				userFriendData.Level = level;
				userFriendData.FirstName = firstName;
				userFriendData.LastName = lastName;
				userFriendData.Experience = experience;
				userFriendData.ThumbUrl = picUrl;
				// Shares the cages list, so cages added below also appear in the friend view.
				userFriendData.Cages = cages;
				// Starts at JSON index 1 and skips any entry whose user_cage_id matches the
				// current cage. This avoids adding the current cage twice, and the JSON index
				// becomes the cage's position argument.
				for (int i = 1; i < cagesJson.Count; i++) {
					IDictionary cageJson = (IDictionary)cagesJson[i];
					if(!cageJson["user_cage_id"].ToString().Equals(cageData.userCageId)){
						var data = new CageData(cageJson, i);
						if (data != null) cages.Add(data);
					}
				}

				// userThemeIds stays null when user_themes is absent or null.
				if(userInfoJson["user_themes"] != null){
					IList themesJson = userInfoJson["user_themes"] as IList;
					userThemeIds = new string[themesJson.Count];
					IDictionary themeJson;

					for(int i = 0; i < themesJson.Count; i++){
						themeJson = (IDictionary)themesJson[i];
						// A theme entry without theme_id is recorded as "1".
						string id = Util.OptString(themeJson, "theme_id", "1");

						userThemeIds[i] = id;
					}
				}
                
				// Config must be parsed before the elixirs below, because their groupId values are
				// copied from configData.elixirDataList.
				configData = new ConfigData((IDictionary)userJson["config"]);

				dogConfigData = new DogConfigData((IDictionary)userJson["config_dog_behaviours"]);

				if(userInfoJson.Contains("clan")){
					clanData = new ClanData(userInfoJson["clan"] as IDictionary);
					// Scans every member; if the user id appears more than once, the last match's
					// role wins. clanRole stays empty when there is no match.
					for(int i = 0; i < clanData.getMembersDataList().Count; i++){
						if(clanData.getMembersDataList()[i].userId.Equals(this.id)){
							clanRole = clanData.getMembersDataList()[i].role;
						}
					}
				}

				IList elixirsJson = userInfoJson["elixirs"] as IList;

				for(int i = 0; i < elixirsJson.Count; i++){
					var elixirData = new ElixirData((IDictionary)elixirsJson[i]);
					// Matches by id against every config elixir, so with duplicate ids the last
					// config entry sets groupId.
					for(int j = 0; j < configData.elixirDataList.Count; j++){
						if(elixirData.id == configData.elixirDataList[j].id){
							elixirData.groupId = configData.elixirDataList[j].groupId;
						}
					}
					elixirDataList.Add(elixirData);
				}

				serverTime = Util.OptLong(userInfoJson, "server_time");

				if(userJson.Contains("friends")){

					IList friendsJson = userJson["friends"] as IList;
					int numFriends = friendsJson.Count;
					for(int i = 0; i < numFriends; i++){
						FriendData friend = new FriendData((IDictionary)friendsJson[i]);
						friendsDataList.Add(friend);
					}
					// Friends are re-ordered by descending level right after loading.
					Sort();
				}

				if(userJson.Contains("friend_requests")){
					// The `as` cast yields null unless the value is a List<object>, and that null
					// is what the manager receives.
					IList<object> requestsJson = userJson["friend_requests"] as List<object>;
					FriendsManager.GetInstance().InitFriendRequestLists(requestsJson);
				}

				if(userJson.Contains("clan_levels")){

					IList clanLevelsJson = userJson["clan_levels"] as IList;
					int numClanLevels = clanLevelsJson.Count;
					for(int i = 0; i < numClanLevels; i++){
					    ClanLevelData clanLevelData = new ClanLevelData((IDictionary) clanLevelsJson[i]);
					    clanLevelDataList.Add(clanLevelData);
					    // Replaced on every iteration, so it ends up holding the boosts of the
					    // last clan level in the list.
					    ClubBoostDataList = clanLevelData.ClanBoostsList;
					}
				}
				
				if(userInfoJson.Contains("unlocked_pet_ids")){
					IList petsId = userInfoJson["unlocked_pet_ids"] as IList;
					if(petsId != null)
						for(int i = 0; i < petsId.Count; i++){
							userUnlockedPetIds.Add(petsId[i].ToString());
						}
				}

            	if(userInfoJson.Contains("completed_card_ids")){
            		if(userInfoJson["completed_card_ids"] != null){
						IList cardsId = userInfoJson["completed_card_ids"] as IList;
						for(int i = 0; i < cardsId.Count; i++){
							completedCardIds.Add(cardsId[i].ToString());
						}
            		}
				}
							
				if(userInfoJson.Contains("user_cards")){
					IList cardsJson = userInfoJson["user_cards"] as IList;
					for(int i = 0; i < cardsJson.Count; i++){
						CardData cData = new CardData((IDictionary)cardsJson[i]);
						userCardDataList.Add(cData);
					}
				}
				
				if(userInfoJson.Contains("user_tokens")) {
					IList tokensJson = userInfoJson["user_tokens"] as IList;
					for(int i = 0; i < tokensJson.Count; i++){
						TokenData tData = new TokenData((IDictionary)tokensJson[i]);
						userTokenDataList.Add(tData);
					}
				}

				if(userInfoJson.Contains("user_offers_new")) {
					// These sections are handed to singleton managers as raw objects rather than
					// stored on this profile.
					SpecialOfferManager.GetInstance().Init(userInfoJson["user_offers_new"]);
				}

				if(userInfoJson.Contains("user_inventory")) {
					InventoryManager.GetInstance().Init(userInfoJson["user_inventory"]);
				}

				if(userInfoJson.Contains("user_chests")) {
					ChestManager.GetInstance().Init(userInfoJson["user_chests"]);
				}

				if(userInfoJson.Contains("rewarded_ads")) {
					rewardedAdIds = new List<int>();
					IList adIds = userInfoJson["rewarded_ads"] as IList;
					for(int i = 0; i < adIds.Count; i++)
					{
						// Ids are parsed from their text form; a non-numeric id throws and aborts
						// the rest of set.
						rewardedAdIds.Add(int.Parse(adIds[i].ToString()));
					}
				}

				IList progressiveEvents = userInfoJson["user_progressive_events"] as IList;
				if(progressiveEvents != null)
				{
					UserProgressiveEvent ed = null;
					for (int i = 0; i < progressiveEvents.Count; i++) {
						IDictionary eventJson = progressiveEvents[i] as IDictionary;
						ed =  new UserProgressiveEvent(eventJson);
						// Keyed by progressiveEventId; Dictionary.Add throws on a repeated id, and
						// that ends the parse.
						userProgressiveEvents.Add(ed.progressiveEventId, ed);
					}
				}

				if(userInfoJson.Contains("user_items_count")){
					IList itemsCountJson = userInfoJson["user_items_count"] as IList;
					if(itemsCountJson != null){
						for(int i = 0; i < itemsCountJson.Count; i++){
							IDictionary itemCountJson = itemsCountJson[i] as IDictionary;
							// A missing item_count is stored as 0. A repeated item_id makes Add
							// throw, which aborts the remaining sections.
							userItemsCount.Add(Util.OptString(itemCountJson, "item_id"), Util.OptInt(itemCountJson, "item_count", 0));
						}
					}
				}
							
				if(userInfoJson.Contains("user_gifts")) {
				    IList giftsJson = userInfoJson["user_gifts"] as IList;
				    GiftData gift = null;
				    for (int i = 0; i < giftsJson.Count; i++)
				    {
				        gift = new GiftData(giftsJson[i] as IDictionary);
				        giftsList.Add(gift);
				    }
				}

				// Reads the gifting-phase countdown and the receiver ids; each receiver id is
				// stored as an int in giftBlockedFriends.
				if (userInfoJson.Contains ("user_sent_gifts_info")) {
				    IDictionary cageJson = userInfoJson["user_sent_gifts_info"] as IDictionary;
				    remainingTimeForGiftingPhase = Util.OptInt(cageJson, "remaining_time_for_gifting_phase");
				    IList giftsJson = cageJson["receiver_ids"] as IList;
                    for (int i = 0; i < giftsJson.Count; i++)
					{
                        giftBlockedFriends.Add(int.Parse(giftsJson[i].ToString()));
					}
				}
				
				if (userInfoJson.Contains ("friends_help_info")) {
					IDictionary helpInfoJson = userInfoJson ["friends_help_info"] as IDictionary;
                    remainigTimeForHelp = Util.OptInt(helpInfoJson, "remaining_time");
					IList friendIdsJson = helpInfoJson ["friend_ids"] as IList;
					for (int i = 0; i < friendIdsJson.Count; i++) {
						userHelpedFriendIds.Add (friendIdsJson[i].ToString());
					}
				}

				// userFoodContractData stays null when the food_contract entry is null.
				IDictionary foodContraceJson = (IDictionary) userInfoJson["food_contract"];
				if(foodContraceJson != null){
				    userFoodContractData = new UserFoodContractData(foodContraceJson);
				}
				// Runs last, so an exception earlier in set leaves claimTimer uncreated.
				SetGiftsTimer();
			}catch(Exception e){
				// Any parse failure is reported to the server log and the Unity console; set then
				// returns with the profile partly filled.
				HttpClientManager.getInstance().SendLog(e, "");
				UnityEngine.Debug.LogException(e);
			}
		}

		/// <summary>
		/// Counts one more owned copy of the item, starting at 1 the first time the id is seen.
		/// </summary>
		public void AddItemCount(ItemData itemData) {
			if(userItemsCount.ContainsKey(itemData.itemId)){
				userItemsCount[itemData.itemId]++;
			}else{
				userItemsCount.Add(itemData.itemId, 1);
			}
		}

		public bool CheckIfPetIsUnlocked (string id)
		{
			for (int i = 0; i < userUnlockedPetIds.Count; i++) {
				if (userUnlockedPetIds[i].Equals (id)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Linear scan that returns the first card with a matching id, or null.
		/// </summary>
		public CardData GetUserCardById(int id){
			CardData cData = null;
			for(int i = 0; i < userCardDataList.Count; i++){
				if(userCardDataList[i].id == id){
					cData = userCardDataList[i];
					break;
				}
			}
			return cData;
		}
		
		/// <summary>
		/// An owned card gains the incoming count, for example 2 plus 3 gives 5. An unknown card is
		/// stored as the passed object itself.
		/// </summary>
		public void UpdateUserCard(CardData cardData){
			CardData cData = GetUserCardById(cardData.id);
			if(cData != null){
				cData.count += cardData.count;
			}else{
				userCardDataList.Add(cardData);
			}
		}

		public TokenData GetUserTokenById(int id){
			TokenData tData = null;
			for(int i = 0; i < userTokenDataList.Count; i++){
				if(userTokenDataList[i].id == id){
					tData = userTokenDataList[i];
					break;
				}
			}
			return tData;
		}
		
		/// <summary>
		/// Same merge rule as UpdateUserCard, applied to tokens.
		/// </summary>
		public void UpdateUserToken(TokenData tokenData){
			TokenData tData = GetUserTokenById(tokenData.id);
			if(tData != null){
				tData.count += tokenData.count;
			}else{
				userTokenDataList.Add(tokenData);
			}
		}
		
		public void GetClaimedGoasIds(){
			String claimedGoalsString = Util.OptString(userJs, "completed_goals", string.Empty);
			// For completed_goals "3,7,12" this produces [3, 7, 12]. An empty string leaves
			// claimedGoalsIds as it was, and a blank or non-numeric part makes int.Parse throw.
			if(claimedGoalsString != null && !claimedGoalsString.Equals(string.Empty)){
				char[] splitter = {','};
				string[] goalssIdList = claimedGoalsString.Split(splitter);
				claimedGoalsIds = new long[goalssIdList.Length];

				for(int i = 0; i < goalssIdList.Length; i++){
					claimedGoalsIds[i] = int.Parse(goalssIdList[i]);
				}
			}
		}

		/// <summary>
		/// Returns the first entry with the given level, or null when none matches.
		/// </summary>
		public ClanLevelData GetClanLevelDataByLevel(int level)
		{
			for (int i = 0; i < clanLevelDataList.Count; i++)
			{
				if (clanLevelDataList[i].Level == level)
					return clanLevelDataList[i];
			}
			return null;
		}
		
		public void setServerTimeTimer(){
			// Registered with GameScene so it is updated each frame; every completion adds one to
			// serverTime, keeping the server clock estimate moving between responses.
			serverTimeTimer = new Timer(1f, true, true);
			serverTimeTimer.completeTimerHandler += onServerTimerComplete;
			GameScene.instance.AddUpdateable(serverTimeTimer);
		}
		
		public void onServerTimerComplete(){
			serverTime++;
		}
		
		/// <summary>
		/// Stores the index of the last cage with this id. curCage is unchanged when no cage
		/// matches.
		/// </summary>
		public void setCurCageByCageId(string userCageId){
			for(int i = 0; i < cages.Count; i++){
				if(userCageId.Equals(cages[i].userCageId)){
					curCage = i;
				}
			}
		}

		public void SetGiftsTimer(){
			// Unlike the server timer, this method does not register claimTimer with GameScene; on
			// each completion it lowers every positive gift ClaimTime by 1.
			claimTimer = new Timer(1f, true, true);
			claimTimer.completeTimerHandler += OnGiftTimerComplete;
		}
		
		public void OnGiftTimerComplete(){
			for (int i = 0; i < giftsList.Count; i++) {
				if (giftsList[i].ClaimTime > 0) {
					giftsList[i].ClaimTime -= 1;
				}
			}
		}
		
		public CageData getCageDataByUserCageId(String userCageId){
			CageData data = null;
			for(int i = 0; i < cages.Count; i++){
				if(userCageId.Equals(cages[i].userCageId)){
					data = cages[i];
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Returns the last index whose entry equals currentFriend, or -1 when there is none.
		/// </summary>
		public int getCurrentFriendIndex(){
			int friendIndex = -1;
			for(int i = 0; i < friendsDataList.Count; i++){
				if(friendsDataList[i].Equals(currentFriend)){
					friendIndex = i;
				}
			}
			return friendIndex;
		}
		
		/// <summary>
		/// Returns the first friend with a matching Id, or null.
		/// </summary>
		public FriendData getFriendById(string friendId){
			FriendData data = null;
			if(friendsDataList !=null){
				for(int i = 0; i < friendsDataList.Count; i++){
					if(friendId.Equals(friendsDataList[i].Id)){
						data = friendsDataList[i];
						break;
					}
				}
			}
			return data;
		}

        //sorting the friendlist by level
		public void Sort(){

			
			// Exchange sort into descending level order. For levels [3,7,5], pass i=0 gives
			// [7,3,5] and pass i=1 gives [7,5,3]. Friends with equal levels are not swapped.
			int numFriends = friendsDataList.Count;
			for (int i = 0; i < numFriends-1; i++) {
				for (int j = i+1; j < numFriends; j++) {
					if (friendsDataList[i].Level < friendsDataList[j].Level) {
						FriendData friendData = friendsDataList[i];
						friendsDataList[i] = friendsDataList[j];
						friendsDataList[j] = friendData;
					}
				}
			}
		}

        //gets the user friend index
		public int getUserFriendIndex(){
			for(int i = 0; i < friendsDataList.Count; i++){
				if(friendsDataList[i].Id.Equals(id)){
					return i;
				}
			}
			return 0;//zero as a fallback (crash prevention)
		}
		
		/// <summary>
		/// Keeps the friend-view copy of the level in step; it needs set to have created
		/// userFriendData.
		/// </summary>
		public void LevelUp(){
			this.level++;
			this.userFriendData.Level = this.level;
		}
		
		
		/// <summary>
		/// Resets the core profile fields to -1 or empty values and gives cages a new list.
		/// userFriendData.Cages still points to the previous list.
		/// </summary>
		public void clear(){
			this.firstName = null;
			this.lastName = null;
			this.id = null;
			this.picUrl = null;
			this.fbId = string.Empty;
			this.isFirstTime = false;
			this.level = -1;
			this.experience = -1;
			this.coinSynced = this.coin = -1;
			this.feather = -1;
			this.food = -1;
			this.bone = -1;
			this.isChestEmpty = true;
			this.cages = new List<CageData>();
		}

        //gets the current user clan id
		public string getClanId(){
			string clanId = NO_CLAN_ID;
			if(clanData != null){
				clanId = clanData.clanId;
			}
			return clanId;
		}

		//returns a list of creature ids which are unlocked but not recieved yet
		public List<string> getUnlockedAndNotOwnedCreatureIds(){
			//checking existing creatures
			List<string> idList = new List<string> ();
			// An unlocked pet counts as owned if any cage holds a bird with its id. Otherwise the
			// inventory creature list is fetched and checked, and only pets found in neither place
			// are returned.
			for(int i = 0; i < userUnlockedPetIds.Count; i++){
				bool exist = false;
				for(int j = 0; j < cages.Count; j++){
					for(int k = 0; k < cages[j].birdDataList.Count; k++){
						if(cages[j].birdDataList[k].birdId.Equals(userUnlockedPetIds[i])){
							exist = true;
							break;
						}
					}
					if(exist)
						break;
				}
				if(!exist){
					//checking inventory
					List<BirdData> inventory = InventoryManager.GetInstance().GetInventoryCreatureList();
					for(int j = 0; j < inventory.Count; j++){
						if(inventory[j].birdId.Equals(userUnlockedPetIds[i])){
							exist = true;
							break;
						}
					}
				}
				if(!exist){
					idList.Add(userUnlockedPetIds[i]);
				}
			}
			return idList;
		}
	}
}
