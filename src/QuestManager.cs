/*
 * Runs a passenger delivery level made of steps in Gorevler. GoreviBaslat starts a countdown of
 * YolcuGoturmeZamani seconds, and Update drains the timer bar. GoreviBitir pays a fare reduced by
 * the passenger mood bar. SiradakiGorev then activates the next step or, after the last one, saves
 * money and XP and fills the end panel. If the timer bar empties first, the level fails: money is
 * kept but no XP is given. Both endings call InGameSettings.BolumBitti and StatlarıKaydet.
 * GorevIcıPara collects money across all steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class QuestManager : MonoBehaviour {

    public InGameSettings Ayarlar;
    public int AcilacakHayaliBolumInfo;
    public int AcilacakFizikiBolumInfo;
    public GameObject[] Gorevler;
    public int Sira;
    public float YolcuGoturmeZamani;
    public int YolcuGoturmeUcreti;
    public int LevelXPValue;
    public float AzalanZaman;
    public GameObject ZamanGeriSayimPanel;
    public Image ZamanGeriSayimImage;
    public Text ZamanGeriSayimText;
    public GameObject EndGamePanel;
    public bool GoreveBasla;
    public Sprite[] Avatarlar;
    public Image YolcuMemnuniyetBar;
    public Image YolcuAvatarImage;
    public Text ParaText;
    int GorevIcıPara;
    public float Genelmemnuniyetoranı;
    public float GenelSure;

    public AudioClip[] SevincSesleri;
    public AudioClip[] BitisKızgınSesleri;
    public AudioClip ParaSesi;

    void Start () {
        GorevIcıPara = 0;

        Sira = 0;
        // Later GetComponent<AudioSource>() calls return the first AudioSource on this object,
        // which is this one unless another already exists.
        AudioSource GorevSesleri = gameObject.AddComponent<AudioSource>();
        GorevSesleri.volume = 0.3f;
    }



    public void GoreviBaslat() {

        // These references are found by name on first use, so an empty inspector slot still works
        // if the named object is active.
        if (YolcuMemnuniyetBar == null)
        {
            YolcuMemnuniyetBar = GameObject.Find("MemnuniyetBarBody").GetComponent<Image>();            
        }

        if (YolcuAvatarImage == null)

        {
            YolcuAvatarImage = GameObject.Find("YolcuAvatar").GetComponent<Image>();            
        }

        if (ParaText == null)
            
        {
            ParaText = GameObject.Find("ParaText").GetComponent<Text>();            
        }


        ZamanGeriSayimPanel.SetActive(true);
        ZamanGeriSayimImage.fillAmount = 1;
        // AzalanZaman drives the minutes:seconds text, while the image fill drives the actual
        // timeout.
        AzalanZaman = YolcuGoturmeZamani;
        GoreveBasla = true;

    }

    public void GoreviBitir() {

        // A mood between 0.4 and 0.7 plays no sound.
        if (YolcuMemnuniyetBar.fillAmount >= 0.7)
        {
            int sira = Random.Range(0, SevincSesleri.Length);
            GetComponent<AudioSource>().PlayOneShot(SevincSesleri[sira]);
        }
        else if (YolcuMemnuniyetBar.fillAmount <= 0.4)
        {
            int sira = Random.Range(0,BitisKızgınSesleri.Length);
            GetComponent<AudioSource>().PlayOneShot(BitisKızgınSesleri[sira]);
        }

        GoreveBasla = false;
        ZamanGeriSayimPanel.SetActive(false);
        // For a fare of 100 and mood 0.5: 100/40 = 2.5, 2.5*0.5*10 = 12.5, so 88 is paid. A full
        // mood bar loses nothing.
        GorevIcıPara += YolcuGoturmeUcreti - Mathf.FloorToInt(YolcuGoturmeUcreti/40f*(1-YolcuMemnuniyetBar.fillAmount)*10);
        ParaText.text = GorevIcıPara.ToString() + "$";
        // Adds up the mood of each delivered passenger; the endings divide this sum by
        // Gorevler.Length to get an average.
        Genelmemnuniyetoranı += YolcuMemnuniyetBar.fillAmount;
        // Resets the bar to full for the next passenger, so the avatar check below always picks
        // the first sprite.
        YolcuMemnuniyetBar.fillAmount = 1;
        YolcuAvatarKontrol();

    }

    public bool GorevCalisiyorMu() {

         return GoreveBasla;

    }

    public void SiradakiGorev() {

        // Sira starts at 0. With three steps, the first two calls activate Gorevler[1] and
        // Gorevler[2]; the third call, with Sira at 2, ends the level. Earlier steps are not
        // deactivated here.
        if(Sira != Gorevler.Length - 1)
        {
            GetComponent<AudioSource>().PlayOneShot(ParaSesi);
            Sira++;
            Gorevler[Sira].SetActive(true);
            ZamanSifirla();
        }

        
        
        else
        {
            Debug.Log("Bölüm geçildi");
            int KayıtlıPara;
            KayıtlıPara = PlayerPrefs.GetInt("Para");
            KayıtlıPara = KayıtlıPara + GorevIcıPara;
            PlayerPrefs.SetInt("Para", KayıtlıPara);
            // Saves the next level values and passes the physical index on to InGameSettings,
            // which is what OpenNextLevel later loads.
            transform.GetComponentInParent< TumGorevlerKontrol>().LevelBitti(AcilacakHayaliBolumInfo, AcilacakFizikiBolumInfo);
            int CurrentXp = PlayerPrefs.GetInt("CurrentPlayerExperinces");
            CurrentXp = CurrentXp + LevelXPValue;
            PlayerPrefs.SetInt("CurrentPlayerExperinces", CurrentXp);
            EndGamePanel.SetActive(true);
            Ayarlar.BolumBitti(1);
            GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = GorevIcıPara.ToString();
            GameObject.Find("KazanılanXPGostergeText").GetComponent<Text>().text = LevelXPValue.ToString();
            // For example, a mood sum of 2.1 over 3 steps gives 0.7, so the text reads "% 70".
            GameObject.Find("GenelMemnuniyetGostergeText").GetComponent<Text>().text = "% " + Mathf.FloorToInt((Genelmemnuniyetoranı / (Gorevler.Length) * 100)).ToString();
            // For example, 125.7 seconds shows as "02:05".
            GameObject.Find("ToplamSureGostergeText").GetComponent<Text>().text = Mathf.Floor(GenelSure / 60).ToString("00") + ":" + Mathf.Floor(GenelSure % 60).ToString("00");
            StatlarıKaydet(LevelXPValue);
        }
        
        
        
    }

    void ZamanSifirla()
    { 
        Debug.Log("ZamanSıfırlandı");
        ZamanGeriSayimText.text = Mathf.Floor(AzalanZaman / 60).ToString("00") + ":" + Mathf.Floor(AzalanZaman % 60).ToString("00");
        ZamanGeriSayimImage.fillAmount = 1;
        AzalanZaman = YolcuGoturmeZamani;
    }
    // Update is called once per frame

    void Update() {
        // Counts from scene start whether or not a step is running; it uses scaled time, so paused
        // time is not counted.
        GenelSure += Time.deltaTime;
        if (ZamanGeriSayimImage.fillAmount != 0 && GoreveBasla == true)
        {
            // With a 60-second limit the bar empties after 60 seconds of scaled time.
            // Image.fillAmount clamps to 0..1, so the bar lands on exactly 0, which the check
            // below relies on.
            ZamanGeriSayimImage.fillAmount -= (Time.deltaTime / YolcuGoturmeZamani);
            ZamanGeriSayimText.text = Mathf.Floor(AzalanZaman / 60).ToString("00") + ":" + Mathf.Floor(AzalanZaman % 60).ToString("00");
            AzalanZaman -= Time.deltaTime;

            if (ZamanGeriSayimImage.fillAmount == 0)
            {

                int KayıtlıPara;
                KayıtlıPara = PlayerPrefs.GetInt("Para");
                KayıtlıPara = KayıtlıPara + GorevIcıPara;
                PlayerPrefs.SetInt("Para", KayıtlıPara);
                
                GoreveBasla = false;
                EndGamePanel.SetActive(true);
                Ayarlar.BolumBitti(0);
                GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = GorevIcıPara.ToString();
                GameObject.Find("KazanılanXPGostergeText").GetComponent<Text>().text = "0";

                // If no passenger was delivered, the sum is 0 and the average floors to 0, so the
                // current bar is shown instead. The same happens when the average is under 1%.
                if (Mathf.FloorToInt(Genelmemnuniyetoranı / (Gorevler.Length) * 100) == 0)
                {
                    GameObject.Find("GenelMemnuniyetGostergeText").GetComponent<Text>().text = "% " + Mathf.FloorToInt((YolcuMemnuniyetBar.fillAmount * 100)).ToString();
                }

                else
                {
                    GameObject.Find("GenelMemnuniyetGostergeText").GetComponent<Text>().text = "% " + Mathf.FloorToInt((Genelmemnuniyetoranı / (Gorevler.Length) * 100)).ToString();
                }


                GameObject.Find("ToplamSureGostergeText").GetComponent<Text>().text = Mathf.Floor(GenelSure / 60).ToString("00") + ":" + Mathf.Floor(GenelSure % 60).ToString("00");

                // A failed level adds its money and time to the lifetime totals but no XP.
                StatlarıKaydet(0);

            }



        }
    }


    /// <summary>
    /// Adds this level's money, whole seconds and earned XP to the lifetime totals, then saves the
    /// distance through the dashboard.
    /// </summary>
    void StatlarıKaydet(int KazanilanXp)
    {
        int totalcoin = PlayerPrefs.GetInt("TotalPara");
        totalcoin += GorevIcıPara;
        PlayerPrefs.SetInt("TotalPara", totalcoin);

        int totaltime = PlayerPrefs.GetInt("TotalSure");
        // Only whole seconds are added; 125.7 adds 125.
        totaltime += Mathf.FloorToInt(GenelSure);
        PlayerPrefs.SetInt("TotalSure", totaltime);
        
        int totalXp = PlayerPrefs.GetInt("TotalXp");
        totalXp += KazanilanXp;
        PlayerPrefs.SetInt("TotalXp", totalXp);

        GameObject.Find("RCCCanvas").GetComponent<RCC_UIDashboardDisplay>().TotalKmKaydet();
    }

    public void YolcuAvatarKontrol()
    
    {

        if (YolcuMemnuniyetBar == null)
        {
            YolcuMemnuniyetBar = GameObject.Find("MemnuniyetBarBody").GetComponent<Image>();
        }

        if (YolcuAvatarImage == null)

        {
            YolcuAvatarImage = GameObject.Find("YolcuAvatar").GetComponent<Image>();
        }
        // A mood of 0.75 or more picks Avatarlar[0], 0.3 up to 0.75 picks Avatarlar[1], and below
        // 0.3 picks Avatarlar[2]. At least three sprites are needed.
        if (YolcuMemnuniyetBar.fillAmount >= 0.75)
        {
            YolcuAvatarImage.sprite = Avatarlar[0];
        }

        else if (YolcuMemnuniyetBar.fillAmount >= 0.3)
        {
            YolcuAvatarImage.sprite = Avatarlar[1];
        }

        else
        {
            YolcuAvatarImage.sprite = Avatarlar[2];
        }
    }


    /// <summary>
    /// Adds GorevIcıPara to "Para" and "TotalPara" a second time. Since the ending already added it
    /// once, the saved gain equals the doubled amount shown. The reward button is disabled
    /// afterwards.
    /// </summary>
    public void ParayıIkıyleCarp()
    {
        Debug.Log("Test2");
        int KayıtlıPara;
        KayıtlıPara = PlayerPrefs.GetInt("Para");
        KayıtlıPara = KayıtlıPara + GorevIcıPara;
        PlayerPrefs.SetInt("Para", KayıtlıPara);
        GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = (GorevIcıPara*2).ToString();
        GameObject.Find("VideoRewardButton").GetComponent<Button>().interactable = false;
        int totalcoin = PlayerPrefs.GetInt("TotalPara");
        totalcoin += GorevIcıPara;
        PlayerPrefs.SetInt("TotalPara", totalcoin);
    }
}
