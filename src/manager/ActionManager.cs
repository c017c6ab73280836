using data;
using UnityEngine;

namespace manager
{
	/// <summary>
	/// Applies the player's currency and card changes to the user data, refreshes the counters on
	/// the game screen and, when asked, shows the floating amount (CoinPrefab).
	/// </summary>
	public class ActionManager
	{
		public enum Actions
		{
			ACTION_ADD_COIN,
			ACTION_ADD_COIN_BY_CAGE,
			ACTION_ADD_FEATHER,
			ACTION_ADD_FOOD,
			ACTION_ADD_BONE,
			ACTION_ADD_CARD,
			ACTION_SELL_BIRD,
			ACTION_LOVE,
			ACTION_BUY_OFFER,
			ACTION_STORY_QUEST_CLAIM,
			ACTION_DAILY_QUEST_REMAINING_CLAIM,
			ACTION_FOOD_UPGRADE_CLAIM,
			ACTION_BREED_COOL_DOWN_CLAIM,
			ACTION_BASKET_CLAIM,
			ACTION_ADD_CAGE,
			ACTION_SKIP_GOAL
		}

		public static readonly string COIN_PREFAB_PATH = "Prefabs/CoinPrefab";
		public static readonly string LOVE_PARTICLES = "ParticleLove";
		public static readonly int COIN_PANEL_DEPTH = 50;
		public static readonly float TWEEN_DELAY_STEP = 0.2f;

		private static ActionManager instance;

		/// <summary>
		/// True while a floating amount is on screen; each further one starts tweenDelay later.
		/// CoinPrefab clears both when it is done.
		/// </summary>
		public bool isAnimating;

		public float tweenDelay;

		public static ActionManager getInstanse()
		{
			if (instance == null)
			{
				instance = new ActionManager();
			}
			return instance;
		}

		/// <summary>
		/// value is the amount to add (negative to spend) for the currencies, the CardData to add
		/// (its count) for ACTION_ADD_CARD, the price to pay in feathers for ACTION_BUY_OFFER and ACTION_SKIP_GOAL, the
		/// price paid for ACTION_ADD_CAGE (the new room is already in the cages), the dog's GameObject for ACTION_LOVE and the sold BirdData for ACTION_SELL_BIRD (its reward is
		/// already given, only the counters are refreshed).
		/// </summary>
		public void DoAction(Actions action, object value, bool animate = true)
		{
			UserData userData = DataManager.GetInstanse().userData;
			// A quest's wait paid off ends on the server too.
			if (action == Actions.ACTION_STORY_QUEST_CLAIM)
			{
				HttpClientManager.getInstance().SpeedUpQuest(QuestsManager.GetInstance().GetStoryQuestData().Id, QuestData.STORY, new HttpClientManager.RequestObject());
			}
			else if (action == Actions.ACTION_DAILY_QUEST_REMAINING_CLAIM)
			{
				HttpClientManager.getInstance().SpeedUpQuest(0, QuestData.DAILY, new HttpClientManager.RequestObject());
			}
			switch (action)
			{
			case Actions.ACTION_ADD_COIN:
			case Actions.ACTION_ADD_COIN_BY_CAGE:
				userData.coin += (int)value;
				ShowAmount((int)value, CoinPrefab.Type.Coin, animate);
				break;
			case Actions.ACTION_ADD_FEATHER:
			case Actions.ACTION_STORY_QUEST_CLAIM:
			case Actions.ACTION_DAILY_QUEST_REMAINING_CLAIM:
			case Actions.ACTION_FOOD_UPGRADE_CLAIM:
			case Actions.ACTION_BREED_COOL_DOWN_CLAIM:
			case Actions.ACTION_BASKET_CLAIM:
				userData.feather += (int)value;
				ShowAmount((int)value, CoinPrefab.Type.Diamond, animate);
				break;
			case Actions.ACTION_BUY_OFFER:
			case Actions.ACTION_SKIP_GOAL:
				userData.feather -= (int)value;
				ShowAmount(-(int)value, CoinPrefab.Type.Diamond, animate);
				break;
			case Actions.ACTION_ADD_FOOD:
				userData.food += (int)value;
				ShowAmount((int)value, CoinPrefab.Type.Food, animate);
				break;
			case Actions.ACTION_ADD_BONE:
				userData.bone += (int)value;
				ShowAmount((int)value, CoinPrefab.Type.Silver, animate);
				break;
			case Actions.ACTION_ADD_CARD:
				userData.UpdateUserCard((CardData)value);
				break;
			case Actions.ACTION_LOVE:
				ShowLove((GameObject)value);
				break;
			case Actions.ACTION_ADD_CAGE:
				// The room just bought is the last one; its kind says which currency paid.
				CageData cage = userData.cages[userData.cages.Count - 1];
				if (DataManager.GetInstanse().GetCageLevelData(cage.cageId).type.Equals(CageLevelData.TYPE_DIAMOND))
				{
					userData.feather -= (int)value;
				}
				else
				{
					userData.coin -= (int)value;
				}
				break;
			}
			RefreshCounters(userData);
		}

		private void RefreshCounters(UserData userData)
		{
			GameScene gameScene = GameScene.instance;
			if (gameScene == null)
			{
				return;
			}
			gameScene.SetCoins(userData.coin);
			gameScene.SetFeathers(userData.feather);
			gameScene.SetFood(userData.food);
			gameScene.SetBone(userData.bone);
		}

		private void ShowAmount(int amount, CoinPrefab.Type type, bool animate)
		{
			if (!animate || amount == 0 || InputController.GetInstance() == null)
			{
				return;
			}
			GameObject coin = NGUITools.AddChild(InputController.GetInstance().uiCamera.gameObject, Resources.Load<GameObject>(COIN_PREFAB_PATH));
			coin.GetComponent<CoinPrefab>().Init(amount, false, null, true, tweenDelay, type, COIN_PANEL_DEPTH);
			tweenDelay += TWEEN_DELAY_STEP;
			isAnimating = true;
		}

		/// <summary>
		/// Hearts over a petted dog; DogAI removes them when the finger is lifted.
		/// </summary>
		private void ShowLove(GameObject dogObject)
		{
			DogAI dog = dogObject.GetComponent<DogAI>();
			dog.happyParticles = ParticlesManager.GetInstance().Create(LOVE_PARTICLES, dog.transform.position);
			dog.happyParticles.transform.parent = dog.transform;
		}
	}
}
