// The start: does what the engine does when it loads Level-1 (creates the level's objects from the
// game's classes and sets their fields as the level would), then runs the frames with typed keys.
// Each input line names the keys held (a, d, up, down, left, right) and for how many seconds (one
// frame when no number is given); a line with only a number waits; "restart" presses the lose
// panel's button. After each line one status line is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public const float FrameSeconds = 1 / 30f;

	public static void Main()
	{
		Load();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
	}

	public static void Load()
	{
		Application.levels = new (string, Action)[] { ("Level-1", Level1) };
		Application.LoadLevel(0);
	}

	public static string Play(string line)
	{
		float seconds = 0;
		HashSet<string> keys = new HashSet<string>();
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (word == "restart")
			{
				GameMainLogic logic = GameMainLogic.GetLogic();
				if (logic.losePanel.activeSelf) logic.gameObject.SendMessage("RestartLevel", SendMessageOptions.RequireReceiver);
			}
			else if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) seconds = s;
			else keys.Add(word);
		}
		Input.held = keys;
		Input.down = new HashSet<string>(keys);
		for (int frame = Math.Max(1, (int)Math.Round(seconds / FrameSeconds)); frame > 0; frame--) Engine.Step(FrameSeconds);
		Player player = Object.FindObjectOfType(typeof(Player)) as Player;
		int enemies = ((Enemy[])Object.FindObjectsOfType(typeof(Enemy))).Count(e => e.GetComponent<PlayerFSM>().currentState?.GetStateMark() != BaseFSManager.StateMark.Dead);
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} player={1} health={2} state={3} enemies={4} {5}", Time.time, player.transform.position,
			player.GetComponent<Health>().currentHealth, player.GetComponent<PlayerFSM>().currentState.GetStateMark(), enemies, GameMainLogic.GetLogic().killedLabel.text);
	}

	static void Level1()
	{
		new GameObject("Main Camera").AddComponent<Camera>();

		GameObject logicObject = new GameObject("GameMainLogic");
		GameMainLogic logic = logicObject.AddComponent<GameMainLogic>();
		logic.bgm = Child(logicObject, "BGM", Vector3.zero).AddComponent<AudioSource>();
		logic.killperfix = "Kills: ";
		logic.killedLabel = new GameObject("KillLabel").AddComponent<UILabel>();
		logic.killedLabel.text = "Kills: 0";
		logic.losePanel = new GameObject("LosePanel");
		logic.losePanelScorelabel = Child(logic.losePanel, "Score", Vector3.zero).AddComponent<UILabel>();
		logic.losePanel.SetActive(false);

		new GameObject("CustomAnalytics").AddComponent<CustomAnalytics>().account_id = "UA-00000000-1";

		iTweenPath drop = new GameObject("RidderDrop").AddComponent<iTweenPath>();
		drop.pathName = "RidderDrop";
		drop.nodes = new[] { new Vector3(0, 2, 0), Vector3.zero };

		Player player = Rider("Player", 100, 50, "OnPlayerBeenKilled").AddComponent<Player>();
		player.turnSpeed = 90;
		player.stringOnHit = "hit";
		player.stringOnKill = "kill";

		GameObject enemyPrefab = Rider("Enemy", 100, 20, "OnDeadProcess");
		Enemy enemy = enemyPrefab.AddComponent<Enemy>();
		enemy.followDistance = 30;
		enemy.maxAttackDistance = 4;
		enemy.speedLoop = 60;
		enemy.speedCurve = new AnimationCurve(Enumerable.Range(0, 21).Select(i => new Keyframe(i / 20f, i % 2 == 0 ? 0.8f : 1.3f)).ToArray());
		enemy.attackIntervalCurve = new AnimationCurve(new Keyframe(0, 2), new Keyframe(60, 1));

		EnemyCreator creator = new GameObject("EnemyCreator").AddComponent<EnemyCreator>();
		creator.gameObject.AddComponent<AudioSource>();
		creator.perfabEnemy = Engine.Prefab(enemyPrefab);
		creator.maxPlayTime = 300;
		creator.maxCreateInterval = 10;
		creator.createEnemyCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.3f));
	}

	/// <summary>A rider: agent, animator, state machine, actor, fight, health, zones and floating label.</summary>
	static GameObject Rider(string name, float health, int damage, string deadTrigger)
	{
		GameObject rider = new GameObject(name);
		rider.AddComponent<NavMeshAgent>().speed = 5;
		rider.AddComponent<PlayerFSM>().animator = rider.AddComponent<Animator>();
		rider.AddComponent<Player_Idle>();
		rider.AddComponent<Player_Attack>();
		rider.AddComponent<Player_Underattack>();
		rider.AddComponent<Player_Dead>().dropTime = 1.5f;
		Actor actor = rider.AddComponent<Actor>();
		actor.damage = damage;
		actor.knifeEffect = Child(rider, name + " knife effect", new Vector3(0, 1, 1)).AddComponent<ParticleSystem>();
		actor.smoke = Child(rider, name + " smoke", Vector3.zero).AddComponent<ParticleSystem>();
		rider.AddComponent<Fight>();
		Health life = rider.AddComponent<Health>();
		life.maxHealth = health;
		life.bar = Child(rider, name + " health bar", new Vector3(0, 3, 0)).transform;
		life.deadTriggerObject = rider;
		life.deadTriggerFunction = deadTrigger;
		GameObject attackZone = Child(rider, name + " attack zone", new Vector3(0, 1, 2));
		attackZone.AddComponent<Collider>().radius = 0.5f;
		attackZone.AddComponent<AttackZone>();
		GameObject underattackZone = Child(rider, name + " underattack zone", new Vector3(0, 1, 0));
		underattackZone.AddComponent<Collider>().radius = 1;
		underattackZone.AddComponent<UnderAttackZone>();
		actor.blood = Child(underattackZone, name + " blood", Vector3.zero).AddComponent<ParticleSystem>();
		GameObject label = Child(rider, name + " label", new Vector3(0, 2.5f, 0));
		label.AddComponent<UILabel>();
		label.AddComponent<AnimatedLabel>();
		label.AddComponent<FaceToCamera>();
		return rider;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
