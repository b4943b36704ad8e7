using UnityEngine;
using Gameplay;

/// <summary>
/// A shop entry: a button whose action is the item's name, so pressing it buys the item through
/// the shop, with its info panel laid out from the item.
/// </summary>
public class GUIItem : RectangleButton
{
	public int Padding;

	private ShopItem item;
	private ShopGUIController guiManagerRef;

	public ShopItem Item
	{
		get { return item; }
		set { item = value; ActionName = value.Name; }
	}

	public ShopGUIController GuiManagerRef
	{
		get { return guiManagerRef; }
		set { guiManagerRef = value; Manager = value; }
	}

	protected override void Start()
	{
		base.Start();
		LayoutItem();
	}

	public void LayoutItem()
	{
		GetComponent<GuiItemInfo>().SetInfo(item);
	}
}
