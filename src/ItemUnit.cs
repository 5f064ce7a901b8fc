/*
 * Holds one shop item's configuration. The constructor takes id, display name, currency number,
 * price and description in that order, which differs from the field order.
 */
using UnityEngine;

public class ItemUnit {
	public string displayName;
	public string itemID;
	public string description;
	public int currencyNumber;

	public double price;
	public ItemUnit(string _itemID, string _displayName, int _currencyNumber, double _price, string _description){
		this.displayName = _displayName;
		this.itemID = _itemID;
		this.description = _description;
		this.currencyNumber = _currencyNumber;
		this.price = _price;
	}
}
