/*
 * Shows one sticker tile with the same free-or-two-tap purchase flow as the pattern tile, calling
 * SetSticker instead and passing 3 as its click-action argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItemSticker : ScrollItem <StikerItem>
{

	public ScrollItemSticker() : base(){}

	public void Start()
	{
		base.Start();
		
	}

	public override void OnClick()
	{
		Debug.Log("Klikno na Patern " + data.idStiker);
		if(data.price == 0)
		{
			GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().SetSticker(data);
		}
		else
		{
			Animator animSticker = button.transform.FindChild("Cena").GetComponent<Animator>();
			if(!animSticker.GetBool("flag"))
			{
				if(lastCenaPressed != null)
				{
					lastCenaPressed.SendMessage("ResetCenaAnimator");
					string comandClass = this.GetType().ToString();
					lastCenaPressed.GetComponent(comandClass).SendMessage("setOffOnClickAction", 3);
				}
				animSticker.SetBool("flag", true);
				lastCenaPressed = gameObject;

				if(MyPlayer.isEnoughMoney(data.price))
				{
					setOnOnClickAction(3);
				}
			}
			else
			{
				if(MyPlayer.isEnoughMoney(data.price))
				{
					GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().SetSticker(data);
					(button.transform.FindChild("Cena")).gameObject.SetActive(false);
					// Once the sticker is bought, a price of zero sends later taps straight to
					// SetSticker.
					Parser.buyItem(data.idStiker, data.price);
					data.price = 0;
					lastCenaPressed = null;
				}
				else
				{
					ZenvirixCMS.Instance.popUpInfo.ShowAlert(LanguageManager.noMoreMoney);
				}
			}

		}
	}

	public override void SetData(object objData)
	{
		Debug.Log("SetData");
		data = (StikerItem) objData;
		Debug.Log(data.idStiker);

		if(button == null)
		{
			Start();
		}
		// Sprites are numbered row by row, eight to a row, with rows counted from the top: x 2, y
		// 7 gives StikerThumb_2, and x 0, y 0 gives StikerThumb_56.
		button.GetComponent<Image>().sprite = ScrollManager.dicSpriteStickerThumb["StikerThumb_" + ((7 - data.texOffsetY) * 8 + data.texOffsetX)];
		button.transform.FindChild("Glitter").gameObject.SetActive(false);
		if(data.price == 0)
		{
			setOnOnClickAction(3);
			button.transform.FindChild("Cena").gameObject.SetActive(false);
		}
		else
		{
			button.transform.FindChild("Cena").FindChild("Text").GetComponent<Text>().text = data.price.ToString();
		}
		
	}

	public override void OnLanguageChange()
	{
		Debug.Log("OnLanguageChange ()");
	}
}
