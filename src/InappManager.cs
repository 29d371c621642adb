/*
 * In-app purchases of the gold and cash packs. purchaseRequest asks the billing service for a
 * product; when the answer comes, a paid pack is credited through the scene controller's buyAndUp
 * (which shows the SUCCESS popup), anything else shows the FAILED popup through IAPfail, and in both
 * cases the loading overlay that requestInapp put up is removed.
 */
using UnityEngine;
using Billing;

public class InappManager : MonoBehaviour {
	/// <summary>
	/// Store product ids in column 0. Rows 0-3 are the gold packs and rows 4-7 the cash packs, in
	/// the order of CgameData.a_num and b_num.
	/// </summary>
	public static string[,] PRODUCT_SKU = {
		{"gold_pack_0"}, {"gold_pack_1"}, {"gold_pack_2"}, {"gold_pack_3"},
		{"cash_pack_0"}, {"cash_pack_1"}, {"cash_pack_2"}, {"cash_pack_3"}
	};

	public void purchaseRequest(string sku){
		BillingService.Purchase(sku, onPurchaseResult);
	}

	void onPurchaseResult(PurchaseResult res){
		CsceneController sceneController = GameObject.FindGameObjectWithTag("sceneCnt").GetComponent<CsceneController>();
		int row = getRow(res.sku);

		if (res.paid && row >= 0) {
			// Kind 1 is gold and kind 2 cash, as buyAndUp and its popup expect.
			if (row < 4) {
				sceneController.buyAndUp(CgameData.instance.a_num[row], 1);
			} else {
				sceneController.buyAndUp(CgameData.instance.b_num[row - 4], 2);
			}
		} else {
			sceneController.IAPfail(res.error);
		}

		sceneController.stopLoading();
	}

	/// <summary>
	/// The row of that product id, or -1.
	/// </summary>
	int getRow(string sku){
		for (int i = 0; i < PRODUCT_SKU.GetLength(0); i++) {
			if (PRODUCT_SKU[i, 0] == sku) {
				return i;
			}
		}
		return -1;
	}
}
