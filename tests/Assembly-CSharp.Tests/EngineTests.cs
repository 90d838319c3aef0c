// Engine rules the scripts rest on and the iTween replacement, through project classes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Scene.Fresh. It moves game time only through Engine.Step and Engine.Run,
/// then reads the result from transforms, activeSelf and the log.
/// </summary>
public class EngineTests
{
	[Fact]
	public void message_coroutine_waits_game_time_and_stops_with_time_scale()
	{
		Scene.Fresh();
		var target = new GameObject("target");
		var act = new GameObject("act").AddComponent<ActionDisappear1>();
		act.obj = target;
		act.time = 1f;
		Engine.Step();
		act.SendMessage("ActionStart");
		Engine.Run(0.9f);
		Assert.True(target.activeSelf);
		// After 0.9 s the action still needs 0.1 s. With timeScale 0 the next two seconds add no
		// game time, so the target stays. Then 0.2 s at scale 1 passes the 1 s mark and the target
		// is hidden.
		Time.timeScale = 0f;
		Engine.Run(2f);
		Assert.True(target.activeSelf);
		Time.timeScale = 1f;
		Engine.Run(0.2f);
		Assert.False(target.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void zoom_effect_loops_through_its_oncomplete_callbacks_for_loop_count_rounds()
	{
		Scene.Fresh();
		var go = new GameObject("star");
		var zoom = go.AddComponent<EffectZoomInOut_Sound>();
		zoom.zoomInRate = 2f; zoom.zoomOutRate = 1f; zoom.playTime = 0.5f;
		zoom.easeType = iTween.EaseType.linear; zoom.bLoop = true; zoom.loopCount = 2;
		zoom.GuideHands = new GameObject[0];
		Engine.Step();
		go.SendMessage("ActionStart");
		// Each 0.5 s half-round ends on its rate: 2 after zooming in, 1 after zooming out. With
		// loopCount 2 that happens twice, and the last second leaves the scale at 1.
		Engine.Run(0.5f);
		Assert.Equal(2f, go.transform.localScale.x, 2);
		Engine.Run(0.5f);
		Assert.Equal(1f, go.transform.localScale.x, 2);
		Engine.Run(0.5f);
		Assert.Equal(2f, go.transform.localScale.x, 2);
		Engine.Run(0.5f);
		Assert.Equal(1f, go.transform.localScale.x, 2);
		Engine.Run(1f);
		Assert.Equal(1f, go.transform.localScale.x, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void pressed_button_moves_by_its_gap_then_back()
	{
		Scene.Fresh();
		var go = new GameObject("button");
		go.transform.position = new Vector3(0f, 1f, 0f);
		var button = go.AddComponent<TouchDown_Button>();
		button.downGapValue = new Vector3(0f, -0.2f, 0f);
		button.downTime = 0.5f;
		Engine.Step();
		go.SendMessage("ButtonDown");
		Engine.Run(0.5f);
		// Starting from y 1, the gap of -0.2 gives 0.8 after downTime 0.5. The next 0.5 s brings
		// it back to 1, and the log must then hold EndButtonUp.
		Assert.Equal(0.8f, go.transform.position.y, 2);
		Engine.Run(0.5f);
		Assert.Equal(1f, go.transform.position.y, 2);
		Assert.True(Scene.Logged("EndButtonUp"));
	}
}
