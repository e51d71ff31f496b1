/*
 * Enabling the group reactivates each coin in coinsList, resets the remaining count and, unless
 * the object's name contains "BeggarGift", reports coinCount to DropManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinParent : MonoBehaviour {

    public int coinCount;
    public List<GameObject> coinsList;
    private int coinLeft;

    public void OnEnable()
    {
        coinLeft = coinCount;
        if (!transform.name.Contains("BeggarGift"))
        {
            DropManager.dropInstance.SetDropCoinCount(coinCount);
        }
        foreach(GameObject obj in coinsList)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Each CoinDrop-tagged collider leaving this trigger uses up one coin; with coinCount 3 the
    /// third exit disables sliding and hides the group.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "CoinDrop")
        {
            if (coinLeft > 0)
            {
                coinLeft--;
                if (coinLeft <= 0)
                {
                    Player._playerManager.DisableSlide();
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
