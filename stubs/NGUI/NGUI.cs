// Stand-in for NGUI, the library that draws the menus: the widget values that the game sets and
// reads, and the inventory example classes that EquipItems uses. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state;
}

public class UIButton : UIButtonColor { }

public class UISlider : MonoBehaviour
{
	public float value;
}

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem
{
	public int id;
	public string name;
	public int minItemLevel;
	public int maxItemLevel;
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>Looks the id up among the items of the scene's databases; null when none has it.</summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (GameObject go in GameObject.all)
			foreach (InvDatabase db in go.GetComponents<InvDatabase>())
				foreach (InvBaseItem item in db.items) if (item.id == id) return item;
		return null;
	}
}

public class InvGameItem
{
	public enum Quality { Broken, Worn, Poor, Common, Fine, Good, Superior, Rare, Exceptional, Epic, Legendary, Mythic }

	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem) { this.baseItem = baseItem; }

	public override string ToString() { return baseItem.name + " " + quality + " level " + itemLevel; }
}

public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	public void Equip(InvGameItem item) { equippedItems.Add(item); }
}
