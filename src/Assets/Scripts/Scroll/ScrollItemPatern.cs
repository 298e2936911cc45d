/*
 * Shows one pattern tile in the shop scroll: SetData fills in its thumbnail and price, and OnClick
 * either applies a free pattern or runs a two-tap purchase, where the first tap reveals the price
 * and the second pays and applies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItemPatern : ScrollItem <PaternItem>
{

	public ScrollItemPatern() : base(){}

	public void Start()
	{
		base.Start();
		
	}

	public override void OnClick()
	{
		Debug.Log("Klikno na Patern " + data.idPatern);
		if(data.price == 0)
		{
			GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().SetPatern(data);
		}
		else
		{
			Animator animPatern = button.transform.FindChild("Cena").GetComponent<Animator>();
			// The Animator's flag marks the first tap; any previously tapped tile has its price
			// animation reset and its click action switched off before this tile becomes
			// lastCenaPressed.
			if(!animPatern.GetBool("flag"))
			{
				if(lastCenaPressed != null)
				{
					lastCenaPressed.SendMessage("ResetCenaAnimator");
					string comandClass = this.GetType().ToString();
					lastCenaPressed.GetComponent(comandClass).SendMessage("setOffOnClickAction", 1);
				}
				animPatern.SetBool("flag", true);
				lastCenaPressed = gameObject;

				if(MyPlayer.isEnoughMoney(data.price))
				{
					setOnOnClickAction(1);
				}
			}
			else
			{
				if(MyPlayer.isEnoughMoney(data.price))
				{
					GameObject.Find("UiCanvasMainMenu").GetComponent<ApplicationScript>().SetPatern(data);
					(button.transform.FindChild("Cena")).gameObject.SetActive(false);
					Parser.buyItem(data.idPatern, data.price);
					// With a price of zero, later taps take the free branch.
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
		data = (PaternItem)objData;
		Debug.Log(data.idPatern);
		if(button == null)
		{
			Start();
		}
		// The key is built from both texture offsets, so offsets 2 and 3 give PatrenThumb_2_3; a
		// key with no sprite throws KeyNotFoundException.
		button.GetComponent<Image>().sprite = ScrollManager.dicSpritePaterenThumb["PatrenThumb_" + data.texOffsetX + "_" + data.texOffsetY];
		button.GetComponent<Image>().color = GameObject.Find("ModulsColor").GetComponent<Image>().color;
		button.transform.FindChild("Glitter").gameObject.SetActive(false);
		if(data.price == 0)
		{
			button.transform.FindChild("Cena").gameObject.SetActive(false);
			setOnOnClickAction(1);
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
