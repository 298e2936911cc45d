/*
 * Animates the coin counter, counting up or down in steps with one step per play of the "Kinta
 * odbrojava" clip.
 */
using UnityEngine;

public class MoneyText : MonoBehaviour {

    int moneyToAdd = 0;
    int tempMoney = 0;
    int isAdd = 1;


    public void SetMoneyAnimation(int pare)
    {
        tempMoney = 0;
        if (pare > 0)
        {
            // The amount is split into a size and a direction. MyPlayer.myMoney already includes
            // the change, so the display starts from the old balance.
            moneyToAdd = pare;
            isAdd = 1;
        }
        else
        {
            moneyToAdd = -pare;
            isAdd = -1;
        }
        Debug.Log("SetMoneyAnimation :" + pare + " moneyToAdd: " + moneyToAdd + " isAdd: " + isAdd);
        gameObject.animation["Kinta odbrojava"].speed = 1f;
        EndEvent();
    }

    void EndEvent()
    {
        if (gameObject.animation["Kinta odbrojava"].speed == 1f && tempMoney < moneyToAdd)
        {
            // Each step adds a tenth of the amount, at least 1, and is capped at the total. For
            // +25 the display shows old+2, old+4 … old+24, then old+25.
            tempMoney += Mathf.Max(1, moneyToAdd / 10);
            if (tempMoney > moneyToAdd)
            {
                tempMoney = moneyToAdd;
            }
            GetComponent<UnityEngine.UI.Text>().text = (MyPlayer.myMoney - isAdd * moneyToAdd + isAdd * tempMoney).ToString();

            gameObject.animation.PlayFromStart("Kinta odbrojava");
        }
    }
}
