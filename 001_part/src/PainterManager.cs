/*
 * Runs a timed sequence on a painter. After ActionStart, the coroutine waits delayTime and copies
 * value_Colors into the painter's drawColors. If refreshDelayTime is positive, it then waits that
 * long and clears the painter's texture. After that it idles one frame at a time until
 * bActionStart is set again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PainterManager : MonoBehaviour
{
	public Ep103C3_Painter obj_Painter;
	public Color[]	value_Colors;
	public float	delayTime;
	public float	refreshDelayTime;
	private bool 	bActionStart = true;
	public void ActionStart ()
	{
		bActionStart = true;
		StartCoroutine("TimeCheck");
	}
	public IEnumerator TimeCheck ()
	{
		while(true)
		{
			if(bActionStart)
			{
				if(value_Colors.Length>0){
					yield return new WaitForSeconds(delayTime);
					ActionPlay();
				}
				if(refreshDelayTime>0){
					yield return new WaitForSeconds(refreshDelayTime);
					Refresh();
				}
				bActionStart = false;
			}
			yield return null;
		}
	}	
	public void ActionPlay ()
	{
		// Colours are copied by index, so drawColors needs at least as many entries as
		// value_Colors.
		for(int i=0; i<value_Colors.Length ; ++i)
		{
			obj_Painter.drawColors[i] = value_Colors[i];
		}
	}
	public void Refresh ()
	{
		obj_Painter.SetClearTexture();
	}
}
