// Stand-in for the project's Google Analytics wrapper: GASendLog builds a screen or event hit and, with no
// analytics SDK here, writes it to the log ("GA screen <name>", "GA event <label>"); GATYPE holds the labels.
using UnityEngine;

public class GASendLog
{
	string screenName;
	GATYPE.EVENT.LABEL eventLabel;

	public static GASendLog CreateBuilder() { return new GASendLog(); }

	public GASendLog SetScreenName(string name) { screenName = name; return this; }

	public GASendLog SetEventLabel(GATYPE.EVENT.LABEL label) { eventLabel = label; return this; }

	public void SendScreenLog() { Debug.Log("GA screen " + screenName); }

	public void SendEventLog() { Debug.Log("GA event " + eventLabel); }
}

public static class GATYPE
{
	public static class EVENT
	{
		public enum LABEL
		{
			un_dea_start, un_heart_start, un_lwd1_start, un_lwd2_start, un_lwd3_start, un_par_start, un_pass_start,
			unlock_dea_start, unlock_dea_complete, unlock_lwd1_start, unlock_lwd1_complete,
			unlock_lwd2_start, unlock_lwd2_complete, unlock_lwd3_start, unlock_lwd3_complete
		}
	}
}
