/*
 * Alternates background scrolling with the games in controller_game: PlayNextStep stops the scroll
 * and activates the next game, then CloseStep resumes it.
 */
using UnityEngine;

[System.Serializable]
public class s104C3_game_manager : MonoBehaviour {

	public	Camera	cam;
	public	GameObject	backgroundMgr;
	public	GameObject[]	controller_game;

	public	GameObject[]	icecube_obj;

	Ray	ray;
	RaycastHit	hit;
	int	index;

	bool	bBackgroundFlow = true;

	public void	Start()
	{
	}

	public void	Update()
	{
	}

	public void	PlayNextStep()
	{
		bBackgroundFlow = false;
		backgroundMgr.SendMessage("AnimationStop", SendMessageOptions.DontRequireReceiver );
		controller_game[index].SetActive(true);
		index++;
	}

	public void	CloseStep( bool	bSuccess )
	{
		// After the last game, index equals the length, so the scroll stays stopped. Otherwise a
		// success shows the ice cube at the already advanced index.
		if ( index >= controller_game.Length ) return;
		bBackgroundFlow = true;
		backgroundMgr.SendMessage("AnimationStart", SendMessageOptions.DontRequireReceiver );

		if ( bSuccess == true )
			icecube_obj[index].SetActive(true);	
	}
}
