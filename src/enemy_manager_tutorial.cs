/*
 * Applies the effects of objects the tutorial player runs into. setObj chooses an effect by tag:
 * obstacles slow the player and take shield or HP through Damage, speed pads change movSpeed,
 * pickups add shield or nitro, and an electric hazard turns shield off for 10 s. FixedUpdate ends
 * that electric effect by restoring the saved shield. tempObj stores the last object passed in, so
 * the same hazard hit twice in a row only counts once.
 */
using UnityEngine;
using System;

[Serializable]
public class enemy_manager_tutorial : MonoBehaviour
{
    private gui_damage GuiDamage;
    private controller_tutorial Controller;
    private controller_value_tutorial ControllerValue;
    
    public GameObject LightingCircle;
    /// <summary>
    /// lcircle is true while the electric effect is active. tempShield holds the shield value to
    /// restore, and timeStop is the Time.time at which the effect ends.
    /// </summary>
    public bool lcircle;
    
    private float tempShield;
    private float timeStop;
        
    /// <summary>
    /// Both are set in setObj just before Damage reads them.
    /// </summary>
    private float FACTOR_SPEED;
    private float FACTOR_SHIELD;
    
    //wall
    private float WALL_SPEED = 0.5f;
    private float WALL_SHIELD = 10;
    private float WALL_HP = 10;
    
    //stone
    private float STONE_SPEED = 0.6f;
    private float STONE_SHIELD = 20;
    private float STONE_HP = 20;
    
    //FAN_1
    private float FAN_1_SPEED = 0.6f;
    private float FAN_1_SHIELD = 20;
    private float FAN_1_HP = 20;
    
    //FAN_2
    private float FAN_2_SPEED = 0.5f;
    private float FAN_2_SHIELD = 10;
    private float FAN_2_HP = 10;
    
    //box
    private float BOX_SPEED = 0.3f;
    private float BOX_SHIELD = 5;
    private float BOX_HP = 5;
    
    //ring
    private float RING_SPEED = 0.3f;
    private float RING_SHIELD = 5;
    private float RING_HP = 5;
    
    //door
    private float DOOR_SPEED = 1f;
    private float DOOR_SHIELD = 100;
    private float DOOR_HP = 100;
    
    //electro_ball
    private float EB_SPEED = 1f;
    private float EB_SHIELD = 100;
    private float EB_HP = 100;
    
    private GameObject tempObj;
    
    private Sound mSound;
    public AudioClip SoundEnemyWall;
    public AudioClip SoundEnemyStone;
    public AudioClip SoundEnemyBox;
    public AudioClip SoundEnemyRing;
    public AudioClip SoundSpeedPlus;
    public AudioClip SoundSpeedMinus;
    public AudioClip SoundBonus;
    public AudioClip SoundSuperBonus;
    
    public virtual void Start ()
    {
            GuiDamage = (gui_damage)FindObjectOfType(typeof(gui_damage));
            Controller = (controller_tutorial) GameObject.Find("controller_transform").GetComponent(typeof(controller_tutorial));
            ControllerValue = (controller_value_tutorial) GameObject.Find("controller_transform").GetComponent(typeof(controller_value_tutorial));
            mSound = (Sound)FindObjectOfType(typeof(Sound));
    }
    
    public virtual void FixedUpdate ()
    {
        //electric_effect
	    if (lcircle == true)
	    {
    	    // After 10 s the circle is hidden and the saved shield value replaces whatever shield
    	    // is now.
    	    if (Time.time >= timeStop)
    	    {
    	        LightingCircle.SetActiveRecursively(false);
    	        lcircle = false;
    			ControllerValue.SHIELD = tempShield;
                ((AudioSource) GameObject.Find("audio_electro").GetComponent(typeof(AudioSource))).Stop();
    	    }
	    }
    }
    
