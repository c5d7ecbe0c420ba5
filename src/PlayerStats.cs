/*
 * Tracks the player's lives and power-attack energy, handles damage, death and energy refill, and
 * drives the two UI fill bars from them every frame. Update refills energy once per second only
 * while the shared GameMode is Normal, and it closes the short immunity window that PlayerHit
 * opens. Other scripts spend energy through RemoveEnergry and poll IsMaxEnergy. Losing the last
 * life switches GameMode to Dead and swaps the live model for a dead one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    //common
    //player lives
    private int currentLives = 3;
    public int MaxLives = 3;

    //power attack meter
    private int currentEnergy = 10;
    public int maxEnergy = 10;

    /// <summary>
    /// Seconds gathered toward the next energy point; it resets to 0 after each point is added.
    /// </summary>
    private float currentTimer;
    private float oneSecondtimer = 1f;

    //game mode
    private GameMode gameMode;

    //death particle
    private bool deathEffectDone = false;
    public GameObject deathParticle;

    public GameObject particleTrail;

    public GameObject baseModel;

    public GameObject deadModel;


    //invincibility timer
    private float currentInvincibilityTimer;
    public float invincTimerLength = 1f;

    /// <summary>
    /// Starts false, so the player is also immune for the first invincTimerLength seconds after
    /// spawning, until Update turns it on.
    /// </summary>
    private bool canTakeDamage;

    public Image healthFill;
    public Image energyFill;

    void Start()
    {        
        //singletons        
        gameMode = GameMode.instance;        
    }

    void Update()
    {  //conditions calls
        if (gameMode.mode == GameMode.GMode.Normal)
        {
            RechargeEnergy(); 
        }
                
        // The timer runs only while damage is blocked; after invincTimerLength seconds (1 by
        // default) hits count again and the timer resets for the next window.
        if (canTakeDamage == false && currentInvincibilityTimer < invincTimerLength)
        {
            currentInvincibilityTimer += Time.deltaTime;

            if (currentInvincibilityTimer >= invincTimerLength)
            {
                canTakeDamage = true;
                currentInvincibilityTimer = 0f;
            }
        }

        //set health bar to match CurrentLives
        float healthBar = (float)currentLives / MaxLives;
        // The fill is lives over max, so 2 of 3 lives gives about 0.67.
        healthFill.fillAmount = healthBar;

        //set energy bar to match CurrentEnergy
        float energyBar = (float)currentEnergy / maxEnergy;
        energyFill.fillAmount = energyBar;

        

    }

    public void PlayerHit()
    {
        if (canTakeDamage == true)
        {

            currentLives--;

            GameSFXController.instance.PlayPlayerHitSFX(false);
            // Opens the immunity window that Update closes, so one contact lasting several frames
            // costs only one life.
            canTakeDamage = false;

            if (currentLives <= 0)
            {
                Debug.Log("HE NEED SOME MILK");
                gameMode.mode = GameMode.GMode.Dead;

                //remove model from player
                


                if (deathEffectDone == false)
                {
                    // deathEffectDone keeps the model swap and death sound to a single run,
                    // because later hits after the immunity window push lives below zero and enter
                    // this branch again.
                    Destroy(baseModel);
                    Destroy(particleTrail);

                    Instantiate(deathParticle, this.transform);
                    Instantiate(deadModel, this.transform);
                    deathEffectDone = true;

                    //play special death sfx
                    GameSFXController.instance.PlayPlayerDeadSFX(false);
                }
            }



        }


    }

    public void GainLife()
    {
        if(currentLives < MaxLives)
        {
            currentLives++;
        } else
        {
            Debug.Log("Already at max lives");
        }
    }

    public void RemoveEnergry()
    {
        currentEnergy = 0;
    }

    public bool IsMaxEnergy()
    {
        bool isFull = false;

        if(currentEnergy == maxEnergy)
        {
            isFull = true;
        }
        
        return isFull;
    }

    public void RechargeEnergy()
    {
        if (currentEnergy < maxEnergy)
        {
            if (currentTimer < oneSecondtimer)
            {
                currentTimer += Time.deltaTime;

                // One point per full second, so an empty bar of 10 refills in about 10 seconds;
                // reaching max plays the charged sound once.
                if (currentTimer >= oneSecondtimer)
                {
                    currentEnergy++;

                    if (currentEnergy == maxEnergy)
                    {
                        GameSFXController.instance.PlayXmitChargedSFX(false);
                        currentEnergy = maxEnergy;
                    }


                    currentTimer = 0f;
                }



            }

        }
    }


}
