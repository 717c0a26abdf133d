using UnityEngine;

/// <summary>
/// A free-ride checkpoint, one entry of FreerideQuestManager.GorevHavuzu. The car entering it
/// while the round runs moves the round on once, and the checkpoint goes out of play.
/// </summary>
public class CheckPointKontrol : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        FreerideQuestManager Gorev = transform.GetComponentInParent<FreerideQuestManager>();
        if (other.CompareTag("Player") && Gorev.GorevCalisiyorMu())
        {
            gameObject.SetActive(false);
            Gorev.SiradakiGorev();
        }
    }
}
