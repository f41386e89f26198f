/*
 * Wraps an Android Java plugin object that the constructor gets once from a static initialize
 * call. Each public method forwards to a Java method by name, and purchase sends the eight public
 * fields in their declared order, so fill them in before calling it.
 */
using UnityEngine;

public class AnyiPlugin
{
    public int itemId;
    public string itemName;
    public int itemPay;
    public string itemContent;
    public int charCode;
    public string userId;
    public int charLevel;
    public string pgCode;

    private AndroidJavaObject plugin;

    public AnyiPlugin()
    {
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.Evdevan.RoboSmashch.UnityPlugin"))
        {
            plugin = pluginClass.CallStatic<AndroidJavaObject>("initialize");
        }
    }

    public void getUUID()
    {
        plugin.Call("getUUID");      
    }
    public void purchase()
    {
        plugin.Call("startPurchase", itemId, itemName, itemPay, itemContent, charCode, userId, charLevel, pgCode);
    }
    public void reportPurchaseInfo(string orderId)
    {
        plugin.Call("reportPurchase", orderId);
    }

    public void onDestroy()
    {
        plugin.Call("onDestroy");
        // After this, any further call on this wrapper throws a NullReferenceException, because
        // plugin has been cleared.
        plugin = null;
    }
}
