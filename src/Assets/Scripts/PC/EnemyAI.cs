using UnityEngine;

#pragma warning disable 168
#pragma warning disable 219

using System.Collections.Generic;

public class EnemyAI : MonoBehaviour {
  public EnemyType enemyType = EnemyType.Beggar;
  public enum EnemyType {Beggar, Bully, Babe, Police, Skatey, Spikey, Gramps, SuperMan, None}

  private EmoticonIcon emoticon = EmoticonIcon.None;
  public enum EmoticonIcon {Scared, Spotted, Dodged, BeggarSteal, ThugHit, BlondieHit, BlondieStun, 
  	  					    BlondieSpray, BlondieSmooch, OldieStop, OldieShove, SpikeyHit, SkateyHit, 
	  					    PoliceCaught, None}
  
  public bool isDead 							= false;
  public AIZone patrolArea;	

  public float aggroRange						= 45.0f;
  public float stopZoneChance					= 50.0f;
  public float stopZoneTime						= 2.0f;
  /// <summary>
  /// timer, stopZoneCounter, chaseTimer and disableEmoticon use -1 for off; 0 or more means
  /// counting up in Update.
  /// </summary>
  private float timer							= -1.0f;
  private float stopZoneCounter					= -1.0f;
  private float chaseTimer						= -1.0f;
  private bool hitAndRun;
  private float disableEmoticon 				= -1.0f;			
  public int enemyID;

  public float spawnDelayTimer					= -1.0f;
  private float runDelayTimer					= -1.0f;
  private float dialogDelayTimer				= -1.0f;
  public Animation enemyAnim;	
  private bool stoppedAtZone					= false;
  private GameObject pickUpCoin;
  private bool playerWhiste						= false;
  private bool dontDrop							= false;
  public EnemyStage enemyStage;
  public enum EnemyStage {Patrol, PlayerSpotted, Robbing, LeaveArea, Stop}

  private Transform enemyTransform;
  private Vector3 enemyNodeOffset;
  public NavMeshAgent navMesh;
  private GameObject enemyGameObject;
  	
  //Animation
  public string enemyAttackAnim;
  public string enemyAttack2Anim;
  public List<string> enemyIdleAnimList;		//random add
  public List<string> enemyAnnoyedAnimList;
  public string enemyRunAnim;
  public string enemyWalkAnim;
  public string enemySpecialAttackAnim;
  public string enemyDeathAnim;
  public string enemyImpactAnim;
  public string enemyFleeAnim;	
  public string enemySpottedAnim;
  private float defaultSpeed;
  private GameObject lookAtMe;
  public float boostSpeed;
  private Player localPlayerInfo;
  private Transform localPlayerTransform;
  public GameObject emoticonGo					= null;
  public int enemySpeed;
  
  private bool specialCase						= false;
  public BoxCollider pushBack					= null;
  
  void Awake () {
    //enemyGameObject is the enemy (cop, hulk, ghost etc)
    enemyGameObject 								= gameObject;
    enemyTransform 								= transform;
    navMesh 									= GetComponent<NavMeshAgent>();
    
    //Cache animation
    if (enemyAnim == null)  enemyAnim   		= animation;

    // Captured once from enemySpeed; later changes to enemySpeed do not affect SetDefaultSpeed.
    defaultSpeed 								= enemySpeed;
    localPlayerInfo 							= Player._playerManager;
    localPlayerTransform						= Player._playerManager.transform;
    
    enemyStage									= EnemyStage.Patrol;
    
    //Util in map, that just moves around, and the enemy looks at this gameObject
    lookAtMe 									= GameObject.Find("LookAtMe");
    
    // A boostSpeed of zero means no boost: chasing uses the same speed as walking.
    if (boostSpeed == 0) boostSpeed = defaultSpeed;
	
    InitEmoticon(EmoticonIcon.None);
    
    CheckSpecialCase();
    
    if (enemyType == EnemyType.Babe) ChickAttackSpeed();
  
  }

  void CheckSpecialCase() {
  	//Specialcase 
  	if (enemyType == EnemyType.Bully && PlayerProfile.profileInstance.currentEquip.Contains("terminator")) {
  		specialCase = true;
  	} else if (enemyType == EnemyType.Babe && PlayerProfile.profileInstance.currentEquip.Contains("Tuxedo")) {
  		specialCase = true;
  	} else if (enemyType == EnemyType.Beggar && PlayerProfile.profileInstance.currentEquip.Contains("pirate")) {
  		specialCase = true;
  	}
  }
  
  void ChickAttackSpeed() {
  
  	if (enemyType == EnemyType.Babe) {
		// Requires clips named Slap, StunGun and Spray on this Animation; SlowEnemy resets them,
		// so this is reapplied after it.
		enemyAnim["Slap"].speed 				= 1.5f;
      	enemyAnim["StunGun"].speed 				= 1.5f;
      	enemyAnim["Spray"].speed 				= 1.5f;
  	}
  }

