/*
 * Tests Health, RollLabel, FaceToCamera and TemplateManager on objects built by hand in an empty
 * level. Engine.Step advances time so that each component updates.
 */
using System;
using UnityEngine;
using Xunit;

public class DeadReceiver : MonoBehaviour
{
	public int calls;
	/// <summary>
	/// Counts the OnDead messages that Health sends to its trigger object.
	/// </summary>
	void OnDead() { calls++; }
}

public class ScriptTests
{
	public ScriptTests()
	{
		// Replaces the level list with one empty level, so each test starts from a bare scene.
		Application.levels = new (string, Action)[] { ("Empty", () => { }) };
		Game.Shown(() => Application.LoadLevel(0));
	}

	[Fact]
	public void HealthClampsScalesAndOffsetsItsBarAndFiresTheDeadTriggerOnceAtZero()
	{
		GameObject rider = new GameObject("Rider");
		Health health = rider.AddComponent<Health>();
		DeadReceiver receiver = rider.AddComponent<DeadReceiver>();
		health.maxHealth = 100;
		health.bar = new GameObject("Bar").transform;
		health.deadTriggerObject = rider;
		health.deadTriggerFunction = "OnDead";
		// 150 is clamped to the maximum of 100, which gives a bar scale of 1.
		health.currentHealth = 150;
		Assert.Equal(100, health.currentHealth);
		Assert.Equal(1, health.bar.localScale.x);
		health.currentHealth = 25;
		Assert.Equal(0.25f, health.bar.localScale.x);
		// At 25 health the scale is 0.25, and the bar moves by (1 - 0.25) / 2 = 0.375.
		Assert.Equal(0.375f, health.bar.localPosition.x);
		Assert.Equal(0, receiver.calls);
		// A loss of 40 from 25 clamps to 0, which shifts the bar by 0.5 and fires the dead trigger
		// once.
		Game.Shown(() => health.DecreaseHealth(40));
		Assert.Equal(0, health.currentHealth);
		Assert.Equal(0.5f, health.bar.localPosition.x);
		Assert.Equal(1, receiver.calls);
		Game.Shown(() => health.DecreaseHealth(10));
		// Further damage at zero does not fire the trigger again.
		Assert.Equal(1, receiver.calls);
	}

	[Fact]
	public void RollLabelShowsSetToAtOnceAndRollsFromTheShownNumber()
	{
		GameObject go = new GameObject("Score");
		UILabel label = go.AddComponent<UILabel>();
		RollLabel roll = go.AddComponent<RollLabel>();
		Game.Shown(() => roll.SetTo(100));
		Assert.Equal("100", label.text);
		roll.RollTo(200);
		Game.Shown(() => { Engine.Step(0.75f); Engine.Step(0.75f); });
		// After 1.5 s the roll from 100 to 200 is halfway, at 150.
		Assert.Equal("150", label.text);
		roll.RollTo(0);
		Game.Shown(() => { Engine.Step(0.75f); Engine.Step(0.75f); });
		// The new roll starts from the shown 150, not from 200, so halfway is 75.
		Assert.Equal("75", label.text);
		Game.Shown(() => { Engine.Step(0.75f); Engine.Step(0.75f); });
		Assert.Equal("0", label.text);
	}

	[Fact]
	public void FaceToCameraTurnsToTheCamerasFacingAndTemplateManagerHidesItsObject()
	{
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.Rotate(0, 30, 0);
		FaceToCamera face = new GameObject("Label").AddComponent<FaceToCamera>();
		GameObject template = new GameObject("Template");
		template.AddComponent<TemplateManager>();
		Game.Shown(() => Engine.Step(0.1f));
		// The label's forward matches the camera's backward direction, so after one step it faces
		// the camera turned 30 degrees.
		Assert.True(Vector3.Distance(camera.transform.rotation * Vector3.back, face.transform.forward) < 1e-4);
		Assert.False(template.activeSelf);
	}
}
