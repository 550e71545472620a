/*
 * Shows a chip balance and counts the text up or down toward each new value over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMoneyControll : MonoBehaviour
{

    public Text txMoney;

    private long moneyCurrent = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateMoneyWithAnimation(long newMoney)
    {

        long oldMoney = moneyCurrent;

        // The target is stored before animating, so the next call starts from it rather than from
        // a value halfway through an animation, which StopAllCoroutines ends. Equal values start
        // nothing.
        moneyCurrent = newMoney;
        StopAllCoroutines();

        if (newMoney > oldMoney)
        {
            StartCoroutine(updateMoneyAnimationUp(txMoney, newMoney, oldMoney));
        }
        else if(newMoney < oldMoney)
        {
            StartCoroutine(updateMoneyAnimationDown(txMoney, newMoney, oldMoney));
        }
    }

    IEnumerator updateMoneyAnimationUp(Text textUserMoney, long newMoney, long oldMoney)
    {
        long deltaMoney = newMoney - oldMoney;
        // The step is a tenth of the change, at least 1: from 0 to 1000 the text passes 100, 200
        // and so on, taking about ten frames.
        int scaleMoney = (int)(deltaMoney / 10);
        if (scaleMoney <= 0) scaleMoney = 1;

        while (oldMoney <= newMoney)
        {
            oldMoney += scaleMoney;
            string strMoneyTemp = string.Format("{0:n0}", oldMoney);
            textUserMoney.text = "$ " + strMoneyTemp;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        // The last loop pass can step past newMoney, so the exact value is written at the end.
        string strMoney = string.Format("{0:n0}", newMoney);
        textUserMoney.text = "$ " + strMoney;
    }

    IEnumerator updateMoneyAnimationDown(Text textUserMoney, long newMoney, long oldMoney)
    {
        long deltaMoney = oldMoney - newMoney;
        int scaleMoney = (int)(deltaMoney / 10);
        if (scaleMoney <= 0) scaleMoney = 1;

        while (oldMoney >= newMoney)
        {
            oldMoney -= scaleMoney;
            string strMoneyTemp = string.Format("{0:n0}", oldMoney);
            textUserMoney.text = "$ " + strMoneyTemp;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        string strMoney = string.Format("{0:n0}", newMoney);
        textUserMoney.text = "$ " + strMoney;
    }
}
