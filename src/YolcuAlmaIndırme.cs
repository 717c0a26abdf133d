using UnityEngine;

/// <summary>
/// The passenger stop ("Durak") of one career trip. When the car enters it while no trip runs,
/// the passenger boards, the drop-off target (HedefKontrol) is switched on and the trip starts.
/// </summary>
public class YolcuAlmaIndırme : MonoBehaviour
{
    public GameObject Yolcu;
    public GameObject Hedef;

    void OnTriggerEnter(Collider other)
    {
        QuestManager Gorev = transform.GetComponentInParent<QuestManager>();
        if (other.CompareTag("Player") && !Gorev.GorevCalisiyorMu())
        {
            Yolcu.SetActive(false);
            Destroy(GetComponent<Collider>());
            Hedef.SetActive(true);
            Gorev.GoreviBaslat();
        }
    }

    /// <summary>
    /// Hands the passenger to the target and switches the stop off, so that GameObject.Find finds
    /// the next trip's stop. The passenger is not a child of the stop, so it stays.
    /// </summary>
    public GameObject YolcuGonder()
    {
        gameObject.SetActive(false);
        return Yolcu;
    }
}
