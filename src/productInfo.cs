/*
 * Holds a product ID, type and price, starting empty and zero.
 */
using UnityEngine;

public class productInfo {
	public string productID;
	public int type;
	public int price;
	
	public productInfo() {
		productID = string.Empty;
		type = 0;
		price = 0;
		
	}
}
