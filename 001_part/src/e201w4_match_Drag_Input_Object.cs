/*
 * Checks the order in which spheres named t_Sphere enter this trigger and counts how many arrive
 * in a valid sequence. Each sphere's myNumber must be higher than the previous one. 0 and 11 are
 * special cases: 0 is refused only right after 1, and 11 only right after 0. A wrong step resets
 * the count to -1 and sends Bad_Reaction to the sub-game manager.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class e201w4_match_Drag_Input_Object : MonoBehaviour
{
	/// <summary>
	/// Starts at 0 and becomes -1 after a reset.
	/// </summary>
	private int complete_Trigger_Counter;
	
	/// <summary>
	/// Starts at 0, so a first sphere numbered 1 or higher is accepted.
	/// </summary>
	private int old_Trigger_Object_Number;
	
	public GameObject subGame02_Manager;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void
		OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "t_Sphere")
		{
			// After a reset, the next sphere is accepted whatever its number, and the count
			// restarts at 1.
			if (this.complete_Trigger_Counter < 0)
			{
				this.old_Trigger_Object_Number = other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber;
				this.complete_Trigger_Counter = 0;
				this.complete_Trigger_Counter++;
			}
			else
			{
				int myNumber = other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber;
				// Example: previous 0 and new 0 are accepted. Previous 1 and new 0 cause a reset.
				if (myNumber == 0)
				{
					if (this.old_Trigger_Object_Number == 1)
					{
						this.ReSet_complete_Trigger_Counter();
						this.old_Trigger_Object_Number = -1;
						this.subGame02_Manager.SendMessage("Bad_Reaction");
					}
					else
					{
						this.old_Trigger_Object_Number = other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber;
						this.complete_Trigger_Counter++;
					}
				}
				else if (myNumber == 11)
				{
					// Previous 0 and new 11 cause a reset. Any other previous number lets 11
					// through.
					if (this.old_Trigger_Object_Number == 0)
					{
						this.ReSet_complete_Trigger_Counter();
						this.old_Trigger_Object_Number = -1;
						this.subGame02_Manager.SendMessage("Bad_Reaction");
					}
					else
					{
						this.old_Trigger_Object_Number = other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber;
						this.complete_Trigger_Counter++;
					}
				}
				else if (other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber - this.old_Trigger_Object_Number <= 0)
				{
					// Other numbers must rise strictly. Previous 3 then 5 is accepted; previous 3
					// then 3 or 2 resets.
					this.ReSet_complete_Trigger_Counter();
					this.old_Trigger_Object_Number = -1;
					this.subGame02_Manager.SendMessage("Bad_Reaction");
				}
				else
				{
					this.old_Trigger_Object_Number = other.gameObject.GetComponent<e201w4_match_t_Sphere>().myNumber;
					this.complete_Trigger_Counter++;
				}
			}
		}
	}

	/// <summary>
	/// Returns -1 between a reset and the next sphere.
	/// </summary>
	public virtual int Get_complete_Trigger_Counter()
	{
		return this.complete_Trigger_Counter;
	}

	public virtual void ReSet_complete_Trigger_Counter()
	{
		this.complete_Trigger_Counter = -1;
	}
	
	public virtual void Main()
	{
	}
}
