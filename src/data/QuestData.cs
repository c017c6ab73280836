/*
 * Parses one quest from a JSON dictionary into timing fields, state flags, localized texts, reward
 * lists, assigned dogs and input requirements. Title and description come from LocalizationManager
 * by quest info id, with the story lookups for type story and the daily lookups for any other
 * type. An empty result falls back to the JSON text. InitRewards runs during construction and tags
 * each RewardData with this quest as its container. The nested classes each read one entry of a
 * JSON list, with missing keys reading as 0 or null.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using manager;
using MiniJSON;
using util;

namespace data
{
public class QuestData : ObjectData
{
		public class QuestBirdData
		{
				public QuestBirdData (IDictionary json)
				{
						this.userBirdId = Util.OptInt (json, "user_parrot_id", 0);
						this.birdId = Util.OptInt (json, "parrot_id", 0);
						this.name = Util.OptString (json, "name", null);
						this.rarityID = Util.OptInt (json, "rarity_id", 0);
						this.tokenID = Util.OptInt (json, "token_id", 0);
						this.slotId = Util.OptInt (json, "slot_id", 0);
				}

				/// <summary>
				/// newBirdId goes into userBirdId and newId into birdId, so callers must pass the
				/// user-owned id first.
				/// </summary>
				public QuestBirdData (int newBirdId, int newId, string newName, int rarityiD, int tokenId, int slotId)
				{
						this.birdId = newId;
						this.userBirdId = newBirdId;
						this.name = newName;
						this.rarityID = rarityiD;
						this.tokenID = tokenId;
						this.slotId = slotId;
				}

				public int userBirdId;
				public int birdId;
				public string name;
				public int rarityID;
				public int tokenID;
				public int slotId { get; set; }
		}
	
		/// <summary>
		/// One entry of quest_input_requirments, where min_level is stored in level and each
		/// missing key reads as 0.
		/// </summary>
		public class QuestInputReqData
		{
				public QuestInputReqData (IDictionary reqData)
				{
						this.geneId = Util.OptInt (reqData, "gene_id", 0);
						this.rarityId = Util.OptInt (reqData, "rarity_id", 0);
						this.gender = Util.OptInt (reqData, "gender", 0);
						this.specie = Util.OptInt (reqData, "specie", 0);
						this.level = Util.OptInt (reqData, "min_level", 0);
						this.requirmentPoint = Util.OptInt (reqData, "requirment_point", 0);
				}

				public int geneId { get; set; }

				public int rarityId { get; set; }

				public int gender { get; set; }

				public int specie { get; set; }

				public int level { get; set; }

				public int requirmentPoint { get; set; }
		}

		public IList<QuestInputReqData> questInputRequirments = new List<QuestInputReqData> ();
		public List<RewardData> successRewards = new List<RewardData> ();
		public List<RewardData> failureRewards = new List<RewardData> ();
		public List<QuestBirdData> questDog = new List<QuestBirdData> ();
		public static readonly string DAILY = "daily";
		public static readonly string STORY = "story";

		public QuestData (IDictionary json)
		{
				Id = Util.OptInt (json, "user_quest_id", 0);
				questSlotId = Util.OptInt (json, "quest_slot_id", 0);
				coolDownDuration = Util.OptInt (json, "cool_down_duration", 0);
				Type = Util.OptString (json, "type", null);
				QuestInfoID = Util.OptInt (json, "quest_info_id", 0);
				// The type key must be present, since Equals is called on the value. Anything
				// other than story, including an empty string, takes the daily branch.
				if (Type.Equals (STORY)) {
						Description = LocalizationManager.instance.GetStoryQuestDescriptionById (QuestInfoID);

						Title = LocalizationManager.instance.GetStoryQuestTitleById (QuestInfoID);

				} else {
						Description = LocalizationManager.instance.GetDailyQuestDescriptionById (QuestInfoID);
						Title = LocalizationManager.instance.GetDailyQuestTitleById (QuestInfoID);
				}

				// Only an exactly empty string triggers the fallback, and if the JSON key is also
				// missing the value becomes null.
				if (Description == string.Empty) {
						Description = Util.OptString (json, "description", null);
				}
				if (Title == string.Empty) {
						Title = Util.OptString (json, "title", null);
				}

				QuestIcon = Util.OptString (json, "icon", null);
				Duration = Util.OptLong (json, "duration", 0);
				QuestRairityID = Util.OptString (json, "quest_rarity_id", null);
				QuestRairityName = Util.OptString (json, "rarity_name", null);
				TimeRemaining = Util.OptLong (json, "remaining_time", 0);
				// Each flag is true only when the value is exactly 1, so 0, 2 or a missing key all
				// give false.
				isQuestStarted = Util.OptInt (json, "is_started", 0) == 1;
				isQuestCompleted = Util.OptInt (json, "is_completed", 0) == 1;
				isCurrentQuest = Util.OptInt (json, "is_current_quest", 0) == 1;
				questPoint = Util.OptInt (json, "quest_point", 0);
				chapterId = Util.OptInt (json, "chapter_id", 0);

				// The chapter name always uses the story lookup, whatever the quest type.
				chapterName = LocalizationManager.instance.GetStoryQuestChapterName (chapterId);
				if (chapterName == string.Empty) {
						chapterName = Util.OptString (json, "chapter_name", null);
				}

				successProcent = Util.OptInt (json, "success_percent", 0);
				questPrice = Util.OptInt (json, "quest_price", 0);
				// quest_reward and quest_input_requirments are read without a presence check,
				// while quest_input_data is skipped when missing or null.
				this.InitRewards ((IDictionary)json ["quest_reward"]);
				if (json.Contains ("quest_input_data") && json ["quest_input_data"] != null) {

						List<object> questBirdDatas = (List<object>)json ["quest_input_data"];
						for (int i = 0; i < questBirdDatas.Count; i++) {
								QuestBirdData itemData = new QuestBirdData ((IDictionary)questBirdDatas [i]);
								questDog.Add (itemData);
						}
				}

				List<object> allRequirments = (List<object>)json ["quest_input_requirments"];
				QuestInputReqData question = null;
				for (int i = 0; i < allRequirments.Count; i++) {
						question = new QuestInputReqData ((IDictionary)allRequirments [i]);
						questInputRequirments.Add (question);
				}
		}

		public string Title { get; set; }

		public int Id { get; set; }

		public int QuestInfoID { get; set; }

		public string Type { get; set; }

		public string Description { get; set; }

		public string QuestIcon { get; set; }

		public long Duration { get; set; }

		public long TimeRemaining { get; set; }

		/// <summary>
		/// The constructor does not set this field, so it stays 0 until assigned.
		/// </summary>
		public long durationBeforeSpeedUp;

		public string QuestRairityID { get; set; }

		public string QuestRairityName { get; set; }

		public bool isQuestStarted { get; set; }

		public bool isQuestCompleted { get; set; }

		public bool isCurrentQuest { get; set; }

		public int questSlotId { set; get; }

		public int coolDownDuration { set; get; }

		public int questPoint { set; get; }

		public int chapterId { set; get; }

		public string chapterName { get; set; }

		public int successProcent { get; set; }

		public int questPrice { get; set; }

		private void Start ()
		{

		}

		private void Update ()
		{

		}

		/// <summary>
		/// Both the success and failure arrays must be present. Each entry becomes a RewardData
		/// whose containerData is this quest, added in JSON order. A second call appends to the
		/// lists rather than replacing them.
		/// </summary>
		public void InitRewards (IDictionary allRewards)
		{
				IList<object> rewards = (IList<object>)allRewards ["success"];
				RewardData reward = null;
				for (int i = 0; i < rewards.Count; i++) {
						reward = new RewardData ((IDictionary)rewards [i]);
						reward.containerData = this;
						this.successRewards.Add (reward);
				}

				rewards = (IList<object>)allRewards ["failure"];
				for (int i = 0; i < rewards.Count; i++) {
						reward = new RewardData ((IDictionary)rewards [i]);
						reward.containerData = this;
						this.failureRewards.Add (reward);
				}
		}
}
}
