using UnityEngine;

/// <summary>
/// Script that demonstrates how to listen to a slot's OnItemChange notification,
/// and how to give more dynamic randomness using the RandomRange function.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Equipment needs to exist first in order for OnItemChange notifications to work
			InvEquipment ie = GetComponent<InvEquipment>();
			if (ie == null) ie = gameObject.AddComponent<InvEquipment>();

			// Max quality
			int max = 12;

			// For each item
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				// Find the base item
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				// Unknown IDs are logged and skipped, and the remaining items still get equipped.
				if (baseItem != null)
				{
					// Randomize the item's quality
					InvGameItem item = new InvGameItem(id, baseItem);
					// The int overload of Random.Range excludes max, so quality ranges from 0 to
					// 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, max);

					// Give the item a random item level
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					ie.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this component, so items are equipped once, even when itemIDs is empty.
		Destroy(this);
	}
}
