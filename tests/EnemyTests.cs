/*
 * Tests the NPCs that zones spawn. Spawn rewrites the level's spawn chances by reflection so that
 * zone 1 produces the wanted type, and it can then tell the zone the player entered and set the
 * NPC 30 units from the player. Tests drive behaviour with animation events such as Chase and
 * Shoruken, with contacts and by moving transforms, because the stub NavMeshAgent only stores its
 * destination.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	static Player P { get { return Player._playerManager; } }
	/// <summary>
	/// The names here must match the public LevelManager fields &lt;name&gt;Probability, in spawn
	/// order; for a name with no such field, GetField returns null and SetValue throws.
	/// </summary>
	static readonly string[] Order = { "noSpawn", "gramps", "babe", "beggar", "spikey", "skatey", "bully", "police", "superman" };

	/// <summary>Sets the level's chances so that zone 1 spawns this NPC and, if asked, puts it near the player, inside the zone.</summary>
	static EnemyAI Spawn(string type, string typeName, bool nearPlayer = true)
	{
		LevelManager level = LevelManager.levelManager;
		int k = System.Array.IndexOf(Order, type);
		// Types before the wanted one get chance 0, and it and every later one get enemyPercentage
		// + 1; for beggar (index 3), noSpawn, gramps and babe get 0, and the Assert below checks
		// that the zone picked that type.
		for (int i = 0; i < Order.Length; i++) typeof(LevelManager).GetField(Order[i] + "Probability").SetValue(level, i < k ? 0 : level.enemyPercentage + 1);
		EnemySpawnManager.enemyManager.ResetAll();
		AIZone zone = EnemySpawnManager.enemyManager.zone1;
		zone.SpawnNewEnemy(1);
		EnemyAI enemy = zone.enemy1;
		Assert.Equal(typeName, enemy.name);
		if (!nearPlayer) return enemy;
		// The NPC stands 30 units off along x; tests that need an attack move it to 20.
		Host.Contact(zone.gameObject, P.gameObject);
		enemy.transform.position = P.transform.position + new Vector3(30, 0, 0);
		return enemy;
	}

	static void Event(EnemyAI enemy, string name) { Host.Send(enemy.transform.Find("Model").gameObject, name); }

	/// <summary>The NPC's agent carries it to where it was sent, and a frame runs.</summary>
	static void Arrive(EnemyAI enemy)
	{
		// Needed because the stub agent never moves the NPC.
		enemy.transform.position = enemy.navMesh.destination;
		Host.Frames(1);
	}

	[Fact]
	public void AnNpcLeftAloneWalksItsPathAndGoesHomeAtTheEndAndTheZoneSpawnsTheNext()
	{
		StartLevel();
		AIZone zone = EnemySpawnManager.enemyManager.zone1;
		EnemyAI gramps = Spawn("gramps", "Gramps", false);
		Host.Seconds(1);
		Assert.Equal(zone.pathNodes[1].position, gramps.navMesh.destination);
		Arrive(gramps);
		Assert.Equal(zone.pathNodes[2].position, gramps.navMesh.destination);
		Assert.Equal("Walk", gramps.enemyAnim.played.Last());
		Arrive(gramps);
		Assert.Same(gramps, zone.enemy1);

		// With gramps at 0 and babe still at enemyPercentage + 1 from Spawn, the NPC that comes
		// when gramps reaches node 2 and goes home is a Babe, placed at node 0 and heading for
		// node 1.
		LevelManager.levelManager.grampsProbability = 0;
		Host.Contact(gramps.gameObject, zone.pathNodes[2].gameObject);
		Assert.False(gramps.gameObject.activeSelf);
		Assert.Equal("Babe", zone.enemy1.name);
		Assert.Equal(zone.pathNodes[0].position, zone.enemy1.transform.position);
		Assert.Equal(zone.pathNodes[1].position, zone.enemy1.navMesh.destination);
		NoErrors();
	}

	[Fact]
	public void ZonesSpawnByTheLevelsChancesAndTheBeggarStealsGold()
	{
		StartLevel();
		EnemyAI beggar = Spawn("beggar", "Beggar");
		AIZone zone = EnemySpawnManager.enemyManager.zone1;
		Assert.Same(zone, beggar.patrolArea);
		Assert.Equal(zone.pathNodes[1].position, beggar.navMesh.destination);
		Host.Seconds(1);
		Assert.Contains("Spotted", beggar.enemyAnim.played);
		Event(beggar, "Chase");
		Assert.Equal(EnemyAI.EnemyStage.PlayerSpotted, beggar.enemyStage);
		// The beggar's Steal takes 5 of the 12 bonus, leaving 7; reaching node 2 then sends it
		// back to node 0 to patrol, still as the zone's NPC.
		DropManager.dropInstance.Bonus(12);
		Host.Contact(P.gameObject, beggar.gameObject);
		Host.Frames(1);
		Assert.Equal(EnemyAI.EnemyStage.Robbing, beggar.enemyStage);
		Assert.Contains("Attack", beggar.enemyAnim.played);
		Host.Send(beggar.gameObject, "Steal");
		Assert.Equal(7, DropManager.dropInstance.GetSessionValue());

		Host.Contact(beggar.gameObject, zone.pathNodes[2].gameObject);
		Assert.Same(beggar, zone.enemy1);
		Assert.Equal(zone.pathNodes[0].position, beggar.transform.position);
		Assert.Equal(EnemyAI.EnemyStage.Patrol, beggar.enemyStage);
		NoErrors();
	}

	[Fact]
	public void TheBullyPunchesUnlessTheN7ArmourTakesIt()
	{
		PlayerPrefs.SetString("Inventory", "n7");
		PlayerPrefs.SetString("Equips", "n7,0");
		StartLevel();
		Assert.Equal(Player.ItemsInvent.AntiBully, P.GetItem());
		EnemyAI bully = Spawn("bully", "Bully");
		Host.Frames(1);
		Event(bully, "Chase");
		bully.transform.position = P.transform.position + new Vector3(20, 0, 0);
		Host.Frames(1);
		// At 20 units the bully attacks but leaves: the armour takes the Shoruken, so HP stays 4
		// while the item and N7Armor are gone; a second bully then costs 1 HP.
		Assert.Equal(EnemyAI.EnemyStage.LeaveArea, bully.enemyStage);
		Event(bully, "Shoruken");
		Assert.Equal(Player.ItemsInvent.None, P.GetItem());
		Assert.Equal(4, P.GetHP());
		Assert.False(PlayerItems.itemManager.N7Armor.activeSelf);

		bully = Spawn("bully", "Bully");
		Event(bully, "Shoruken");
		Assert.Equal(3, P.GetHP());
		NoErrors();
	}

	[Fact]
	public void TheBabesStunAndSprayMissThePlayerWhoseItemBlocksThem()
	{
		PlayerPrefs.SetString("Inventory", "bucket");
		PlayerPrefs.SetString("Equips", "bucket,0");
		StartLevel();
		EnemyAI babe = Spawn("babe", "Babe");
		// The bucket takes the first StunGun and is lost; Spray and the next StunGun then cost 1
		// HP each, and at 2 HP the bandage and crutches show.
		Host.Send(babe.gameObject, "StunGun");
		Assert.Equal(4, P.GetHP());
		Assert.Equal(Player.ItemsInvent.None, P.GetItem());
		Host.Send(babe.gameObject, "Spray");
		Assert.Equal(3, P.GetHP());
		Host.Send(babe.gameObject, "StunGun");
		Assert.Equal(2, P.GetHP());
		Assert.True(P.legBandage.activeSelf && P.cruches.activeSelf);
		NoErrors();
	}

	[Fact]
	public void SkaterSupermanAndGrampsHitAndTheFourthHitEndsTheRun()
	{
		StartLevel();
		// HP goes 3, 2, 1 over the first three hits, with the wheelchair at 1; the fourth hit ends
		// the run as an RIP accident while GetGG still reports None.
		Host.Contact(P.gameObject, Spawn("skatey", "Skatey").gameObject);
		Assert.Equal(3, P.GetHP());
		Host.Contact(P.gameObject, Spawn("superman", "SuperMan").gameObject);
		Assert.Equal(2, P.GetHP());
		EnemyAI gramps = Spawn("gramps", "Gramps");
		gramps.transform.position = P.transform.position + new Vector3(20, 0, 0);
		Host.Frames(1);
		Assert.Equal(EnemyAI.EnemyStage.PlayerSpotted, gramps.enemyStage);
		Event(gramps, "Shoruken");
		Assert.Equal(1, P.GetHP());
		Assert.True(P.wheelChair.activeSelf);
		Assert.False(AccidentManager.accidentManager.wackedGo.activeSelf);
		Event(gramps, "Shoruken");
		Assert.Equal(Player.GameOverType.None, P.GetGG());
		Assert.True(AccidentManager.accidentManager.wackedGo.activeSelf);
		Assert.Equal(AccidentManager.AccidentType.RIP, AccidentManager.accidentManager.accidentType);
		NoErrors();
	}

	[Fact]
	public void ThePoliceGiveUpOnAPlayerWhoLeavesTheZoneAndArrestOneWhoStays()
	{
		PlayerPrefs.SetInt("Highway", 1);
		StartLevel();
		EnemyAI police = Spawn("police", "Police");
		AIZone zone = EnemySpawnManager.enemyManager.zone1;
		Host.Frames(1);
		Assert.Contains("Spotted", police.enemyAnim.played);
		Event(police, "Chase");
		// Leaving the zone sets the emoticon's offset to (0, .5) and sends the police back to
		// patrol at node 1, with no Spotted for a second; staying gets the player punched and then
		// busted.
		Host.Contact(zone.gameObject, P.gameObject, false);
		Host.Frames(1);
		Assert.Equal(new Vector2(0, .5f), police.emoticonGo.renderer.material.mainTextureOffset);
		Assert.Equal(EnemyAI.EnemyStage.Patrol, police.enemyStage);
		Assert.Equal(zone.pathNodes[1].position, police.navMesh.destination);
		police.enemyAnim.played.Clear();
		Host.Seconds(1);
		Assert.DoesNotContain("Spotted", police.enemyAnim.played);

		Host.Contact(zone.gameObject, P.gameObject);
		Host.Frames(1);
		Assert.Contains("Spotted", police.enemyAnim.played);
		Event(police, "Chase");
		police.transform.position = P.transform.position + new Vector3(20, 0, 0);
		Host.Frames(1);
		Assert.Equal(Player.PowerDown.Punched, P.powerDown);
		Host.Send(police.gameObject, "ArrestPlayer");
		Assert.True(P.isAlive());
		PowerUpEffect effect = UIManager.manager.powerupEffect;
		Assert.True(effect.bustedMode.activeSelf);
		Assert.Equal("Busted!", effect.powerupLabel.text);
		Host.Send(effect.gameObject, "BustedEnable");
		Assert.Equal(AccidentManager.AccidentType.Busted, AccidentManager.accidentManager.accidentType);
		Assert.True(AccidentManager.accidentManager.bustedGo.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ABullyRunOverIsBuriedAndTheZoneSpawnsAgain()
	{
		StartLevel();
		EnemyAI bully = Spawn("bully", "Bully");
		Host.Contact(CarGarage.carGarage.carLowList[0].transform.Find("Front").gameObject, bully.gameObject);
		Assert.True(bully.isDead);
		Assert.Contains("RIP", bully.enemyAnim.played);
		// The dead bully stays the zone's NPC until its Bury event; the zone is then empty for one
		// frame and reuses the same object, alive again.
		Host.Frames(2);
		Assert.Same(bully, EnemySpawnManager.enemyManager.zone1.enemy1);
		Host.Send(bully.gameObject, "Bury");
		Assert.Null(EnemySpawnManager.enemyManager.zone1.enemy1);
		Host.Frames(1);
		Assert.Same(bully, EnemySpawnManager.enemyManager.zone1.enemy1);
		Assert.False(bully.isDead);
		NoErrors();
	}

	[Fact]
	public void NpcsFleeTheHulkPastTheNodeTheyHeadFor()
	{
		StartLevel();
		EnemyAI babe = Spawn("babe", "Babe");
		AIZone zone = EnemySpawnManager.enemyManager.zone1;
		babe.transform.position = zone.pathNodes[0].position;
		babe.transform.LookAt(zone.pathNodes[1].position);
		// The player stands 50 units from node 0 with Hulk on; the babe, facing node 1, flees to
		// node 2, past the node it was heading for.
		P.transform.position = zone.pathNodes[0].position + new Vector3(50, 0, 0);
		P.powerUp = Player.PowerUp.Hulk;
		Host.Frames(1);
		Assert.Equal(EnemyAI.EnemyStage.LeaveArea, babe.enemyStage);
		Assert.Equal(zone.pathNodes[2].position, babe.navMesh.destination);
		Assert.Contains("Flee", babe.enemyAnim.played);
		NoErrors();
	}
}
