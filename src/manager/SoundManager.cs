/*
 * Loads audio clips from Resources under "Music/" and "Sounds/" and plays them on AudioSources
 * that callers pass in, mostly those of GameScene. Sound effects with variants are named as a
 * prefix plus a number. Start runs InitSounds, which builds the prefix-to-variants table and the
 * preload list. GetRandomSoundNameByKey picks one variant, and loadSounds fills the static clip
 * cache that playSound also uses. Every frame, Update restarts one of two background tracks
 * whenever the scene's music source has stopped and is not muted. The music and sound preferences
 * come from PreferenceManager and are applied as mutes.
 */
using UnityEngine;
using System.Collections.Generic;
using util;

namespace manager
{
	public class SoundManager : MonoBehaviour
	{
		/// <summary>
		/// Instances come from AddComponent in getInstance, not from this constructor.
		/// </summary>
		private SoundManager ()
		{
		}
		public AudioSource currentMusic;
		public AudioSource currentDialogMusic;
		public int muteMuisc { set; get; }
		public int muteSound { set; get; }

		public static string BREED_START_SOUND = "breed-start-new";
		public static string BUTTON_SOUND = "button-new";
		public static string BUY_DECOR_SOUND = "buy-decor-new";
		public static string LEVEL_UP_SOUND = "levelup-dialog-new";
		public static string REWARD_DIALOG_SOUND = "reward-dialog-new";
		public static string ROOM_TRANSITION_SOUND = "room-transition-new";
		public static string SELL_DECOR_SOUND = "sell-decor-new";
		public static string COIN_CLAIM = "coin_claim";
		public static string FAIRY = "fairy";
		public static string FOOD = "food";
		public static string POWER = "power";
		public static string KITCHEN = "kitchen";
		public static string KITCHEN_ON = "kitchen_on";
		public static string KITCHEN_OFF = "kitchen_off";
		public static string FILL_FOOD = "fill_food_";
		public static string PICK_COINS = "pick_coins_";
		public static string MOVE_DECORATION = "move_decoration_";
		public static string PICK_ITEMS = "pick_items_";
		public static string CLICK_BUY = "click_buy_";
		public static string CLICK_BUY_PREMIUM = "click_buy_premium_";
		public static string CLICK_CONFIRM = "click_confirm_";
		public static string CLICK_ERROR = "click_error_";
		public static string CLICK_NORMAL = "click_normal_";
		public static string CLICK_SHOP = "click_shop_";

		private static string music_part1 = "Dogs Music part 1";
		private static string music_part2 = "Dogs Music part 2";

		private List<string> preloadSounds = new List<string>();
		private static Dictionary<string, AudioClip> musicMap = new Dictionary<string, AudioClip>();
		private static Dictionary<string, AudioClip> soundMap = new Dictionary<string, AudioClip>();
		/// <summary>
		/// Maps each sound prefix to its variant numbers. PICK_COINS with {1,2,3,4} stands for
		/// "pick_coins_1" through "pick_coins_4".
		/// </summary>
		private static Dictionary<string, int[]> soundsDictionary = new Dictionary<string, int[]>();
		private static string musicPath = "Music/";
		private static string soundPath = "Sounds/";

		private string getMusicFilePath(string musicName)
		{
			return musicPath + musicName;
		}

		private string getSoundFilePath(string soundName)
		{
			return soundPath + soundName;
		}

		void InitSounds()
		{
			// The dictionary is static and outlives instances, so clearing it stops Add from
			// throwing on duplicate keys when a later instance runs Start.
			soundsDictionary.Clear();

			soundsDictionary.Add(FILL_FOOD, new int[]{ 1,2 });
			soundsDictionary.Add(PICK_COINS, new int[]{ 1,2,3,4 });
			soundsDictionary.Add(MOVE_DECORATION, new int[]{ 1 });
			soundsDictionary.Add(PICK_ITEMS, new int[]{ 1,2 });
			soundsDictionary.Add(CLICK_BUY, new int[]{ 1 });
			soundsDictionary.Add(CLICK_BUY_PREMIUM, new int[]{ 1 });
			soundsDictionary.Add(CLICK_CONFIRM, new int[]{ 1 });
			soundsDictionary.Add(CLICK_ERROR, new int[]{ 1 });
			soundsDictionary.Add(CLICK_NORMAL, new int[]{ 1 });
			soundsDictionary.Add(CLICK_SHOP, new int[]{ 1 });
			foreach(KeyValuePair<string, int[]> keyValue in soundsDictionary)
			{
				int[] array = keyValue.Value;
				for(int arrayIterator = 0; arrayIterator < array.Length; arrayIterator++)
				{
					preloadSounds.Add(keyValue.Key + array[arrayIterator]);
				}
			}
		}

		/// <summary>
		/// Random.Range with int bounds excludes the upper bound, so every index can be picked.
		/// FILL_FOOD gives "fill_food_1" or "fill_food_2". An unknown key, or one looked up before
		/// InitSounds has run, throws inside the try. The exception is logged and an empty string
		/// is returned.
		/// </summary>
		public string GetRandomSoundNameByKey(string key)
		{
			string str = string.Empty;
			try{
				int arrayIndex = Random.Range(0, soundsDictionary[key].Length);
				int soundIndex = soundsDictionary[key][arrayIndex];
				str = (key + soundIndex);
			}catch(System.Exception r) { Debug.Log(r.Message + "\n" + r.StackTrace); }
			return str;
		}

