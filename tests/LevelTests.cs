/*
 * Checks player movement, attacks, enemy spawning, chasing, death and restart in the loaded level.
 * The constructor loads a fresh level and keeps the player, the main logic and the creator's enemy
 * prefab. Each test then advances time and input through Game.Play and checks positions, health,
 * FSM states and console output. NoSpawns turns the creator off so that only enemies placed by the
 * test exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class LevelTests
{
	readonly Player player;
	readonly GameMainLogic logic;
	readonly GameObject prefab;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a newly loaded level.
	/// </summary>
	public LevelTests()
	{
		Load();
		player = Find<Player>();
		logic = GameMainLogic.GetLogic();
		prefab = Find<EnemyCreator>().perfabEnemy;
	}

	GameObject Spawn(Vector3 at) => (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);

	/// <summary>
	/// Wrapped in Shown so that the output from deactivating the creator is discarded.
	/// </summary>
	void NoSpawns() => Shown(() => Find<EnemyCreator>().gameObject.SetActive(false));

	GameObject Ahead(GameObject enemy)
	{
		// Places the enemy 6 units in front of the player, inside the reach of an attack straight
		// ahead.
		enemy.transform.position = player.transform.position + player.transform.forward * 6;
		return enemy;
	}

	[Fact]
	public void ThePlayerRunsForwardAtItsAgentSpeedAndTurnsWhileAOrDIsHeld()
	{
		Vector3 start = player.transform.position;
		Play("1");
		// One second of play covers 5 units, which matches an agent speed of 5, to two decimal
		// places.
		Assert.Equal(5, Vector3.Distance(start, player.transform.position), 2);
		Play("d 1");
		Assert.Equal(1, player.transform.forward.x, 2);
		Play("a 2");
		Assert.Equal(-1, player.transform.forward.x, 2);
	}

	[Fact]
	public void AnArrowKeyStartsItsAttackAndIdleReturnsWhenTheClipEnds()
	{
		string shown = Play("left");
		Assert.Contains("Player plays Attack-2", shown);
		Assert.Contains("Player knife effect starts", shown);
		Assert.Equal("Attack-2", player.GetComponent<Fight>().attackZone.attackName);
		shown = Play("1.1");
		Assert.Contains("Player plays Idle", shown);
		Assert.Equal(BaseFSManager.StateMark.Idle, State(player.gameObject));
		Assert.Empty(player.GetComponent<Fight>().attackZone.attackName);
	}

	[Fact]
	public void TheCreatorSpawnsAnEnemyWithItsSoundWhenItsIntervalRunsOutAtTheOpeningPaceAfterARestart()
	{
		Play("20");
		Shown(logic.OnLose);
		Play("restart");
		EnemyCreator creator = Find<EnemyCreator>();
		float interval = creator.maxCreateInterval * creator.createEnemyCurve.Evaluate(0);
		// Invariant formatting keeps '.' as the decimal separator. Stopping 0.2 s short of the
		// interval leaves no enemy, and the next 0.4 s crosses the interval.
		Play(System.FormattableString.Invariant($"{interval - 0.2f}"));
		Assert.Empty(Object.FindObjectsOfType(typeof(Enemy)));
		Assert.Contains("EnemyCreator sound plays", Play("0.4"));
		Assert.Single(Object.FindObjectsOfType(typeof(Enemy)));
	}

	[Fact]
	public void AnEnemyInsideFollowDistanceChasesAndStrikesWhileOneOutsideStays()
	{
		NoSpawns();
		GameObject near = Spawn(new Vector3(0, 0, -6)), far = Spawn(new Vector3(0, 0, -60));
		string shown = Play("a 8");
		// The near enemy's speed must lie between 4 and 6.5, which is 0.8 to 1.3 times the
		// player's 5.
		Assert.InRange(near.GetComponent<NavMeshAgent>().speed, 5 * 0.8f, 5 * 1.3f);
		Assert.Matches(@"Enemy\(Clone\) plays Attack-[1-4]", shown);
		Assert.Matches(@"Player plays Underattack-[1-4]", shown);
		Assert.True(Health(player.gameObject) < 100);
		// The enemy 60 units away is outside follow distance, so it never moves.
		Assert.Equal(new Vector3(0, 0, -60), far.transform.position);
	}

	[Fact]
	public void ThePlayerHitsThenKillsAnEnemyThatTakesNoMoreAndIsRemovedLater()
	{
		NoSpawns();
		// The enemy is placed ahead again before each strike, because the fight can move it.
		GameObject enemy = Ahead(Spawn(Vector3.zero));
		string shown = Play("up 1.2");
		Assert.Contains("Enemy(Clone) plays Underattack-1", shown);
		Assert.Contains("Player label: hit", shown);
		// One hit leaves 50 of 100 health, so the second hit kills the enemy.
		Assert.Equal(50, Health(enemy));
		Ahead(enemy);
		shown = Play("up 1.2");
		Assert.Contains("Player label: kill", shown);
		Assert.Equal("Kills: 1", logic.killedLabel.text);
		Assert.Equal(BaseFSManager.StateMark.Dead, State(enemy));
		Ahead(enemy);
		Play("up 1.2");
		// A third hit on the dead enemy does not add to the kill count.
		Assert.Equal("Kills: 1", logic.killedLabel.text);
		Assert.Contains("Enemy(Clone) removed", Play("9"));
		// Unity's bool conversion is false once the object has been destroyed.
		Assert.False(enemy);
	}

	[Fact]
	public void AZoneNotMidAttackOrTheActorsOwnZoneDoesNothing()
	{
		NoSpawns();
		GameObject enemy = Ahead(Spawn(Vector3.zero));
		// The enemy stays unhurt for a second in which the player does not attack.
		Play("1");
		Assert.Equal(100, Health(enemy));
		Play("up");
		Collider own = player.GetComponent<Fight>().attackZone.GetComponent<Collider>();
		// RequireReceiver makes the call fail if the zone has no OnTriggerEnter. The player's own
		// attack zone must leave its health at 100.
		player.GetComponent<Fight>().underattackZone.gameObject.SendMessage("OnTriggerEnter", own, SendMessageOptions.RequireReceiver);
		Assert.Equal(100, Health(player.gameObject));
	}

	[Fact]
	public void TheKilledPlayerDropsThenLosesWithItsScoreAndEverythingPauses()
	{
		player.GetComponent<Health>().currentHealth = 20;
		GameObject enemy = Spawn(new Vector3(0, 0, -6));
		string shown = "";
		// Steps one frame at a time, holding 'a', for at most 600 frames until the 20-health
		// player is dead.
		for (int frame = 0; frame < 600 && State(player.gameObject) != BaseFSManager.StateMark.Dead; frame++) shown += Play("a");
		Assert.Contains("Player plays Dead", shown);
		Play("0.3");
		// 0.3 s after death the body is still above the ground, and the lose panel waits.
		Assert.True(player.transform.position.y > 0);
		Assert.False(logic.losePanel.activeSelf);
		shown = Play("2.3");
		Assert.Contains("LosePanel shown", shown);
		Assert.Contains("Score: 0", shown);
		Assert.All(Object.FindObjectsOfType(typeof(PlayerFSM)), fsm => Assert.True(((PlayerFSM)fsm).pause));
		Vector3 playerAt = player.transform.position, enemyAt = enemy.transform.position;
		int enemies = Object.FindObjectsOfType(typeof(Enemy)).Length;
		// While paused, 12 s of turning and attacking must move nothing and spawn no enemy.
		Play("d up 12");
		Assert.Equal(playerAt, player.transform.position);
		Assert.Equal(enemyAt, enemy.transform.position);
		Assert.Equal(enemies, Object.FindObjectsOfType(typeof(Enemy)).Length);
	}

	[Fact]
	public void RestartOnTheLosePanelLoadsAFreshLevel()
	{
		Shown(logic.OnLose);
		Assert.Contains("Loading Level-1", Play("restart"));
		// The old player was destroyed by the reload.
		Assert.False(player);
		Assert.Equal(100, Health(Find<Player>().gameObject));
		Assert.False(GameMainLogic.GetLogic().isPaused);
		Assert.False(GameMainLogic.GetLogic().losePanel.activeSelf);
	}
}
