/*
 * Turns this object's trigger contacts into messages for the GameManager object. Touching "Log" or
 * "Log1" sends Log_Colleder, and leaving either sends Exit_Colleder. Each named animal sends
 * Animal_Colleder with its own index, from 0 to 10, with the jaguar last at 10. The animal's
 * collider is switched off first, so each animal reports at most once until something turns it
 * back on.
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C3_Colleder_Listenter : MonoBehaviour
{
	public GameObject 	GameManager;
	
	public ep202C3_Colleder_Listenter ()
	{
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}
	public virtual void  OnTriggerEnter(Collider other)
	{
		// 캐릭터에 충돌 했을때 메시지 보냄... 
		
			if(other.gameObject.name == "Log" || other.gameObject.name == "Log1" ){		// 로그 ... 
			this.GameManager.SendMessage("Log_Colleder");
		}
		else if(other.gameObject.name == "npc_baby_jaguar_02"){
			// Disabling the collider here keeps this contact from firing again.
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 10);			
		}else if(other.gameObject.name == "npc_bear"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 0);							
		}else if(other.gameObject.name == "npc_cat_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 1);							
		}else if(other.gameObject.name == "npc_deer_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 2);							
		}else if(other.gameObject.name == "npc_horse_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 3);			
		}else if(other.gameObject.name == "npc_pig_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 4);			
		}else if(other.gameObject.name == "npc_rabbit_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 5);			
		}else if(other.gameObject.name == "npc_racoon"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 6);			
		}else if(other.gameObject.name == "sheep_mommy_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 7);			
		}else if(other.gameObject.name == "npc_sleddog_father_02"){
			other.gameObject.collider.enabled =false;
			this.GameManager.SendMessage("Animal_Colleder", 8);
		}else if(other.gameObject.name == "npc_zebra_02"){
			other.gameObject.collider.enabled =false;
				this.GameManager.SendMessage("Animal_Colleder", 9);
		}
	}
	
	public virtual void  OnTriggerExit(Collider other)
	{
		// Only the logs report an exit; animals have no exit message.
		if(other.gameObject.name == "Log" || other.gameObject.name == "Log1" ){
			this.GameManager.SendMessage("Exit_Colleder");
		}
		
	}
	
	public virtual void  Main()
	{
	}
}
