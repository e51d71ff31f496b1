/*
 * Keeps one NPC walking a list of path nodes and tracks whether the player is inside this trigger.
 * Start spawns the first NPC; once AnEnemyDied has been called and the NPC reference reads null,
 * Update spawns the next. SpawnNewEnemy rolls a number against LevelManager's rising thresholds to
 * pick a type or none, puts the NPC on the first node and sends it to the second. Update then
 * moves it one node further each time it comes within one unit of its target, stopping at the last
 * node.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIZone : MonoBehaviour {
	
	public bool playerInZone;
	public bool playerJustEntered;
	public EnemyAI enemy1;
	
	// The patrol path: the NPC starts at the first node and heads for the next one
	public List<Transform> pathNodes;
	private int nextNode;
	private bool enemyDied;
	
	void Start () {
		SpawnNewEnemy(1);
	}
	
	void Update () {
		// Spawn again once the dead NPC is buried
		if(enemyDied && enemy1 == null) {
			enemyDied = false;
			SpawnNewEnemy(1);
		}
		
		// Send the NPC on from each node it reaches; the last node's trigger takes it home
		if(enemy1 != null && nextNode < pathNodes.Count - 1 && enemy1.navMesh.destination == pathNodes[nextNode].position
			&& Vector3.Distance(enemy1.transform.position, pathNodes[nextNode].position) < 1) {
			NextPath1Node();
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			playerInZone = true;
			playerJustEntered = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player") {
			playerInZone = false;
			playerJustEntered = false;
		}
	}
	
	public void SpawnNewEnemy(int id) {
		if(enemy1 != null || LevelManager.levelManager == null) {
			return;
		}
		
		LevelManager level = LevelManager.levelManager;
		string enemyType;
		// cc runs from 1 to enemyPercentage: with noSpawnProbability 20 and grampsProbability 35,
		// a 7 spawns nothing and 20 to 34 give Gramps; the thresholds must rise in this order, and
		// cc at or past supermanProbability also spawns nothing.
		int cc = Random.Range(1,99999999) % level.enemyPercentage + 1;
		
		if(cc >= 1 && cc < level.noSpawnProbability) {
			return;
		}else if(cc >= level.noSpawnProbability && cc < level.grampsProbability) {
			enemyType = "Gramps";
		}else if(cc >= level.grampsProbability && cc < level.babeProbability) {
			enemyType = "Babe";
		}else if(cc >= level.babeProbability && cc < level.beggarProbability) {
			enemyType = "Beggar";
		}else if(cc >= level.beggarProbability && cc < level.spikeyProbability) {
			enemyType = "Spikey";
		}else if(cc >= level.spikeyProbability && cc < level.skateyProbability) {
			enemyType = "Skatey";
		}else if(cc >= level.skateyProbability && cc < level.bullyProbability) {
			enemyType = "Bully";
		}else if(cc >= level.bullyProbability && cc < level.policeProbability) {
			enemyType = "Police";
		}else if(cc >= level.policeProbability && cc < level.supermanProbability) {
			enemyType = "Super";
		}else {
			return;
		}
		
		GameObject go = EnemySpawnManager.enemyManager.InitEnemy(enemyType);
		if(go == null) {
			return;
		}
		
		EnemyAI enemy = go.GetComponent<EnemyAI>();
		enemy.patrolArea = this;
		enemy.enemyID = id;
		go.transform.position = pathNodes[0].position;
		enemy.spawnDelayTimer = 0;
		enemy1 = enemy;
		// A one-node path gives 0 here, so the NPC is sent to the node it stands on.
		nextNode = Mathf.Min(1, pathNodes.Count - 1);
		GoBackToSamePath(id);
	}
	
	public void GoBackToSamePath(int id) {
		if(enemy1 != null && nextNode < pathNodes.Count) {
			enemy1.GotoLocation(pathNodes[nextNode].position);
		}
	}
	
	public void NextPath1Node() {
		if(nextNode < pathNodes.Count - 1) {
			nextNode++;
		}
		GoBackToSamePath(enemy1.enemyID);
	}
	
	public void AnEnemyDied() {
		enemyDied = true;
	}
}
