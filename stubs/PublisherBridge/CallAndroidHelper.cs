// Stand-in for the publisher's Android bridge (CallAndroidHelper): no Android here. CallAndroid("200") asks for a
// rewarded video, which cannot play, so its callback runs only when a test calls WatchVideoForTest; other codes
// only log. Products registered with AddProuct are granted by GetProDuct. CallAndroidExit quits.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CallAndroidHelper : MonoSingleton<CallAndroidHelper>
{
    public class Product
    {
        public string ID;
        public Action action;
    }

    // Raised with the product id after GetProDuct has granted it.
    public static event Action<string> GetProductEve;

    public bool TranslateFin = true;   // no translation step here
    public bool RemoveAd;
    public PrivacyCanva privacyCanva = new PrivacyCanva();

    readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
    Action<string> videoCallback;
    GameObject privacyButton;

    // The privacy policy button to copy into a menu: a RectTransform with a Button, made on first use.
    // Like a prefab it is not part of the scene: it waits under an inactive holder.
    public GameObject privacyBtPrefab
    {
        get
        {
            if (privacyButton == null)
            {
                GameObject holder = new GameObject("Prefabs");
                holder.SetActive(false);
                holder.transform.SetParent(transform, false);
                privacyButton = new GameObject("PrivacyPolicyButton");
                privacyButton.AddComponent<RectTransform>();
                privacyButton.AddComponent<Button>();
                privacyButton.transform.SetParent(holder.transform, false);
            }
            return privacyButton;
        }
    }

    public void CallAndroid(string code, Action<string> callback)
    {
        if (code == "200")
        {
            Debug.Log("CallAndroid 200: rewarded video asked, none can play here");
            videoCallback = callback;
            return;
        }
        Debug.Log("CallAndroid " + code);
    }

    public void CallAndroidExit()
    {
        Debug.Log("CallAndroidExit");
        Application.Quit();
    }

    public void AddProuct(Product product)
    {
        products[product.ID] = product;
    }

    public void GetProDuct(string id)
    {
        if (products.TryGetValue(id, out Product product))
        {
            product.action();
        }
        else
        {
            Debug.Log("GetProDuct: no product " + id);
        }
        GetProductEve?.Invoke(id);
    }

    // TEST ONLY (never called by the game): the rewarded video asked for last was watched to the end,
    // so its callback runs. False when no video was asked for.
    public static bool WatchVideoForTest()
    {
        Action<string> callback = instance.videoCallback;
        instance.videoCallback = null;
        if (callback == null)
        {
            return false;
        }
        callback("200");
        return true;
    }

    // Not publisher API: drops the GetProductEve handlers (objects from an earlier run).
    public static void ResetForTest()
    {
        GetProductEve = null;
    }
}

// The publisher's privacy policy panel: nothing to show here, opening it logs.
public class PrivacyCanva
{
    public void OpenPanel()
    {
        Debug.Log("Privacy policy panel opened");
    }
}