    public virtual void setObj ( GameObject CollisionObj  )
    {
		// Objects that are ignored return early without updating tempObj.
		if (Controller.movSpeed == 0 || CollisionObj.tag == "Untagged" || CollisionObj.tag == "road")
		{
			return;
		}
        // The ratio of speed to the speed limit, raised to the power 1.5. It is capped at 1 when
        // movSpeed is over the limit. Example: movSpeed 10, maxSpeed 20 gives 0.5^1.5 ≈ 0.354.
        this.FACTOR_SPEED = Mathf.Pow(Mathf.Abs(Controller.movSpeed / Mathf.Max(Controller.movSpeed, Controller.maxSpeed)), 1.5f);
        this.FACTOR_SHIELD = Mathf.Pow(Mathf.Abs(Controller.movSpeed / Mathf.Max(Controller.movSpeed, Controller.tempMaxSpeed)), 1.5f);
        if (CollisionObj.tag == "eWallGlow" && (tempObj != CollisionObj))
        {
            GuiDamage.SetDamage();
			mSound.playNewSound(SoundEnemyWall, 1, 1);
			Damage(WALL_SPEED, WALL_SHIELD, WALL_HP);
        }
        else
        {
            if (CollisionObj.tag == "eWallStone" && (tempObj != CollisionObj))
            {
                GuiDamage.SetDamage();
				mSound.playNewSound(SoundEnemyStone, 1, 1);
				Damage(STONE_SPEED, STONE_SHIELD, STONE_HP);
            }
            else
            {
                if (CollisionObj.tag == "eFanGlow" && (tempObj != CollisionObj))
                {
                    GuiDamage.SetDamage();
					mSound.playNewSound(SoundEnemyWall, 1, 1);
					// eFanGlow uses the FAN_2 values.
					Damage(FAN_2_SPEED, FAN_2_SHIELD, FAN_2_HP);
                }
                else
                {
                    if (CollisionObj.tag == "eRing" && (tempObj != CollisionObj))
                    {
                        GuiDamage.SetDamage();
						mSound.playNewSound(SoundEnemyRing, 1, 1);
						Damage(RING_SPEED, RING_SHIELD, RING_HP);
                    }
                    else
                    {
                        // A door stops the player at once: speed and max speed go to 0.1, and HP
                        // and shield go to 0.
                        if (CollisionObj.tag == "eDoor" && (tempObj != CollisionObj))
                        {
							mSound.playNewSound(SoundEnemyStone, 1, 1);
						    Controller.movSpeed = 0.1f;
						    Controller.maxSpeed = 0.1f;
                            ControllerValue.HP = 0;
                            ControllerValue.SHIELD = 0;
                        }
                        else
                        {
                            if (CollisionObj.tag == "eElectro" && (tempObj != CollisionObj))
                            {
								// While the effect is active, another hit does not restart the
								// timer or overwrite the saved shield.
								if (lcircle == false)
								{
									LightingCircle.SetActiveRecursively(true);
									lcircle = true;
									tempShield = ControllerValue.SHIELD;
									ControllerValue.SHIELD = 0;
									timeStop = Time.time + 10;
                                    ((AudioSource) GameObject.Find("audio_electro").GetComponent(typeof(AudioSource))).Play();
								}
                            }
                            else
                            {
                                // Speed pads do not check tempObj, so they work even right after
                                // the same object.
                                if (CollisionObj.tag == "speedPlus")
                                {
                                    mSound.playNewSound(SoundSpeedPlus, 1, 1);
                            		// The gain shrinks near the top speed. With MAX_SPEED_X 40 and
                            		// movSpeed 10, the result is 10 + 10·0.75 = 17.5.
                            		Controller.movSpeed = Controller.movSpeed + Controller.movSpeed * (1 - Mathf.Abs(Controller.movSpeed / settings.MAX_SPEED_X));
                                }
                                else
                                {
                                    if (CollisionObj.tag == "speedMinus")
                                    {
                                        mSound.playNewSound(SoundSpeedMinus, 1, 1);
                            			// Example: 15 becomes 10.
                            			Controller.movSpeed = Controller.movSpeed / 1.5f;
                                    }
                                    else
                                    {
                                        if (CollisionObj.tag == "bonusCoins")
                                        {
                                            GuiDamage.SetBonusGreen();
                                            mSound.playNewSound(SoundSuperBonus, 1, 1);
											GameObject ScoreCircle = GameObject.Find("ScoreCircle");
											foreach ( Transform child in ScoreCircle.transform)
											{
												child.gameObject.SetActiveRecursively(true);
											}
				                    		// Coins destroy the collided object itself. The shield
				                    		// and nitro pickups below destroy its parent.
				                    		Destroy(CollisionObj);
                                        }
                                        else
                                        {
                                            // While the electric effect is on, shield pickups are
                                            // ignored and left in place, because FixedUpdate would
                                            // overwrite shield anyway.
                                            if (CollisionObj.tag == "bonusShield" && lcircle == false)
                                            {
                                                GuiDamage.SetBonusBlue();
												mSound.playNewSound(SoundBonus, 1, 1);
						                        // Adds 10, capped at 100. For example, 95 becomes
						                        // 100.
						                        if (ControllerValue.SHIELD + 10 <= 100)
						                        {
						                        	ControllerValue.SHIELD = ControllerValue.SHIELD + 10;
						                        }
						                        else
						                        {
						                        	ControllerValue.SHIELD = 100;
						                        }
		                                        Destroy(CollisionObj.transform.parent.gameObject);
                                            }
                                            else
                                            {
                                                if (CollisionObj.tag == "bonusNitro")
                                                {
                                                    GuiDamage.SetBonusGreen();
													mSound.playNewSound(SoundBonus, 1, 1);
							                        if (ControllerValue.NITRO + 10 <= 100)
							                        {
							                        	ControllerValue.NITRO = ControllerValue.NITRO + 10;
							                        }
							                        else
							                        {
							                        	ControllerValue.NITRO = 100;
							                        }
			                                        Destroy(CollisionObj.transform.parent.gameObject);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        tempObj = CollisionObj;
    }
    
    public virtual void Damage( float mSpeed, float mShield, float mHp )
    {
        // Example: wall hit at 10 speed with FACTOR_SPEED 0.354 takes off 10·0.354·0.5 ≈ 1.77,
        // leaving about 8.23.
        Controller.movSpeed = Controller.movSpeed - Controller.movSpeed * FACTOR_SPEED * mSpeed;
        // Shield loss is FACTOR_SHIELD·mShield/ARMOR. With ARMOR 1, a wall hit at factor 0.354
        // takes 3.54.
        if (ControllerValue.SHIELD - FACTOR_SHIELD * mShield / ControllerValue.ARMOR >= 0)
        {
            ControllerValue.SHIELD = ControllerValue.SHIELD - FACTOR_SHIELD * mShield / ControllerValue.ARMOR;
        }
        else
        {
            // HP only takes damage once shield is exactly 0. A hit larger than the remaining
            // shield sets shield to 0, and the extra is dropped.
            if (ControllerValue.SHIELD == 0)
            {
                if (ControllerValue.HP - FACTOR_SHIELD * mHp / ControllerValue.ARMOR >= 0)
                {
                    ControllerValue.HP = ControllerValue.HP - FACTOR_SHIELD * mHp / ControllerValue.ARMOR;
                }
                else
                {
                    // HP is clamped at 0 and never goes negative.
                    ControllerValue.HP = 0;
                }
            }
            else
            {
                ControllerValue.SHIELD = 0;
            }
        }
    }
}
