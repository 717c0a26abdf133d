// Stand-in for the game's ad services (banner, interstitial and rewarded video): it prints what
// it would show.
using UnityEngine;

public class TumReklamlarınKombini : MonoBehaviour {
    // Whether the player watches the rewarded video to the end; a test sets it to false.
    public bool OdulluVideoIzlendi = true;

    public void ShowBanner() {
        Debug.Log("Ad: banner shown");
    }

    public void HideBanner() {
        Debug.Log("Ad: banner hidden");
    }

    public void ShowInterstitial() {
        Debug.Log("Ad: interstitial shown");
    }

    public bool ParayıIkıyleCarp() {
        Debug.Log("Ad: rewarded video shown");
        return OdulluVideoIzlendi;
    }
}
