/*
 * Offers a rewarded video for coins. The button starts disabled and is enabled if an ad is
 * reported available two seconds after Start. When EasyMonetizer reports the video completed, the
 * handler adds 250 coins, saves, updates the coin label and disables the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BrireLio.EasyMonetizer;
using BrireLio.GameDevKit;

public class RewardedVideo : MonoBehaviour
{
    public Button RewardButton;
    public GameObject RewardPanel;
    public Text Coins;

    int RewardedVideoID = 4;

    void OnEnable()
    {
        // The handler is subscribed only while the object is enabled, so a disabled or destroyed
        // object gets no completion callback.
        EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
    }

    void OnDisable()
    {
        EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
    }

    void Start()
    {
        RewardButton.interactable = false;
        StartCoroutine(CheckAvailability());
    }

    public void ShowRewardedVideo()
    {
        EasyMonetizer.Instance.ShowAdvertisement(RewardedVideoID);
    }

    void RewardedVideoCompleted()
    {
        Debug.Log("Rewarded video call back Received. You can give your rewards here !");
        RewardPanel.SetActive(true);
        SaveData.Instance.Coins += 250;
        Coins.text = SaveData.Instance.Coins.ToString();
        SaveLoad.SaveProgress();
        // The coin sound plays only when an SFXController instance exists.
        if (SFXController.Instance != null)
        {
            SFXController.Instance.CoinsPurchased();
        }
        RewardButton.interactable = false;
    }

    IEnumerator CheckAvailability()
    {
        // Availability is checked once, two seconds after Start, and this class never checks it
        // again.
        yield return new WaitForSeconds(2);
        if (EasyMonetizer.Instance.IsAdvertAvaible(RewardedVideoID))
        {
            Debug.Log("Rewarded Video Ad Available");
            RewardButton.interactable = true;
        }
        else
        {
            RewardButton.interactable = false;
        }
    }
}
