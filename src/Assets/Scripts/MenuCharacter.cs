/*
 * Drives one entry of the character selection menu. On the OnSelected message it becomes the
 * shared selectedInMenu, hides other panels, and shows either a play button or the required level
 * and purchase price. Buy and play presses act only while this entry is selected, and a successful
 * purchase redraws the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharacter : MonoBehaviour
{
    public static CharacterType selectedInMenu;

    public CharacterType characterType;

    public string iapId;
    public string name;
    public GameObject[] hideUIItems;

    public GameObject playButton;
    public GameObject buyButton;
    public Text xpObject;
    public Text priceObj;
    public Text orBuyText;
    public Text nameObj;
    public bool isPremium;
    public Text description;

    private bool isSelected;

    GameController gc;
    Vector2 buyButtonSpot;
    RectTransform buyTrans;

    void Start()
    {
        gc = GameController.GetGameController();

        buyTrans = buyButton.GetComponent<RectTransform>();
        // Saves the buy button's designed position so that non-premium entries can restore it
        // after a premium entry has moved it. UpdateGUI needs buyTrans to be set here first.
        buyButtonSpot = buyTrans.anchoredPosition;
    }

    void Update()
    {

    }

    void OnSelected()
    {
        // Ignores OnSelected while already selected, so setup and the flick sound run once per
        // selection.
        if (isSelected)
        {
            return;
        }

        isSelected = true;

        selectedInMenu = characterType;

        nameObj.text = name;

        foreach (GameObject t in hideUIItems)
        {
            t.SetActive(false);
        }

        UpdateGUI();

        // The flick plays only if the shared flag is already true. Setting it afterwards means
        // that only a selection made while the flag is false stays silent.
        if (CharacterMenuController.scrollMakeSound)
        {
            SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
        }
        CharacterMenuController.scrollMakeSound = true;
    }

    private void UpdateGUI()
    {
        if (!GameData.IsCharacterUnlocked(characterType))
        {
            playButton.SetActive(false);
            xpObject.text = "LEVEL " + GameData.GetCharacterUnlockLevel(characterType) + System.Environment.NewLine + "REQUIRED";

            buyButton.SetActive(true);
            priceObj.text = Purchaser.Instance().GetProductPrice(iapId);

            if (isPremium)
            {
                // Premium entries drop the level text and the "or buy" label, and move the buy
                // button to x = 0 at its original height.
                buyTrans.anchoredPosition = new Vector2(0, buyButtonSpot.y);
                xpObject.text = string.Empty;
                orBuyText.enabled = false;
            }
            else
            {
                buyTrans.anchoredPosition = buyButtonSpot;
                orBuyText.enabled = true;
            }
        }
        else
        {
            playButton.SetActive(true);

            buyButton.SetActive(false);
            priceObj.text = string.Empty;
            xpObject.text = string.Empty;
            orBuyText.enabled = false;
        }

        if (isPremium)
        {
            description.enabled = true;
        }
        else
        {
            description.enabled = false;
        }
    }

    void OnDeselected()
    {
        isSelected = false;
    }

    public void PlayPressed()
    {
        if (!isSelected)
        {
            return;
        }

        GameData.curCharacter = (int)characterType;
    }

    public void BuyPressed()
    {
        if (isSelected)
        {
            Purchaser.Instance().BuyProduct(iapId);
        }
    }

    public void PurchaseSucceeded()
    {
        if (isSelected)
        {
            UpdateGUI();
        }
    }
}
