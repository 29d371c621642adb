/*
 * Sends the typed gift code to the server at url as a form post and shows the outcome through the
 * text field and popups. couponVerify resets gift_items, opens popup 0 and starts the request.
 * selectQueryRoutine reads the JSON "type" field: "ok" stores gold and cash, then opens popup 2,
 * while any other result or a network error opens popup 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;
using System;

public class Coupon : MonoBehaviour
{
    private const string COUPON_OK = "ok";
    private const string COUPON_EXPIRED = "expired";

    public string url;
    private WWW www;
    private JsonData jsonData;
    public Text receiveDataText;
    public Text inputCouponText;

    private CpopCanvas myPop;
    private CgameData gConfig;

    private void Start()
    {
        myPop = GetComponent<CpopCanvas>();
        gConfig = CgameData.instance;
    }

    public void couponVerify()
    {
        if (inputCouponText.text.Equals(string.Empty))
        {
            receiveDataText.text = "Type Gift code!";
        }
        else
        {
            // Starts as two zeros; only the ok and expired branches overwrite it, so errors leave
            // it at zero.
            gConfig.gift_items = new int[2];

            myPop.mPopClick(0); //alert!

            WWWForm form = new WWWForm();
            form.AddField("couponText", inputCouponText.text);
            www = new WWW(url, form);
            receiveDataText.text = "Connecting...";

            StartCoroutine(selectQueryRoutine(www));
        }
    }

    private IEnumerator selectQueryRoutine(WWW w)
    {
        yield return w;
        if (w.error == null)
        {
            jsonData = JsonMapper.ToObject(w.text);
            string type = jsonData["type"].ToString();
            if (type == COUPON_OK)
            {
                receiveDataText.text = "SUCCESS!";
                // Gold comes first and cash second, both parsed from their string form; for
                // example, gold "500" and cash "20" give {500, 20}.
                gConfig.gift_items = new int[2] { Convert.ToInt32(jsonData["gold"].ToString()), Convert.ToInt32(jsonData["cash"].ToString()) };
                myPop.mPopClick(2); //success

            }
            else if (type == COUPON_EXPIRED)
            {
                // An expired code still sets both entries to 1000, yet shows popup 1 as the error
                // paths do.
                gConfig.gift_items = new int[2] { 1000, 1000 };
                receiveDataText.text = "expired!";
                myPop.mPopClick(1); //expired
            }
            else
            {
                receiveDataText.text = "number error!";
                myPop.mPopClick(1); //err
            }
        }
        else
        {
            receiveDataText.text = "SERVER ERROR ";
            myPop.mPopClick(1); //err
        }
    }
}
