/*
 * Turns a magic 8-ball roll into one reward and applies that reward when the player dismisses the
 * result. Drop picks an outcome from cumulative percentage weights, or forces a chest on the first
 * drop. The chosen helper shows its icon and fills header and description. PopUpMessage shows that
 * text and starts a one-second lockout that Update counts down. ButtonClick, once the lockout
 * ends, applies the stored ballType, runs GGit for every type except Revive, and hides all icons
 * for the next roll.
 */
using UnityEngine;

public class BallDrop : MonoBehaviour 
{
	/// <summary>
	/// ButtonClick dispatches on these values; Fortune is also the resting value it restores after
	/// each roll.
	/// </summary>
	public enum Magic8BallType
	{
		Fortune = 0,
		Revive,
		Insurance,
		Bonus100,
		Bonus500,
		Bonus1000,
		DoubleMoney,
		Chest
	}

	public GameObject bonusCoins100;
	public GameObject bonusCoins500;
	public GameObject bonusCoins1000;
	public GameObject revive;
	public GameObject insurance;
	public GameObject double2x;
	public GameObject chest;
	public GameObject fortune;
	public GameObject button;
    public GameObject PopUpbutton;
	public Magic8BallType ballType;


	/// <summary>
	/// Weights out of 100, checked in declaration order in Drop. With the defaults the boundaries
	/// fall at 12.5, 25, 37.5 and so on up to 87.5, and every roll above the double boundary goes
	/// to the chest.
	/// </summary>
	public float fortuneDropPercentage = 12.5f;
	public float revivePercentage = 12.5f;
	public float insurancePercentage = 12.5f;
	public float bonus100Percentage = 12.5f;
	public float bonus500Percentage = 12.5f;
	public float bonus1000Percentage = 12.5f;
	public float doublePercentage = 12.5f;
	public float chestPercentage = 12.5f;

    /// <summary>
    /// Pop-up texts filled by the reward helpers and read by PopUpMessage.
    /// </summary>
    string header;
    string description;
	/// <summary>
	/// Lockout timer: -1 means idle and clicks are accepted. PopUpMessage sets it to 0, Update adds
	/// frame time, and past one second it returns to -1.
	/// </summary>
	float activateButton = -1;
	/// <summary>
	/// Item name from PlayerProfile.ItemDrop on a chest roll; empty means no item came back.
	/// Nothing clears it between rolls.
	/// </summary>
	string itemDropName = string.Empty;

    public GameObject tapToConti;

	/// <summary>
	/// Stops the rolling sound and the ball, shows the result UI, then rolls once. perc runs from 1
	/// to 100 because the modulo leaves 0 to 99. Example with default weights: perc 30 is above 25
	/// and at most 37.5, so Insurance is chosen; perc 88 is above 87.5 and goes to ChestItemDrop.
	/// </summary>
	public void Drop()
	{

        SFXHandler.sfx.StopChannel("8ballroll");
        SFXHandler.sfx.Play("8ballfinish", 0, false, false);

        tapToConti.SetActive(true);

        UIManager.manager.EnableMagicEffect(true);

        Magic8Ball.magicBall.FullStop();        

        PopUpbutton.SetActive(true);
		int perc = Random.Range(0, 9999999)% 100 + 1;

        // A missing key reads as 0, so the first drop gives a chest. The flag is stored
        // afterwards, so later drops use the weights.
        if (PlayerPrefs.GetInt("firsTimeDrop") == 0)
        {
            ChestItemDrop();
            PlayerPrefs.SetInt("firsTimeDrop", 1);
            return;
        }
		// Running upper bounds: each outcome owns the range above the previous bound up to its
		// own.
		float reviveTop = fortuneDropPercentage + revivePercentage;
		float insuranceTop = reviveTop + insurancePercentage;
		float bonus100Top = insuranceTop + bonus100Percentage;
		float bonus500Top = bonus100Top + bonus500Percentage;
		float bonus1000Top = bonus500Top + bonus1000Percentage;
		float doubleTop = bonus1000Top + doublePercentage;
		if (perc > 0 && perc <= fortuneDropPercentage)
		{
			TryAgain();
		}
		else if (perc > fortuneDropPercentage && perc <= reviveTop)
		{
			Revive();
		}
		else if (perc > reviveTop && perc <= insuranceTop)
		{
			Insurance();
		}
		else if (perc > insuranceTop && perc <= bonus100Top)
		{
			BonusCoins("100");
		}
		else if (perc > bonus100Top && perc <= bonus500Top)
		{
			BonusCoins("500");
		}
		else if (perc > bonus500Top && perc <= bonus1000Top)
		{
			BonusCoins("1000");
		}
		else if (perc > bonus1000Top && perc <= doubleTop)
		{
			DoublyDouble();
		}
		else if (perc > doubleTop)
		{
			ChestItemDrop();
		}
	}

