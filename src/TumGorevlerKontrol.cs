/*
 * Activates the level under this object that matches the saved "AcilacakHayaliBolum" value; child
 * names must be "Level" plus the number. It routes level-end and reward calls by that value:
 * BonusMapQuestManager at 40 or more, FreerideQuestManager at 30 to 39, and QuestManager below 30.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TumGorevlerKontrol : MonoBehaviour {

    public GameObject[] Gorevler;
    public int BolumInfo;

    void Awake()
    {
        // A saved value of 12 activates the object named "Level12"; if no name matches, nothing is
        // activated. BolumInfo is read only here, so LevelBitti does not change it.
        BolumInfo = PlayerPrefs.GetInt("AcilacakHayaliBolum");
        
        for (int i = 0; i < Gorevler.Length; i++)
        {

            if (Gorevler[i].name == "Level" + BolumInfo.ToString())
            {
            Gorevler[i].SetActive(true);
            }
        }

    }

    public void LevelBitti(int SiradakiHayaliBolumInfo, int SiradakiFizikselBolumInfo)
    {
        PlayerPrefs.SetInt("AcilacakHayaliBolum", SiradakiHayaliBolumInfo);
        int RealIndexValue = PlayerPrefs.GetInt("MevcutBolumIndex");
        // "MevcutBolumIndex" only ever rises, so replaying an earlier level never lowers the
        // highest level reached.
        if (SiradakiHayaliBolumInfo > RealIndexValue)
        {
            PlayerPrefs.SetInt("MevcutBolumIndex", SiradakiHayaliBolumInfo);
        }
        GameObject.Find("LevelManager").GetComponent<InGameSettings>().GetNextLevel(SiradakiFizikselBolumInfo);

    }


    public void DoubleCreditControl()
    {
       // The reward is doubled only when the ad component returns true.
       bool OdulAlindi = GameObject.Find("LevelManager").GetComponent<TumReklamlarınKombini>().ParayıIkıyleCarp();
        if (BolumInfo >= 40 && OdulAlindi == true)
        {
            for (int i = 0; i < Gorevler.Length; i++)
            {

                if (Gorevler[i].name == "Level" + BolumInfo.ToString())
                {

                    Gorevler[i].GetComponent<BonusMapQuestManager>().ParayıIkıyleCarp();
                }
            }

        }

        else if (BolumInfo >= 30 && OdulAlindi == true)

        {
            for (int i = 0; i < Gorevler.Length; i++)
            {

                if (Gorevler[i].name == "Level" + BolumInfo.ToString())
                {

                    Gorevler[i].GetComponent<FreerideQuestManager>().ParayıIkıyleCarp();
                }
            }

            

        }

        else if (BolumInfo < 30 && OdulAlindi == true)
        {
            for (int i = 0; i < Gorevler.Length; i++)
                {

                    if (Gorevler[i].name == "Level" + BolumInfo.ToString())
                    {

                        Gorevler[i].GetComponent<QuestManager>().ParayıIkıyleCarp();
                    }
            }

          
        }

       


    }

    /// <summary>
    /// Below 30 nothing is started here.
    /// </summary>
    public void FreeBonusMapteMı()
    {
       

        if (BolumInfo >= 40)
        {
            transform.GetComponentInChildren<BonusMapQuestManager>().GoreviBaslat();
        }
        else if (BolumInfo >= 30)
        {
            transform.GetComponentInChildren<FreerideQuestManager>().GoreviBaslat();
        }
    }

}
