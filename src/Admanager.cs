using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Singleton holding the banner and the full-screen ad; other scripts reach it through instance.
/// </summary>
public class Admanager : MonoBehaviour {
	public static Admanager instance;
	//с помощью данного кода можно будет обратиьбя к объекту, не находя его в инспекторе [Hierarchy]
	//static = статичный, доступный из любого места без объекта

	BannerView bannerView;
	//даем имя баннеру
	//BannerView = переменная, которая отображает сам баннер

	InterstitialAd fullScreenAd;
	//даем имя полноэкранному объявлению
	//InterstitialAd = переменная, которая отображает полноэкранную рекламу

	string appID = "YOUR_ADMOB_APP_ID";
	string bannerID = "YOUR_BANNER_AD_UNIT_ID";
	string fullScreenID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	//создание флажка для администратора "Использовать тестовые объявления" в инспекторе (галочку ставим только в тестовом режиме)
	public bool isTest = true;

	//добавление тестовых объявлений
	string test_bannerID = "ca-app-pub-3940256099942544/6300978111";
	string test_fullScreenID = "ca-app-pub-3940256099942544/1033173712";

	void Start () {
		// Only the first instance registers itself; a later copy keeps running but is not
		// reachable through instance.
		if (instance == null) { //создание объекта, чтоб обращаться к скрипту без использования метода FindObjectOfType (код зависнет, если этого не написать)
			instance = this;
		}

		//определение, какие объявления выбрать
		if (isTest == true) {
			// Test mode swaps in the public test unit IDs so real ad units are not hit during
			// development.
			bannerID = test_bannerID;
			fullScreenID = test_fullScreenID;
		}

		//инициализация рекламы
		MobileAds.Initialize(appID);

		//запуск полноэкранного объявления при открытии приложения
		RequestFullScreenAd ();
	}
	
	/// <summary>
	/// Each call creates a new BannerView and overwrites the previous reference without destroying
	/// it.
	/// </summary>
	public void RequestBanner () {
		//инициализация баннера
		bannerView = new BannerView (bannerID, AdSize.Banner, AdPosition.Top); //если используем iPhone X, то изменить на AdPosition.TopRight

		//создание запроса для нового объявления (в скобках нужно указать девайс для тестирования)
		AdRequest adRequest = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		//пространство имен GoogleMobileAds.Api (в начале кода) нужно есть для использования методов типа AdRequest, RequestBuilder

		//создание самого объявления с указанием параметров в скобках
		bannerView.LoadAd (adRequest);
		bannerView.Show ();
	}

	/// <summary>
	/// Throws if RequestBanner has never been called, because bannerView is still null.
	/// </summary>
	public void HideBanner () {
		bannerView.Hide ();
	}

	/// <summary>
	/// An interstitial is single-use, so a new one must be requested after each show.
	/// </summary>
	public void RequestFullScreenAd () {
		//инициализация полноэкранного объявления
		fullScreenAd = new InterstitialAd (fullScreenID);

		//создание запроса для нового объявления (в скобках нужно указать девайс для тестирования)
		AdRequest adRequest = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

		//создание самого объявления с указанием параметров в скобках
		fullScreenAd.LoadAd (adRequest);
	}

	//метод, который проверяет загружена ли наша реклама или нет
	public bool FullScreenAdReady () {
		// Throws if called before Start has run RequestFullScreenAd.
		return fullScreenAd.IsLoaded ();
	}

	//метод, который отображает полноэкранное объявление
	public void ShowFullScreenAd () {
		// Showing an ad that is not loaded is skipped and only logged; nothing re-requests it
		// here.
		if (fullScreenAd.IsLoaded ()) {
			fullScreenAd.Show (); //отображение полноэкранного объявления
		} else {
			Debug.Log("FullScreenAd not loaded"); //если полноэкранная реклама не загружена, выводится строчка "FullScreenAd not loaded"
		}
	}
}
