/*
 * Plain data class holding an item name, with an empty Init method.
 */
using UnityEngine;

public class Item {

	public string itemName;
	
	public void Init(){}
}