		private static SoundManager instance;

		public static SoundManager getInstance ()
		{
			if (instance == null) {
				// Start, and with it InitSounds, runs only later, once Unity starts the new
				// component.
				instance = new GameObject ("SoundManager").AddComponent<SoundManager> ();
			}
			return instance;
		}

		public static void ClearInstance ()
		{
			// Only the reference is dropped. The GameObject stays, and the next getInstance
			// creates another one.
			instance = null;
		}
		
		public void PlayGameMusic (AudioSource source)
		{
			if (currentMusic != null &&	currentMusic.clip != null) {
				currentMusic.Stop ();
				currentMusic.clip = null;
			}
			
			if (source == null) {
				return;
			}
			
			currentMusic = source;
			
			AudioClip clip = null;
			// Random.Range(0, 2) returns 0 or 1, so each track is picked with equal odds.
			if (Random.Range (0, 2) == 0) {
				clip = (AudioClip)Resources.Load (getMusicFilePath (music_part1));
			} else {
				clip = (AudioClip)Resources.Load (getMusicFilePath (music_part2));
			}
			if (clip == null) {
				return;
			}
			
			currentMusic.clip = clip;
			
			if (PreferenceManager.getInstance ().GetMusic () == 0) {
				// The mute is only ever set here, never cleared. Once it is set, Update stops
				// restarting the music.
				currentMusic.mute = true;
			}
			
			currentMusic.Play ();
		}

		public void PlayMusic (AudioSource source)
		{
			// This plays whatever clip the caller has already put on the source.
			currentDialogMusic = source;

			if (PreferenceManager.getInstance ().GetMusic () == 0) {
				currentDialogMusic.mute = true;
			}

			currentDialogMusic.Play ();
		}

		private GameScene gameScene;

		// Use this for initialization
		void Start ()
		{
			gameScene = GameScene.instance;
			InitSounds();
		}
		
		// Update is called once per frame
		void Update ()
		{
			// When a clip fails to load, the source stays stopped, so the next frame tries again.
			if (gameScene != null && !gameScene.musicSource.isPlaying && !gameScene.musicSource.mute) {
				PlayGameMusic (gameScene.musicSource);
			}
		}
		
		/** Plays a sound at the given looping mode.*/
		public void playSound (string soundName, AudioSource source, bool flag = false)
		{
			try {
			if (source == null) {
				return;
			}
			AudioClip sound;
			// TryGetValue leaves sound null when the name is not cached, and a clip is then loaded
			// and cached on first use.
			soundMap.TryGetValue(soundName, out sound);
			if (sound == null) {
				sound = (AudioClip)Resources.Load (getSoundFilePath(soundName));
				if (sound == null) {
					return;
				}
				soundMap.Add (soundName, sound);
			}
			if(PreferenceManager.getInstance().GetSound() == 0)
			{
				// With sound turned off, all of the scene's sound sources are muted before the
				// clip is assigned and played.
				MuteSounds();
			}
			// flag sets looping, so true keeps the clip repeating until it is stopped.
			source.loop = flag;
			source.clip = sound;
			source.Play ();
			} catch(System.Exception r) { Debug.Log(r.Message + "\n" + r.StackTrace); }
		}

		private bool isLoaded = false;
		public void loadSounds()
		{
			// isLoaded belongs to the instance, while soundMap is static, so a new instance walks
			// the list again but skips names that are already cached.
			if(!isLoaded)
			{
				for(int soundIterator = 0; soundIterator < preloadSounds.Count; soundIterator++)
				{
					// Names that are already cached are kept as they are and not loaded again, and
					// a clip that fails to load is stored as null.
					if (!soundMap.ContainsKey (preloadSounds[soundIterator])) {
						AudioClip sound = (AudioClip)Resources.Load (getSoundFilePath(preloadSounds[soundIterator]));
						soundMap.Add (preloadSounds[soundIterator], sound);
					}
				}
				isLoaded =	true;
			}
		}

		public void MuteSounds()
		{
			// GameScene.instance is fetched again so that this works even before Start has set
			// gameScene.
			gameScene = GameScene.instance;
			gameScene.clickSoundSource.mute	=	true;
			gameScene.cleanSoundSource.mute	=	true;
			gameScene.eggHatchSoundSource.mute	=	true;
			gameScene.wheelSource.mute	=	true;
			gameScene.dialogSoundSource.mute	=	true;
			MuteDogSound(true);
		}

		public void UnMuteSounds()
		{
			gameScene = GameScene.instance;
			gameScene.clickSoundSource.mute	=	false;
			gameScene.cleanSoundSource.mute	=	false;
			gameScene.eggHatchSoundSource.mute	=	false;
			gameScene.wheelSource.mute	=	false;
			gameScene.dialogSoundSource.mute	=	false;
			MuteDogSound(false);
		}

		public void MuteDogSound(bool muteFlag)
		{
			// Only bird objects with a DogAI component and a direct child named "dogSound" are
			// affected.
			for(int i=0; i < DataManager.GetInstanse().birdObjects.Count; i++)
			{
				if(DataManager.GetInstanse().birdObjects[i].GetComponent<DogAI>() != null)
				{
					Transform dogSound	=	DataManager.GetInstanse().birdObjects[i].transform.Find("dogSound");
					if(dogSound != null)
					{
						dogSound.GetComponent<AudioSource>().mute	=	muteFlag;
					}
				}
			}
		}
	}
}
