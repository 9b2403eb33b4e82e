/// <summary>
/// Rows of GameController.itemPriceList, itemBuyCountList and itemNumlist. Bandages are the health
/// bag (the repair pack) under the name TaskSystem uses.
/// </summary>
public enum ItemType
{
	HEALTH_BAG,
	HAND_GRENADE,
	LANDMINE,
	BANDAGES = HEALTH_BAG
}
