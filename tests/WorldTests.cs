/*
 * Loads a level with InGame shown, places objects along x with Put, and moves GameManager._Player
 * with MoveTo, which runs one frame so the new position takes effect. It covers trigger zones,
 * entering and leaving a car, tailing distance, stealth zones, enemy fire, enemy death, the wire
 * puzzle result, collision prompts and position offsets. A plain Rigidbody moved into a zone first
 * shows that it sets nothing off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The player controller is not part of the code: the tests move the Player as it would.
public class WorldTests
{
	static UIController UI => GameManager.UC;
	static GameObject Player => GameManager._Player;

	static void Level(int buildIndex)
	{
		Load(buildIndex);
		UI.InGame.SetActive(true);
	}

	/// <summary>
	/// Objects sit at (x, 0, 0) with a BoxCollider, a trigger unless stated; the added component is
	/// returned.
	/// </summary>
	static T Put<T>(float x, bool trigger = true, string tag = "Untagged") where T : Component, new()
	{
		var o = new GameObject(typeof(T).Name) { tag = tag };
		o.transform.position = new Vector3(x, 0, 0);
		o.AddComponent<BoxCollider>().isTrigger = trigger;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Sets y to 0 and runs one frame so the new position takes effect before the next assertion.
	/// </summary>
	static void MoveTo(GameObject o, float x, float z = 0)
	{
		o.transform.position = new Vector3(x, 0, z);
		Host.Frame();
	}

	static TriggerSystem Trigger(float x, GameObject[] on, GameObject[] off)
	{
		var trigger = Put<TriggerSystem>(x);
		trigger.Tag = "Player";
		trigger.ObjectsToActivate = on;
		trigger.ObjectsToDeactivate = off;
		return trigger;
	}

	[Fact]
	public void A_trigger_switches_its_lists_for_its_tag_only_then_reparents_and_arms_the_player()
	{
		Level(1);
		GameObject shown = new GameObject("Shown"), hidden = new GameObject("Hidden");
		shown.SetActive(false);
		var plain = Trigger(10, new[] { shown }, new[] { hidden });
		plain.MakeChild = plain.StopPlayerMovement = plain.Activate_Gun = true;
		MoveTo(Put<Rigidbody>(10, false).gameObject, 10);
		Assert.False(shown.activeSelf);

		// The player entering applies the lists, stops movement, parents the player to the trigger
		// and swaps Punch for Gun.
		MoveTo(Player, 10);
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf || GameManager.AllowMovement);
		Assert.Equal(plain.transform, Player.transform.parent);
		Assert.True(Player.GetComponent<Character_Weapons>().Gun.activeSelf);
		Assert.False(Player.GetComponent<Character_Weapons>().Punch.activeSelf);

		// RemoveChild unparents the player and ToDestroy removes the trigger on entry, but with
		// Use_Fade its activation list waits 2 s, until the fade is near full.
		var faded = Trigger(20, new[] { hidden }, new GameObject[0]);
		faded.Use_Fade = faded.RemoveChild = faded.Activate_Punch = faded.ToDestroy = true;
		MoveTo(Player, 20);
		Assert.Null(Player.transform.parent);
		Assert.False(faded);
		Assert.True(GameManager.AllowMovement && Player.GetComponent<Character_Weapons>().Punch.activeSelf);
		Assert.False(hidden.activeSelf);
		Host.Run(2);
		Assert.True(hidden.activeSelf);
		Assert.InRange(UI.FadeImage.canvasRenderer.GetAlpha(), 0.95f, 1);
	}

	[Theory]
	[InlineData(true, "Level_Complete")]
	[InlineData(false, "Level_Fail")]
	public void A_win_or_loose_trigger_ends_the_level(bool win, string panel)
	{
		Level(1);
		var trigger = Trigger(10, new GameObject[0], new GameObject[0]);
		trigger.WinTrigger = win;
		trigger.LooseTrigger = !win;
		// A loose trigger writes its own fail cause, while a win leaves the text empty; both
		// panels open within 2 s.
		MoveTo(Player, 10);
		Host.Run(2);
		Assert.True(Obj(panel).activeSelf);
		Assert.Equal(win ? "" : "You are being too suspicious.", UI.Txt_Level_Failed.text);
	}

	[Fact]
	public void A_car_is_entered_at_its_gate_driven_and_left_where_it_stopped()
	{
		Level(1);
		var gm = UI.GM;
		var onCar = new GameObject("OnCar");
		onCar.SetActive(false);
		gm.ActivateObj = true;
		gm.ActivateOnCar = new[] { onCar };
		// The car starts kinematic with its input off; the gate at x 18 is its child, so touching
		// the gate marks this car.
		var car = Put<Rigidbody>(20, false);
		car.isKinematic = true;
		var input = car.gameObject.AddComponent<EVP.VehicleStandardInput>();
		input.enabled = false;
		var follow = car.gameObject.AddComponent<Vehicle_Fallow_>();
		follow.target = new GameObject("Target").transform;
		var gate = Put<Car_Gate>(18);
		gate.transform.parent = car.transform;

		MoveTo(Player, 18);
		Assert.Equal(gate.gameObject, GameManager.Current_Car_Gate);
		// Enter car hides the enter button and the stick at once; 2.1 s later the player and
		// TopDownController are hidden, the car is no longer kinematic and takes input,
		// ActivateOnCar is shown and gm.VCC.target becomes follow.target.
		Click("Enter car");
		Assert.False(UI.Btn_EnterCar.activeSelf || UI.TC.sticks[0].shown);
		Host.Run(2.1f);
		Assert.False(Player.activeSelf || car.isKinematic || UI.TopDownController.activeSelf);
		Assert.True(input.enabled && onCar.activeSelf && UI.Btn_ExitCar.activeInHierarchy);
		Assert.Equal(follow.target, gm.VCC.target);

		// While the car moves the exit button is hidden; stopping brings it back on the next
		// frame.
		car.velocity = new Vector3(0, 0, 30);
		Host.Run(0.5f);
		Assert.False(UI.Btn_ExitCar.activeSelf);
		car.velocity = Vector3.zero;
		Host.Frame();
		// Leaving undoes entering; 30 units a second for 0.5 s is 15, the z the player is put down
		// at.
		Click("Exit car");
		Host.Run(2);
		Assert.True(Player.activeSelf && UI.TopDownController.activeSelf && UI.TC.sticks[0].shown && car.isKinematic);
		Assert.False(input.enabled || UI.Car_Scene[0].activeSelf);
		Assert.Null(Player.transform.parent);
		Assert.Equal(15, Player.transform.position.z, 3);

		// A car tagged InitCar leaves the lists alone.
		onCar.SetActive(false);
		car.gameObject.tag = "InitCar";
		Click("Enter car");
		Host.Run(2);
		Assert.False(Player.activeSelf || onCar.activeSelf);
	}

	[Fact]
	public void Tailing_fails_when_too_far_or_too_close_for_5_seconds()
	{
		Level(1);
		Car_Distance_Calculator tail = null;
		Host.Build(() =>
		{
			tail = new GameObject("Tail").AddComponent<Car_Distance_Calculator>();
			tail.AI_Car = new GameObject("Target car");
			tail.Player = Player;
			tail.Distance_Bar = new GameObject("Bar").AddComponent<Image>();
			tail.Minimun_Distance = 40;
			tail.LoosingTarget = new GameObject("Loosing");
			tail.TargetWillDetectYou = new GameObject("Detect");
			tail.LoosingTarget.SetActive(false);
			tail.TargetWillDetectYou.SetActive(false);
		});
		// A fill of 0.95 at distance 2 and 0.05 at distance 38 both match 1 − distance / 40; at
		// distance 2 the detection warning shows.
		MoveTo(tail.AI_Car, 0, 2);
		Assert.Equal(0.95f, tail.Distance_Bar.fillAmount, 3);
		Assert.True(tail.TargetWillDetectYou.activeSelf);
		// The 4.9 s spent close do not carry over: moving to 20 clears the warning, and 5 more
		// seconds end nothing.
		Host.Run(4.9f);
		MoveTo(tail.AI_Car, 0, 20);
		Assert.False(tail.TargetWillDetectYou.activeSelf);
		Host.Run(5);
		Assert.False(GameManager.GameOver);

		// At 38 the losing warning shows, and 5.1 s there end the game with the chase's fail
		// cause.
		MoveTo(tail.AI_Car, 0, 38);
		Assert.True(tail.LoosingTarget.activeSelf);
		Host.Run(5.1f);
		Assert.True(GameManager.GameOver);
		Assert.Equal("He got away.", UI.Txt_Level_Failed.text);

		// With AI_Car destroyed the bar keeps its last fill even though the player moves.
		Object.Destroy(tail.AI_Car);
		Host.Frame();
		MoveTo(Player, 0, 30);
		Assert.Equal(0.05f, tail.Distance_Bar.fillAmount, 3);
	}

	[Fact]
	public void A_crouching_player_in_a_stealth_zone_gets_the_sneak_prompt_and_focus()
	{
		Level(1);
		Put<Stealth_Offset>(10).isFirstLevel = true;
		// Entering upright shows nothing; the player leaves and re-enters crouched to set it off.
		GameManager.IsCrouch = false;
		MoveTo(Player, 10);
		Assert.False(UI.Txt_Sneak.activeSelf || UI.Btn_Stealth.activeSelf);
		MoveTo(Player, 0);
		GameManager.IsCrouch = true;
		MoveTo(Player, 10);
		// A crouched entry shows the sneak text and the focus panel, stops movement and moves the
		// Stealth button under the focus panel.
		Assert.True(UI.Txt_Sneak.activeSelf && UI.FocusPanel.activeSelf);
		Assert.False(GameManager.AllowMovement);
		Assert.Equal(UI.FocusPanel.transform, UI.Btn_Stealth.transform.parent);
		// Stealth puts the button back under TopDownController and restores movement; leaving the
		// zone hides the text and the button.
		Click("Stealth");
		Assert.False(UI.FocusPanel.activeSelf);
		Assert.True(GameManager.AllowMovement && UI.Btn_Stealth.activeInHierarchy);
		Assert.Equal(UI.TopDownController.transform, UI.Btn_Stealth.transform.parent);
		MoveTo(Player, 0);
		Assert.False(UI.Txt_Sneak.activeSelf || UI.Btn_Stealth.activeSelf);
	}

	[Fact]
	public void An_enemy_shot_at_its_target_puts_a_bullet_on_the_player_only()
	{
		Level(1);
		GameManager._Companion = null;
		var enemy = new GameObject("Enemy").AddComponent<Enemy_Fire>();
		var sound = enemy.gameObject.AddComponent<AudioSource>();
		enemy.Gun = new GameObject("Gun");
		var muzzle = new GameObject("Muzzle_Flash");
		muzzle.transform.parent = enemy.Gun.transform;
		muzzle.SetActive(false);
		enemy.Origin = enemy.transform;
		enemy.BulletObj = new GameObject("Bullet");
		// Counts clones only, since the BulletObj template is itself named Bullet.
		int Bullets() => Host.Objects.Count(o => o.name == "Bullet") - 1;
		Host.Frame();

		// With the player at x 5 one bullet appears at x 4.5, half a unit short of the player,
		// with the flash and sound on.
		MoveTo(Player, 5);
		enemy.Shoot();
		Assert.True(muzzle.activeSelf && sound.isPlaying);
		Assert.Equal(1, Bullets());
		Assert.Equal(4.5f, Host.Objects.Last(o => o.name == "Bullet").transform.position.x, 3);

		// Shots with the player at x 12, and with a body at x 3 in between, add no bullet.
		MoveTo(Player, 12);
		enemy.Shoot();
		Put<Rigidbody>(3, false);
		MoveTo(Player, 5);
		enemy.Shoot();
		Assert.Equal(1, Bullets());

		// With a companion at x −5, forty shots face both ways, so the guard aims at both the
		// player and the companion; the companion is cleared afterwards for later tests.
		GameManager._Companion = new GameObject("Companion") { tag = "CompanionAI" };
		GameManager._Companion.transform.position = new Vector3(-5, 0, 0);
		var guard = new GameObject("Guard").AddComponent<Enemy_Fire>();
		guard.Gun = enemy.Gun;
		guard.Origin = guard.transform;
		Host.Frame();
		var aims = Enumerable.Range(0, 40).Select(_ => { guard.Shoot(); return guard.transform.TransformDirection(Vector3.forward).x > 0; }).ToList();
		Assert.Contains(true, aims);
		Assert.Contains(false, aims);
		GameManager._Companion = null;
	}

	[Fact]
	public void A_dead_enemy_counts_switches_its_objects_and_is_stripped_after_5_seconds()
	{
		GameManager.EnemiesKilled = 7;
		Level(1);
		GameObject thisKill = new GameObject("This"), allKilled = new GameObject("All"), kills = new GameObject("Kills"), gone = new GameObject("Gone");
		foreach (var o in new[] { thisKill, allKilled, kills })
			o.SetActive(false);
		var first = Put<OnEnemyDead>(10);
		first.ObjectsToActivate = new[] { thisKill, allKilled, kills };
		first.enableAfter = new[] { OnEnemyDead.EnabelAfter.ThisEnemyKilled, OnEnemyDead.EnabelAfter.AllEnemyKilled, OnEnemyDead.EnabelAfter.NoOfEnemyKilled };
		first.ObjectsToDeActivate = new[] { gone };
		first.disableAfter = new[] { OnEnemyDead.DisableAfter.ThisEnemyKilled };
		first.NoOfEnemies = 1;
		first.ToDestroy = true;
		first.DestroyTime = 1;
		first.ObjectsToDestroy = new GameObject[0];
		var second = Put<OnEnemyDead>(20);
		second.ObjectsToActivate = new[] { allKilled };
		second.enableAfter = new[] { OnEnemyDead.EnabelAfter.AllEnemyKilled };
		second.ObjectsToDeActivate = new GameObject[0];
		second.ObjectsToDestroy = new[] { new GameObject("Drop") };
		second.gameObject.AddComponent<CapsuleCollider>();
		second.RemoveMarker = second.LooseCondition = true;
		var marker = second.gameObject.AddComponent<MapMarker>();
		second.gameObject.AddComponent<Rigidbody>();
		second.gameObject.AddComponent<Animator>();
		second.gameObject.AddComponent<NavMeshAgent>();

		// The first death shows its ThisEnemyKilled and NoOfEnemyKilled objects and hides gone,
		// but leaves the AllEnemyKilled one off; DestroyTime 1 removes it a second later.
		first.EnemyDead();
		Assert.True(thisKill.activeSelf && kills.activeSelf);
		Assert.False(allKilled.activeSelf || gone.activeSelf);
		Host.Run(1);
		Assert.False(first.gameObject);
		// The second death shows the AllEnemyKilled object, hides its map marker and, as a loose
		// condition, writes a fail cause on the next frame.
		second.EnemyDead();
		Assert.True(allKilled.activeSelf);
		Assert.False(marker.isActive);
		Host.Frame();
		Assert.Equal("You donot need to kill him", UI.Txt_Level_Failed.text);
		// After 5 s its drops are destroyed and every component but Transform and the BoxCollider
		// from Put is stripped, the script included.
		Host.Run(5);
		Assert.False(second.ObjectsToDestroy[0]);
		Assert.Equal(new[] { "Transform", "BoxCollider" }, second.gameObject.GetComponents<Component>().Select(c => c.GetType().Name));
	}

	[Theory]
	[InlineData(2, true, "Level_Complete")]
	[InlineData(7, false, "Level_Fail")]
	[InlineData(3, true, null)]
	public void The_wire_puzzle_fades_out_the_game_view_and_ends_levels_2_7_and_10(int level, bool pass, string panel)
	{
		// Rows: level 2 passed completes, level 7 failed fails, and level 3 passed ends nothing;
		// all of them hide InGame and the mini map within 2.1 s.
		Level(level);
		GameManager.ReturnFromLock(pass);
		Host.Run(2.1f);
		Assert.False(UI.InGame.activeSelf || UI.MiniMap.activeSelf);
		Assert.Equal(panel != null, GameManager.GameOver);
		if (panel != null)
			Assert.True(Obj(panel).activeSelf);
		Assert.Equal(pass ? "" : "You cut the wrong wire.", UI.Txt_Level_Failed.text);
	}

	[Fact]
	public void Only_the_player_touching_it_shows_the_prompt()
	{
		Level(1);
		// A solid box: a plain body touching it leaves the prompt off, while the player turns it
		// on.
		var touch = Put<OnCollision>(10, false);
		touch.Prompt = new GameObject("Prompt");
		touch.Prompt.SetActive(false);
		MoveTo(Put<Rigidbody>(0, false).gameObject, 10);
		Assert.False(touch.Prompt.activeSelf);
		MoveTo(Player, 10);
		Assert.True(touch.Prompt.activeSelf);
	}

	[Fact]
	public void An_enabled_position_offset_moves_the_player_to_it()
	{
		Level(1);
		// Built inactive; enabling it moves the player to its z of 4.
		var offset = new GameObject("Offset");
		offset.SetActive(false);
		offset.transform.position = new Vector3(3, 0, 4);
		offset.AddComponent<Positions_Offset>().Player = Player;
		offset.SetActive(true);
		Assert.Equal(4, Player.transform.position.z);
	}
}