  public void InitEmoticon(EmoticonIcon icon) {
  
  	// Without an emoticon object every icon request is ignored, including the hide, and the 2 s
  	// countdown never starts.
  	if (emoticonGo == null) return;
  
  	emoticon 		    = icon;
    // Scale 0 hides the icon; any other icon shows one cell of an atlas about a sixth wide and a
    // quarter high, chosen by the offsets below.
    if (emoticon == EmoticonIcon.None) {
      emoticonGo.renderer.material.mainTextureScale 		= new Vector2(0,0);
      emoticonGo.renderer.material.mainTextureOffset 		= new Vector2 (0,0);
      return;
    } else {
      emoticonGo.renderer.material.mainTextureScale 		= new Vector2 ( 0.16f, 0.25f);
      // Starts the countdown in Update that hides the icon after 2 s.
      disableEmoticon 								   	    = 0;
    }
     
    //Set icon
    if (enemyType == EnemyType.Beggar) {
  		if (emoticon == EmoticonIcon.Spotted) {
      		SFXHandler.sfx.Play("beggerspotted");		
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.34f, .25f);
      	} else if (emoticon == EmoticonIcon.Dodged) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.5f, .25f);

      	} else if (emoticon == EmoticonIcon.BeggarSteal) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.34f, 0);
      	} else if (emoticon == EmoticonIcon.None) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.5f, 0);
      	}
    } else if (enemyType == EnemyType.Bully && !specialCase) {
      	if (emoticon == EmoticonIcon.Spotted) {
      		SFXHandler.sfx.Play("thugspotted");		
       		emoticonGo.renderer.material.mainTextureOffset = new Vector2(.67f, .75f);
    	} else if (emoticon == EmoticonIcon.Dodged) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.82f, .75f);
      	} else if (emoticon == EmoticonIcon.ThugHit) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.67f, .5f);
      	} else if (emoticon == EmoticonIcon.None) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.84f, .5f);
      	}
    } else if (enemyType == EnemyType.Babe) {
    	if (emoticon == EmoticonIcon.BlondieHit) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, .25f);
      	} else if (emoticon == EmoticonIcon.BlondieSpray) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, 0);
      	} else if (emoticon == EmoticonIcon.None) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.17f, 0);
      	} else if (emoticon == EmoticonIcon.BlondieStun) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.17f, .25f);
      	} else if (emoticon == EmoticonIcon.BlondieSmooch) {  		      	
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.67f, 0);
      	}
    } else if (enemyType == EnemyType.Gramps) {
       
       
        if (emoticon == EmoticonIcon.OldieShove) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.495f, .75f);
      	} else if (emoticon == EmoticonIcon.OldieStop) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.33f, .75f);
      	}      
    } else if (enemyType == EnemyType.Spikey) {
    	if (emoticon == EmoticonIcon.Spotted) {
      		SFXHandler.sfx.Play("dogbarking");	
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.33f,.5f);
      	} else if (emoticon == EmoticonIcon.SpikeyHit) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.5f, .5f);
      	}    
    } else if (enemyType == EnemyType.Police) {
    	if (emoticon == EmoticonIcon.Spotted) {

      		SFXHandler.sfx.Play("cop spotted");	
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, .75f);
      	} else if (emoticon == EmoticonIcon.Dodged) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(0, .5f);
      	} else if (emoticon == EmoticonIcon.None) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.17f, .5f);
      	} else if (emoticon == EmoticonIcon.PoliceCaught) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.17f, .75f);
      	}	
    } else if (enemyType == EnemyType.Skatey) {
        if (emoticon == EmoticonIcon.Spotted) {
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.67f, .25f);
      	} else if (emoticon == EmoticonIcon.SkateyHit) {
      		SFXHandler.sfx.Play ("skateboardkidsound");		  
        	emoticonGo.renderer.material.mainTextureOffset = new Vector2(.84f, .25f);
      	}       
    } 
    
  }
  
  public void DisableEmoticon() {
    InitEmoticon(EmoticonIcon.None);
  }

  public void None() {}
  
  
  public void ResetEnemy() {
  	if (enemyType == EnemyType.Babe) ChickAttackSpeed();
  	navMesh.enabled								= true;
 	dontDrop 									= false;
    dialogDelayTimer							= -1.0f;
    spawnDelayTimer								= -1.0f;
    enemyTransform.parent						= EnemySpawnManager.enemyManager.transform;
    isDead 										= false;
    DisableEmoticon();
    // Frees the patrol area's enemy1 slot so FleeAway's IsHulkInFront branch no longer applies to
    // this enemy.
    patrolArea.enemy1 							= null;
    enemyStage 									= EnemyStage.Patrol;
    // Speed stays zero until the spawn-delay branch in Update sets enemySpeed, and that branch
    // only runs once spawnDelayTimer is set to 0 or more.
    navMesh.speed								= 0.0f;
    hitAndRun									= false;
    if (pushBack != null) pushBack.enabled 		= true;
    CheckSpecialCase();
  }

  public void PlayRandIdleAnim(bool forceIdle = false) {
  
  	// An empty list returns early, which also avoids a modulo by zero below.
  	if (enemyIdleAnimList.Count == 0) return;
  	
    //Watch not to interupt current animation
    if (!enemyAnim.IsPlaying(enemyAttackAnim) || forceIdle) {
    
      //Make sure we are facing player
      if (!forceIdle) enemyTransform.LookAt(lookAtMe.transform.position);
      
      
      //To give more control to level designer, we now use a list instead of random in code. Just add the animation and the anim will be added into the list for enemy to run when idle
      int index									= Random.Range(0, 999999) % enemyIdleAnimList.Count;

      enemyAnim.Play(enemyIdleAnimList[index]);          

    }    
  }

  public void PlayRandAnnoyedAnim() {
  
 	// Requires a non-empty enemyAnnoyedAnimList; with Count 0 the modulo throws.
 	int index									= Random.Range(0, 999999) % enemyAnnoyedAnimList.Count;   
  
  	//Done not go to next path; wait on player
  	enemyAnim.Play(enemyAnnoyedAnimList[index]);

  }
  
  public void SlowEnemy(float animSpeed) { 
  
  	foreach (AnimationState animState in enemyAnim) {
  		animState.speed = animSpeed;  	
  	}
  		
  	// Each call halves or doubles the current speeds rather than setting them, so calls must come
  	// in pairs; two slow calls in a row leave a quarter speed. Example: boostSpeed 10 becomes 5,
  	// then 10 again on the restoring call.
  	if (animSpeed < 1.0f) {
    	navMesh.speed 								= navMesh.speed/2.0f;
	    boostSpeed 									= boostSpeed/2.0f;
    } else {
    	navMesh.speed 								= navMesh.speed*2.0f;
	    boostSpeed 									= boostSpeed*2.0f;

	    //Reset idle animation to normal
  		if (enemyType == EnemyType.Babe) ChickAttackSpeed();
    
    }
  }
  
  //Pause the NPC, so he is not moving, but he will still be shown
  //yes = true; no = false
  public void PauseNPC(bool yes) {
  	navMesh.enabled								= !yes;  	
  	enemyAnim.enabled							= !yes;
	
	// A police officer that is leaving keeps going without a walk reset when unpaused.
	if (enemyType == EnemyType.Police && enemyStage == EnemyStage.LeaveArea) return;

  	//Continue walking if wanted
  	if (!yes && enemyStage != EnemyStage.PlayerSpotted) ResumeWalk();
  	
  }
	
	
  //Beggar - Spawn the gift
  public void BeggarGift() {
  
  	if (specialCase) {
  	
    	SFXHandler.sfx.Play("BeggarCoinBag");	
    	
    	
    	GameObject go				= Instantiate(Resources.Load("BeggarGift")) as GameObject;
    	if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "beggarGift", string.Empty, 1);

	    go.transform.position		= enemyTransform.position;		
		    
		//Leave the area
		FleeAway();    
  	}
  }
  
  void BeggarUpdate() {
    float distFromPlayer										= Vector3.Distance(localPlayerTransform.position, enemyTransform.position);
          
      //Display message if he get close to the player      
      if (distFromPlayer <= (150)) {
      
      	if ((patrolArea.playerInZone)) {
			// BeggarGift runs every frame while close, but its FleeAway sets LeaveArea and Update
			// returns before BeggarUpdate after that, so the gift spawns once per approach.
			if (!dontDrop) BeggarGift();
        
	        //Rotate character if player is close, and player is not behind character
	        if (enemyStage == EnemyStage.Patrol && !enemyAnim.IsPlaying(enemySpottedAnim)) {
	        	//Stop moving                						
    	    	navMesh.enabled							= false;    	    
    	    	enemyGameObject.transform.LookAt(localPlayerTransform.position);
               	enemyAnim.CrossFade(enemySpottedAnim);
          
	        } else if (enemyStage == EnemyStage.PlayerSpotted) { 
	        	if (!enemyAnim.IsPlaying(enemyRunAnim))  enemyAnim.CrossFade(enemyRunAnim);
	        	if (navMesh.enabled) 					     navMesh.destination = localPlayerTransform.position;
	        	
	        }          
        }
      }           
      
     
      if ((distFromPlayer > (150)) && enemyStage == EnemyStage.PlayerSpotted) {
      	//Player get away
     	if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "evadeBeggar", Application.loadedLevelName, 1);

        InitEmoticon(EmoticonIcon.Dodged);
        SetDefaultSpeed();
        PlayerLeft();
      }
     
      // Rob replays the attack clip, so robbing loops as long as the stage stays Robbing.
      if (enemyStage == EnemyStage.Robbing && !enemyAnim.IsPlaying(enemyAttackAnim)) {
        Rob();
      }
      
  }
  
  void SpikeyUpdate() {
	if (hitAndRun) return;

    //Check distance to player  
    float distFromPlayer										= Vector3.Distance(localPlayerTransform.position, enemyGameObject.transform.position);        
    if ((distFromPlayer <= (175)) && (patrolArea.playerInZone) && !hitAndRun) {
      
       
        //Rotate character if player is close, and player is not behind character
        if (enemyStage == EnemyStage.Patrol && !enemyAnim.IsPlaying(enemySpottedAnim)) {
        	//Stop moving                						
    	    navMesh.enabled							= false;    	    
    	    enemyGameObject.transform.LookAt(localPlayerTransform.position);
               enemyAnim.CrossFade(enemySpottedAnim);
        }     
        
        // Spikey bites when within 55 units regardless of stage; hitAndRun then stops SpikeyUpdate
        // at its top.
        if (distFromPlayer <= (55)) {
        	SlapPlayer();
        }
        
        //Speed boost          
		if (enemyStage == EnemyStage.PlayerSpotted) {
			chaseTimer += Time.deltaTime;
            navMesh.destination 					= localPlayerTransform.position;
		}
      
    }    
    
    
    //Player get away
    if ((distFromPlayer > (175)) && enemyStage == EnemyStage.PlayerSpotted) {
      // Escaping a chasing dog clears any power-down it applied.
      localPlayerInfo.powerDown 					= Player.PowerDown.None;
      SetDefaultSpeed();
      PlayerLeft();
    }
      
  }
  
  
  
  void BullyUpdate() {

    //Check distance to player  
    float distFromPlayer										= Vector3.Distance(localPlayerTransform.position, enemyGameObject.transform.position);        
    if ((distFromPlayer <= (250)) && (patrolArea.playerInZone)) {
      
      //Terminator
      if (SaluteMe()) return;
      
      //Chicken can scare him away
      if (DetectCop()) {
        FleeAway();
        return;
      }
      
      
      //Rotate character if player is close, and player is not behind character
      if (!hitAndRun && enemyStage == EnemyStage.Patrol && !enemyAnim.IsPlaying(enemySpottedAnim)) {
        	//Stop moving                						
    	    navMesh.enabled							= false;    	    
    	    enemyGameObject.transform.LookAt(localPlayerTransform.position);
               enemyAnim.CrossFade(enemySpottedAnim);
               
      }      
 
    }   

      
    //Go in after player
    if ((distFromPlayer <= (45)) && (enemyStage == EnemyStage.PlayerSpotted)) {
      SlapPlayer();               
      
    //Player get away
    } else if ((distFromPlayer > (250)) && enemyStage == EnemyStage.PlayerSpotted) {
	  // chaseTimer rests at -1 and only counts up while chasing, so passing 1.0 takes about 2 s of
	  // chase before the bully tires instead of returning to patrol.
	  if (chaseTimer > 1.0f) {
	  	if (!enemyAnim.IsPlaying("Tired")) {
        	navMesh.enabled							= false;     
       	  	enemyAnim.CrossFade("Tired");       	  
       	  		
    	  	if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "tiredBully", Application.loadedLevelName, 1);
    	  	
      	}

	  } else {
      
	      navMesh.speed 							= defaultSpeed;
  	      PlayerLeft();
      
	  }
    //Speed boost          
    } else if (enemyStage == EnemyStage.PlayerSpotted && !hitAndRun) {
  		chaseTimer += Time.deltaTime;
		navMesh.destination 						= localPlayerTransform.position;

    }    
      
  }
  
  void BabeUpdate() {
    //Check distance to player  
    float distFromPlayer										= Vector3.Distance(localPlayerTransform.position, enemyGameObject.transform.position);        
    if ((distFromPlayer <= (150)) && (patrolArea.playerInZone) && !hitAndRun) {
      

	  if (distFromPlayer <= (75)) {	
	  	//Terminator 
	  	if (KissMe()) return;
	  	
	  	if (distFromPlayer <= (55)) {	  	
        	//Only punch when not doing short kiss
        	if (!enemyAnim.IsPlaying("Kiss")) SlapPlayer();
        }
	  }
  
  	  // playerWhiste latches so the crush emoticon fires once per approach; it resets when the
  	  // player leaves 150 units or the zone, or while hitAndRun is set.
  	  if (distFromPlayer <= (100) && !playerWhiste) {
  	  	  playerWhiste								= true;
		  localPlayerInfo.InitEmoticon("crush");
	  }
	  
    } else {
      playerWhiste								= false;
    }
      
    
  }
  
  
  
  void PoliceUpdate() {
      float distFromPlayer 							= Vector3.Distance(localPlayerTransform.position, enemyTransform.position);
     
      //Check for enemy in zone
      if (distFromPlayer <= (250) && patrolArea.playerJustEntered) {
       
        if (enemyStage == EnemyStage.Patrol || enemyAnim.IsPlaying("PoliceTired")) {
          if (!enemyAnim.IsPlaying(enemySpottedAnim)) {
          	//Stop moving                						
    	    navMesh.enabled							= false;    	    
    	    enemyGameObject.transform.LookAt(localPlayerTransform.position);
               enemyAnim.CrossFade(enemySpottedAnim);
          }
        }
      } else {
      	// playerJustEntered is cleared on any frame the player is not within 250 units, so the
      	// spotted reaction needs a fresh zone entry.
      	patrolArea.playerJustEntered				= false;
      }
     
      //Caught player - Run in and push him into jail
      if (distFromPlayer <= (55) && enemyStage == EnemyStage.PlayerSpotted && !hitAndRun && !enemyAnim.IsPlaying(enemyAttackAnim)) {
        // hitAndRun blocks another catch until the out-of-range branch below clears it.
        hitAndRun 									= true;
        localPlayerInfo.powerDown					= Player.PowerDown.Punched;
        InitEmoticon(EmoticonIcon.PoliceCaught);
        enemyAnim.CrossFade(enemyAttackAnim);
        DropManager.dropInstance.ResetCombo();
      }
      
      //Speed boost
      if (distFromPlayer <= (250) && patrolArea.playerInZone) {
        if (enemyStage == EnemyStage.PlayerSpotted && !enemyAnim.IsPlaying(enemyAttackAnim)) {        
    
          if (!enemyAnim.IsPlaying(enemyRunAnim)) {
          
	          if(!navMesh.enabled) navMesh.enabled	= true;  
              enemyAnim.CrossFade(enemyRunAnim);
          }
          
          if (navMesh.enabled) {
          	chaseTimer += Time.deltaTime;
          	navMesh.destination 					= localPlayerTransform.position;          
          }
        }
      } else if (!patrolArea.playerInZone || distFromPlayer > 250) {
        if (enemyStage == EnemyStage.PlayerSpotted) {   
        
        	navMesh.enabled 						= false;
          	InitEmoticon(EmoticonIcon.Dodged);
            localPlayerInfo.powerDown				= Player.PowerDown.None;    
            // chaseTimer starts at -1, so 0.25 means about 1.25 s of chase; a shorter chase goes
            // straight back to patrol.
            if (chaseTimer > 0.25f) {
            	if (!enemyAnim.IsPlaying("PoliceTired")) {
		            navMesh.enabled					= false;
		            navMesh.speed					= enemySpeed;
                	enemyAnim.CrossFade("PoliceTired");
            	}
            	
            } else {
            	SetDefaultSpeed();
            	PlayerLeft();
            }
            
            // Clearing hitAndRun here lets the officer catch the player again on a later chase.
            hitAndRun								= false;
           
        }
      }    
  }
  
  void OldieUpdate() {
  	float distFromPlayer 							= Vector3.Distance(localPlayerTransform.position, enemyTransform.position);
      //Check for enemy in zone
      if (distFromPlayer <= (50) && patrolArea.playerInZone && enemyStage != EnemyStage.PlayerSpotted) {
        OldieSpottedPlayer();
      }
      //Reset walking position
      if (distFromPlayer > (100) && !enemyAnim.IsPlaying(enemyWalkAnim) && enemyStage == EnemyStage.PlayerSpotted) {
      	ResumeWalk();
      }
      
  }  
  // Update is called once per frame
  void Update () {    

    if (GameManager.isGamePaused || isDead) return;
    
    //Spawning - they should not move nor use there navigation system until this timer is done
    if (spawnDelayTimer >= 0.0f) {
      spawnDelayTimer 								+= Time.deltaTime;
      
      if (spawnDelayTimer > 0.75f) {
        spawnDelayTimer							= -1.0f;
		navMesh.enabled							= true;
        navMesh.speed           			    = enemySpeed;
        
		if (enemyType == EnemyType.Skatey) {
			dialogDelayTimer = 0;
		}
    	// Without an active power-up the enemy starts at half movement and animation speed; a
    	// later SlowEnemy(1) doubles it back.
    	if (localPlayerInfo.powerUp == Player.PowerUp.None) {
	       	SlowEnemy(.5f);
	   	}
      }
    }

    if (dialogDelayTimer >= 0.0f) {
      dialogDelayTimer 								+= Time.deltaTime;
      
      if (dialogDelayTimer > 2.5f && enemyType == EnemyType.Skatey) {
      	//Enough Talk now run into stage
        dialogDelayTimer							= -1.0f;
        
        //Say something to player
        InitEmoticon(EmoticonIcon.Spotted);
      }
      
    }

    
    //Disable emoticon after 2secs
    if (disableEmoticon >= 0) disableEmoticon 			+= Time.deltaTime;
    if (disableEmoticon > 2) {
      disableEmoticon 									= -1;
      DisableEmoticon();
    }       
    
     
    //Check if we are within hulk's range
    if (SpecialCondition()) return;
    
    //Do nothing when its time to run away
    if (enemyStage == EnemyStage.LeaveArea) return;

    //Timer between acitivties
    if (timer >= 0) {
    	timer 										+= Time.deltaTime;
    	
    	if (timer > stopZoneTime) {
    		//Should continue walking after this time
      		timer 									= -1.0f;
      	
	      	if (enemyStage == EnemyStage.Patrol) {
    	  		ResumeWalk();

	      	}
    	}
    }

    if (stopZoneCounter >= 0) {
    	stopZoneCounter 							+= Time.deltaTime;
    	// After 2.5 s stoppedAtZone clears so the next StopZone trigger can stop the enemy again.
    	if (stopZoneCounter > 2.5f) {
    		//Prevent stopping by a bug in game
      		stopZoneCounter 						= -1.0f;
       		stoppedAtZone 							= false;
    	}
    }

    //Check enemy type
    if (enemyType == EnemyType.Beggar) {
      BeggarUpdate();
      
    } else if (enemyType == EnemyType.Bully) {
      BullyUpdate();
      
    } else if (enemyType == EnemyType.Babe) {
	  BabeUpdate();
      
    } else if (enemyType == EnemyType.Police) {
	  PoliceUpdate();
      
    } else if (enemyType == EnemyType.Spikey) {
	  SpikeyUpdate();
      
    } else if (enemyType == EnemyType.Gramps) {
	  OldieUpdate();
      
    }	
  }



 
 
  //Return true if the player is in front of the enemy
  public bool IsInRange() {
    Vector3 dirToPlayer										= enemyTransform.position - localPlayerTransform.position;  
    float playerIsInFront									= Vector3.Dot(dirToPlayer.normalized, enemyTransform.forward);
    // dirToPlayer points from the player to the enemy, so a negative dot with forward means the
    // player is ahead. Example: player straight ahead gives -1, player directly behind gives +1.
    if (playerIsInFront < 0 ) return true;
    
    return false;
  }

  public bool IsHulkInFront() {
    Vector3 dirToHulk										= enemyTransform.position - localPlayerTransform.position;  
    float playerIsInFront									= Vector3.Dot(dirToHulk.normalized, enemyTransform.forward);
    // Stricter than IsInRange: -0.9 accepts only a player within about 26 degrees of the enemy's
    // forward axis.
    if (playerIsInFront < -0.9f ) return true;
    
    return false;
  }

  //Enemy go to new location; rotate and walk there
  public void GotoLocation(Vector3 loc) {
  
    enemyTransform.LookAt(loc);

    //Animation
	if (enemyType == EnemyType.Police) {
    	//Police dont run from hulk, he trys to calm him down
      	enemyAnim.CrossFade(enemyWalkAnim);
 	} else if (hitAndRun || enemyStage == EnemyStage.LeaveArea) {
      	enemyAnim.CrossFade(enemyRunAnim);  		
  	} else if ((enemyStage == EnemyStage.Patrol) && navMesh.enabled) {
      	enemyAnim.CrossFade(enemyWalkAnim);
  	}
  	
  	//Special case -> Hulk/Ghost
  	if (localPlayerInfo.powerUp == Player.PowerUp.Hulk || DetectGhost()) {
    	//Scared - Run in circles scared
	 	enemyAnim.CrossFade(enemyFleeAnim);
  	}
  
    //Set Nav mesh path
    if (navMesh.enabled) {
      // A failed SetDestination is logged with the enemy type and swallowed, so Update keeps
      // running.
      try {
      	navMesh.SetDestination(loc);
      } catch {
      	Debug.Log(enemyType.ToString());
      }
    }
  }
  
  public bool DetectGhost() {
    if (Player._playerManager.powerUp == Player.PowerUp.Ghost) return true;
    return false;
  }
  
  public bool DetectCop() {
    if (Player._playerManager.powerUp == Player.PowerUp.Cop) return true;
    return false;
  }



  
  //Enemy found the player; Run toward the player
  public void ChasePlayer() {
 	// A leaving enemy cannot be pulled back into a chase.
 	if (enemyStage != EnemyStage.LeaveArea) {
    
	    enemyStage		 							= EnemyStage.PlayerSpotted;
	    //Player Spotted   
	    navMesh.enabled					    		= true;
	    navMesh.Resume();
	    enemyGameObject.transform.LookAt(localPlayerTransform.position);
	          	    
	    //Animation
	    //Disable animation when player is not present
	    if (enemyType == EnemyType.Beggar || enemyType == EnemyType.Spikey) {
    	  // Beggar and Spikey only run and boost when the player is in the zone; otherwise they
    	  // stay in PlayerSpotted without a new clip or speed.
    	  if (patrolArea.playerInZone) {
	        enemyAnim.CrossFade(enemyRunAnim);
			SetBoostSpeed();    	  
    	  }
	    } else {
      	  enemyAnim.CrossFade(enemyRunAnim);
      	  SetBoostSpeed();
      	}
      	 
    }
  }
  
  
  //What need to happen if enemy hit player
  public void SlapPlayer() {
  	if (!hitAndRun) {
    	// Acts only while isAlive() returns false; hitAndRun then latches the attack once until
    	// ResetEnemy or the police out-of-range branch clears it.
    	if (!localPlayerInfo.isAlive()) {
      
      		//So player dont get hit 1 time extra
      		if (pushBack != null) {
      			// pushBack stays off until ResetEnemy turns it back on.
      			pushBack.enabled			 	= false;
      		}
      		
     	  	DropManager.dropInstance.ResetCombo();
	      	
	      	//If player has an item, then we dont need to apply damage from hit
	   	  	Player._playerManager.PlayIdle();
 	   	  	if (enemyType == EnemyType.Bully) {
	      		// The AntiBully item only spares the player from a Bully's punch, not from other
	      		// types.
	      		if (Player._playerManager.GetItem() != Player.ItemsInvent.AntiBully)  localPlayerInfo.powerDown = Player.PowerDown.Punched;  
	      	} else {
      			localPlayerInfo.powerDown			= Player.PowerDown.Punched;  
      		}

	      	//Stop enemy navmesh
	      	if (navMesh.enabled) {
	      		navMesh.Stop();
	      		navMesh.enabled						= false;
	      	}
      
	      //Set enemy in attack mode, as soon as hitAnim done, and player hit, then hit back      
	      hitAndRun									= true;
	      enemyTransform.LookAt(localPlayerTransform.position);
	      
	      if (enemyType == EnemyType.Babe) {
	      	// Gives 1..3, so each of the three attacks is picked about a third of the time.
	      	int rand = Random.Range(0, 999999)%3 + 1;
	      	
	      	if (rand == 1) {
		      	enemyAnim.CrossFade(enemyAttackAnim);
		      } else if (rand == 2) {
		      	enemyAnim.CrossFade(enemyAttack2Anim);
		      } else {
		      	enemyAnim.CrossFade(enemySpecialAttackAnim);
		      }
	      } else {
	      	enemyAnim.CrossFade(enemyAttackAnim);
	      }
	      // LeaveArea makes Update skip all per-type logic from the next frame.
	      enemyStage								= EnemyStage.LeaveArea;
	    }
  	}
  }
  
  
  public void SuperHit() {
  	if (!hitAndRun) {
    	if (!localPlayerInfo.isAlive()) {
      
     	  	DropManager.dropInstance.ResetCombo();

	      	localPlayerInfo.powerDown					= Player.PowerDown.Punched;              
	      
	      //Set enemy in attack mode, as soon as hitAnim done, and player hit, then hit back      
	      hitAndRun									= true;
	      Vector3 dirToPlayer;
	      dirToPlayer 								= new Vector3();
	      dirToPlayer								= Player._playerManager.transform.position - enemyTransform.position;

          dirToPlayer.Normalize ();    //Must be normalized, why?
        
          //Make the enemy fly hard in this direction
          localPlayerInfo.ShoukenHit(dirToPlayer, "Hit");

    	  if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "fatman", string.Empty, 1);
	    }
  	}
  }
  
  
