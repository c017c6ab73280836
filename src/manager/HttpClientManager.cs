using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using data;
using MiniJSON;
using UnityEngine;
using util;

namespace manager
{
	/// <summary>
	/// The game server's client. Each call is one POST to the API address: the form field "action"
	/// names the call, the other fields are its parameters, plus the stored user id. The answer is
	/// parsed on a background task and handed to onSuccess (or onError) there, so handlers hop to the
	/// main thread themselves.
	/// </summary>
	public class HttpClientManager
	{
		public delegate void RequestOnSuccess(object jsonObject);

		public delegate void RequestOnError(string errorMessage);

		public class RequestObject
		{
			public RequestOnSuccess onSuccess;
			public RequestOnError onError;
		}

		private static HttpClientManager instance;

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		/// <summary>The request sent last: each waits for the answer to the one before, so the server hears them in the game's order.</summary>
		private static Task lastRequest = Task.CompletedTask;

		public string userCageId;

		public static HttpClientManager getInstance()
		{
			if (instance == null)
			{
				instance = new HttpClientManager();
			}
			return instance;
		}

		/// <summary>
		/// When GAME_SERVER_URL is set (e.g. http://127.0.0.1:8750/), it replaces the scheme, host and
		/// port of a game server or static-file address; the path is kept.
		/// </summary>
		public static string ServerUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server))
			{
				return url;
			}
			return server.TrimEnd('/') + new Uri(url).PathAndQuery;
		}

		/// <summary>
		/// Blocks until the game server answers anything, or gives up after a few seconds.
		/// </summary>
		public static bool CheckForInternetConnection()
		{
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, ServerUrl(UtilConstants.HOST_URL)))
				{
					return client.SendAsync(request).Wait(TimeSpan.FromSeconds(5));
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void getUserInfo(string fbId, string language, string inviterId, string googlePlusId, int cageIndex, int avatarId, long lastOnline, int[] screenSize, string deviceToken, bool firstLogin, int isMale, int age, RequestObject requestObject)
		{
			Send("getUserInfo", requestObject, "fb_id", fbId, "language", language, "inviter_id", inviterId, "google_plus_id", googlePlusId,
				"cage_index", cageIndex, "avatar_id", avatarId, "last_online", lastOnline, "screen_size", Json.Serialize(screenSize),
				"device_token", deviceToken, "first_login", firstLogin ? 1 : 0, "gender", isMale == 1 ? "male" : "female", "age", age);
		}

		public void GetSupportedLanguageTexts(string language, RequestObject requestObject)
		{
			Send("GetSupportedLanguageTexts", requestObject, "language", language);
		}

		public void getQuests(RequestObject requestObject)
		{
			Send("getQuests", requestObject);
		}

		public void StartQuest(int userQuestId, int successPercent, string questDogs, string type, RequestObject requestObject)
		{
			Send("StartQuest", requestObject, "user_quest_id", userQuestId, "success_percent", successPercent, "quest_dogs", questDogs, "type", type);
		}

		public void CompleteQuest(int userQuestId, string type, string rewardStatus, RequestObject requestObject)
		{
			Send("CompleteQuest", requestObject, "user_quest_id", userQuestId, "type", type, "reward_status", rewardStatus);
		}

		/// <summary>
		/// The wait of a quest ends now, paid for with diamonds (synced after): a story quest's
		/// timer, or for the daily type the time until the next daily set.
		/// </summary>
		public void SpeedUpQuest(int userQuestId, string type, RequestObject requestObject)
		{
			Send("SpeedUpQuest", requestObject, "user_quest_id", userQuestId, "type", type);
		}

		public void SellBird(string userBirdId, RequestObject requestObject)
		{
			Send("SellBird", requestObject, "user_parrot_id", userBirdId);
		}

		public void BuyBirdAsync(int userId, string birdId, string name, int gender, string age, int behaviour, string size, string animQuality, int x, int y, string userCageId, RequestObject requestObject)
		{
			Send("BuyBird", requestObject, "parrot_id", birdId, "name", name, "gender", gender, "age", age, "behaviour", behaviour,
				"size", size, "anim_quality", animQuality, "x", x, "y", y, "user_cage_id", userCageId);
		}

		/// <summary>
		/// Adds a dog of the shop's kind birdId to a cage without the server charging for it (the
		/// caller has paid).
		/// </summary>
		public void AddCreature(string birdId, string name, int gender, string age, string userCageId, RequestObject requestObject)
		{
			Send("AddCreature", requestObject, "parrot_id", birdId, "name", name, "gender", gender, "age", age, "user_cage_id", userCageId);
		}

		public void RenameUser(string name, RequestObject requestObject)
		{
			Send("RenameUser", requestObject, "first_name", name);
		}

		public void SetBirdName(string userBirdId, string name, RequestObject requestObject)
		{
			Send("SetBirdName", requestObject, "user_parrot_id", userBirdId, "name", name);
		}

		public void SetCageName(string userCageId, string name, RequestObject requestObject)
		{
			Send("SetCageName", requestObject, "user_cage_id", userCageId, "name", name);
		}

		public void SetUserAvatar(string avatar, RequestObject requestObject)
		{
			Send("SetUserAvatar", requestObject, "picture", avatar);
		}

		public void PetMoodUpdate(string userBirdId, RequestObject requestObject)
		{
			Send("PetMoodUpdate", requestObject, "user_parrot_id", userBirdId);
		}

		/// <summary>
		/// Stores a room's dogs (mood, coins they hold), items and themes, and the player's
		/// currencies, cards, unlocked dogs, unopened chests, inventory (items and themes), unclaimed gifts and new dogs' sales as the game has them now; the answer
		/// holds the player's values.
		/// </summary>
		public void SyncCage(string userCageId, string dogs, RequestObject requestObject)
		{
			UserData userData = DataManager.GetInstanse().userData;
			// The room's level and the oven's upgrade time left (a speed-up ends it) go along.
			CageData cage = DataManager.GetInstanse().GetCageByUserCageId(userCageId);
			List<object> cards = new List<object>();
			foreach (CardData card in userData.userCardDataList)
			{
				cards.Add(new Dictionary<string, object> { { "card_id", card.id }, { "count", card.count } });
			}
			List<object> chests = new List<object>();
			foreach (RewardData.RewardValue chest in ChestManager.GetInstance().userChestCount.Values)
			{
				chests.Add(new Dictionary<string, object> { { "chest_id", chest.id }, { "count", chest.count } });
			}
			Dictionary<string, object> inventory = new Dictionary<string, object> { { "user_items", ItemsJson(InventoryManager.GetInstance().GetInventoryItemsList()) }, { "themes", ThemesJson(InventoryManager.GetInstance().GetInventoryModels(), InventoryManager.GetInstance().GetInventoryWalls(), InventoryManager.GetInstance().GetInventoryFloors(), InventoryManager.GetInstance().GetInventoryCeilings()) } };
			object upgradeRemainingTime = userData.userFoodContractData != null ? (object)userData.userFoodContractData.upgradeRemainingTime : null;
			// A new dog's sale goes with its seconds left (none once bought).
			List<object> sales = ShopDataManager.GetInstance().allShopBirds.FindAll(dog => dog.IsNew).ConvertAll(dog => (object)new Dictionary<string, object> { { "parrot_id", dog.birdId }, { "sell_end_date", dog.sellEndDate } });
			Send("SyncCage", requestObject, "user_cage_id", userCageId, "cage_level", cage != null ? (object)cage.level : null, "user_parrots", dogs, "user_items", cage == null ? null : Json.Serialize(ItemsJson(cage.itemDataList)),
				"themes", cage == null ? null : Json.Serialize(ThemesJson(cage.themeDataList.Values)), "coin", userData.coin, "feather", userData.feather,
				"food", userData.food, "bone", userData.bone, "experience", userData.experience, "level", userData.level, "user_cards", Json.Serialize(cards), "unlocked_pet_ids", Json.Serialize(userData.userUnlockedPetIds), "user_chests", Json.Serialize(chests), "user_inventory", Json.Serialize(inventory),
				"upgrade_remaining_time", upgradeRemainingTime, "user_gift_ids", Json.Serialize(userData.giftsList.ConvertAll(gift => (object)gift.Id)), "new_dog_sales", Json.Serialize(sales));
		}

		private static List<object> ItemsJson(IEnumerable<ItemData> items)
		{
			List<object> list = new List<object>();
			foreach (ItemData item in items)
			{
				list.Add(new Dictionary<string, object> { { "user_item_id", item.userItemId }, { "item_id", item.itemId }, { "name", item.name }, { "price", item.price }, { "buy_price_feather", item.buyPriceFeather },
					{ "sell_price_coins", item.sellPriceCoins }, { "sell_price_feather", item.sellPriceFeather }, { "subcategory", item.subCategory }, { "pack_id", item.packId }, { "standable", item.isStandable ? 1 : 0 }, { "current_fullness", item.currentFullness } });
			}
			return list;
		}

		private static List<object> ThemesJson(params IEnumerable<ThemeData>[] themeLists)
		{
			List<object> list = new List<object>();
			foreach (IEnumerable<ThemeData> themes in themeLists)
			{
				foreach (ThemeData theme in themes)
				{
					list.Add(new Dictionary<string, object> { { "theme_id", theme.themeId }, { "type", theme.type }, { "name", theme.name } });
				}
			}
			return list;
		}

		public void UnlockGood(string id, string type, RequestObject requestObject)
		{
			Send("UnlockGood", requestObject, "id", id, "type", type);
		}

		public void CheckReviewState(int state, RequestObject requestObject)
		{
			Send("CheckReviewState", requestObject, "app_review_state", state);
		}

		/// <summary>
		/// Changes the user's offer offerId as action says (SpecialOfferManager.ACTION_*).
		/// </summary>
		public void addOfferForUser(string offerId, string action, RequestObject requestObject)
		{
			Send("addOfferForUser", requestObject, "offer_id", offerId, "offer_action", action);
		}

		public void SetOfferEndDate(int userOfferId, RequestObject requestObject)
		{
			Send("SetOfferEndDate", requestObject, "user_offer_id", userOfferId);
		}

		public void AddFoodContract(string foodContractId, RequestObject requestObject)
		{
			Send("AddFoodContract", requestObject, "food_contract_id", foodContractId);
		}

		public void UpdateFoodContract(string userFoodContractId, string actionType, string foodContractId, RequestObject requestObject)
		{
			Send("UpdateFoodContract", requestObject, "user_food_contract_id", userFoodContractId, "action_type", actionType, "food_contract_id", foodContractId);
		}

		/// <summary>
		/// Tells the server the player visited a social page ("fb_liked", "instagram", "twitter"); the
		/// game gives the reward itself.
		/// </summary>
		public void MarkUserLiked(string socialMedia, RequestObject requestObject)
		{
			Send("MarkUserLiked", requestObject, "social_media", socialMedia);
		}

		public void ClaimDailyReward(RequestObject requestObject)
		{
			Send("ClaimDailyReward", requestObject);
		}

		public void ClaimProgressiveEvent(int userEventId, int stepId, RequestObject requestObject)
		{
			Send("ClaimProgressiveEvent", requestObject, "user_event_id", userEventId, "step_id", stepId);
		}

		public void SendMail(string email, string title, string detail, int rateStars, RequestObject requestObject)
		{
			Send("SendMail", requestObject, "email", email, "title", title, "detail", detail, "rate_stars", rateStars);
		}

		public void AcceptFriendRequest(string friendId, RequestObject requestObject)
		{
			Send("AcceptFriendRequest", requestObject, "friend_id", friendId);
		}

		/// <summary>
		/// fromTo is the request's direction as the player sees it (FriendRequestData.REQUEST_STATE_*).
		/// </summary>
		public void RemoveFriendRequest(string friendId, string fromTo, RequestObject requestObject)
		{
			Send("RemoveFriendRequest", requestObject, "friend_id", friendId, "from_to", fromTo);
		}

		public void GetRandomUsers(RequestObject requestObject)
		{
			Send("GetRandomUsers", requestObject);
		}

		public void SearchNeighborByName(string name, RequestObject requestObject)
		{
			Send("SearchNeighborByName", requestObject, "name", name);
		}

		/// <summary>
		/// The gift's rewards go as a JSON list of RewardData dictionaries.
		/// </summary>
		public void AddGiftForFriend(string friendId, List<RewardData> rewards, RequestObject requestObject)
		{
			Send("AddGiftForFriend", requestObject, "receiver_id", friendId, "rewards", Json.Serialize(rewards.ConvertAll(r => (object)r.asJson)));
		}

		/// <summary>
		/// Buys the room of the config's kind cageId; the answer holds it as "user_cage".
		/// </summary>
		public void addCage(int cageId, RequestObject requestObject)
		{
			Send("addCage", requestObject, "cage_id", cageId);
		}

		public void ChangeParrotCage(string userBirdId, string userCageId, RequestObject requestObject)
		{
			Send("ChangeParrotCage", requestObject, "user_parrot_id", userBirdId, "user_cage_id", userCageId);
		}

		/// <summary>
		/// The puppy leaves the basket for the room userCageId (the game has taken the diamonds).
		/// </summary>
		public void ClaimBasketAndChangeParrotCage(string userBirdId, string userCageId, RequestObject requestObject)
		{
			Send("ClaimBasketAndChangeParrotCage", requestObject, "user_parrot_id", userBirdId, "user_cage_id", userCageId);
		}

		public void ChangeItemCage(string userItemId, string userCageId, RequestObject requestObject)
		{
			Send("ChangeItemCage", requestObject, "user_item_id", userItemId, "user_cage_id", userCageId);
		}

		/// <summary>
		/// The room secondUserCageId takes the first place of the room list from firstUserCageId.
		/// </summary>
		public void ChangeCagesOrder(int firstUserCageId, int secondUserCageId, RequestObject requestObject)
		{
			Send("ChangeCagesOrder", requestObject, "first_user_cage_id", firstUserCageId, "second_user_cage_id", secondUserCageId);
		}

		/// <summary>
		/// Reports an exception to the server; nobody waits for the answer.
		/// </summary>
		public void SendLog(Exception e, string message = "")
		{
			Send("SendLog", new RequestObject(), "message", message, "exception", e.ToString());
		}

		/// <summary>
		/// fields holds name, value pairs; null values are left out.
		/// </summary>
		private void Send(string action, RequestObject requestObject, params object[] fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			form["action"] = action;
			if (PreferenceManager.CheckUserId())
			{
				form["uid"] = PreferenceManager.GetUserID();
			}
			for (int i = 0; i + 1 < fields.Length; i += 2)
			{
				if (fields[i + 1] != null)
				{
					form[(string)fields[i]] = Convert.ToString(fields[i + 1], CultureInfo.InvariantCulture);
				}
			}
			string url = ServerUrl(UtilConstants.SERVER_URL);
			Task previous;
			TaskCompletionSource answered = new TaskCompletionSource();
			lock (client)
			{
				previous = lastRequest;
				lastRequest = answered.Task;
			}
			Task.Run(async () =>
			{
				await previous;
				object answer = null;
				string error = null;
				try
				{
					using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form)))
					{
						string text = await response.Content.ReadAsStringAsync();
						answer = Json.Deserialize(text);
						if (!response.IsSuccessStatusCode || answer == null)
						{
							error = action + ": " + (int)response.StatusCode + " " + text;
						}
					}
				}
				catch (Exception e)
				{
					error = action + ": " + e.Message;
				}
				answered.SetResult();
				try
				{
					if (error != null)
					{
						Debug.LogError(error);
						requestObject.onError?.Invoke(error);
					}
					else
					{
						requestObject.onSuccess?.Invoke(answer);
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			});
		}
	}
}
