using System;
using System.Collections;
using System.Collections.Generic;
using data;
using manager;
using UnityEngine;

namespace util
{
	public class Util
	{
		/// <summary>
		/// A material colour as it was before the dog was outlined.
		/// </summary>
		public class MaterialData
		{
			public Color color;

			public MaterialData(Color color)
			{
				this.color = color;
			}
		}

		/// <summary>
		/// A father and mother gene whose puppies get a given gene.
		/// </summary>
		public class GeneCouple
		{
			public int fathergeneID;
			public int mothergeneID;
		}

		// Navmesh areas: puppies keep to the floor (area 0); adults may also use the jump areas.
		public static readonly int adultAreaMask = -1;
		public static readonly int childAreaMask = 1;

		// The room's floor around the world origin, where dogs are placed.
		private static readonly Bounds roomBounds = new Bounds(Vector3.zero, new Vector3(6f, 0f, 6f));

		private static readonly int MIN_MOOD_PERCENT = 30;
		private static readonly int SPEED_UP_SECONDS_PER_FEATHER = 600;
		private static readonly int BREED_SPEED_UP_SECONDS_PER_FEATHER = 300;
		private static readonly int AVATAR_COUNT = 10;
		private static readonly Color OUTLINE_COLOR = new Color(1f, 0.9f, 0.5f, 1f);

		private static DogAI outlinedDog;

		public static string OptString(IDictionary json, string key, string defaultValue = null)
		{
			object value = json != null && json.Contains(key) ? json[key] : null;
			return value != null ? value.ToString() : defaultValue;
		}

		public static int OptInt(IDictionary json, string key, int defaultValue = 0)
		{
			return (int)OptDouble(json, key, defaultValue);
		}

		public static long OptLong(IDictionary json, string key, long defaultValue = 0)
		{
			return (long)OptDouble(json, key, defaultValue);
		}

		public static float OptFloat(IDictionary json, string key, float defaultValue = 0)
		{
			return (float)OptDouble(json, key, defaultValue);
		}

