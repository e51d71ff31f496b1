/*
 * Relays four parameterless calls to the assigned myEnemy, each invoking one EnemyAI method.
 */
using UnityEngine;

public class BiteMe : MonoBehaviour {
	
	public EnemyAI myEnemy;
	
	public void Shoruken(){
		myEnemy.Shoruken();
	}
	
	public void ResumeWalk(){
		myEnemy.PlayerLeft();
	}
	
	public void Chase(){
		myEnemy.ChasePlayer();
	}
	
	public void GoFetch(){
		myEnemy.Exclamation();
	}
}
