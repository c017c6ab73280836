/*
 * Collects the player's age and gender in a dialog, then requests user info from the server. Start
 * fills the labels with localized strings, wires the OK button, both gender toggles and the age
 * input, and starts with OK greyed out. The input and toggle handlers switch OK between green and
 * disabled and show or hide the "required" hints. SendData checks everything again on click,
 * because the greyed button still fires. On success it hides the dialog and sends the gender flag
 * and parsed age, with the reply going to the LoadingScene on the main camera.
 */
using UnityEngine;
#pragma warning disable 649

public class AgeDialog : global::Dialog
{
	public UILabel title;

	public UILabel okLabel;

	public UILabel ageLabel;

	public UILabel genderLabel;

	public UILabel maleLabel;

	public UILabel femaleLabel;

	public UILabel requiredAgeField;

	public UILabel requiredGenderField;

	public UIToggle maleToggle;

	public UIToggle femaleToggle;

	public UIInput input;

	public UIButton okBtn;

	/// <summary>
	/// 1 means male and 0 female, and it is sent as-is in the request. It is set by whichever
	/// toggle was clicked last, not read from the toggle state.
	/// </summary>
	public int isMale = 1;

	public override void InitDialogMode()
	{
		dialogModes.Add(global::Dialog.MODE_TYPE_FORCE_SHOW);
		dialogModes.Add(global::Dialog.MODE_TYPE_QUEUE_FIRST);
		dialogModes.Add(global::Dialog.MODE_TYPE_QUEUE_LAST);
	}

	private void Start()
	{
		gameScene = GameScene.instance;
		setTitle(global::StringsConstants.enter_your_info);
		setAgeText(global::StringsConstants.age);
		setGenderText(global::StringsConstants.gender);
		setMaleText(global::StringsConstants.male);
		setFemaleText(global::StringsConstants.female);
		setOkLabelText(global::StringsConstants.ok);
		setRequiredText(global::StringsConstants.required_field);
		setGenderRequiredFieldText(global::StringsConstants.required_gender);
		// Clearing first leaves SendData as the only OK handler.
		okBtn.onClick.Clear();
		EventDelegate.Add(okBtn.onClick, SendData);
		EventDelegate.Add(maleToggle.GetComponent<UIButton>().onClick, OnMaleValueChange);
		EventDelegate.Add(femaleToggle.GetComponent<UIButton>().onClick, OnFemaleValueChange);
		EventDelegate.Add(input.onChange, delegate
		{
			CheckForAgeInput();
		});
		// Gender falls back to male each time Start runs, matching the field default.
		isMale = 1;
		// This only swaps sprites and label alpha, so the button stays clickable.
		DisableOkBtn();
	}

	public void DisableOkBtn()
	{
		okBtn.normalSprite = "btn_disabled";
		okBtn.pressedSprite = "btn_disabled";
		okLabel.alpha = 0.5f;
	}

	public void EnableOkBtn()
	{
		okBtn.normalSprite = "btn_green";
		okBtn.pressedSprite = "btn_green";
		okLabel.alpha = 1f;
	}

	/// <summary>
	/// Runs on every edit of the age text. A non-empty age hides the age hint but enables OK only
	/// if a toggle is on. Empty text shows the hint and greys OK.
	/// </summary>
	public void CheckForAgeInput()
	{
		if (input.value.Length > 0)
		{
			requiredAgeField.gameObject.SetActive(false);
			if (maleToggle.value || femaleToggle.value) {
                EnableOkBtn();
			}
		}
		else
		{
			requiredAgeField.gameObject.SetActive(true);
			DisableOkBtn();
		}
	}
		
    public void SendData()
	{
		if (input.value.Length > 0)
		{
			// An age of 0 keeps the dialog open and replaces the age hint text with the
			// greater-than-zero message.
			if (int.Parse(input.value) == 0)
			{
				requiredAgeField.gameObject.SetActive(true);
				setRequiredText(global::StringsConstants.must_be_greater_than_zero);
			}
			else if (maleToggle.value || femaleToggle.value)
			{
				requiredAgeField.gameObject.SetActive(false);
				// The dialog is hidden before the request is built. GetUserInfo parses input.value
				// afterwards, so the field must still hold the age.
				Hide();
				GetUserInfo();
				requiredGenderField.gameObject.SetActive(false);
			}
			else
			{
				requiredGenderField.gameObject.SetActive(true);
			}
		}
		else
		{
			requiredAgeField.gameObject.SetActive(true);
		}
	}

	public void GetUserInfo()
	{
		manager.HttpClientManager.RequestObject requestObject = new manager.HttpClientManager.RequestObject();
		requestObject.onSuccess += Camera.main.GetComponent<global::LoadingScene>().GetUserInfoSuccess;
		int[] avatarBackgroundID = new int[2] { 800, 480 };
		// Arguments are positional: isMale is the 11th and the parsed age the 12th.
		manager.HttpClientManager.getInstance().getUserInfo(null, manager.PreferenceManager.getInstance().GetLocalizationLanguage(), "-1", null, -1, -1, -1L, avatarBackgroundID, null, true, isMale, int.Parse(input.value), requestObject);
	}

	/// <summary>
	/// isMale becomes 1 on every click, even one that unchecks the toggle. OK turns green only when
	/// the toggle is on and an age is entered.
	/// </summary>
	public void OnMaleValueChange()
	{
		isMale = 1;
		if (maleToggle.value && input.value.Length > 0)
		{
			EnableOkBtn();
			requiredGenderField.gameObject.SetActive(false);
		}
		else
		{
			DisableOkBtn();
		}
	}

	public void OnFemaleValueChange()
	{
		isMale = 0;
		if (femaleToggle.value && input.value.Length > 0)
		{
			EnableOkBtn();
			requiredGenderField.gameObject.SetActive(false);
		}
		else
		{
			DisableOkBtn();
		}
	}

	public void setGenderRequiredFieldText(string text)
	{
		requiredGenderField.text = text;
	}

	public void setRequiredText(string text)
	{
		requiredAgeField.text = text;
	}

	public void setMaleText(string text)
	{
		maleLabel.text = text;
	}

	public void setFemaleText(string text)
	{
		femaleLabel.text = text;
	}

	public void setGenderText(string text)
	{
		genderLabel.text = text;
	}

	public void setAgeText(string text)
	{
		ageLabel.text = text;
	}

	public void setTitle(string text)
	{
		title.text = text;
	}

	public void setOkLabelText(string text)
	{
		okLabel.text = text;
	}

    private void Update()
    {
    }

	public override void Hide()
	{
		base.Hide();
	}
}