	/// <summary>
	/// Shows the fortune icon with a random saying; ballType stays at Fortune from the last reset.
	/// </summary>
	public void TryAgain()
	{
        header = "Fortune";
        description = Fortune();
		fortune.SetActive(true);
	}

	/// <summary>
	/// Advances the lockout only while it is running.
	/// </summary>
	public void Update()
	{
		if (activateButton >= 0)
		{
			activateButton += Time.deltaTime;
			if (activateButton > 1)
			{
				activateButton = -1;
			}
		}
	}

	/// <summary>
	/// Splits a roll of 1 to 100 into bands of nine, with 91 to 100 taking the last saying; for
	/// example, 40 falls in 37 to 45 and returns the fifth.
	/// </summary>
	string Fortune()
	{
        int val = Random.Range(0, 9999999) % 100 + 1;

        if (val > 0 && val <= 9)
        {
            return "Have some hot chocolate fudge\n to improve your luck!";
        }
        else if (val > 9 && val <= 18)
        {
            return "Dont you know today is an off \nday for magic 8 balls \nall around the world!";
        }
        else if (val > 18 && val <= 27)
        {
            return "Sorry tough luck. Now don't get \nangry on me. Remember, \nI'm just the messenger!";
        }
        else if (val > 27 && val <= 36)
        {
            return "Did you know the fortune\n cookie was invented in\n San Fransisco?";
        }
        else if (val > 36 && val <= 45)
        {
            return "Ketchup was sold in the 1830s \nas medicine.";
        }
        else if (val > 45 && val <= 54)
        {
            return "You canâ€™t kill yourself \nby holding your breath. \nDon't try it!";
        }
        else if (val > 54 && val <= 63)
        {
            return "Your future looks clouded. \nBetter get an umbrella!";
        }
        else if (val > 63 && val <= 72)
        {
            return "You do realize orange juice is \nyellow and NOT orange in colour.";
        }
        else if (val > 72 && val <= 81)
        {
            return "I see a bright and wonderful \nfuture for you...well what are you \nwaiting for...that was it.";
        }
        else if (val > 81 && val <= 90)
        {
            return "Jeez man can't you give me a \nbreak. I can't come up with \nnew stuff each day.";
        }
        else if (val > 90)
        {
            return "If only you could see what \nI see....that would make my job \nso much easier.";
        }
        else
        {
            return "Try Again";
        }
	}

    /// <summary>
    /// Hands the texts chosen in Drop to the pop-up, then starts the lockout and shows the dismiss
    /// button. ButtonClick ignores taps until Update has counted past one second.
    /// </summary>
    public void PopUpMessage()
    {
        PopUpbutton.SetActive(false);
        PopUpText.popUp.InitPopUp(this.header, this.description, itemDropName);
        activateButton = 0;
        button.SetActive(true);
    }

	/// <summary>
	/// Sets the ballType, icon and texts for a tier; the header shows the amount ButtonClick later
	/// pays (1000, 1500 or 2500). Any other string changes nothing.
	/// </summary>
	public void BonusCoins(string val)
	{
		if (val == "100")
		{
			ballType = Magic8BallType.Bonus100;
            bonusCoins100.SetActive(true);
            this.header = "1000";
            this.description = "You will receive a generous tip \nfrom a secret admirer.";
		}
		else if (val == "500")
		{
			ballType = Magic8BallType.Bonus500;
            bonusCoins500.SetActive(true);
            this.header = "1500";
            this.description = "Traffic authorities shall offer \nyou tribute to stay off \nthe streets!";
		}
		else if (val == "1000")
		{
			ballType = Magic8BallType.Bonus1000;
            bonusCoins1000.SetActive(true);
            this.header = "2500";
            this.description = "The Menace book of world \nrecords will award you for being \nthe world's most reckless man";
		}
	}

