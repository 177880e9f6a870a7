/*
 * Sets up Google ads and in-app billing and turns purchases into game effects. The PlayerPrefs key
 * Ads acts as the shared switch: it is 0 by default and becomes 1 after the remove_ads purchase.
 * Once it is 1, ads are not set up at the next start and the show and hide calls return early.
 * Product SKUs are registered before the billing client connects, and the purchase handler matches
 * on the result's packageName.
 */
using UnityEngine;

public class ManagerGoogle : MonoBehaviour {


    private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";

    public const string ANDROID_TEST_PURCHASED = "android.test.purchased";
    
    public const string PURCHAS_Pay_1 = "pay_1";
    public const string PURCHAS_Pay_2 = "pay_2";
    public const string PURCHAS_Pay_3 = "pay_3";
    public const string PURCHAS_Pay_4 = "pay_4";
    public const string PURCHAS_Pay_5 = "pay_5";
    public const string PURCHAS_REMOVE_ADS = "remove_ads";


    public static ManagerGoogle myAddress;
    GoogleMobileAdBanner banner1;
    void Awake()
    {
        myAddress = this;
    }
	// Use this for initialization
	void Start () {
        // When Ads is 1 the ad setup is skipped and banner1 stays unset; the same Ads checks in
        // ShowBanner and HideBanner keep it from being used then.
        if (PlayerPrefs.GetInt("Ads", 0) == 0)
        {
            InitAd();
        }

        BillingInit();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    #region -=Покупать импорт-покупки=-
    //======================================================================
    //======================================================================
    //=
    //========Покупать импорт-покупки
    //=
    //======================================================================
    //======================================================================
    public void BillingInit ()
    {
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_Pay_1);
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_Pay_2);
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_Pay_3);
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_Pay_4);
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_Pay_5);
        AndroidInAppPurchaseManager.Client.AddProduct(PURCHAS_REMOVE_ADS);
        AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_TEST_PURCHASED);
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.Client.Connect();
    }
    public void purchase (string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }
    void OnProductPurchased (BillingResult result)
    {
        // Each consumable SKU adds a fixed amount through GameCore.ProductsRotate: pay_1 gives
        // 200, pay_2 500, pay_3 700 and pay_4 1000. A SKU with no branch here changes nothing.
        if (result.purchase.packageName == PURCHAS_REMOVE_ADS)
        {
            PlayerPrefs.SetInt("Ads", 1);
        }
        else if (result.purchase.packageName == PURCHAS_Pay_1)
        {
            GameCore.myAddress.ProductsRotate(200);
        }
        else if (result.purchase.packageName == PURCHAS_Pay_2)
        {
            GameCore.myAddress.ProductsRotate(500);
        }
        else if (result.purchase.packageName == PURCHAS_Pay_3)
        {
            GameCore.myAddress.ProductsRotate(700);
        }
        else if (result.purchase.packageName == PURCHAS_Pay_4)
        {
            GameCore.myAddress.ProductsRotate(1000);
        }
        else if (result.purchase.packageName == ANDROID_TEST_PURCHASED)
        {
            GameCore.myAddress.ProductsRotate(9999);
        }




    }



    #endregion

    #region -=AD=-
    public void InitAd ()
    {
        SA_Singleton<AndroidAdMobController>.Instance.Init(MY_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClosed;

    
        // The first interstitial is loaded up front, and OnInterstisialsClosed loads the next one
        // after each close, so one is normally ready when ShowInterstitial runs.
        SA_Singleton<AndroidAdMobController>.Instance.StartInterstitialAd();
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        

         banner1 = SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        // ShowOnLoad false keeps the banner hidden after it loads, until ShowBanner is called.
        banner1.ShowOnLoad = false;
    }
    public void ShowAdInterstitial ()
    {
        if (PlayerPrefs.GetInt("Ads", 0) == 1)
        {
            return;
        }
        // Showing is deferred by 0.1 seconds through Invoke instead of happening in the calling
        // frame.
        Invoke("ShowInterstitial", 0.1f);
    }
    void ShowInterstitial ()
    {
        AndroidAdMob.Client.ShowInterstitialAd();
    }
    void OnInterstisialsClosed()
    {
        AndroidAdMob.Client.LoadInterstitialAd();
        
    }

    public void ShowBanner ()
    {
        if (PlayerPrefs.GetInt("Ads", 0) == 1)
        {
            return;
        }
        banner1.Show();
    }
    public void HideBanner ()
    {
        if (PlayerPrefs.GetInt("Ads", 0) == 1)
        {
            return;
        }
        banner1.Hide();
    }

    #endregion
}