//Arrest player if player dont hit us in time
  public void ArrestPlayer() {
    if (!localPlayerInfo.isAlive()) {
      ParticleManager.pManager.PoliceHitEffect(localPlayerTransform.position, false);
    
      //Stop enemy navmesh
      if (navMesh.enabled) {
      	    navMesh.enabled             			= false;
            
      }
      
      enemyTransform.LookAt(localPlayerTransform.position);
      // LeaveArea stops the per-type AI, so the officer does not act again after the arrest.
      enemyStage									= EnemyStage.LeaveArea;
      
      //Caught by police
      Player._playerManager.SetGG(Player.GameOverType.Busted);
      UIManager.manager.DisablePowerUp(false);
      Vector3 dirToPlayer;
      dirToPlayer 								= new Vector3();
      dirToPlayer								= Player._playerManager.transform.position - enemyTransform.position;
          
      dirToPlayer.Normalize ();    //Must be normalized, why?
        
      //Make the enemy fly hard in this direction
      localPlayerInfo.ShoukenHit(dirToPlayer, "Arrest");
      
      //Busted
      if (Player._playerManager.magic8Ball) {
      	//Enable magic8Ball instead
      	UIManager.manager.powerupEffect.EnableMagic8Ball();
      } else {
      	UIManager.manager.powerupEffect.Busted();
      }

    }   
  }
  
  public void Shoruken() {
    // With AntiBully, a Bully hit costs the item but the player is not thrown.
    if (Player._playerManager.GetItem() == Player.ItemsInvent.AntiBully)  {
    	if (enemyType == EnemyType.Bully) {
			Player._playerManager.SetItem(Player.ItemsInvent.None);

      		if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "tankBully", string.Empty, 1);
    	} else {
    		Vector3 dirToPlayer;
      		dirToPlayer 								= new Vector3();
      		dirToPlayer									= Player._playerManager.transform.position - enemyTransform.position;
          
          	dirToPlayer.Normalize ();    //Must be normalized, why?
          
        	//Make the enemy fly hard in this direction
        	localPlayerInfo.ShoukenHit(dirToPlayer, "Hit");
        	
        	if (enemyType == EnemyType.Babe) {
          		InitEmoticon(EmoticonIcon.BlondieHit);
          		SetBoostSpeed();
        	} else if (enemyType == EnemyType.Bully) {
          		InitEmoticon(EmoticonIcon.ThugHit);
        	} else if (enemyType == EnemyType.Spikey) {
          		InitEmoticon(EmoticonIcon.SpikeyHit);
        	}
      	}
    } else {    
      Vector3 dirToPlayer;
      dirToPlayer 									= new Vector3();
      dirToPlayer									= Player._playerManager.transform.position - enemyTransform.position;
          
      dirToPlayer.Normalize ();    //Must be normalized, why?
          
      //Make the enemy fly hard in this direction
      localPlayerInfo.ShoukenHit(dirToPlayer, "Hit");
		
		if (enemyType == EnemyType.Babe) {
          InitEmoticon(EmoticonIcon.BlondieHit);

	      //Girl power
    	  SFXHandler.sfx.Play("girlpower");

          SetBoostSpeed();
        } else if (enemyType == EnemyType.Bully) {
          InitEmoticon(EmoticonIcon.ThugHit);
        } else if (enemyType == EnemyType.Spikey) {
          InitEmoticon(EmoticonIcon.SpikeyHit);
        }
		SetBoostSpeed();
    
    }
    
    runDelayTimer										= 0;
  }
  
  //Stungun
  public void StunGun() {
  	// Shockproof absorbs one stun and is used up; the player is not thrown.
  	if (Player._playerManager.GetItem() != Player.ItemsInvent.Shockproof)  {

	    InitEmoticon(EmoticonIcon.BlondieStun);
    
	    Vector3 dirToPlayer;
	    dirToPlayer 									= new Vector3();
	    dirToPlayer										= Player._playerManager.transform.position - enemyTransform.position;
    
	    dirToPlayer.Normalize ();    //Must be normalized, why?
    
	    //Make the enemy fly hard in this direction
	    localPlayerInfo.ShoukenHit(dirToPlayer, "Shock");
    
	    SetBoostSpeed();
	    
	} else {
		Player._playerManager.SetItem(Player.ItemsInvent.None);
	}
    runDelayTimer										= 0;

  }
  
  //Spray
  public void Spray() {
  	// AntiSpray absorbs one spray and is used up; the player is not thrown.
  	if (Player._playerManager.GetItem() != Player.ItemsInvent.AntiSpray)  {

	    InitEmoticon(EmoticonIcon.BlondieSpray);
	    
	    Vector3 dirToPlayer;
	    dirToPlayer 									= new Vector3();
	    dirToPlayer										= Player._playerManager.transform.position - enemyTransform.position;
    
	    dirToPlayer.Normalize ();    //Must be normalized, why?
    
	    //Make the enemy fly hard in this direction
	    localPlayerInfo.ShoukenHit(dirToPlayer, "Spray");

	    SetBoostSpeed();
	} else {
		Player._playerManager.SetItem(Player.ItemsInvent.None);
	}
    runDelayTimer										= 0;
  }
  
  public bool KissMe() {
  	if (specialCase) {
		SetBoostSpeed();
		enemyAnim.CrossFade("Kiss");
		InitEmoticon(EmoticonIcon.BlondieSmooch);
      	if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "smooch", string.Empty, 1);
		return true;
	}
	return false;
  }
  
  public bool SaluteMe() {
  	if (specialCase) {
  		FleeAway();
  		return true;
  	}
  	return false;
  }
  
  public void Kiss() {
  	if (!hitAndRun) {
    	if (!localPlayerInfo.isAlive()) {
      
      		localPlayerInfo.powerDown					= Player.PowerDown.Punched;       		     		
      
      		//Stop enemy navmesh
	      	if (navMesh.enabled) {
    	  		navMesh.Stop();
        		navMesh.enabled							= false;
      		}
      
	      	//Set enemy in attack mode, as soon as hitAnim done, and player hit, then hit back      
    	  	hitAndRun									= true;
	      	enemyGameObject.transform.LookAt(localPlayerTransform.position);
	      	enemyStage									= EnemyStage.LeaveArea;	      	
  		}
  	}	
  }
  
  
  public void Salute() {
  	if (!hitAndRun) {
    	if (!localPlayerInfo.isAlive()) {
      	    //Stop enemy navmesh
	      	if (navMesh.enabled) {
    	  		navMesh.Stop();
        		navMesh.enabled							= false;
      		}
      
	      	//Set enemy in attack mode, as soon as hitAnim done, and player hit, then hit back      
    	  	hitAndRun									= true;
	      	enemyTransform.LookAt(localPlayerTransform.position);
	      	enemyStage									= EnemyStage.LeaveArea;	      	
  		}
  	}	
  }
  
  
  public void Leave() {
  	Player._playerManager.powerDown					= Player.PowerDown.None;
  }
  
  public void Steal() {
  	// Steal does nothing outside the Robbing stage.
  	if (enemyStage == EnemyStage.Robbing) {
    

      	DropManager.dropInstance.ResetCombo();
    		
    	InitEmoticon(EmoticonIcon.BeggarSteal);
    	ParticleManager.pManager.BeggarStealEffect(transform.position, false);
    	enemyTransform.LookAt(localPlayerTransform.position);
        DropManager.dropInstance.StealGold();
  	}
  }
  
  //Whilst running towards player
  public void FollowPlayer() {
    //Enable navigation
  	navMesh.enabled			= true;
  	enemyStage								= EnemyStage.PlayerSpotted;  	
  	
  	//Disable animation when player is not present
   	if (enemyType == EnemyType.Beggar) {
    	if (patrolArea.playerInZone) {
				    SetBoostSpeed();
    	}
    } else {
      SetBoostSpeed();
    }
    
  }
  
  public void Exclamation() {
    InitEmoticon(EmoticonIcon.Spotted);
  }
  
  //Rob player
  //Called from animation
  public void Rob() {
    enemyAnim.CrossFade(enemyAttackAnim);
    enemyStage										= EnemyStage.Robbing;
  }
  
  //The player dont want to scare the enemy or hit him; Enemy continues looping
  public void PlayerLeft() {
	if (navMesh.enabled == false)  navMesh.enabled=true;
  	//Speed boost
  	chaseTimer										= -1;
    // Timer starts at 1.9, so with the default stopZoneTime of 2.0 the timer branch in Update
    // calls ResumeWalk again about 0.1 s later; raising stopZoneTime lengthens that gap.
    timer											= 1.9f;
    ResumeWalk();
  }
  
  //Normal speed
  public void SetDefaultSpeed() {
    navMesh.speed									= defaultSpeed;
  }
  
  //Speed boost mode
  public void SetBoostSpeed() {
    navMesh.speed									= boostSpeed;
  }
  
  //Create mechanic in level where enemy can stop etc
  //Call some for most, call some half of the time etc
  public void StopZoneChance() {

    // Gives 1..100, so stopZoneChance acts as a percent: 50 stops about half the time, 0 or less
    // never, 100 or more always.
    int rand 										= Random.Range(0, 999999)%100+1;
    //See if he will stop
    if (rand > 0 && rand <= stopZoneChance && !enemyAnim.IsPlaying(enemyFleeAnim) && enemyType != EnemyType.Skatey) {
      
      //Random what animation to play
      stoppedAtZone 								= true;

      PlayRandIdleAnim();
      
      timer 										= 0;
      
      //Stop the enemy navigation   
      navMesh.Stop();
      navMesh.enabled							= false;
    }
  }


  public void ResumeWalk() {
    navMesh.enabled							      = true;
    try {
    	navMesh.Resume();
    } catch {
    
    }
    
    enemyAnim.CrossFade(enemyWalkAnim);

    patrolArea.GoBackToSamePath(enemyID);
    // Setting Patrol here is what lets the stop-zone timer and StopZone triggers act on this enemy
    // again.
    enemyStage									= EnemyStage.Patrol;
  }
  
  public void HitAndRun() {

    //Start navmesh
    navMesh.enabled							      = true;
    navMesh.Resume();

    //Run
    enemyAnim.CrossFade(enemyRunAnim);

    //Go back to nearest Path1 node
    patrolArea.GoBackToSamePath(enemyID);
  }
  
  
  //Remove enemy from scene
  public void Bury() {
    // Every burial counts toward the killBully progress key regardless of enemyType.
    if (PlayerProfile.profileInstance != null) PlayerProfile.profileInstance.SetSessionProgress( "killBully", Application.loadedLevelName, 1);

    EnemySpawnManager.enemyManager.DestroyEnemy(enemyType);
  }
  
  //Terminator
  //Check if we should run away - terminator
  public bool SpecialCondition() {
    //When Hulk, or Ghost is present
    if (localPlayerInfo.powerUp == Player.PowerUp.Hulk || DetectGhost()) {
      //Chicken can scare him away
      FleeAway();
      return true;      
    }
    return false;
  }


  //Beggar
  public void PickedUpCoin() {

	  if (pickUpCoin != null) {
		  pickUpCoin.SetActive(false);
		  // Clearing the reference keeps DecreaseCoinCount to one call per picked-up coin.
		  pickUpCoin									= null;
		  
		  //Sync the amount of gold available in level
		  DropManager.dropInstance.DecreaseCoinCount();
	  }

	  //Set Nav mesh path
	  ResumeWalk();
	  SetDefaultSpeed();
  }
  
  
  //Terminator  
	public void FleeAway() {
	
	  //Hearts Fix: not an if statement but a if-not, had to force flip this
	  if (enemyType != EnemyType.Gramps) {
	  	if (enemyType != EnemyType.Spikey && enemyType != EnemyType.Skatey)	InitEmoticon(EmoticonIcon.Scared);
	    
		
		// The agent is enabled before Resume so Resume acts on an active agent.
		if (!navMesh.enabled) {
			navMesh.enabled							= true;
			navMesh.Resume();	    
		}
		
	    SetBoostSpeed();
	    enemyStage									= EnemyStage.LeaveArea;
	
	    // Only the area's enemy1 facing the player moves on to the next Path1 node; any other
	    // enemy rejoins its own path.
	    if (patrolArea.enemy1 == this && IsHulkInFront()) {
	      patrolArea.NextPath1Node();
	
	    } else {
	        //Find the correct path for this enemy and set him to start there
	        patrolArea.GoBackToSamePath(enemyID);
	    }  
	 }   
  }
  
  
  void OnTriggerEnter(Collider other) {

    // A car kills only a Bully; isDead stops Update and all later triggers for it.
    if (other.gameObject.tag == "Car1" && enemyType == EnemyType.Bully) {
     patrolArea.AnEnemyDied();
     isDead = true;
     navMesh.enabled = false;
     UIManager.manager.CamScreenShake();
     localPlayerInfo.powerDown = Player.PowerDown.None;
     ParticleManager.pManager.AccidentEffect(enemyTransform.position, false, true);
     enemyAnim.CrossFade("RIP");
    }
    

	//Bumped into wall
    if (other.gameObject.tag == "Left" || other.gameObject.tag == "Right") {
		if (enemyType == EnemyType.Beggar) {
			// A Beggar that touched a Left or Right wall never drops the gift until ResetEnemy
			// clears dontDrop.
			dontDrop 								= true;
		}

	}
    
    //Do something at specific nodes
    if (other.gameObject.tag == "StopZone" && !stoppedAtZone && enemyStage == EnemyStage.Patrol && !hitAndRun && !enemyAnim.IsPlaying(enemySpottedAnim)) {

      // Stops unless the Hulk is active, but a present Ghost still allows the stop.
      if (localPlayerInfo.powerUp != Player.PowerUp.Hulk || DetectGhost()) {
      	StopZoneChance();
      }
    }    

    //Return to node path
    if (other.gameObject.tag == "Node") {
    	//When enemy died while spawning
    	EnemySpawnManager.enemyManager.DestroyEnemy(enemyType);
    	patrolArea.SpawnNewEnemy(enemyID);
    	
    }
    
    //Special
    if (DetectGhost() || isDead || GameManager.isGamePaused || enemyStage == EnemyStage.LeaveArea) {
      return;
    }
    
    if (other.gameObject.tag == "CoinDrop" && enemyType == EnemyType.Beggar && enemyStage == EnemyStage.Patrol) {
    	//Pickup stuff from the ground
      	navMesh.enabled							= false;
    	enemyAnim.CrossFade(enemySpecialAttackAnim);
    	pickUpCoin								= other.gameObject;
    }
    
    
    if (other.gameObject.tag == "Player" && localPlayerInfo.powerUp != Player.PowerUp.Hulk) {
      	// Gramps ignores body contact; its attack comes only from the distance check in
      	// OldieUpdate.
      	if (enemyType == EnemyType.Gramps) {
      		//When player is in trigger for too long, and enemy is in attack state, it goes into enemyspottedstate
      		return;
      	}
      
		// A Beggar only starts robbing if it was already chasing; a patrolling one ignores
		// contact.
		if (enemyStage == EnemyStage.PlayerSpotted && enemyType == EnemyType.Beggar) {
        	enemyStage  							= EnemyStage.Robbing;
        	
      	} else if (enemyType == EnemyType.Skatey) {
        	SkaterShove();
        	
      	} else if (enemyType == EnemyType.SuperMan) {
        	SuperHit();
      
      	}
    }
  }
  
  public void SkaterShove() {
  
  	if (!hitAndRun) {
    	if (!localPlayerInfo.isAlive()) {
      
      		InitEmoticon(EmoticonIcon.SkateyHit);
      
	      	//Set enemy in attack mode, as soon as hitAnim done, and player hit, then hit back      
    	  	hitAndRun									= true;
	      	Vector3 dirToPlayer;
    	  	dirToPlayer 								= new Vector3();
      		dirToPlayer									= Player._playerManager.transform.position - enemyTransform.position;
          
      		dirToPlayer.Normalize ();    //Must be normalized, why?
          
	      	//Make the enemy fly hard in this direction
    	    localPlayerInfo.ShoukenHit(dirToPlayer, "Shove");

			enemyAnim.CrossFade(enemyAttackAnim);
			enemyStage								= EnemyStage.LeaveArea;
			// The walk clip is queued to follow the shove instead of cutting it off.
			enemyAnim.CrossFadeQueued(enemyWalkAnim);
			SetBoostSpeed();			
  		}
  	}
  }
  
  public void EnableAI(bool isEnable) {  
  	navMesh.enabled				= isEnable;
  }
  
  //Oldie
  void OldieSpottedPlayer() {
    enemyAnim.CrossFade(enemyAttackAnim);
    enemyStage										= EnemyStage.PlayerSpotted;
    navMesh.Stop();
    SFXHandler.sfx.Play("oldmanmumbling");
    
    //Always attack player
    if (patrolArea.playerInZone) enemyTransform.LookAt(localPlayerTransform.position);  
  }
  
  public void Shove() {
  	InitEmoticon(EmoticonIcon.OldieShove);
  }
  
  public void IdleAround() {
  	InitEmoticon(EmoticonIcon.OldieStop);
  	enemyAnim.CrossFade("Idle2");
  }
  
  void OnTriggerExit(Collider other) {
    if (DetectGhost() || isDead || GameManager.isGamePaused || enemyStage == EnemyStage.LeaveArea) {
      return;
    }

    // The walk is not resumed on exit; stopZoneCounter starts a 2.5 s delay before another stop is
    // allowed.
    if (other.gameObject.tag == "StopZone" && stoppedAtZone) {
    	//Add timer to ResumeWalk, instead of instant resume
    	stopZoneCounter 							= 0.0f;
    }
    
    
    // Walking away from a robbing beggar turns it back into a chase instead of ending the
    // encounter.
    if (other.gameObject.tag == "Player" && enemyStage == EnemyStage.Robbing) {
    	enemyStage									= EnemyStage.PlayerSpotted;
    	//Start chasing player again
    }
  }
}
