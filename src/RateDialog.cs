/*
 * Runs a star-rating prompt: picking a star arms the send button, five stars start the
 * store-review flow, and fewer stars hide the dialog and open the support dialog with the count.
 * Awake wires the buttons once, and Show resets the selection on each opening. The review flow
 * hides the dialog, shows the loading screen and posts a review state. Both callbacks do their UI
 * work through gameScene.RunOnMainThread and clear the loading screen; on success they also record
 * the state.
 */
using System;
using data;
using manager;
using UnityEngine;
using util;

public class RateDialog : Dialog
{
	public static readonly string disabled_btn_str = "btn_disabled";

	public static readonly string enabled_btn_str = "btn_green";

	public static readonly string star_bg_str = "rate-star";

	public static readonly int SHOW_RATE_DIALOG_LEVEL = 7;

	public static readonly int DIALOG_MUST_SHOW_COUNT = 4;

	public UILabel titleLbl;

	public UILabel descriptionLbl;

	public UILabel sendLbl;

	public UILabel laterLbl;

	public UIButton sendBtn;

	public UIButton laterBtn;

	public UIButton closeBtn;

	public UIButton[] starBtns;

	public UISprite[] starBtnSprites;

	/// <summary>
	/// Selected rating: 0 means nothing is chosen yet, otherwise it is the clicked star index plus
	/// one.
	/// </summary>
	private int rateStars;

	public override void InitDialogMode()
	{
		dialogModes.Add(MODE_TYPE_QUEUE_LAST);
	}

	public override void Show()
	{
		base.Show();
		// Clearing the rating and disabling the send button keeps a choice from an earlier opening
		// from being sent again.
		rateStars = 0;
		DisableSendBtn();
		for (int i = 0; i < starBtns.Length; i++)
		{
			HideStar(i);
		}
	}

	private void Awake()
	{
		gameScene = GameScene.instance;
		titleLbl.text = StringsConstants.rateQuestion;
		descriptionLbl.text = StringsConstants.rating_note;
		sendLbl.text = StringsConstants.rate;
		laterLbl.text = StringsConstants.later;
		EventDelegate.Add(sendBtn.onClick, SendRating);
		EventDelegate.Add(closeBtn.onClick, Hide);
		EventDelegate.Add(laterBtn.onClick, Hide);
		DisableSendBtn();
		for (int i = 0; i < starBtns.Length; i++)
		{
			// A for loop shares one variable across iterations, so without this copy every star
			// handler would see the final value of i.
			int index = i;
			HideStar(index);
			EventDelegate.Add(starBtns[index].onClick, delegate
			{
				StarClicked(index);
			});
		}
	}

	/// <summary>
	/// Redraws the row from scratch. A click on index 2 hides all sprites, shows 0 to 2 and stores
	/// rateStars 3, so picking a lower star after a higher one shrinks the row.
	/// </summary>
	public void StarClicked(int starIndex)
	{
		if (!sendBtn.isEnabled)
		{
			EnableSendBtn();
		}
		for (int i = 0; i < starBtns.Length; i++)
		{
			HideStar(i);
		}
		for (int j = 0; j < starIndex + 1; j++)
		{
			ShowStar(j);
		}
		rateStars = starIndex + 1;
	}

	public void HideStar(int index)
	{
		starBtnSprites[index].gameObject.SetActive(false);
	}

	public void ShowStar(int index)
	{
		starBtnSprites[index].gameObject.SetActive(true);
	}

	/// <summary>
	/// Every sprite state gets the same name, so the button looks the same whether idle, hovered or
	/// pressed.
	/// </summary>
	public void DisableSendBtn()
	{
		sendBtn.normalSprite = disabled_btn_str;
		sendBtn.hoverSprite = disabled_btn_str;
		sendBtn.pressedSprite = disabled_btn_str;
		sendBtn.disabledSprite = disabled_btn_str;
		sendBtn.isEnabled = false;
	}

