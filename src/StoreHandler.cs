using UnityEngine;

/// <summary>
/// The watch-video button sets a static flag that ShowAds reads, then shows the rewarded video.
/// </summary>
public class StoreHandler : MonoBehaviour
{

   
    public static bool get50Coin,pack1, pack2, pack3;

    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void WatchVideoToget50Clikc()
    {
        get50Coin = true;
        FindObjectOfType<ShowAds>().ShowRewardedAd();
    }

    public void CoinPack1click()
    {
       
    }
    public void CoinPack2click()
    {
      
    }
    public void CoinPack3click()
    {
      
    }
}