	/// <summary>
	/// Sets ballType and the icon before asking the profile for an item. If the answer is empty,
	/// the chest is hidden again and BonusCoins("1000") overwrites ballType, header and
	/// description, so the roll pays 2500 coins instead.
	/// </summary>
	public void ChestItemDrop()
	{
		ballType = Magic8BallType.Chest;
		itemDropName = PlayerProfile.profileInstance.ItemDrop();
         this.description = "A gift is on the way!!! Go to the \nstore to check it out.\n" + itemDropName;
		chest.SetActive(true);
        if (itemDropName == string.Empty)
        {
            chest.SetActive(false);
            BonusCoins("1000");
        }
        else
        {
            this.header = "Free";
        }
	}

	public void DoublyDouble()
	{
		ballType = Magic8BallType.DoubleMoney;
        double2x.SetActive(true);
        this.header = "2x";
        this.description = "Fortune favours the brave! \nYour score doubles in \nthe next run.";
	}

	public void Revive()
	{
		ballType = Magic8BallType.Revive;
        revive.SetActive(true);
        this.header = "Revive";
        this.description = "God has given you a second \nchance so you can humour him \nsome more. You are revived.";
	}

	public void Insurance()
	{
		ballType = Magic8BallType.Insurance;
        insurance.SetActive(true);
        this.header = "Insurance";
        this.description = "Risky business always requires\ninsurance. No penalty money \nin this run.";
	}

    /// <summary>
    /// Plays the game-over presentation that matches the player's recorded game-over type, falling
    /// back to car damage for any other value.
    /// </summary>
    void GGit()
    {
        if(Player._playerManager.gg == Player.GameOverType.Busted)
        {
            UIManager.manager.powerupEffect.Busted();
        }
        else if (Player._playerManager.gg == Player.GameOverType.TimeUp)
        {
            UIManager.manager.powerupEffect.TimesUp();
        }
        else if (Player._playerManager.gg == Player.GameOverType.Dead)
        {            
            AccidentManager.accidentManager.EnemyAccidentList(AccidentManager.AccidentType.RIP);            
        }
        else
        {
            AccidentManager.accidentManager.GetCarDamage();
        }
    }

	/// <summary>
	/// Ignores the tap while the lockout runs. Otherwise it hides the pop-up and ball, clears the
	/// player's magic8Ball flag and applies the reward. It always resets, so the next Drop starts
	/// from Fortune with every icon hidden.
	/// </summary>
	public void ButtonClick()
	{
		if (activateButton != -1)
		{
			return;
		}
		else
		{
            PopUpText.popUp.Disable();
			Magic8Ball.magicBall.gameObject.SetActive(false);
			Player._playerManager.magic8Ball = false;

            // The only branch that skips GGit.
            if (ballType == Magic8BallType.Revive)
            {
                Player._playerManager.Restart();
            }
            else if (ballType == Magic8BallType.DoubleMoney)
            {
                GGit();
                // The double is stored as a PlayerPrefs flag, not applied here.
                PlayerPrefs.SetInt("isDouble", 1);
            }
            else if (ballType == Magic8BallType.Bonus100)
            {
                DropManager.dropInstance.Bonus(1000);
                GGit();        
            }
            else if (ballType == Magic8BallType.Bonus500)
            {
                DropManager.dropInstance.Bonus(1500);
                GGit();
            }
            else if (ballType == Magic8BallType.Bonus1000)
            {
                DropManager.dropInstance.Bonus(2500);
                GGit();
            }
            else if (ballType == Magic8BallType.Insurance)
            {
                AccidentManager.accidentManager.EnableInsurance();
                GGit();
            }
			else if (ballType == Magic8BallType.Chest)
			{
                GGit();
			}
            else if(ballType == Magic8BallType.Fortune)
            {
                GGit();
            }
			ballType = Magic8BallType.Fortune;
            Magic8Ball.magicBall.Reset();
			bonusCoins100.SetActive(false);
			bonusCoins500.SetActive(false);
			bonusCoins1000.SetActive(false);
			revive.SetActive(false);
			insurance.SetActive(false);
			fortune.SetActive(false);
			chest.SetActive(false);
			double2x.SetActive(false);
			button.SetActive(false);

		}
	}
}
