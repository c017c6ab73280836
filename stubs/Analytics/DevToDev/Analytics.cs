// Stand-in for the DevToDev SDK's Analytics: prints each event and user setting instead of sending it.
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace DevToDev
{
	public static class Analytics
	{
		public static string UserId
		{
			set => EventLog.Print("devtodev UserId " + value);
		}

		public static string ApplicationVersion
		{
			set => EventLog.Print("devtodev ApplicationVersion " + value);
		}

		public static void Initialize(string appKey, string appSecret)
		{
			EventLog.Print("devtodev Initialize " + appKey);
		}

		public static void CurrentLevel(int level)
		{
			EventLog.Print("devtodev CurrentLevel " + level);
		}

		public static void LevelUp(int level, Dictionary<string, int> resources)
		{
			EventLog.Print("devtodev LevelUp " + level, resources);
		}

		public static void Tutorial(int step)
		{
			EventLog.Print("devtodev Tutorial " + step);
		}

		public static void CustomEvent(string eventName, CustomEventParams eventParams)
		{
			EventLog.Print("devtodev CustomEvent " + eventName, eventParams.values);
		}

		public static void CurrencyAccrual(int amount, string currencyName, AccrualType accrualType = AccrualType.Earned)
		{
			EventLog.Print("devtodev CurrencyAccrual " + currencyName + " " + amount + " " + accrualType);
		}

		public static void InAppPurchase(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice, string purchaseCurrency)
		{
			EventLog.Print("devtodev InAppPurchase " + purchaseId + " " + purchaseType + " amount=" + purchaseAmount + " price=" + purchasePrice + " " + purchaseCurrency);
		}

		public static void RealPayment(string paymentId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
		{
			EventLog.Print("devtodev RealPayment " + paymentId + " " + inAppName + " " + inAppPrice + " " + inAppCurrencyISOCode);
		}

		public static void StartProgressionEvent(string locationName, LocationEventParams eventParams)
		{
			EventLog.Print("devtodev StartProgressionEvent " + locationName, eventParams.values);
		}

		public static void EndProgressionEvent(string locationName, LocationEventParams eventParams)
		{
			EventLog.Print("devtodev EndProgressionEvent " + locationName, eventParams.values);
		}

		public static class ActiveUser
		{
			public static string Name
			{
				set => EventLog.Print("devtodev ActiveUser.Name " + value);
			}

			public static int Age
			{
				set => EventLog.Print("devtodev ActiveUser.Age " + value);
			}

			public static bool Cheater
			{
				set => EventLog.Print("devtodev ActiveUser.Cheater " + value);
			}

			public static Gender Gender
			{
				set => EventLog.Print("devtodev ActiveUser.Gender " + value);
			}

			public static void SetUserData(string key, object value)
			{
				EventLog.Print("devtodev ActiveUser.SetUserData " + key + "=" + value);
			}
		}
	}
}
