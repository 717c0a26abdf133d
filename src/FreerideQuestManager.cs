/*
 * Runs one free-ride round. Awake draws a random set of distinct task objects from the pool, Start
 * activates the first one and sets up the checkpoint bar, and each SiradakiGorev call activates
 * the next task until the last one ends the round as a win. GoreviBaslat starts a countdown that
 * Update drains every frame, and if it empties first, SureBitti ends the round instead. Both
 * endings show the result panel and add to the lifetime stats in PlayerPrefs, using GenelSure,
 * which counts the whole time spent in the scene. ParayıIkıyleCarp pays the win fee a second time
 * from the reward button.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;
using UnityEngine.UI;

public class FreerideQuestManager : MonoBehaviour {
    public InGameSettings Ayarlar;
    public GameObject[] GorevHavuzu;
    public List<int> uniqueNumbers;
    public GameObject[] Gorevler;
    public int Sira;
    public float TotalLevelTime;
    public int TotalGorevUcreti;
    public int LevelXPValue;
    public float AzalanZaman;
    public GameObject ZamanGeriSayimPanel;
    public Image ZamanGeriSayimImage;
    public Text ZamanGeriSayimText;
    public GameObject EndGamePanel;
    public bool GoreveBasla;
    public Text ParaText;
    public float GenelSure;


    public AudioClip CheckPointSound;
    public Image CheckPointBar;
    public Text CheckPointBarText;

    void Awake() {
        uniqueNumbers = new List<int>();

        // Holds the candidate pool indices. Each draw removes its index, so no pool entry is
        // picked twice. Gorevler must not be longer than GorevHavuzu, or the list runs dry.
        for (int i = 0; i < GorevHavuzu.Length; i++) {
            uniqueNumbers.Add(i);
        }

        for (int a = 0; a < Gorevler.Length; a++) {
            // Random.Range with ints excludes its upper bound, so this always picks an existing
            // list position. With a pool of 5 and 3 slots, the list shrinks 5, 4, 3 as indices are
            // taken.
            int SecilenIndex = uniqueNumbers[UnityEngine.Random.Range(0, uniqueNumbers.Count)];
            Gorevler[a] = GorevHavuzu[SecilenIndex];
            uniqueNumbers.Remove(SecilenIndex);
        }
    }
    void Start() {
        CheckPointBar = GameObject.Find("CheckPointBaseBarBody").GetComponent<Image>();
        CheckPointBarText = GameObject.Find("CheckPointBarText").GetComponent<Text>();
        // The bar text starts at zero out of the task count, e.g. "0/4". Only the first task is
        // active here; SiradakiGorev shows the rest one at a time.
        CheckPointBarText.text = "0/" + Gorevler.Length.ToString();
        Sira = 0;
        Gorevler[Sira].SetActive(true);
        // SiradakiGorev fetches this AudioSource with GetComponent to play CheckPointSound, so
        // Start must run before the first checkpoint.
        AudioSource checkSound = this.gameObject.AddComponent<AudioSource>();
        checkSound.volume = 0.3f;


    }
    public void GoreviBaslat() {
        // ParaText is looked up by name only when it was not assigned in the inspector.
        if (ParaText == null) {
            ParaText = GameObject.Find("ParaText").GetComponent<Text>();
        }

        ZamanGeriSayimPanel.SetActive(true);
        // Refilling the image and setting AzalanZaman back to TotalLevelTime restarts the
        // countdown from full each time a task begins. GoreveBasla lets Update drain it.
        ZamanGeriSayimImage.fillAmount = 1;
        AzalanZaman = TotalLevelTime;
        GoreveBasla = true;


    }
    public void GoreviBitir() {
        // Clearing GoreveBasla freezes the countdown where it is. Update leaves it alone until
        // GoreviBaslat runs again.
        GoreveBasla = false;
        ZamanGeriSayimPanel.SetActive(false);
        YolcuAvatarKontrol();
    }
    public bool GorevCalisiyorMu() {
        return GoreveBasla;
    }
    public void SiradakiGorev() {
        // Each checkpoint fills 1/N of the bar. With 4 tasks: 1 / 4 = 0.25.
        float CheckpointBarFill = 1f / Gorevler.Length;
        // For any task but the last, this advances Sira, shows the next task and adds one step to
        // the bar.
        if (Sira != (Gorevler.Length - 1)) {
            GetComponent<AudioSource>().PlayOneShot(CheckPointSound);
            Sira += 1;
            Gorevler[Sira].SetActive(true);
            CheckPointBarText.text = Sira.ToString() + "/" + Gorevler.Length.ToString();
            CheckPointBar.fillAmount += CheckpointBarFill;
        }
        else {

            // On the last task, Sira becomes Gorevler.Length, so the text reads e.g. "4/4". The
            // bar is topped up and the round ends through BolumuKazan with code 2.
            Sira += 1;
            CheckPointBarText.text = Sira.ToString() + "/" + Gorevler.Length.ToString();
            CheckPointBar.fillAmount += CheckpointBarFill;
            BolumuKazan(2);
        }
    }

    /// <summary>
    /// Ends the round as a win (Basari as InGameSettings.BolumBitti takes it): pays the round's
    /// fee and XP, stops the countdown, fills the result texts and saves the lifetime stats.
    /// </summary>
    protected void BolumuKazan(int Basari) {
        GoreveBasla = false;
        Debug.Log("Bölüm geçildi");
        // The fee and XP are added to the stored balances. GameManager later reads
        // CurrentPlayerExperinces and turns it into levels.
        int PlayerMoney = PlayerPrefs.GetInt("Para");
        PlayerMoney += TotalGorevUcreti;
        PlayerPrefs.SetInt("Para", PlayerMoney);



        int kisininexp = PlayerPrefs.GetInt("CurrentPlayerExperinces");
        kisininexp += LevelXPValue;
        PlayerPrefs.SetInt("CurrentPlayerExperinces", kisininexp);

        ZamanGeriSayimPanel.SetActive(false);
        EndGamePanel.SetActive(true);
        Ayarlar.BolumBitti(Basari);
        ParaText.text = TotalGorevUcreti.ToString() + "$";
        GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = TotalGorevUcreti.ToString();
        GameObject.Find("KazanılanXPGostergeText").GetComponent<Text>().text = LevelXPValue.ToString();
        GameObject.Find("GenelMemnuniyetGostergeText").GetComponent<Text>().text = "% 100";
        // Formats GenelSure in seconds as mm:ss, so 125.7 gives "02:05".
        GameObject.Find("ToplamSureGostergeText").GetComponent<Text>().text = Mathf.Floor(GenelSure / 60).ToString("00") + ":" + Mathf.Floor(GenelSure % 60).ToString("00");
        StatlarıKaydet(TotalGorevUcreti, LevelXPValue);
    }


    void ZamanSifirla() {

    }
    void Update() {
        // GenelSure grows every frame from scene start, whether or not a task is running. It feeds
        // the total time shown and saved when the round ends.
        GenelSure += Time.deltaTime;



        if (ZamanGeriSayimImage.fillAmount != 0 && GoreveBasla) {

            //Zaman ile Azalan timer'ın Update de ayarlanması
            ZamanGeriSayimImage.fillAmount -= (Time.deltaTime / TotalLevelTime);
            // The label shows AzalanZaman before this frame's decrement, so 90 seconds reads
            // "01:30".
            ZamanGeriSayimText.text = Mathf.Floor(AzalanZaman / 60).ToString("00") + ":" + Mathf.Floor(AzalanZaman % 60).ToString("00");
            AzalanZaman -= Time.deltaTime;

            // This is reached only on the frame the bar empties. After that the outer condition
            // fails, so SureBitti runs once per countdown.
            if (ZamanGeriSayimImage.fillAmount == 0) {
                SureBitti();
            }


        }
    }

    /// <summary>
    /// The countdown ran out: a free-ride round is lost. BonusMapQuestManager wins its round here.
    /// </summary>
    protected virtual void SureBitti() {
        GoreveBasla = false;
        EndGamePanel.SetActive(true);
        Ayarlar.BolumBitti(0);
        ParaText.text = TotalGorevUcreti.ToString() + "$";
        // On a timeout nothing is earned: the labels show zeros and only the time and distance
        // go to the lifetime totals.
        GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = "0";
        GameObject.Find("KazanılanXPGostergeText").GetComponent<Text>().text = "0";
        GameObject.Find("GenelMemnuniyetGostergeText").GetComponent<Text>().text = "% 0";
        GameObject.Find("ToplamSureGostergeText").GetComponent<Text>().text = Mathf.Floor(GenelSure / 60).ToString("00") + ":" + Mathf.Floor(GenelSure % 60).ToString("00");
        StatlarıKaydet(0, 0);
    }


    /// <summary>
    /// Adds this round's earned money, whole seconds and earned XP to the lifetime stats read by
    /// GeneralSettings.StatsControl, then asks the dashboard to store distance.
    /// </summary>
    void StatlarıKaydet(int KazanilanPara, int KazanilanXp) {
        int totalPara = PlayerPrefs.GetInt("TotalPara");
        totalPara += KazanilanPara;
        PlayerPrefs.SetInt("TotalPara", totalPara);

        int totalSure = PlayerPrefs.GetInt("TotalSure");
        // Only whole seconds are added: a 59.9 s round adds 59.
        totalSure += Mathf.FloorToInt(GenelSure);
        PlayerPrefs.SetInt("TotalSure", totalSure);

        int totalXp = PlayerPrefs.GetInt("TotalXp");
        totalXp += KazanilanXp;
        PlayerPrefs.SetInt("TotalXp", totalXp);

        // Needs an object named RCCCanvas that carries RCC_UIDashboardDisplay in the scene.
        GameObject.Find("RCCCanvas").GetComponent<RCC_UIDashboardDisplay>().TotalKmKaydet();
    }

    public void YolcuAvatarKontrol() {

    }

    public void ParayıIkıyleCarp() {
        Debug.Log("Test2");
        // Pays TotalGorevUcreti again on top of what BolumuKazan already paid, so the player ends
        // up with twice the fee, and the label shows the doubled amount. XP is not doubled.
        int PlayerMoney = PlayerPrefs.GetInt("Para");
        PlayerMoney += TotalGorevUcreti;
        PlayerPrefs.SetInt("Para", PlayerMoney);
        GameObject.Find("KazanılanParaGostergeText").GetComponent<Text>().text = (TotalGorevUcreti * 2).ToString();
        // Disabling the reward button stops it from paying out again. TotalPara gets the same
        // extra amount so the lifetime stats match the balance.
        GameObject.Find("VideoRewardButton").GetComponent<Button>().interactable = false;
        int totalPara = PlayerPrefs.GetInt("TotalPara");
        totalPara += TotalGorevUcreti;
        PlayerPrefs.SetInt("TotalPara", totalPara);
    }

}