		private static double OptDouble(IDictionary json, string key, double defaultValue)
		{
			object value = json != null && json.Contains(key) ? json[key] : null;
			if (value is bool)
			{
				return (bool)value ? 1 : 0;
			}
			double result;
			if (value == null || !double.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
			{
				return defaultValue;
			}
			return result;
		}

		/// <summary>
		/// Pops the text up at the screen's centre (ToastLabel).
		/// </summary>
		public static void ShowToastMassage(string text, Color color, float time)
		{
			Debug.Log("Toast: " + text);
			GameObject toast = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ToastLabel"));
			toast.transform.parent = InputController.GetInstance().uiCamera.transform;
			toast.GetComponent<ToastLabel>().Init(null, text, color, 0);
		}

		/// <summary>
		/// 75 -> "01:15", 3725 -> "1:02:05", 90061 -> "1d 1:01:01".
		/// </summary>
		public static string convertTimeInSecondsToString(long seconds)
		{
			if (seconds < 0)
			{
				seconds = 0;
			}
			TimeSpan span = TimeSpan.FromSeconds(seconds);
			string time = span.Hours > 0 || span.Days > 0 ? string.Format("{0}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds) : string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
			return span.Days > 0 ? span.Days + "d " + time : time;
		}

		public static string KiloFormat(int value)
		{
			if (value >= 1000000)
			{
				return (value / 1000000f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "M";
			}
			if (value >= 1000)
			{
				return (value / 1000f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "K";
			}
			return value.ToString();
		}

		/// <summary>
		/// Feathers to finish a timer now: one for each started 10 minutes.
		/// </summary>
		public static int CalculateNonBreedSpeedUpFeatherBasedOnRemainingTime(long remainingSeconds)
		{
			return FeathersForTime(remainingSeconds, SPEED_UP_SECONDS_PER_FEATHER);
		}

		/// <summary>
		/// Feathers to finish a breeding now: one for each started 5 minutes.
		/// </summary>
		public static int CalculateSpeedUpFeatherBasedOnRemainingTime(long remainingSeconds)
		{
			return FeathersForTime(remainingSeconds, BREED_SPEED_UP_SECONDS_PER_FEATHER);
		}

		private static int FeathersForTime(long remainingSeconds, int secondsPerFeather)
		{
			return remainingSeconds <= 0 ? 0 : (int)((remainingSeconds + secondsPerFeather - 1) / secondsPerFeather);
		}

		public static string getLoadUrlByType(string type, string id)
		{
			switch (type)
			{
				case "character":
					return UtilConstants.CHARACTER_ICON_URL + id + ".png";
				case "avatar":
					return UtilConstants.AVATAR_ICON_URL + id + ".png";
				case "dog":
					return UtilConstants.SHOP_BIRDS_SMALL_URL + id + ".png";
				default:
					return UtilConstants.SHOP_BIRDS_URL + id + ".png";
			}
		}

		public static string getLoadPathByType(string type)
		{
			switch (type)
			{
				case "character":
					return UtilConstants.CHARACTER_ICONS_PATH;
				case "avatar":
					return UtilConstants.AVATAR_ICONS_PATH;
				case "dog":
					return UtilConstants.SHOP_BIRD_SMALL_PATH;
				default:
					return UtilConstants.SHOP_BIRD_PATH;
			}
		}

		public static List<string> getUserAvialableAvatars()
		{
			List<string> avatars = new List<string>();
			for (int i = 1; i <= AVATAR_COUNT; i++)
			{
				avatars.Add(i.ToString());
			}
			// A player signed in with Facebook may also show his Facebook picture.
			if (!DataManager.GetInstanse().userData.fbId.Equals(string.Empty))
			{
				avatars.Add("fb");
			}
			return avatars;
		}

		/// <summary>
		/// The gene couples of the shop's dogs that have the gene, each in both orders (either
		/// parent may carry either gene, as GetChildGeneIdByParentsGenes reads them).
		/// </summary>
		public static List<GeneCouple> GetParentGenes(string geneId)
		{
			List<GeneCouple> couples = new List<GeneCouple>();
			foreach (ShopBirdData dog in ShopDataManager.GetInstance().allShopBirds)
			{
				if (dog.geneId.ToString() == geneId)
				{
					foreach (GeneCouple couple in new[] { new GeneCouple { fathergeneID = dog.fatherGeneId, mothergeneID = dog.motherGeneId }, new GeneCouple { fathergeneID = dog.motherGeneId, mothergeneID = dog.fatherGeneId } })
					{
						if (!couples.Exists(c => c.fathergeneID == couple.fathergeneID && c.mothergeneID == couple.mothergeneID))
						{
							couples.Add(couple);
						}
					}
				}
			}
			return couples;
		}

		/// <summary>
		/// The gene a couple's puppy gets: that of the shop dog with these parent genes, else the
		/// father's.
		/// </summary>
		public static string GetChildGeneIdByParentsGenes(int fatherGeneId, int motherGeneId)
		{
			foreach (ShopBirdData dog in ShopDataManager.GetInstance().allShopBirds)
			{
				if ((dog.fatherGeneId == fatherGeneId && dog.motherGeneId == motherGeneId) || (dog.fatherGeneId == motherGeneId && dog.motherGeneId == fatherGeneId))
				{
					return dog.geneId.ToString();
				}
			}
			return fatherGeneId.ToString();
		}

		/// <summary>
		/// The threshold under which a dog shows its hunger bubble.
		/// </summary>
		public static float getDogMinHungerPercent(BirdData dogData)
		{
			return dogData.maxValue * MIN_MOOD_PERCENT / 100f;
		}

		/// <summary>
		/// The threshold under which a dog shows its sad bubble.
		/// </summary>
		public static float getDogMinHappinesPercent(BirdData dogData)
		{
			return dogData.maxValueHappy * MIN_MOOD_PERCENT / 100f;
		}

		/// <summary>
		/// Whether a dog at from can walk to target: the target must lie on the nav mesh of its areas
		/// within the given distance.
		/// </summary>
		public static bool CanReachPosition(Vector3 from, int areaMask, Vector3 target, float maxDistance)
		{
			NavMeshHit hit;
			return NavMesh.SamplePosition(from, out hit, maxDistance, areaMask) && NavMesh.SamplePosition(target, out hit, maxDistance, areaMask);
		}

		public static Vector3 GetRandomPosition(int areaMask)
		{
			return GetPositionInBounds(roomBounds, Vector3.zero, 0, 1, areaMask);
		}

		/// <summary>
		/// A walkable point inside bounds given in the local space of an object at a position, turned
		/// by a y rotation and scaled.
		/// </summary>
		public static Vector3 GetPositionInBounds(Bounds bounds, Vector3 objectWithBoundsPosition, float objectRotation, float objectScale, int areaMask)
		{
			Vector3 local = new Vector3(UnityEngine.Random.Range(bounds.min.x, bounds.max.x), bounds.center.y, UnityEngine.Random.Range(bounds.min.z, bounds.max.z));
			Vector3 point = objectWithBoundsPosition + Quaternion.Euler(0, objectRotation, 0) * (local * objectScale);
			NavMeshHit hit;
			return NavMesh.SamplePosition(point, out hit, 5, areaMask) ? hit.position : objectWithBoundsPosition;
		}

		/// <summary>
		/// Shadow, particle and (unless allowed) outline materials keep their own colours.
		/// </summary>
		public static bool CheckForSpecialShader(Renderer renderer, int materialIndex, bool allowOutline)
		{
			Shader shader = renderer.materials[materialIndex].shader;
			string name = shader != null ? shader.name : string.Empty;
			return name.Contains("Shadow") || name.StartsWith("Particles/") || (!allowOutline && name.Contains("Outline"));
		}

		/// <summary>
		/// Tints the dog's materials to mark it as selected; the previous selection goes back to its
		/// colours.
		/// </summary>
		public static void OutlineDog(GameObject dog)
		{
			ResetDogMaterials();
			outlinedDog = dog.GetComponent<DogAI>();
			SetDogColors(outlinedDog, true);
		}

		public static void ResetDogMaterials()
		{
			if (outlinedDog != null)
			{
				SetDogColors(outlinedDog, false);
			}
			outlinedDog = null;
		}

		private static void SetDogColors(DogAI dog, bool outlined)
		{
			foreach (KeyValuePair<Renderer, List<MaterialData>> pair in dog.childRenderers)
			{
				int k = 0;
				for (int j = 0; j < pair.Key.materials.Length && k < pair.Value.Count; j++)
				{
					if (!CheckForSpecialShader(pair.Key, j, false))
					{
						Color color = pair.Value[k++].color;
						pair.Key.materials[j].color = outlined ? color * OUTLINE_COLOR : color;
					}
				}
			}
		}

		/// <summary>
		/// The UI camera's world position over a point of the room, where a bubble above it is put.
		/// </summary>
		public static Vector3 ConvertPositionFrom3DTo2D(Vector3 position)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(position);
			Vector3 ui = InputController.GetInstance().uiCamera.ScreenToWorldPoint(screen);
			return new Vector3(ui.x, ui.y, 0f);
		}

		/// <summary>
		/// Where the main camera's ray through a screen point meets the plane at depth z.
		/// </summary>
		public static Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
		{
			Ray ray = Camera.main.ScreenPointToRay(screenPosition);
			return ray.origin + ray.direction * ((z - ray.origin.z) / ray.direction.z);
		}

		public static void PunchScaleGO(GameObject go)
		{
			Punch(go.transform, 1.3f, 0.3f);
		}

		public static void BounceIcon(Transform icon, float scale)
		{
			Punch(icon, scale, 0.5f);
		}

		/// <summary>
		/// Grows the object to scale times its size and eases it back.
		/// </summary>
		private static void Punch(Transform target, float scale, float duration)
		{
			TweenScale tween = target.GetComponent<TweenScale>();
			if (tween == null)
			{
				tween = target.gameObject.AddComponent<TweenScale>();
				tween.to = target.localScale;
			}
			tween.from = tween.to * scale;
			tween.duration = duration;
			tween.ResetToBeginning();
			tween.Play(true);
		}

		/// <summary>
		/// An elixir's name from the config; empty for an unknown id.
		/// </summary>
		public static string GetElixirNameById(int elixirId)
		{
			ElixirData elixir = GetConfigElixir(elixirId);
			return elixir == null ? string.Empty : elixir.name;
		}

		/// <summary>
		/// An elixir's colour from the config; white for an unknown id.
		/// </summary>
		public static Color GetElixirColor(int elixirId)
		{
			ElixirData elixir = GetConfigElixir(elixirId);
			return elixir == null ? Color.white : elixir.color;
		}

		private static ElixirData GetConfigElixir(int elixirId)
		{
			foreach (ElixirData elixir in DataManager.GetInstanse().userData.configData.elixirDataList)
			{
				if (elixir.id == elixirId)
				{
					return elixir;
				}
			}
			return null;
		}

		/// <summary>
		/// The highest roulette tier the points reach (the tiers ascend by points); 0 when none.
		/// </summary>
		public static int GetRouletteTireIndexByPoints(int points)
		{
			List<RouletteData> tiers = DataManager.GetInstanse().userData.configData.rouletteDataList;
			int tier = 0;
			for (int i = 0; i < tiers.Count; i++)
			{
				if (points >= tiers[i].point)
				{
					tier = i;
				}
			}
			return tier;
		}

		/// <summary>
		/// Flies a "+count" coin, feather, food or bone label up from an object (or the screen's
		/// centre), then refreshes the HUD if asked.
		/// </summary>
		public static void AnimateMoney(int count, bool slow, Transform fromObj, bool isFromUI = true, float delay = 0, bool updateHud = false, CoinPrefab.Type type = CoinPrefab.Type.Coin)
		{
			GameObject coin = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/CoinPrefab"));
			coin.transform.parent = InputController.GetInstance().uiCamera.transform;
			CoinPrefab coinPrefab = coin.GetComponent<CoinPrefab>();
			coinPrefab.Init(count, slow, fromObj, isFromUI, delay, type, 100);
			if (updateHud)
			{
				coinPrefab.SetValues();
			}
		}
	}
}
