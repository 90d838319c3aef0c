using UnityEngine;

/// <summary>
/// Drives an Animator's locomotion: speed and turning direction (degrees from facing, positive to
/// the right) go to its "Speed" and "Direction" parameters. Do(0, 0) stands the character still.
/// </summary>
public class SimpleLoco_SOLVEREL
{
	private Animator animator;

	public SimpleLoco_SOLVEREL(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
