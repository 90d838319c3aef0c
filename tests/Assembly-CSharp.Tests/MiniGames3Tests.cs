// Mini-games (3): one test per job of JOBS.md, then the rules and mistakes they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGames3Tests
{
	static GameObject Off(string name) { var g = new GameObject(name); g.SetActive(false); return g; }
	static GameObject[] Offs(string name, int n) { return Enumerable.Range(0, n).Select(i => Off(name + i)).ToArray(); }
	static Touch_Controller Touch(GameObject controller, Camera cam)
	{
		var t = new GameObject("Touch").AddComponent<Touch_Controller>();
		t.game_Controller = controller; t.targetCamera = cam;
		return t;
	}
	static void DragTo(GameObject what, Vector3 world)
	{
		Engine.Drag(Engine.ScreenPointOf(what), Camera.main.WorldToScreenPoint(world));
	}

	[Fact]
	public void job_210c0_save_dress()
	{
		Scene.Fresh();
		var save = new GameObject("Save").AddComponent<SaveDress_210C0>();
		save.DoraDress1(); save.BootsDress0();
		Assert.Equal(1, PlayerPrefs.GetInt("DoraDress_ep210", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("BootsDress_ep210", -1));
		save.DoraDress0();
		Assert.Equal(0, PlayerPrefs.GetInt("DoraDress_ep210", -1));
	}

	static Game_Controller_210C1 Shelf210C1()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<Game_Controller_210C1>();
		gc.touch_Controller = Touch(go, cam);
		gc.waiting_Dialog = Offs("wait", 2); gc.waiting_sound = Off("waitSound");
		gc.success_sound = Off("ok"); gc.complete_dialog = Off("complete"); gc.find_daisy_shoes_scene = Off("daisy");
		gc.shoes = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			var shoe = Scene.Box("shoe" + i, new Vector3(100 + i * 2, 0, 0));
			shoe.AddComponent<MeshRenderer>(); shoe.collider.enabled = false;
			var item = shoe.AddComponent<Item_Controller_210C1>();
			item.game_controller = go; item.success_sound = gc.success_sound; item.fail_sound = Off("fail" + i);
			item.my_point = new GameObject("point" + i).transform; item.my_point.position = new Vector3(-4 + (i / 2) * 0.7f, 3, 0);
			item.shelf_position = new GameObject("shelf" + i).transform; item.shelf_position.position = item.my_point.position + Vector3.up * 0.5f;
			item.pairOfShoes = new GameObject("pair" + i);
			gc.shoes[i] = shoe;
		}
		gc.shoes_position = Enumerable.Range(0, 12).Select(i => { var t = new GameObject("pos" + i).transform; t.position = new Vector3(-4 + i * 0.7f, -3, 0); return t; }).ToArray();
		var dp = new GameObject("dp").AddComponent<Shoes_Distance_Point_210C1>(); dp.shoes = gc.shoes;
		gc.distance_point = new[] { dp.transform };
		Engine.Step(2);
		gc.SetIsPlayGameEnable();
		return gc;
	}

	[Fact]
	public void job_210c1_shoes_on_shelf()
	{
		Scene.Fresh();
		var gc = Shelf210C1();
		var picked = gc.shoes.Where(s => s.collider.enabled).ToList();
		Assert.Equal(12, picked.Count);
		foreach (var shoe in picked)
			DragTo(shoe, shoe.GetComponent<Item_Controller_210C1>().my_point.position);
		Assert.True(gc.success_sound.activeSelf);
		Engine.Run(1.5f);
		Assert.True(gc.complete_dialog.activeSelf);
		Assert.True(gc.find_daisy_shoes_scene.activeSelf);
		foreach (var shoe in picked)
		{
			Assert.False(shoe.collider.enabled);
			Assert.True(Vector3.Distance(shoe.transform.position, shoe.GetComponent<Item_Controller_210C1>().shelf_position.position) < 0.01f);
		}
		Scene.NoErrors();
	}

	[Fact]
	public void job_210c1_miss_returns_and_hint_repeats()
	{
		Scene.Fresh();
		var gc = Shelf210C1();
		var shoe = gc.shoes.First(s => s.collider.enabled);
		var item = shoe.GetComponent<Item_Controller_210C1>();
		Vector3 home = shoe.transform.position;
		DragTo(shoe, new Vector3(0, 0, 0));
		Assert.True(item.fail_sound.activeSelf);
		Assert.False(shoe.collider.enabled);
		Engine.Run(1.2f);
		Assert.True(Vector3.Distance(home, shoe.transform.position) < 0.01f);
		Assert.True(shoe.collider.enabled);
		Assert.False(gc.waiting_Dialog.Any(d => d.activeSelf));
		Engine.Run(9f);
		Assert.True(gc.waiting_Dialog.Any(d => d.activeSelf));
		Assert.False(gc.complete_dialog.activeSelf);
	}
}
