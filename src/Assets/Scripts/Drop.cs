/*
 * Drives a single coin or power-up pickup that is reused by enabling it again. Awake fixes the
 * coin value and animation from the tag and coinType, OnEnable resets the timer, collider,
 * position and animation, and Update expires the pickup after dropTimer seconds of unpaused play.
 * A Sucker trigger lifts coins and pulls them toward the player, while touching the player applies
 * the power-up or credits the coin through DropManager, ParticleManager, PlayerProfile and
 * TimerCountDown, then hides the object.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class Drop : MonoBehaviour
{
	public CoinType coinType;
	public PowerUpType powerType;
	int coinValue;
	/// <summary>
	/// Seconds alive since enabling; -1 marks an expired drop, so the timeout fires only once per
	/// activation.
	/// </summary>
	float dropCount = 0;
	public float dropTimer = 9;
	public string dropAnim;
	public string dropAnimTpos;
	public string defaultAnim;
	
	Transform dropTransform;
	private Transform HUD;
	Animation anim;
	BoxCollider coinCollider;
	Vector3 defaultPos;
	
	public enum CoinType { Silver, CoinBag, Wallet, Golden, None }
	public enum PowerUpType { Magic8Ball, Hulk, Defibrillator, Etheral, MedKit, BulletTime, Cop, None }

    void Awake()
    {
        dropTransform = transform;
        if (coinType != CoinType.None)
        {
            // Only coins record a start position, so only coins are snapped back to it in
            // OnEnable.
            defaultPos = transform.localPosition;
        }
        coinCollider = GetComponent<BoxCollider>();
        if (gameObject.tag == "CoinDrop")
        {
            // A CoinDrop-tagged object never acts as a power-up, whatever powerType was set to.
            // Values per coin: Silver 2, Golden 5, Wallet 15, CoinBag 25; None keeps 0.
            powerType = PowerUpType.None;
            if (coinType == CoinType.Silver)
            {
                coinValue = 2;
            }
            else if (coinType == CoinType.Wallet)
            {
                coinValue = 15;
            }
            else if (coinType == CoinType.CoinBag)
            {
                coinValue = 25;
            }
            else if (coinType == CoinType.Golden)
            {
                coinValue = 5;
            }
            anim = dropTransform.Find("Coin").gameObject.animation;
        }
        else if (gameObject.tag == "PowerUp")
        {
            anim = dropTransform.Find("PowerUpAnim").gameObject.animation;
        }
    }

    /// <summary>
    /// Runs on every reactivation and undoes what expiry and pickup changed: the counter, the
    /// disabled collider and, for coins, the position.
    /// </summary>
    void OnEnable()
    {
        dropCount = 0;
        coinCollider.enabled = true;
        if (coinType != CoinType.None)
        {
            dropTransform.localPosition = defaultPos;
        }
        anim.Play(defaultAnim);
    }

	void Update()
    {
        if (GameManager.isGamePaused)
        {
            return;
        }
        if (dropCount != -1)
            dropCount += Time.deltaTime;
        // Once dropCount passes dropTimer (9 by default) the collider is turned off so the drop
        // can no longer be collected; power-ups play PowerupOut, other drops play dropAnim.
        if (dropCount > dropTimer && dropCount != -1 && powerType != PowerUpType.None)
        {
            dropCount = -1;
            coinCollider.enabled = false;
            anim.Play("PowerupOut");
        }
        else if (dropCount > dropTimer && dropCount != -1)
        {
            dropCount = -1;
            coinCollider.enabled = false;
            anim.Play(dropAnim);
        }
    }

	/// <summary>
	/// Pulls the drop toward HUD, the player's transform, over about 5 seconds: i grows by
	/// deltaTime/5 each frame and the drop moves that fraction of the remaining gap, so at i = 0.5
	/// it covers half the gap and at i &gt;= 1 it lands on the target.
	/// </summary>
	IEnumerator MoveToHUD()
	{
		float time = 5;
		float i = 0;
		float rate = 1 / time;
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			dropTransform.position = Vector3.Lerp(dropTransform.position, HUD.position, i);
			yield return 1;
		}
	}
	
	//we will do a trigger
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Sucker")
		{
			if (coinType != CoinType.None)
			{
				// The coin is lifted 15 units first, and the coroutine is started only while
				// active, because Unity cannot start a coroutine on an inactive object.
				dropTransform.position += new Vector3(0, 15, 0);
				HUD = Player._playerManager.transform;
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(MoveToHUD());
                }
				anim.Play(dropAnimTpos);
			}
		}
		else if (other.gameObject.tag == "Player")
		{
            if (Player._playerManager.GetGG() != Player.GameOverType.None)
            {
                // for nullifying coins pick up after the game over
                // we sure don't want the player to pick up anything after
                // the game is over
                return;
            }
			// Each power-up records its local position with DropManager, turns on the matching
			// Player mode and hides itself; execution then continues to BonusTime below.
			if (powerType == PowerUpType.BulletTime)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableSlowMo();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.Etheral)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableGhostProtocol();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.Cop)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableCopMode();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.Hulk)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableHulkMode();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.MedKit)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableMedkit();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.Magic8Ball)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.Enable8Ball();
				gameObject.SetActive(false);
			}
			else if (powerType == PowerUpType.Defibrillator)
			{
				DropManager.dropInstance.AddDropPos(transform.localPosition);
				Player._playerManager.EnableDefib();
				gameObject.SetActive(false);
			}
			// Every player touch that passes the game-over check, whether power-up or coin, adds 2
			// seconds to the countdown, capped at 61.
			TimerCountDown.timeKeeper.BonusTime();

			if (coinType == CoinType.Silver)
			{
				DropManager.dropInstance.CashCounter(coinValue);
				ParticleManager.pManager.SilverCoinPickUp(dropTransform.position);
				PlayerProfile.profileInstance.SetSessionProgress("silverCoins", Application.loadedLevelName, 1);
				coinCollider.enabled = false;
                gameObject.SetActive(false);
                DropManager.dropInstance.DecreaseCoinCount();
			}
			else if (coinType == CoinType.Golden)
			{
				DropManager.dropInstance.CashCounter(coinValue);
				ParticleManager.pManager.GoldCoinPickUp(dropTransform.position);
				PlayerProfile.profileInstance.SetSessionProgress("goldCoins", Application.loadedLevelName, 1);
				coinCollider.enabled = false;
                gameObject.SetActive(false);
				DropManager.dropInstance.DecreaseCoinCount();

			}
			else if (coinType == CoinType.CoinBag)
			{
				DropManager.dropInstance.CashCounter(coinValue);
				ParticleManager.pManager.SackPickUp(dropTransform.position);
				PlayerProfile.profileInstance.SetSessionProgress("coinBags", Application.loadedLevelName, 1);
				coinCollider.enabled = false;
                gameObject.SetActive(false);
                // Coin bags named BeggarGift skip the drop-count decrement, matching CoinParent,
                // which does not report BeggarGift groups to that count.
                if (!dropTransform.name.Contains("BeggarGift"))
                {
                    DropManager.dropInstance.DecreaseCoinCount();
                }
			}
			else if (coinType == CoinType.Wallet)
			{
				DropManager.dropInstance.CashCounter(coinValue);
				ParticleManager.pManager.CashPickUp(dropTransform.position);
				PlayerProfile.profileInstance.SetSessionProgress("wallet", Application.loadedLevelName, 1);
				coinCollider.enabled = false;
                gameObject.SetActive(false);
				DropManager.dropInstance.DecreaseCoinCount();
			}
		}
	}
}
