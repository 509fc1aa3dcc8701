using UnityEngine;
using UnityEngine.Analytics;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
#endif
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class DeathMenuController : MonoBehaviour {

    public Animation bottomButtonsAnim;

    public CoinText coinText;

    public RectTransform offerL;
    public Text offerLText;
    public Animation offerLAnim;
    public RectTransform offerR;
    public Text offerRText;
    public Animation offerRAnim;
    public RectTransform offerCenter;
    public Text offerCenterName;
    public Text offerCenterDescription;
    public Text offerCenterPrice;
    public Animation offerCenterAnim;

    public GameObject lootBoxButton;
    public GameObject rateUsButton;
    public GameObject likeUsButton;
    public GameObject tweetUsButton;
    public GameObject videoButton;
    public GameObject sharingButton;
    public GameObject noAdsButton;

    public SampleTimerWiz rewardTimer;


    public GameObject[] characters;
    public CharacterType[] characterTypes;
    public GameObject charPlayButton;
    public GameObject charPayButton;

    public Animation shareVideoAnim;
    public Animation shareImageAnim;
    public Animation shareOffersAnim;

    public GameObject screenshotThumbnailQuad;

    public GameObject signInPanel;

    public LevelBar levelXPBar;
    public Text xpHopScoreText;
    public Text xpEnemiesText;
    public Animation xpBarAnim;

    Vector3 initialPos;

    private float lastAdTime;

    CharacterType activeChar;

    private bool isShowingTimer = false;

    private enum SignInAction {
        NONE,
        LEADERBOARD, 
        ACHIEVEMENTS
    }

    private bool sharingIsOpen = false;

    private int adOfferedInARow = 0;
    private bool didHopScoreXP = false;
    
    // analytics
    int numLootboxOffers = 0;
    int numVidOffers = 0;
    int numVidWatched = 0;
    int numLootboxOpened = 0;

    private SignInAction deferredSignInAction = SignInAction.NONE;

    // Use this for initialization
    void Start () 
    {
        initialPos = offerL.position;
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void OpenShareMenu()
    {
        if (!sharingIsOpen)
        {
            shareVideoAnim.gameObject.SetActive(false); 
            shareImageAnim.gameObject.SetActive(false);  
            if (RecordingManager.Instance.HasNewRecording())
            {
                shareVideoAnim.gameObject.SetActive(true);  
                shareVideoAnim.Play("shareVidAnim");
            }    

            shareImageAnim.gameObject.SetActive(true);  
            shareImageAnim.Play("shareImageAnim");

            sharingIsOpen = true;

            shareOffersAnim.Play("offersUpAnim");

            noAdsButton.SetActive(false);
        }
        else
        {
            sharingIsOpen = false;

            if (shareImageAnim.gameObject.activeSelf)
            {
                shareImageAnim.Play("shareImageAnimOut");
            }

            if (shareVideoAnim.gameObject.activeSelf)
            {
                shareVideoAnim.Play("shareVidAnimOut");
            }

            shareOffersAnim.Play("offersDownAnim");
        }
    }

    public void Open(MenuType lastMenuType)
    {
        sharingButton.SetActive(false);
        shareVideoAnim.gameObject.SetActive(false); 
        shareImageAnim.gameObject.SetActive(false);  

        sharingButton.SetActive(true);

        AdController.Instance().HideBannerAd();

        shareOffersAnim.Play("offersResetAnim");

        sharingIsOpen = false;

        isShowingTimer = false;
       
        if (lastMenuType == MenuType.MAIN)
        {

            xpHopScoreText.text = "+" + GameData.GetScore() + " XP";
            xpBarAnim.Play("XPBarIn");
            StartCoroutine(DoXPLeveling());

            isShowingTimer = false;

            bottomButtonsAnim.Play();
            offerL.gameObject.SetActive(false);
            offerR.gameObject.SetActive(false);
            offerCenter.gameObject.SetActive(false);
            noAdsButton.SetActive(false);

            if (AdController.noAds == 0 && (Time.time - lastAdTime > 120 || adOfferedInARow == 0))
            {
                AdController.ShowVideo();
                noAdsButton.SetActive(true);
                lastAdTime = Time.time;
                adOfferedInARow++;
            }
            else if (Random.Range(0,2) == 0)
            {
                // show some rate us offers
                if ((GameData.tappedRateUs == 0 || GameData.tappedLikeUs == 0 || GameData.tappedTweetUs == 0)
                    && GameData.numSessions > 2 && Random.Range(0,2)==0)
                {
                    while (true) {
                        int num = Random.Range(0,3);

                        if (num == 0 && GameData.tappedRateUs == 0)
                        {
                            ShowRateUsOffer();
                            break;

                        } else if (num == 1 && GameData.tappedLikeUs == 0) {
                                ShowLikeUsOffer();
                                break;
                        } else if (num == 2 && GameData.tappedTweetUs == 0) {
                            ShowTweetUsOffer();
                            break;
                        }
                    }
                    noAdsButton.SetActive(false);
                
                }
            } else {
                StartCoroutine(ShowShareMenuOffer());
            }
        }
        else if (lastMenuType == MenuType.LOOTBOX)
        {
        
        }
    }   

    private IEnumerator ShowShareMenuOffer()
    {
        yield return new WaitForSeconds(0.8f);

        OpenShareMenu();
    }

    private IEnumerator DoXPLeveling()
    {
        yield return new WaitForSeconds(0.7f);
        levelXPBar.GrowXPBar(GameData.GetScore(), xpHopScoreText);
    }

    private void DoneXPLeveling()
    {
        xpBarAnim.Play("XPBarOut");
    }

    private void ShowCharacterOffer(int indx)
    {
    }

    private void ShowLootBoxOffer()
    {
        offerR.gameObject.SetActive(true);
        lootBoxButton.SetActive(true);
        offerRText.text = "FREE" + System.Environment.NewLine + "LOOT";
        offerRAnim.Play();

        numLootboxOffers++;
        Analytics.CustomEvent("offeredLootBox", null);

    }

    private void ShowLootBoxTimer()
    {
        isShowingTimer = true;
        offerR.gameObject.SetActive(true);
        lootBoxButton.SetActive(false);
        offerRText.text = "FREE" + System.Environment.NewLine + "LOOT" + System.Environment.NewLine + "IN" + System.Environment.NewLine + rewardTimer.GetTimeLeftString();

        offerRAnim.Play();
    }

    private void ShowRewardedAdOffer()
    {
        rateUsButton.SetActive(false);
        likeUsButton.SetActive(false);
        tweetUsButton.SetActive(false);
        videoButton.SetActive(true);
        offerLText.text = "EARN" + System.Environment.NewLine + "$$";
        StartCoroutine(PlayLAnimLate());

        numVidOffers++;
        Analytics.CustomEvent("offeredVidAd", null);

    }

    private void ShowRateUsOffer()
    {
        rateUsButton.SetActive(true);
        likeUsButton.SetActive(false);
        tweetUsButton.SetActive(false);
        videoButton.SetActive(false);
        offerLText.text = "RATE" + System.Environment.NewLine + "US";
        StartCoroutine(PlayLAnimLate());
    }

    private void ShowLikeUsOffer()
    {
        rateUsButton.SetActive(false);
        likeUsButton.SetActive(true);
        tweetUsButton.SetActive(false);
        videoButton.SetActive(false);
        offerLText.text = "SHARE";
        StartCoroutine(PlayLAnimLate());
    }

    private void ShowTweetUsOffer()
    {
        rateUsButton.SetActive(false);
        likeUsButton.SetActive(false);
        tweetUsButton.SetActive(true);
        videoButton.SetActive(false);
        offerLText.text = "TWEET";
        StartCoroutine(PlayLAnimLate());
    }

    private IEnumerator PlayLAnimLate()
    {
        yield return new WaitForSeconds(0.4f);
        offerL.gameObject.SetActive(true);
        offerLAnim.Play();
    }

    private IEnumerator PlayRAnimLate()
    {
        yield return new WaitForSeconds(0.2f);
        offerR.gameObject.SetActive(true);
        offerRAnim.Play();
    }


    public void ShowAd()
    {
        offerL.gameObject.SetActive(false);
        AdController.ShowVideo();
        
    }

    public void OnAdDone() 
    {
        coinText.GetCoins(GameData.GetNumCoins(), 20);
        GameData.AddCoins(20);

        numVidWatched++;
        string gameAnalytic = "watchedVidAd";

        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("numVidOffers", numVidOffers);
        eventParams.Add("numVidWatched", numVidWatched);

        Analytics.CustomEvent(gameAnalytic, eventParams);

    }

    public void OpenLootBox()
    {
        numLootboxOpened++;
        string gameAnalytic = "openedLootBox";

        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add("numLootboxOffers", numLootboxOffers);
        eventParams.Add("numLootboxOpened", numLootboxOpened);

        Analytics.CustomEvent(gameAnalytic, eventParams);

        GameController.GetGameController().OpenLootBoxMenu();
    }

    public void RateUsPressed()
    {
        GameData.tappedRateUs = 1;
        SendMessage("OpenAppUrl");
        offerL.gameObject.SetActive(false);
        Analytics.CustomEvent("pressedRateUs", null);
    }

    public void LikeUsPressed()
    {
        GameData.tappedLikeUs = 1;
        RecordingManager.Instance.ShareScreenshot(ShareType.FACEBOOK);
        offerL.gameObject.SetActive(false);
    }

    public void TweetUsPressed()
    {
        GameData.tappedTweetUs = 1;
        RecordingManager.Instance.ShareScreenshot(ShareType.TWITTER);
        offerL.gameObject.SetActive(false);
    }

    public void BuyCharacterPressed()
    {
        
    }

    public void PurchaseSucceeded()
    {       
        GameData.UnlockCharacter(activeChar);
        GameData.curCharacter = (int) activeChar;
        charPayButton.SetActive(false);
        charPlayButton.SetActive(true);

    }

    void OnEnable() {
        if (isShowingTimer) {
            if (rewardTimer.GetTimeLeftString() == "END") {
                lootBoxButton.SetActive(true);
                offerRText.text = "FREE" + System.Environment.NewLine + "LOOT";

                numLootboxOffers++;
                Analytics.CustomEvent("offeredLootBox", null);

            } else {
                offerRText.text = "FREE" + System.Environment.NewLine + "LOOT" + System.Environment.NewLine + "IN" + System.Environment.NewLine + rewardTimer.GetTimeLeftString();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus && isShowingTimer) {
            if (rewardTimer.GetTimeLeftString() == "END") {
                lootBoxButton.SetActive(true);
                offerRText.text = "FREE" + System.Environment.NewLine + "LOOT";


                numLootboxOffers++;
                Analytics.CustomEvent("offeredLootBox", null);

            } else {
                offerRText.text = "FREE" + System.Environment.NewLine + "LOOT" + System.Environment.NewLine + "IN" + System.Environment.NewLine + rewardTimer.GetTimeLeftString();
            }
        }
        
    }

    public void ShowLeaderboard() {
        GameServiceManager.Instance().ShowLeaderboardUI();
    }

    public void ShowAchievements() {
        GameServiceManager.Instance().ShowAchievementsUI();
    }

    public void ShowRecordingUI() {
    }

    private void ShowSignInPopUp(SignInAction signInAction) {
        signInPanel.SetActive(true);
        deferredSignInAction = signInAction;
    }

    private void HideSignInPopUp() {
        signInPanel.SetActive(false);
        deferredSignInAction = SignInAction.NONE;
    }

    public void DoSignIn() {
        switch(deferredSignInAction) {
            case SignInAction.LEADERBOARD:
            GameServiceManager.Instance().ShowLeaderboardUI();
            break;
            case SignInAction.ACHIEVEMENTS:
            GameServiceManager.Instance().ShowAchievementsUI();
            break;
            default:
            break;
        }

        HideSignInPopUp();
    }

    public void CancelSignIn() {
        HideSignInPopUp();
    }

    public void NoAdsPressed() {
        Purchaser.Instance().BuyNoAds();
    }

    public void NoAdsWasPurchased() {
        noAdsButton.SetActive(false);
    }
}