	public void EnableSendBtn()
	{
		sendBtn.normalSprite = enabled_btn_str;
		sendBtn.hoverSprite = enabled_btn_str;
		sendBtn.pressedSprite = enabled_btn_str;
		sendBtn.disabledSprite = enabled_btn_str;
		sendBtn.isEnabled = true;
	}

	/// <summary>
	/// With no star chosen nothing happens. Exactly 5 goes to the review flow, and any count from 1
	/// to 4 goes to the support dialog.
	/// </summary>
	public void SendRating()
	{
		if (rateStars > 0)
		{
			if (rateStars == 5)
			{
				RateApp();
			}
			else
			{
				Hide();
				DialogManager.GetInstance().ShowSupportDialog(rateStars);
			}
		}
	}

	public void IncrementShowedCount()
	{
		int rateDialogShowedCount = PreferenceManager.getInstance().GetRateDialogShowedCount() + 1;
		PreferenceManager.getInstance().SetRateDialogShowedCount(rateDialogShowedCount);
	}

	public int GetRateDialogShowedCount()
	{
		int rateDialogShowedCount = PreferenceManager.getInstance().GetRateDialogShowedCount();
		return rateDialogShowedCount;
	}

	/// <summary>
	/// The dialog hides and the loading screen covers the wait; a failed request only clears the
	/// loading screen.
	/// </summary>
	public void RateApp()
	{
		Hide();
		DialogManager.GetInstance().ShowLoadingScreen();
		HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
		requestObject.onSuccess += RateComplete;
		requestObject.onError += RequestFailed;
		HttpClientManager.getInstance().CheckReviewState(UtilConstants.APP_RATED, requestObject);
	}

	public void RateComplete(object jsonObject)
	{
		gameScene.RunOnMainThread(delegate
		{
			DialogManager.GetInstance().HideLoadingScreen();
			DataManager.GetInstanse().userData.appRateState = UtilConstants.APP_RATED;
			// The config version picks the store: the Google config opens GOOGLE_PLAY_MARKET_URL
			// and any other opens AMAZON_APP_STORE_URL. The analytics event carries that version
			// string parsed as an int.
			if (UtilConstants.CONFIG_VERSION.Equals(UtilConstants.GOOGLE_CONFIG_VERSION))
			{
				Application.OpenURL(UtilConstants.GOOGLE_PLAY_MARKET_URL);
				AnalyticsManager.instance.LogEventWithOneParameters(AnalyticsManager.EVENT_RATE_BUTTON_CLICK, int.Parse(UtilConstants.GOOGLE_CONFIG_VERSION));
			}
			else
			{
				AnalyticsManager.instance.LogEventWithOneParameters(AnalyticsManager.EVENT_RATE_BUTTON_CLICK, int.Parse(UtilConstants.AMAZON_CONFIG_VERSION));
				Application.OpenURL(UtilConstants.AMAZON_APP_STORE_URL);
			}
		});
	}

	/// <summary>
	/// Follows the same request path as RateApp, but records NEVER_SHOW_RATE and opens no store
	/// page.
	/// </summary>
	public void NeverAsk()
	{
		Hide();
		DialogManager.GetInstance().ShowLoadingScreen();
		HttpClientManager.RequestObject requestObject = new HttpClientManager.RequestObject();
		requestObject.onSuccess += NeverAskComplete;
		requestObject.onError += RequestFailed;
		HttpClientManager.getInstance().CheckReviewState(UtilConstants.NEVER_SHOW_RATE, requestObject);
	}

	public void NeverAskComplete(object jsonObject)
	{
		gameScene.RunOnMainThread(delegate
		{
			DialogManager.GetInstance().HideLoadingScreen();
			DataManager.GetInstanse().userData.appRateState = UtilConstants.NEVER_SHOW_RATE;
		});
	}

	/// <summary>
	/// Only the loading screen is cleared; appRateState keeps its value.
	/// </summary>
	public void RequestFailed(string errorMessage)
	{
		gameScene.RunOnMainThread(delegate
		{
			DialogManager.GetInstance().HideLoadingScreen();
		});
	}
}
